/*
 * Shows one purchasable gang-battle buff: InitiateData fills the icon, description, price and
 * currency icon from a table row, and onGangGvGBufferChange redraws the "name(owned/max)" label
 * and the buy button's state. That redraw runs once in Start and again whenever the client raises
 * GangGvGBufferChange. Clicking buy opens a confirmation box whose text depends on the currency
 * type, and confirming sends a buy request for bufferId in the current PvP scene.
 */
using UnityEngine;
public class AssistItemController : MonoBehaviour
{
    /// <summary>
    /// Used only as the denominator in the name label; nothing here compares a count against it.
    /// </summary>
    const int mMaxNum = 1;
    public UITexture mIconTex;
    public UILabel mItemNameLbl;
    public UILabel mIntroLbl;
    public UILabel mPriceLbl;
    public UISprite mPriceIcon;
    public GameObject mbuyBtn;
   
    private int bufferId;
    private int costNum;
    private int type;
    private string bufferName;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed item is not left on the
        // client's event.
        Client.Instance.GangGvGBufferChange += new Client.OnGangGvGBufferChange(onGangGvGBufferChange);
    }
    void Start()
    {
        Button.SetDelegateToButton(mbuyBtn, delegate()
        {
            OnBuyAssitItem();
        });

        // Start runs after the shop's InitiateData call, so bufferName and bufferId are already
        // set for this first draw.
        onGangGvGBufferChange();
    }
    private void OnDestroy()
    {
        Client.Instance.GangGvGBufferChange -= new Client.OnGangGvGBufferChange(onGangGvGBufferChange);
    }
    
	void InitiateData(WDBSheetLine lineData)
	{
        if (lineData == null)
        {
		    return;
        }

        bufferName = lineData.GetData<string>(WDB_GangGvGAssistItem.BuffWares_Name);
        mIntroLbl.text = lineData.GetData<string>(WDB_GangGvGAssistItem.Describe);
        costNum = lineData.GetData<int>(WDB_GangGvGAssistItem.Contribution);
        mPriceLbl.text = costNum.ToString();

        bufferId = lineData.GetData<int>(WDB_GangGvGAssistItem.BuffWares_ID);
        // This value picks both the price icon and the confirmation text; any value other than 1
        // or 2 takes the third branch.
        type = lineData.GetData<int>(WDB_GangGvGAssistItem.Money);
        if(type == 1)
        {
            mPriceIcon.spriteName="goldmoney";
        }
        else if(type == 2)
        {
            mPriceIcon.spriteName = "diamond";
        }
        else
        {
            mPriceIcon.spriteName = "diamond_red";
        }

        string url = lineData.GetData<string>(WDB_GangGvGAssistItem.Icon);
        TextureMgr.Instance.GetMaterialSkill(url, mIconTex);
	}

    void onGangGvGBufferChange()
    {
        if (Client.GangGvGMgr == null || Client.GangGvGMgr.mBufferList == null)
        {
            return;
        }

        int num = 0;
        bool isEnable = false;
        // Linear search by id; the first match wins.
        for (int i = 0;i < Client.GangGvGMgr.mBufferList.Count;i++)
        {
            if(Client.GangGvGMgr.mBufferList[i].id == bufferId)
            {
                num = Client.GangGvGMgr.mBufferList[i].num;
                isEnable = true;
                break;
            }
        }

        mItemNameLbl.text = bufferName + "(" + num + "/" + mMaxNum + ")";
        // The button is disabled whenever an entry with this id exists, whatever its num; with no
        // entry the label reads "(0/1)" and buying is allowed.
        mbuyBtn.GetComponent<UIImageButton>().enable = !isEnable;
    }

    void OnBuyAssitItem()
    {
        // When the network limit is on, buying is refused unless the device is on a local-area
        // connection.
        if (GameDefine.IsLimitNetwork && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Client.DoTishiCentreSimple(47134, 1);
            return;
        }
        if (type == 1)
        {
            MessageBox.JustShow(string.Format(CDataMgr.GetText(47389), costNum), new MessageBox.OnOK(OnConfrimBuy), null);
        }
        else if (type == 2)
        {
            MessageBox.JustShow(string.Format(CDataMgr.GetText(47387), costNum), new MessageBox.OnOK(OnConfrimBuy), null);
        }
        else
        {
            MessageBox.JustShow(string.Format(CDataMgr.GetText(47388), costNum), new MessageBox.OnOK(OnConfrimBuy), null);
        }
    }

    void OnConfrimBuy()
    {
        // Sends the id read from the table row together with the current PvP scene id.
        CClientSendMessage.SendBufferBuy(Client.PvpMgr.CurSceneId,bufferId);
    }
    void Destroy()
    {
        Button.RemoveDelegateToButton(mbuyBtn);

    }
}
