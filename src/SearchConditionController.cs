/*
 * Holds the filter state of a search panel: input text, quality, equipment part, prefix grade,
 * level and price order. Each has add and decrease handlers that cycle it round its range and
 * redraw its label. Start retargets every child button at this object, so these handlers receive
 * the button messages. OnSearchBtn asks the parent to search, and the parent then reads the public
 * properties and GetInputStr.
 */
using UnityEngine;

public class SearchConditionController : MonoBehaviour
{
    /// <summary>
    /// Quality cycles within 4..7 and never stops on YellowQuality (6); it starts at 5.
    /// </summary>
    const int MinQuality = 4;
    const int MaxQuality = 7;
    const int YellowQuality = 6;
    /// <summary>
    /// -1 for the part and 0 for the prefix grade mean no limit.
    /// </summary>
    const int NoPartLimite = -1;
    const int NoPreLevelLimite = 0;
    const int LevelPerAdd = 10;
    const int MinLevel = 40;
    public UILabel mInputLbl;
    int mQualitySelect = 5;
    public UILabel mQualityLbl;
    int mPartSelect = NoPartLimite;
    public UILabel mPartLbl;

    public UILabel mPrefixLevelLbl;
    int mPrefixLevelSelect = 0;
    /// <summary>
    /// The prefix selection is 1-based into this array, so valid values run from 0 (no limit) to
    /// Length.
    /// </summary>
    string[] PrefixName = new string[]{"SS","S","A","B"};

    int mLevelSelect = MinLevel;
    /// <summary>
    /// Read from game config index 96 in Start; it stays 0 until then.
    /// </summary>
    int MaxLevel;
    public UILabel mLevelLbl;
    public UILabel mPriceLbl;
    int mOrderSelect = 0;

    string mOrgStr = string.Empty;

    public int Quality { get { return mQualitySelect; } }
    public int Part { get { return mPartSelect; } }
    public int PrefixLevel { get { return mPrefixLevelSelect; } }
    public int Level { get { return mLevelSelect; } }
    public int Order { get { return mOrderSelect; } }

