/*
 * Drives the combine panel where a formula item and a required equipment go in and a new equipment
 * comes out. PutOrangeCombineMaterail picks a combine type, stores the manager, fills the material
 * cells and reads the luck. PutOrangeFormula then finds the target equipment in the cached data
 * list, checks the materials and fills in the needed equipment where it can. OnCombineBtn sends
 * the request only when the target id, the needed equipment and the materials are all set.
 * Handlers on Client.Instance events are attached in OnEnable and removed in OnDisable, so server
 * replies reach the panel only while it is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrangeCombineRightUIController : MonoBehaviour
{
    private const int CellSize = 423;
    private const int Space = 10;
    public OrangePutInCell FormulaCell;
    public EquipBaseItemCell EquipPreviewCell;
    public OrangePutInCell EquipNeedCell;
    public GameObject LabelFormula;
    public GameObject LabelPreview;
    public GameObject LabelEquipNeed;
    public UILabel[] MaterialName;
    public UILabel[] MaterialNum;
    public OrangeMaterialCell[] MaterialCell;
    public Transform ParticleParent;
    public UISlider OrangeLuckBar;
    public UILabel LuckBarValueLbl;
    public UISprite[] LuckBarValueSprite;

    /// <summary>
    /// Id of the equipment the placed formula produces. Zero means no formula has been resolved,
    /// and OnCombineBtn treats it as nothing selected.
    /// </summary>
    private int mCombineEquipID;
    /// <summary>
    /// Combine type chosen in PutOrangeCombineMaterail. It is the key for the luck map and for
    /// every manager lookup in this class.
    /// </summary>
    private int mCombineTypeId;
    private int mFormulaId;
    /// <summary>
    /// Equipment id the current formula needs as input. It is taken from the formula's combine
    /// data.
    /// </summary>
    private int mNeedEquipID;
    private OrangeCombineManager mCombineMgr;
    private List<OrangeCombineData> mOrangeDataList;


    //将要合成的装备
    private CItem mSeccussCombineItem;
    /// <summary>
    /// The two flags below both gate OnCombineBtn. PutOrangeFormula, PutOrangeCombineItem and
    /// OrangeCombineSuccess update them.
    /// </summary>
    private bool mIsEquipNeedSet = false;
    private bool mIsMaterailEnough = false;

    private List<GameObject> particleList = new List<GameObject>();


    /// <summary>
    /// Main-bag count of each material, filled by SetMaterialCell in the same index order as
    /// MaterialCell.
    /// </summary>
    private int[] mMaterailCount;

    private Vector3 mOrgPos;

    void Awake()
    {
        // Asks the server for luck values when the component is created. OnGetCombineLuck reads
        // the reply from Client.Instance.OrangeLuckMap.
        CClientSendMessage.SendOrangeComposeLuck();
    }

    private void OnEnable()
    {
        // The bar runs inverted: OnGetCombineLuck sets rawValue to 1 - luck/100, so a full bar
        // means zero luck. For example, luck 30 gives 0.7.
        OrangeLuckBar.sliderValue = 1.0f;
        LuckBarValueLbl.text = "0/100";
        // Colours up to three marker sprites with the luck-table colours for 50, 80 and 100. Any
        // further sprites keep their colour.
        for (int i = 0; i < LuckBarValueSprite.Length; i++)
        {
            switch (i)
            {
                case 0:
                    LuckBarValueSprite[i].color = GetColorFromCombineLuck(50);
                    break;
                case 1:
                    LuckBarValueSprite[i].color = GetColorFromCombineLuck(80);
                    break;
                case 2:
                    LuckBarValueSprite[i].color = GetColorFromCombineLuck(100);
                    break;
                default:
                    break;
            }
        }

        Client.Instance.OrangeCombine += OrangeCombineSuccess;
        Client.Instance.PutOrangeFormula += PutOrangeFormula;
        Client.Instance.PutOrangeCombineItem += PutOrangeCombineItem;
        Client.Instance.EquipResolveResult += EquipResolveResult;
        Client.Instance.OrangeCombineLuck += OnGetCombineLuck;
        Client.Instance.PutOrangeCombineMaterial += PutOrangeCombineMaterail;
    }

    private void OnGetCombineLuck()
    {
        int luck = 0;
        // TryGetValue leaves luck at 0 for a type with no entry. Luck 80 gives rawValue 0.2 and
        // the label "80/100".
        Client.Instance.OrangeLuckMap.TryGetValue(mCombineTypeId, out luck);
        OrangeLuckBar.rawValue = 1 - luck / 100f;
        LuckBarValueLbl.text = luck + "/100";
    }

    private Color GetColorFromCombineLuck(int luck)
    {
        // The luck value is used as the row key into the EquipCombineLuck table. The colour string
        // is converted with full alpha.
        string codeColor = CDataMgr.EquipCombineLuck.GetData<string>(luck, EquipCombineLuckTableField.Color);
        return ColorOperation.GetColorFromStr(codeColor, 1f);
    }
    void OnDisable()
    {
        Client.Instance.OrangeCombine -= OrangeCombineSuccess;
        Client.Instance.PutOrangeFormula -= PutOrangeFormula;
        Client.Instance.PutOrangeCombineItem -= PutOrangeCombineItem;
        Client.Instance.EquipResolveResult -= EquipResolveResult;
        Client.Instance.OrangeCombineLuck -= OnGetCombineLuck;
        Client.Instance.PutOrangeCombineMaterial -= PutOrangeCombineMaterail;
        // Empties the three slots so the next enable starts from a blank panel.
        FormulaCell.SetItem(null);
        EquipNeedCell.SetItem(null);
        EquipPreviewCell.SetItem(null);
    }

    void OnOneKeyPutInBtn()
    {
        // The placement runs only as the AutoPut VIP privilege action, inside this delegate.
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoPut, delegate ()
        {
#region 一键放入
            // Places the first main-bag formula whose id is in the current type's formula list.
            // This needs mCombineMgr and mCombineTypeId from PutOrangeCombineMaterail.
            List<CItem> itemList = Client.Inventory.GetMainBag().GetItemListByFunction(EquipFunctionType.ItemSecondLvTypeOrangeFormula);
            List<int> formulaIdList = new List<int>(mCombineMgr.GetFormulaIdListByType(mCombineTypeId));
            for (int i = 0; i < itemList.Count; i++)
            {
                if (formulaIdList.Contains(itemList[i].GetID()))
                {
                    PutOrangeFormula(itemList[i]);
                    break;
                }
            }

            // If the bag has no formula items, or none matched and the cell is still empty, the
            // formula shop opens and nothing else is placed.
            if (itemList.Count == 0 || FormulaCell.GetItem() == null)
            {
                FormulaCell.OpenShop();
                return;
            }

            //1.找装备栏
            List<CItem> itemEquipList = Client.Inventory.GetEquipBag().GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior);
            //2.找佣兵栏
            List<CItem> mercenaryItemList = new List<CItem>();
            foreach (CContainer bag in Client.Inventory.GetCurrentMercenaryBag())
            {
                foreach (CItem item in bag.GetEquipByQuality(2))
                {
                    mercenaryItemList.Add(item);
                }
            }

            itemEquipList = EquipBaseBagController.ItemListCombine(itemEquipList, mercenaryItemList);
            //3.找背包
            itemEquipList = EquipBaseBagController.ItemListCombine(itemEquipList, Client.Inventory.GetMainBag().GetItemListByFunction(EquipFunctionType.EquipSecondLvTypeWarrior));
            for (int i = 0; i < itemEquipList.Count; i++)
            {
                if (itemEquipList[i].GetID() == mNeedEquipID)
                {
                    PutOrangeCombineItem(itemEquipList[i]);
                    mIsEquipNeedSet = true;
                    break;
                }
                else
                {
                    mIsEquipNeedSet = false;
                }
            }
            // With no match, the slot shows a placeholder of the needed equipment marked as not
            // set.
            if (!mIsEquipNeedSet)
            {
                EquipNeedCell.IsEquipNeedSet = false;
                EquipNeedCell.SetItem(new CEquipItem(mNeedEquipID));
            }
            EquipNeedCell.gameObject.GetComponent<BoxCollider>().enabled = true;
#endregion
        });
        
    }

    void OnCombineBtn()
    {
        // The request carries the target equipment id and the unique item id (m_lItemID) of the
        // equipment in the need slot.
        if (mCombineEquipID != 0 && mIsEquipNeedSet && mIsMaterailEnough)
        {
            CClientSendMessage.SendOrangeComposeItem(mCombineEquipID, EquipNeedCell.GetItem().m_lItemID, 0);
        }
        else
        {
            // Prompt 41210 means no formula has been resolved. Prompt 1104 covers a missing
            // equipment or missing materials.
            if (mCombineEquipID == 0)
            {
                Client.DoTishiCentreSimple(41210);
            }
            else
            {
                Client.DoTishiCentreSimple(1104);
            }
        }
    }

    /// <summary>
    /// 放入合成配方(材料) 类型为沃夫装备
    /// </summary>
    void PutOrangeCombineMaterail(int combineId, OrangeCombineManager combineMgr)
    {
        // The id is written into the manager and read back as mCombineTypeId below.
        combineMgr.SelectCombineId = combineId;
        // The need slot's collider stays off until a formula is placed. All three slots and the
        // target id are reset for the new type.
        EquipNeedCell.gameObject.GetComponent<BoxCollider>().enabled = false;
        EquipNeedCell.SetItem(null);
        FormulaCell.SetItem(null);
        EquipPreviewCell.SetItem(null);
        mCombineEquipID = 0;

        // Shows the hint labels again because every slot is now empty.
        GameObjectOperator.SetGameObjectActive(LabelEquipNeed);
        GameObjectOperator.SetGameObjectActive(LabelFormula);
        GameObjectOperator.SetGameObjectActive(LabelPreview);
        mCombineTypeId = combineMgr.SelectCombineId;
        mCombineMgr = combineMgr;
        // SetMaterialCell reads mCombineMgr and mCombineTypeId, so both must be assigned before
        // this call. It also refreshes mOrangeDataList, which PutOrangeFormula searches.
        SetMaterialCell();
        // The formula slot gets the type id as PassData and is marked as not holding equipment.
        FormulaCell.PassData = mCombineTypeId;
        FormulaCell.IsEquip = false;
        // Refreshes the luck bar for the newly selected type.
        OnGetCombineLuck();
    }

    /// <summary>
    /// 放入合成装备配方
    /// </summary>
    /// <param name="item">item</param>
    void PutOrangeFormula(CItem item)
    {
        // Cleared first, so the need flag is true afterwards only if a fitting equipment gets
        // placed below.
        mIsEquipNeedSet = false;
        FormulaCell.CloseBag();
        mFormulaId = item.GetID();
        CEquipItem itemFormula = new CEquipItem(item.GetID());
        FormulaCell.SetItem(itemFormula);
        // The first data entry whose formula id matches gives the target. With no match,
        // mCombineEquipID keeps its earlier value.
        for (int i = 0; i < mOrangeDataList.Count; i++)
        {
            if (mOrangeDataList[i].GetFormulaID() == mFormulaId)
            {
                mCombineEquipID = mOrangeDataList[i].GetComebineEquipId();
                break;
            }
        }

        //显示装备框
        CEquipItem previewItem = new CEquipItem(mCombineEquipID);
        previewItem.m_lItemID = 1;
        EquipPreviewCell.SetItem(previewItem);

        //检测材料
        OrangeCombineData matData = mCombineMgr.GetOrangeDataByEquipID(mCombineTypeId, mCombineEquipID);
        // Materials are checked only when a target was found. Enough means every material passes
        // IsMaterialEnough, and each count label replaces the "n/?" text from SetMaterialCell.
        if (mCombineEquipID != 0)
        {
            mIsMaterailEnough = true;
            for (int i = 0; i < MaterialCell.Length; i++)
            {
                string matDataStr = matData.GetMaterialCountStr(mCombineTypeId, i);
                mIsMaterailEnough = mIsMaterailEnough && matData.IsMaterialEnough(mCombineTypeId, i);
                MaterialNum[i].text = matDataStr;
            }
        }

        // The needed equipment id becomes the need slot's PassData, and the slot is marked as
        // holding equipment.
        mNeedEquipID = mCombineMgr.GetOrangeDataByEquipID(mCombineTypeId, mCombineEquipID).GetNeedEquipId();
        EquipNeedCell.PassData = mNeedEquipID;
        EquipNeedCell.IsEquip = true;
        // The first fitting equipment from the bag is placed. Otherwise the slot shows a
        // placeholder of the needed id with IsEquipNeedSet still false.
        List<CItem> fitList = mCombineMgr.GetFitEquipFromBag(mNeedEquipID);
        if (fitList.Count > 0)
        {
            PutOrangeCombineItem(fitList[0]);
            mIsEquipNeedSet = true;
        }
        else
        {
            CEquipItem needItem = new CEquipItem(matData.GetNeedEquipId());
            EquipNeedCell.IsEquipNeedSet = mIsEquipNeedSet;
            EquipNeedCell.SetItem(needItem);
            EquipNeedCell.SetItemBackSpriteColor();
        }

        // All three slots now have content, so their hint labels are hidden.
        GameObjectOperator.SetGameObjectUnActive(LabelFormula);
        GameObjectOperator.SetGameObjectUnActive(LabelPreview);
        GameObjectOperator.SetGameObjectUnActive(LabelEquipNeed);

        // Opens the need slot to clicks now that a formula defines what it needs.
        EquipNeedCell.gameObject.GetComponent<BoxCollider>().enabled = true;

    }

    /// <summary>
    /// 放入合成装备材料
    /// </summary>
    /// <param name="item">item</param>
    void PutOrangeCombineItem(CItem item)
    {
        // Called by the auto-fill paths here and as the PutOrangeCombineItem event handler. It
        // always marks the need slot as set.
        GameObjectOperator.SetGameObjectUnActive(LabelEquipNeed);
        EquipNeedCell.CloseBag();
        mIsEquipNeedSet = true;
        EquipNeedCell.IsEquipNeedSet = mIsEquipNeedSet;
        EquipNeedCell.SetItem(item);
    }

    void OrangeCombineSuccess(CItem item)
    {
        // Clears both input slots and shows the result in the preview slot.
        mSeccussCombineItem = item;
        EquipNeedCell.SetItem(null);
        FormulaCell.SetItem(null);

        EquipPreviewCell.SetItem(mSeccussCombineItem);

        GameObjectOperator.SetGameObjectActive(LabelFormula);
        GameObjectOperator.SetGameObjectActive(LabelEquipNeed);

        // When the result lies in bag 8 or in bag 24 plus the current mercenary slot id, the city
        // model is updated. A weapon id goes as the third argument, a body id as the second, and
        // other parts are skipped. Any other bag adds the result as an award equipment.
        int slot = InventoryFormula.GetBag(mSeccussCombineItem.m_nSlot);
        if (slot == 8 || slot == 24 + Client.MercenaryMgr.CurMercenarySlotId)
        {
            int equipType = mSeccussCombineItem.Const.GetData<int>(CEquipTableField.PartID);
            if (equipType == EquipSlot.WEAPON)
            {
                Client.DoCityEquip(Client.ClientRole.role_id, 0, mSeccussCombineItem.GetID());
            }
            else if (equipType == EquipSlot.BODY)
            {
                Client.DoCityEquip(Client.ClientRole.role_id, mSeccussCombineItem.GetID(), 0);
            }
        }
        else
        {
            Client.Instance.AddAwardEquip(mSeccussCombineItem as CEquipItem);
        }

        // Resets the panel to the type-selected state: no target, need slot locked, material
        // counts read again from the bag.
        mIsEquipNeedSet = false;
        EquipNeedCell.gameObject.GetComponent<BoxCollider>().enabled = false;
        SetMaterialCell();
        mCombineEquipID = 0;
    }

    void SetMaterialCell()
    {
        // The list is cached in mOrangeDataList for PutOrangeFormula. With an empty list the
        // material labels keep their earlier contents.
        List<OrangeCombineData> dataList = mCombineMgr.GetItemListByType(mCombineTypeId);
        mOrangeDataList = dataList;
        if (dataList.Count > 0)
        {
            // The first entry's needed item ids fill the material rows. MaterialCell, MaterialName
            // and MaterialNum must have matching indices.
            OrangeCombineData itemData = dataList[0];
            CContainer bag = Client.Inventory.GetMainBag();

            mMaterailCount = new int[MaterialCell.Length];
            for (int i = 0; i < MaterialCell.Length; i++)
            {
                int matID = itemData.GetNeedItemID(i);
                CItem item = new CItem(matID);

                MaterialName[i].text = item.GetName();
                MaterialName[i].color = CItemProto.QualityColor[item.GetQuality()];
                mMaterailCount[i] = bag.GetItemCountByItemId(item.GetID());
                // The required amount is unknown until a formula is placed. A bag count of 3 shows
                // as "3/?".
                MaterialNum[i].text = (mMaterailCount[i].ToString() + "/?");
                MaterialCell[i].SetItem(item);
            }
        }
    }

    /// <summary>
    /// Builds one prompt from the resolve awards. Type 3 adds the item's coloured name*count, type
    /// 2 adds the gold text*param1, and other types are skipped.
    /// </summary>
    void EquipResolveResult(List<net_protocol.PBAward> resultList)
    {
        string resolveStr = CDataMgr.GetText(41402);
        for (int i = 0; i < resultList.Count; i++)
        {
            net_protocol.PBAward award = resultList[i];
            if (award.type == 3)
            {
                int matID = (int)award.param1;
                CItem item = new CItem(matID);
                resolveStr += item.GetColorName();
                resolveStr += "*";
                resolveStr += award.param2;
                resolveStr += " ,";
            }

            if (award.type == 2)
            {
                resolveStr += ColorOperation.MakeGoldColor(CDataMgr.GetText(3004));
                resolveStr += "*";
                resolveStr += award.param1;
                resolveStr += " ,";
            }
        }
        
        // Each entry ends with " ,", and removing the last character leaves a trailing space. One
        // item award with count 2 gives the 41402 text plus "name*2 ".
        Client.DoTishiCentre(0, resolveStr.Remove(resolveStr.Length - 1));
    }


    /// <summary>
    /// Opens the luck-feeding popup under ParticleParent at z -15. mCombineTypeId is assigned right
    /// after AddChild, before the popup's Start reads it.
    /// </summary>
    void OnEatEquipForLuck()
    {
        string path = "Prefab/UI/Orange/OrangeEatEquipUI";
        GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
        GameObject go = NGUITools.AddChild(ParticleParent.gameObject, prefab);
        go.transform.localPosition = new Vector3(0, 0, -15);
        OrangeEatEquipUIController EatEquipUI = go.GetComponent<OrangeEatEquipUIController>();
        EatEquipUI.mCombineTypeId = mCombineTypeId;
    }

    void OnQuestionTips()
    {
        // Opens the help tip for text 42009 with the single parameter 40374.
        int textID = 42009;
        List<int> param = new List<int>();
        param.Add(40374);
        Client.DoOpenQuestionTips(textID, param);
    }
}
