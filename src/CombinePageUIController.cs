/*
 * Shows one combine recipe as a before/after pair: the source item's name, icon, held count and
 * count text beside the result item's name, icon, count and combinable-count text, plus an effect
 * text for each side. SetCombineData stores the recipe and redraws, and RefreshUI does nothing
 * until a recipe has been set. While enabled, the component listens to four client events and
 * redraws after each; the compose and gem-merge events also play the combine effect on the result
 * cell. Gem recipes list each gem's attributes line by line, while other recipes use the recipe's
 * own before and after descriptions.
 */
using UnityEngine;
using System.Collections;

public class CombinePageUIController : MonoBehaviour {

    public UILabel mPreName;
    public EquipBaseItemCell mPreItemCell;
    public UILabel mPreNumLbl;

    public UILabel mNextName;
    public EquipBaseItemCell mNextItemCell;
    public UILabel mNextNumLbl;

    public UILabel mPreEffectLbl;
    public UILabel mNextEffectLbl;

    /// <summary>
    /// Stays null until SetCombineData runs, so refreshes triggered by OnEnable or by events before
    /// then return early.
    /// </summary>
    private ItemCombineData mCombineData = null;//当前的数据
    /// <summary>
    /// Copied from the recipe in SetCombineData and only read in SetBottomInfo to pick the gem or
    /// the description branch.
    /// </summary>
    private bool mIsGem;

    void OnEnable()
    {
        // Redraws immediately and again one frame later through WaitToRefreshUI.
        RefreshUI();
        StartCoroutine(WaitToRefreshUI());
        // Each subscription here has a matching removal in OnDisable, so a disabled page stays
        // detached from the singleton client.
        Singleton<Client>.Instance.InventoryChange += RefreshUI;
        Singleton<Client>.Instance.ItemComposeResult += ItemComposeResult;
        Singleton<Client>.Instance.GemMerge += HandleGemMerge;
        Singleton<Client>.Instance.ItemCombineOneKeyEve += ItemCombineOneKeyEve;
    }


    void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshUI;
        Singleton<Client>.Instance.ItemComposeResult -= ItemComposeResult;
        Singleton<Client>.Instance.GemMerge -= HandleGemMerge;
        Singleton<Client>.Instance.ItemCombineOneKeyEve -= ItemCombineOneKeyEve;
    }

    /// <summary>
    /// gemId is ignored; the whole page is redrawn from the stored recipe.
    /// </summary>
    void HandleGemMerge(int gemId)
    {
        GameObjectOperator.PlayGemCombineEffect(mNextItemCell.gameObject, Vector3.one);
        RefreshUI();
    }

    void ItemCombineOneKeyEve()
    {
        // Uses the same prompt call as ItemComposeResult but plays no effect before redrawing.
        Client.DoTishiCentreSimple(40359, 1);
        RefreshUI();
    }

    void ItemComposeResult()
    {
        Client.DoTishiCentreSimple(40359, 1);
        GameObjectOperator.PlayGemCombineEffect(mNextItemCell.gameObject, Vector3.one);
        RefreshUI();
    }

    IEnumerator WaitToRefreshUI()
    {
        // Yielding 0 suspends the coroutine for one frame, so this second RefreshUI runs on the
        // next frame.
        yield return 0;
        RefreshUI();
    }

    /// <summary>
    /// 设置合成的数据
    /// </summary>
    /// <param name="combineData"></param>
    public void SetCombineData(ItemCombineData combineData)
    {
        mCombineData = combineData;
        mIsGem = mCombineData.IsGem;
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (mCombineData == null)
        {
            return;
        }

        // Both items are rebuilt as new CItem objects from their ids on every refresh, so counts
        // and names always come from the current recipe state.
        int curId = mCombineData.GetItemId();
        CItem curItemData = new CItem(curId);//当前物品
        mPreName.text = curItemData.GetName();
        mPreItemCell.SetItem(curItemData);//设置当前物品信息
        mPreItemCell.SetItemCount(mCombineData.GetItemCount());
        mPreNumLbl.text = mCombineData.GetItemCountStr();//当前装备信息

        int nextId = mCombineData.GetNextId();
        CItem nextItemData = new CItem(nextId);//合成的物品
        mNextItemCell.SetItem(nextItemData);//设置合成物品信息
        mNextItemCell.SetItemCount(mCombineData.GetNextItemCount());
        mNextName.text = nextItemData.GetName();
        mNextNumLbl.text = mCombineData.GetCountCanCombineStr();//合成后信息

        SetBottomInfo();//显示属性信息
 
    }


    private void SetBottomInfo()
    {
        if (mIsGem)
        {
            CItem curItem = new CItem(mCombineData.GetItemId());
            CItem nextItem = new CItem(mCombineData.GetNextId());
            ConstantEquipAttribOne vCurData = null;
            ConstantEquipAttribOne vNextData = null;
            string curStr = string.Empty;
            string nextStr = string.Empty;
            // Attribute texts are joined with a newline between entries and none after the last,
            // e.g. two attributes give "A\nB"; an empty list leaves an empty string and blanks the
            // label.
            if (curItem.GemConst.Attribute.Count > 0)
            {
                for (int i = 0; i < curItem.GemConst.Attribute.Count; i++)
                {
                    vCurData = curItem.GemConst.Attribute[i] as ConstantEquipAttribOne;
                    curStr += vCurData.PackDisplayStringPercent();
                    if (i != curItem.GemConst.Attribute.Count - 1)
                    {
                        curStr += "\n";
                    }
                }
            }
            if (nextItem.GemConst.Attribute.Count > 0)
            {
                for (int i = 0; i < nextItem.GemConst.Attribute.Count; i++)
                {
                    vNextData = nextItem.GemConst.Attribute[i] as ConstantEquipAttribOne;
                    nextStr += vNextData.PackDisplayStringPercent();
                    if (i != nextItem.GemConst.Attribute.Count - 1)
                    {
                        nextStr += "\n";
                    }
                }
            }
            mPreEffectLbl.text = curStr;
            mNextEffectLbl.text = nextStr;
        }
        else
        {
            // Non-gem recipes take both texts directly from the recipe.
            mPreEffectLbl.text = mCombineData.GetPreDesc();
            mNextEffectLbl.text = mCombineData.GetNextDesc();
        }
    }
}