    void OnSearchBtn()
    {
        transform.parent.SendMessage("OnConditionSearch", SendMessageOptions.DontRequireReceiver);
    }
    void Awake()
    {
        // The placeholder is set in Awake so Start can record it as mOrgStr before any user edit.
        mInputLbl.text = CDataMgr.GetText(15016);
    }
    void Start()
    {
        MaxLevel = CDataMgr.GetGameConfigByIndex(96);

        mOrgStr = mInputLbl.text;
        UIButtonMessage[] btns = this.GetComponentsInChildren<UIButtonMessage>(true);
        // Each collider grows by 10 in width and height, while its depth shrinks by 100.
        Vector3 buttonColliderOffset = new Vector3(10, 10, -100);
        for (int i = 0; i < btns.Length; i++)
        {
            // Includes inactive children, so buttons shown later also send their messages here.
            btns[i].target = this.gameObject;
            BoxCollider boxCollider = btns[i].GetComponent<BoxCollider>();
            boxCollider.size += buttonColliderOffset;
        }
        RefreshLevelLbl();
        RefreshPartLbl();
        RefreshPriceOrder();
        RefreshSelectQuality();
        RefreshSelectPrefixLevel();
    }
    void OnClose()
    {
        GameObjectOperator.SetGameObjectUnActive(this.gameObject);
    }
    public string GetInputStr()
    {
        // Input still equal to the placeholder counts as no text filter and yields an empty
        // string.
        if (!mInputLbl.text.Equals(mOrgStr))
        { return mInputLbl.text; }
        else
        { return string.Empty; }
    }
    #region Select Quality
    void OnAddQuality()
    {
        // Adding from 5 reaches 6, which is skipped to 7. Adding again wraps to 4. Decreasing from
        // 7 gives 6, skipped to 5.
        if (mQualitySelect < MaxQuality)
        { mQualitySelect++; }
        else
        { mQualitySelect = MinQuality; }
        if (mQualitySelect == YellowQuality)
        { mQualitySelect++; }
        RefreshSelectQuality();
    }
    void OnDecreaseQuality()
    {
        if (mQualitySelect > MinQuality)
        { mQualitySelect--; }
        else
        { mQualitySelect = MaxQuality; }
        if (mQualitySelect == YellowQuality)
        { mQualitySelect--; }
        RefreshSelectQuality();
    }
    void RefreshSelectQuality()
    {
        mQualityLbl.text = ColorOperation.GetColorNameByQuality(mQualitySelect);
        mQualityLbl.color = ColorOperation.GetColorByQuality(mQualitySelect);
    }
    #endregion
    #region Select Part
    void OnAddPartId()
    {
        // The part cycles from -1 (no limit) up to EquipSlot.RUNE and then wraps back to -1.
        if (mPartSelect < EquipSlot.RUNE)
        { mPartSelect++; RefreshPartLbl(); }
        else
        { mPartSelect = NoPartLimite; RefreshPartLbl(); }
    }
    void OnDecreasePartId()
    {
        if (mPartSelect > NoPartLimite)
        { mPartSelect--; RefreshPartLbl(); }
        else
        { mPartSelect = EquipSlot.RUNE; RefreshPartLbl(); }
    }
    void RefreshPartLbl()
    {
        if (mPartSelect == NoPartLimite)
        { mPartLbl.text = CDataMgr.GetText(15018); }
        else
        { mPartLbl.text = CDataMgr.EquipMasterICON.GetData<string>(mPartSelect, WDB_MasterIconField.PartName); }
    }
    #endregion
    #region Select PrefixLevel
    void OnAddPrefixLevel()
    {
        // Adding from 4 ("B") wraps to 0; decreasing from 0 wraps to 4.
        if (mPrefixLevelSelect < PrefixName.Length)
        { mPrefixLevelSelect++; RefreshSelectPrefixLevel(); }
        else
        { mPrefixLevelSelect = 0; RefreshSelectPrefixLevel(); }
    }
    void OnDecreasePrefixLevel()
    {
        if (mPrefixLevelSelect > 0)
        { mPrefixLevelSelect--; RefreshSelectPrefixLevel(); }
        else
        { mPrefixLevelSelect = PrefixName.Length; RefreshSelectPrefixLevel(); }
    }
    void RefreshSelectPrefixLevel()
    {
        if (mPrefixLevelSelect == NoPreLevelLimite)
        { mPrefixLevelLbl.text = CDataMgr.GetText(41312); }
        else
        { mPrefixLevelLbl.text = PrefixName[mPrefixLevelSelect-1]; }
    }
    #endregion
    #region Select Level
    void OnAddLevel()
    {
        // With MaxLevel 75, adding goes 40, 50, 60, 70 and then wraps to 40, because 80 exceeds
        // 75.
        int i = mLevelSelect + LevelPerAdd;
        if (i <= MaxLevel)
        { mLevelSelect += LevelPerAdd; RefreshLevelLbl(); }
        else
        { mLevelSelect = MinLevel; RefreshLevelLbl(); }
    }
    void OnDecreaseLevel()
    {
        // With MaxLevel 75, decreasing from 40 wraps to 75, then gives 65, 55 and 45, so levels
        // off the 40 + 10k grid can appear.
        int i = mLevelSelect - LevelPerAdd;
        if (i >= MinLevel)
        { mLevelSelect -= LevelPerAdd; RefreshLevelLbl(); }
        else
        { mLevelSelect = MaxLevel; RefreshLevelLbl(); }
    }
    void RefreshLevelLbl()
    {
        mLevelLbl.text = mLevelSelect + CDataMgr.GetText(41106);
    }
    #endregion
    #region PriceOrder
    void OnAddPriceOrder()
    {
        // The order toggles between 0 and 1.
        mOrderSelect++;
        mOrderSelect %= 2;
        RefreshPriceOrder();
    }
    void OnDecreaseOrder()
    {
        mOrderSelect--;
        mOrderSelect = (mOrderSelect == -1) ? 1 : mOrderSelect;
        RefreshPriceOrder();
    }
    void RefreshPriceOrder()
    {
        // Shows text 41104 for order 0 and text 41105 for order 1.
        mPriceLbl.text = CDataMgr.GetText(41104 + mOrderSelect);
    }
    #endregion
}
