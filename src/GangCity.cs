/*
 * St_GangCity holds one city's configuration, and GangCity is a page-view cell that displays it.
 * SetCellData binds a city, reads its state from Client.GangCityMgr, loads background and head
 * textures by the city's CustomsID, writes the name and a state text, and highlights the cell when
 * it matches GangCityUI's current city. A click reports the city and its state to GangCityUI's
 * handler and moves the highlight to this cell among its siblings. Texture names are kept so that
 * OnDestroy can release them.
 */
using UnityEngine;

public class St_GangCity
{
    public string cityName;
    public string icon_UnActive;
    public string icon_Active;
    public string icon_Widths;
    public string icon_Heights;
    public string OpenTime;
    public string bidTimeDec;
    public string dendfit;
    public string HoldTime;
    public int pos_X;
    public int pos_Y;
    public int cityLevel;
    /// <summary>
    /// Base auction price; GangAuction uses it as the minimum bid when no gang has bid yet.
    /// </summary>
    public int cityMoney;
    public int cityAcStopTime;
    public int readTime;
    public int CustomsID;
    public int Sequence;
    /// <summary>
    /// Minimum gang level needed to bid on this city in GangAuction.
    /// </summary>
    public int unLockLevel;
    public int cityId;
    /// <summary>
    /// Multiplier that GangAuction applies to the second-highest bid when it computes the next
    /// minimum bid.
    /// </summary>
    public float cityAuMoneyLv;
}

public class GangCity : BasePageViewCell
{
    public UITexture m_HeadTex;
    public UITexture m_BackIcon;

    public UILabel gang_name;
    public UILabel city_name;
    public UILabel bid_Time_Dec;

    public GameObject m_SelectBg;

    Material m_HeadMat ;
    Material m_BackMat ;

    string backName;
    string headName;


    public int CurTime
    {
        get { return mCurTime; }
        set { mCurTime = value; }
    }
    private int mCurTime;
    //数据
    private St_GangCity mGangCity;

    public St_GangCity STGangCity
    {
        get { return mGangCity; }
        set { mGangCity = value; }
    }

    private GangCityState mCityState;

    public delegate void OnClickHandle(St_GangCity city, GangCityState state);
    private OnClickHandle mClickHandle;

    public override void SetCellData(object cellData)
    {
 
        // Cells are reused, so the selected flag and highlight are recomputed on every bind
        // against GangCityUI's current city.
        mGangCity = cellData as St_GangCity;
        InitData();

        if (GangCityUI.m_Self.CurrSelectCity != null && GangCityUI.m_Self.CurrSelectCity.cityId == mGangCity.cityId)
        {
            check = true;
            m_SelectBg.SetActive(true);
        }
        else
        {
            check = false;
            m_SelectBg.SetActive(false);
        }
    }

    public void InitData()
    {
        // The handler and state are captured at bind time, so a click reports the state read by
        // the last SetCellData.
        mClickHandle = GangCityUI.m_Self.ClickHandle;
        mCityState = Client.GangCityMgr.GetCityState(mGangCity.cityId);

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        CreateItem();
        SwitchGangCityUI();
    }
#region
    private void CreateItem()
    {
        // Texture paths come from the PerBattleMap table keyed by CustomsID; an empty path leaves
        // the texture as it was, and the names are kept for release in OnDestroy.
        backName = CDataMgr.PerBattleMap.GetData<string>(mGangCity.CustomsID, WDB_PerBattle.PrintPath);
        if (string.IsNullOrEmpty(backName)== false)
        {
            m_BackIcon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(backName, m_BackIcon, TextureMgr.TextureResizeType.NotResize, false, ".jpg");
        }

        headName = CDataMgr.PerBattleMap.GetData<string>(mGangCity.CustomsID, WDB_PerBattle.HeadPath);
        if (string.IsNullOrEmpty(headName ) == false)
        {
           m_HeadTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(headName, m_HeadTex, TextureMgr.TextureResizeType.NotResize, false, ".jpg");
        }
    }
#endregion
    #region 界面切换
    void SwitchGangCityUI()
    {
        string cityname = mGangCity.cityName;
        if (mCityState == GangCityState.TERRITORY_STATE_OCCUPIED)
        {
            // Occupied cities append the owner gang's name inside an NGUI colour tag.
            cityname += string.Format("[b9b0da]({0})[-]", Client.GangCityMgr.GetCityGangName(mGangCity.cityId));
        }
        city_name.text = cityname;

        // Locked and occupied cities show their opening time, the other listed states show table
        // text, and any unlisted state leaves the label unchanged.
        switch (mCityState)
        {
            case GangCityState.TERRITORY_STATE_LOCK:
            case GangCityState.TERRITORY_STATE_OCCUPIED:
                bid_Time_Dec.text = STGangCity.OpenTime;     //开放时间
                break;
            case GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING:
                bid_Time_Dec.text = CDataMgr.GetText(9045);    //竞标中
                break;
            case GangCityState.TERRITORY_STATE_READY_FOR_BATTLE:
                bid_Time_Dec.text = CDataMgr.GetText(7065);
                break;
            case GangCityState.TERRITORY_STATE_BATTLE:
                bid_Time_Dec.text = CDataMgr.GetText(4109);
                break;
        }
        if (mCityState != GangCityState.TERRITORY_STATE_OCCUPIED)
        {
        }
    }
    #endregion
    #region 按钮方法
    void OnClick()
    {
        if (mClickHandle != null)
        {
            mClickHandle(mGangCity,mCityState);
        }

        // Only cells under the same parent are updated: the clicked cell is highlighted and
        // checked, and every other one is cleared.
        GangCity[] array = transform.parent.GetComponentsInChildren<GangCity>();
        for (int i = 0; i < array.Length; i++)
        {
            array[i].m_SelectBg.SetActive(array[i] == this);
            array[i].check = array[i] == this;
        }
    }
    #endregion

    public bool check
    {
        get;
        set;
    }

    void OnDestroy()
    {
        if (string.IsNullOrEmpty(backName) == false)
        {
            Singleton<TextureMgr>.Instance.ReleaseMaterial(backName);
        }
        if (string.IsNullOrEmpty(headName) == false)
        {
            Singleton<TextureMgr>.Instance.ReleaseMaterial(headName);
        }
    }
}
