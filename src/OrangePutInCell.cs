/*
 * Slot cell for putting an equipment piece or a formula into the orange combine. On a formula slot
 * with no fitting formula in the bag, a click opens the honor shop. Otherwise it opens a bag
 * prefab under Anchor while wk is null, or shows a tooltip. The bag gets its filter through static
 * fields on OrangeBagController, and it is destroyed whenever the cell is disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OrangePutInCell : EquipBaseItemCell
{
    public GameObject Anchor;

    /// <summary>
    /// Holds the needed equipment id when IsEquip is true and the equipment type otherwise; OpenBag
    /// passes it on the same way.
    /// </summary>
    [HideInInspector]
    public int PassData;

    [HideInInspector]
    public bool IsEquip = false;

    /// <summary>
    /// When this is false on an equipment slot, SetUseMask darkens the icon.
    /// </summary>
    [HideInInspector]
    public bool IsEquipNeedSet = false;

    GameObject mBag;

	OrangeCombineManager mOrangeCM;

    GameObject mHonorShop;

    /// <summary>
    /// Local position of the bag relative to Anchor.
    /// </summary>
    static Vector3 BagPos = new Vector3(-158.0f, 118.6f, -16.0f);

    void Start()
    {
		// OnClick and DoAddCustomToolTipsBtn use this manager, so both rely on Start having run
		// first.
		mOrangeCM = new OrangeCombineManager();
    }

    void OnDisable()
    {
        CloseBag();
    }

    void OnClick()
    {
        // A formula slot with no fitting formula in the bag sends the player to the shop instead.
        if (IsEquip == false)
        {
            int count = mOrangeCM.GetFitFormulaFromBag(PassData).Count;
            if (count == 0)
            {
                OpenShop();

                return;
            }
        }

        if (wk == null)
        {
            OpenBag();
        }
        else
        {
            CustomToolTips(DoAddCustomToolTipsBtn());
        }
    }

    /// <summary>
    /// Opens the battle scene recommended for this cell's item and its equipment part, if a
    /// GuideViewController exists.
    /// </summary>
    void GetItem(CItemProto item)
    {
        GuideViewController controller = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
        if (controller != null)
        {
            int sceneId = EquipRecommendManager.GetRecommendPartEquipSceneId(GetItem(), GetItem().Const.GetData<int>(CEquipTableField.PartID));
            controller.OpenBattle(sceneId);
        }
    }

    /// <summary>
    /// The tooltip argument is ignored; the bag is simply reopened.
    /// </summary>
    void ChangeItem(CItemProto item)
    {
        OpenBag();
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> buttons = new List<ToolTipButton>();
        if (IsEquip == true)
        {
            // With nothing fitting in the bag, the player gets one button per acquisition way, as
            // in OrangeMaterialCell. Otherwise, and on formula slots, only the change button with
            // text 41203 is shown.
            int count = mOrangeCM.GetFitEquipFromBag(PassData).Count;
            if (count == 0)
            {
                List<int> ways = new List<int>();
                ways = MaterialRecommendManager.GetWay(GetItem().GetID());
                List<int> textIds = MaterialRecommendManager.GetTextId(GetItem().GetID());
                for (int i = 0; i < ways.Count; ++i)
                {
                    // Each iteration gets its own copy so every handler keeps its own index.
                    int wayIndex = i;
                    AddTipsCustomBtn(ref buttons, textIds[i], (item) =>
                    {
                        WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.ItemGain, WDB_ItemGain.ID, ways[wayIndex]);
                        if (line == null)
                            return;
                        int type = (int)(line.GetData(WDB_ItemGain.Type));
                        if (type == (int)ItemGetType.CampaignID)
                        {
                            int sceneId = int.Parse((string)line.GetData(WDB_ItemGain.MethodName));
                            if (sceneId > 0)
                            {
                                GuideViewController controller = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                                if (controller != null)
                                {
                                    controller.OpenBattle(sceneId);
                                    RoleEquipItemCell.EquipRecommendSceneId = sceneId;
                                    return;
                                }
                            }
                        }
						int type1 = GetItem().GetFunction() == 20 ? 1 : 2;
						ExchangeBuyUIController.SetFisrtStringAndType(GetItem().GetName(),type1);
                        ItemGetHintCell.DoItemGetHintAction(line, null);
                    }
                    , ToolTipButton.BackStyle.GreenLight);
                }                
            }
            else
            {
                AddTipsCustomBtn(ref buttons, 41203, ChangeItem, string.Empty);
            }
        }
        else
        {
            AddTipsCustomBtn(ref buttons, 41203, ChangeItem, string.Empty);
        }
        return buttons;
    }

    void OpenBag()
    {
        // The static bag settings are written before the prefab is added.
        OrangeBagController.IsEquip = IsEquip;
        if (IsEquip == true)
        {
            OrangeBagController.NeedEquipId = PassData;
        }
        else
        {
            OrangeBagController.EquipType = PassData;
        }

        string prefabPath = "Prefab/UI/Orange/OrangeBackCloseBag";
        GameObject prefab = (GameObject)Resources.Load(prefabPath, typeof(GameObject));
        // Each call adds a new bag, and mBag keeps only the latest one for CloseBag.
        GameObject bag = NGUITools.AddChild(Anchor, prefab);
        bag.transform.localPosition = BagPos;
        mBag = bag;
    }

    public override void SetUseMask(CItemData item)
    {
        // Takes the first UITexture among the children, inactive ones included.
        UITexture textue = base.GetComponentsInChildren<UITexture>(true)[0];
        if (textue != null)
        {
            textue.color = Color.white;
        }

        // Red marks an item of function 20 or 40 that fails CheckRoleType. Such an item on an
        // equipment slot with IsEquipNeedSet false still ends gray, because that check runs last.
        if (item != null)
        {
            if ((item.GetFunction() == 20 || item.GetFunction() == 40)
                && item.CheckRoleType() == false)
            {
                if (textue != null)
                {
                    textue.color = Color.red;
                }
            }
        }

        if (IsEquipNeedSet == false)
        {
            if (IsEquip == true)
            {
                textue.color = new Color(0.2f, 0.2f, 0.2f);
            }
        }
    }

    public void CloseBag()
    {
        if (mBag != null)
        {
            GameObject.Destroy(mBag);
        }
    }

    public void OpenShop()
    {
        // The shop is created once under the UI root and afterwards only reactivated.
        if (mHonorShop == null)
        {
            mHonorShop = NGUITools.AddChild(UIRoot.mSelf.gameObject, (Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroPvp/HonorShopUI")) as GameObject));
            mHonorShop.transform.localPosition = new Vector3(0, 0, -20.0f);
        }
        else
        {
            mHonorShop.SetActive(true);
        }
    }
}
