/*
 * Shows one VIP level as a page cell. The left page holds the perk lines from the Franchise table
 * and the cost text. The right page holds the award items from the VipAward table and a claim
 * button. SetCellData rebuilds only when the level changes. The button state depends on the
 * player's VIP level and on whether the award flag is set. OnObtainVipGift sends the claim
 * request. The client's AwardVipGain event then calls RefreshObtainBtn, which disables the button
 * for the matching level and plays a particle effect for the particle system's duration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class VipPageUI : BasePageViewCell
{
    public GameObject m_LeftPage;
    public GameObject m_RightPage;
    public GameObject m_LeftPrefab;
    public GameObject m_RightPrefab;
    public GameObject m_RedDiamondObj;
    public UILabel m_CostLabel;
    public UILabel m_LeftTitle;
    public UILabel m_RightTitle;
    public UILabel m_VipLabel;
    public UIButtonText m_ObtainGiftBtn;
    public UILineFlowLayout m_LineFlow;
    public GameObject m_VipInfoCon;
    public ClipOccur m_PanelClipOccur;
    public GameObject[] items;
    public UILineFlowLayout m_ItemLineFlow;

    //粒子
    public GameObject m_LingquLizi;

    /// <summary>
    /// Starts at 0, so SetCellData(0) on a fresh cell returns without building anything.
    /// </summary>
    private int vipLevel = 0;

    int rightIndex = 0;

    int leftIndex = 0;

    /// <summary>
    /// Set after the first SetVipLevel so that OnEnable refills the right page only once data
    /// exists.
    /// </summary>
    bool Inited = false;

    private Vector3 m_ResetPos;
    AwardItem m_Item = new AwardItem();

    HashSet<string> icons = new HashSet<string>();

    void Awake()
    {
        // Saved so each rebuild can return the info container to its starting position.
        m_ResetPos = m_VipInfoCon.transform.localPosition;
    }

	void Start () 
	{
	    // Subscribed here and removed in OnDestroy, so a destroyed cell no longer receives the
	    // event.
	    Singleton<Client>.Instance.AwardVipGain += RefreshObtainBtn;
        // The panel two levels up becomes the clip parent for the ClipOccur component, if that
        // panel exists.
        UIPanel panel = transform.parent.parent.GetComponent<UIPanel>();
        if (panel != null)
        {
            m_PanelClipOccur.parent = panel;
            m_PanelClipOccur.enabled = true;
        }
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.AwardVipGain -= RefreshObtainBtn;
    }

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        int lv = (int)cellData;
        if (vipLevel == lv)
        {
            return;
        }
        SetVipLevel(lv);
    }

    public void SetVipLevel(int lv)
    {
        // Old perk rows are removed and leftIndex reset, so new rows start again at the top
        // offset.
        NGUITools.RemoveChild(m_VipInfoCon.transform);

        leftIndex = 0;

        bool IsRew = VipUI.CheckFlag(lv, Client.VipMgr.VipAwardStates);

        vipLevel = lv;
        
        m_LeftTitle.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3034), vipLevel);
        m_RightTitle.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3035), vipLevel);

        // The button has three states. A level above the player's own shows text 3030, disabled.
        // An already claimed level shows text 3029, disabled. Otherwise it shows text 3030,
        // enabled.
        if (lv > Client.VipMgr.Vip.Level)
        {
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
        }
        else if (IsRew == true)
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
        }
        else
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3030));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = true;
        }

        AddPageRight(); 

        string str = CDataMgr.Franchise.GetData<string>(vipLevel, 1);
        if (!string.IsNullOrEmpty(str))
        {
            // Entries are separated by ';', and only the last one is passed with the flag set to
            // true. Empty entries produce no row and are not added to the layout.
            string[] strArr = str.Split(';');
            int count = strArr.Length;

            m_ItemLineFlow.RemoveAll();
            m_VipInfoCon.transform.localPosition = m_ResetPos;
  
            for (int i = 0; i < count; i++)
            {
                if (i == count - 1)
                {
                    GameObject obj = AddLeftPrefab(strArr[i], true);
                    if (obj != null)
                    {
                        m_ItemLineFlow.AddChild(obj,false);
                    }                                       
                }
                else
                {
                    GameObject obj = AddLeftPrefab(strArr[i], false);     
                    if (obj != null)
                    {
                        m_ItemLineFlow.AddChild(obj, false);
                    }                           
                }
            }
            m_ItemLineFlow.RefreshNow(false);

            // Cost text is only set for levels from 1 up to one less than the Vip table's record
            // count.
            if (vipLevel > 0 && vipLevel < CDataMgr.Vip.GetRecordCount())
            {
                if (vipLevel < 3)
                {
                    m_RedDiamondObj.SetActive(false);

                    // Text 30157 is a comma list; level 1 uses its first part and level 2 its
                    // second.
                    string[] costTexts = CDataMgr.GetText(30157).Split(',');
                    string costText = vipLevel == 1 ? costTexts[0] : costTexts[1];

                    m_CostLabel.text = string.Format(CDataMgr.GetText(30156), costText);
                }
                else
                {
                    m_RedDiamondObj.SetActive(true);
                    int cost = Client.VipMgr.GetVipByLevel(vipLevel).Cost;
                    m_CostLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3064), Helper.TransferNum(cost));
                }

                m_VipLabel.text = string.Format(CDataMgr.GetText(30135), vipLevel);

                m_LineFlow.RefreshNow(false);
            }    
        }
        Inited = true;
    }

    void AddPageRight()
    {
        WDBSheetLine pLine = CDataMgr.VipAward.GetData(vipLevel);
        if (pLine != null)
        {
            // Fills the fixed items array from the award row; the button is hidden when the level
            // has no award row.
            m_Item.AddItem(pLine, items, 1, 3);
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().gameObject.SetActive(true);
        }
        else
        {
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // On re-enable the button is hidden for levels without an award, and the items are
        // refilled only after the first build.
        if(vipLevel > 0)
        {
            WDBSheetLine pLine = CDataMgr.VipAward.GetData(vipLevel);
            if (pLine == null)
            {
                m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().gameObject.SetActive(false);
            }
            if(Inited)
            {
                AddPageRight();
            }
        }
    }

    void AddRightPrefab(string name, string icon, string param)
    {
        // At most six entries are placed, in a 3-column grid 82 units apart with rows 85 apart.
        // For example, index 4 lands at x = 0, y = -35.
        if (rightIndex < 6)
        {
            icons.Add(icon);

            Vector3 pos = new Vector3(-82 + 82 * (rightIndex % 3), 50 - 85 * (rightIndex / 3), 0);
            GameObject newObj = NGUITools.AddChild(m_RightPage, m_RightPrefab);
            newObj.transform.localPosition = pos;

            UITexture uiTex = newObj.GetComponentInChildren<UITexture>();
            uiTex.material = Singleton<TextureMgr>.Instance.GetMaterial(icon, uiTex, null);

            int num = System.Convert.ToInt32(param);
            // Counts above 10000 are shown in units of 10000 with integer division, so 25000
            // becomes "2w"; exactly 10000 stays "10000". Convert.ToInt32 throws on non-numeric
            // text.
            if(num > 10000)
            {
                param = string.Format("{0:d}w", num / 10000);
            }
            newObj.GetComponentInChildren<UILabel>().text = param;
            newObj.GetComponentInChildren<VipGiftCell>().content = name;

            rightIndex++;
        }        
    }

    void AddItemGift(string param1, string param2)
    {
        string[] items = param1.Split(';');
        for (int i = 0; i < items.Length; i++)
        {
            // Each ';' entry must be "itemId,count"; any entry without exactly two parts is
            // skipped.
            string[] temp = items[i].Split(',');
            if (temp.Length == 2)
            {
                //id
                int itemId = System.Convert.ToInt32(temp[0]);
                string strImg = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                string strName = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName);

                AddRightPrefab(strName, strImg, temp[1]);
            }
        }

        // A value of "-1" means no scene gifts. Otherwise it is a comma list of LargesseScene ids.
        if(!param2.Equals("-1"))
        {
            int num = 0;  //个数
            string path = string.Empty;
            string name = string.Empty;
            string[] srcItems = param2.Split(',');
            foreach(string src in srcItems)
            {
                int career = CDataMgr.LargesseScene.GetData<int>(System.Convert.ToInt32(src), 2);
                // An id counts if its column 2 value is -1 or equals the player's occupation.
                if (career == -1 || career == Client.ClientRole.occupation)
                {
                    num++;
                }

                // Name and icon come from the first id whose icon lookup gives a non-empty path.
                if(path.Equals(string.Empty))
                {
                    int itemId = CDataMgr.LargesseScene.GetData<int>(System.Convert.ToInt32(src), 4);
                    name = CDataMgr.LargesseScene.GetData<string>(System.Convert.ToInt32(src), 1);
                    path = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                }
            }

            AddRightPrefab(name, path, num.ToString());
        }
    }

    GameObject AddLeftPrefab(string text, bool isNewIcon)
    {
        if (!string.IsNullOrEmpty(text))
        {
            GameObject newObj = NGUITools.AddChild(m_VipInfoCon, m_LeftPrefab);
            // Rows stack 40 units apart from y = -10, so the third row (leftIndex 2) sits at y =
            // -90.
            newObj.transform.localPosition = new Vector3(30, -10 - 40 * leftIndex, 0);
            newObj.GetComponentInChildren<UILabel>().text = text;
            leftIndex++;
            return newObj;
        }
        return null;
    }

    void OnObtainVipGift()
    {
        // Level 0 never sends a claim request.
        if(vipLevel > 0)
        {
            CClientSendMessage.SendAwardVipGain(vipLevel);
        }
    }

    //领取礼包特效
    void DoLiziLogic()
    {
        ParticleSystem attackEffect = m_LingquLizi.GetComponent<ParticleSystem>();
        if (attackEffect != null)
        {
            float duration = attackEffect.duration;
            // The effect is shown now, and TweenWait calls CallBack after one particle duration to
            // hide it again.
            TweenWait.Begin(gameObject, CallBack, duration);
            m_LingquLizi.SetActive(true);
        }
    }

    void CallBack()
    {
        m_LingquLizi.SetActive(false);
    }

    //刷新领取奖励按钮
    void RefreshObtainBtn(int level)
    {
        // Every cell receives the event, so only the cell showing the claimed level updates its
        // button.
        if(vipLevel == level)
        {
            m_ObtainGiftBtn.SetText(CDataMgr.GetText(EClientText.E_CT_3029));
            m_ObtainGiftBtn.gameObject.GetComponent<UIImageButton>().enable = false;
            DoLiziLogic();
        }
    }
}
