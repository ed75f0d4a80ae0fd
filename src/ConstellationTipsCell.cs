/*
 * Fills a popup that offers to activate or upgrade one constellation level, and sends the matching
 * request when the player confirms. Init fills the name and icon, then shows either the activation
 * labels or the upgrade labels depending on the type passed in. The confirm button acts on
 * CurrData, a public field that Init does not set, so the caller must assign it separately. Each
 * label is null-checked before it is written, except in the visibility toggle.
 */
using UnityEngine;
using net_protocol;


public class ConstellationTipsCell : MonoBehaviour
{
    public UILabel Label_Name;
    public UITexture Texture_Icon;
    public UILabel Label_Cost;
    public UILabel Label_Desc;
    public MessageBox.OnCheckBox mOnCheckClick;
    public UILabel Label_ActiveDesc;
    public UILabel Label_UpDescLeft;
    public UILabel Label_UpDescRight;
    public UISprite Sprite_Arrows;
    public UILabel Label_ButtonRight;


    public PBConstellationLevel CurrData;

    public void Init(PBConstellationLevel data, EnumConstellationTypes types)
    {
        // Both early exits happen before anything is written, so the popup keeps whatever the
        // prefab showed.
        if (Client.RuneMgr == null)
            return;

        if (data == null)
        {
            Debug.Log("data == null");
            return;
        }

        SetNameIcon(data);
        SetUpActiveInfo(data, types);
    }

    void SetUpActiveInfo(PBConstellationLevel data, EnumConstellationTypes types)
    {
        // Types other than Active and Up change nothing beyond the name and icon.
        if (types == EnumConstellationTypes.Active)
        {
            SetTrueOrFalse(false);
            SetActive(data);
        }
        else if (types == EnumConstellationTypes.Up)
        {
            SetTrueOrFalse(true);
            SetUp(data);
        }
    }

    void SetActive(PBConstellationLevel data)
    {
        if (Label_Cost != null)
        {
            Label_Cost.text
                = string.Format(CDataMgr.GetText(47653), 
                CDataMgr.GameConfig.GetData<int>(339,WDB_GameConfig.Param));
        }

        if (Label_Desc != null)
        {            
            Label_Desc.text = string.Format(CDataMgr.GetText(47654), 
                Client.RuneMgr.GetName(data));
        }

        if(Label_ActiveDesc != null)
        {
            Label_ActiveDesc.text = Client.RuneMgr.GetDesc(data,true);
        }

        if(Label_ButtonRight != null)
        {
            Label_ButtonRight.text = CDataMgr.GetText(8312);
        }
    }

    void SetUp(PBConstellationLevel data)
    {
        if (Label_Cost != null)
        {
            Label_Cost.text
                = CDataMgr.GetText(47655);
        }

        if (Label_Desc != null)
        {
            Label_Desc.text = CDataMgr.GetText(47656);
        }

        if (Label_UpDescLeft != null)
        {
            Label_UpDescLeft.text = Client.RuneMgr.GetDesc(data,true);
        }

        if (Label_UpDescRight != null)
        {
            // A result of -1 means there is no next level. Otherwise the label shows the next
            // value and the gain. For example, next 30 and current 20 shows 30 and 10.
            if (Client.RuneMgr.GetNextUpNum(data) != -1)
            {
                Label_UpDescRight.text
            = string.Format(CDataMgr.GetText(47671),
            Client.RuneMgr.GetNextUpNum(data),
            Client.RuneMgr.GetNextUpNum(data) - Client.RuneMgr.GetUpNum(data));
            }
            else
            {
                Debug.Log("max level");
            }
        }

        if (Label_ButtonRight != null)
        {
            Label_ButtonRight.text = CDataMgr.GetText(6081);
        }
    }

    void SetTrueOrFalse(bool isB)
    {
        // Activation mode shows the single description. Upgrade mode shows the left and right
        // descriptions and the arrow between them.
        Label_ActiveDesc.gameObject.SetActive(!isB);
        Label_UpDescLeft.gameObject.SetActive(isB);
        Label_UpDescRight.gameObject.SetActive(isB);
        Sprite_Arrows.gameObject.SetActive(isB);
    }

    void SetNameIcon(PBConstellationLevel data)
    {
        if (Label_Name != null)
        {
            Label_Name.text = Client.RuneMgr.GetName(data);
        }

        if (Texture_Icon != null)
        {
            Texture_Icon.material = Client.RuneMgr.GetStarTexture(data.id,Texture_Icon);
        }
    }

    void OnCheckBoxClick(bool isChecked)
    {
        if (Client.RuneMgr != null)
        {
            // Checking the box stores the inverse, so a checked box turns IsTipsCell off.
            Client.RuneMgr.IsTipsCell = (!isChecked);
        }
    }

    void OnClickCancel()
    {
        Destroy(this.gameObject);
    }

    void OnClickOK()
    {
        if (CurrData != null)
        {
            // Level 0 means activation, which costs coin against config entry 338. Any higher
            // level is an upgrade paid for with RuneStarPower against GetUpCost. Both send the
            // same SendConsUp request.
            if (CurrData.level == 0 )
            {
                if(Client.ClientRole.coin >=
                    CDataMgr.GameConfig.GetData<int>(338, WDB_GameConfig.Param))
                {
                    CClientSendMessage.SendConsUp(CurrData.id);
                }
                else
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(5205), 2);                
                }
            }
            else if (Client.RuneMgr.RuneStarPower >=
                Client.RuneMgr.GetUpCost(CurrData))
            {
                CClientSendMessage.SendConsUp(CurrData.id);
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-201404), 2);
            }
        }
        else
        {
            Debug.Log("CurrData == null");
        }
    }
}
