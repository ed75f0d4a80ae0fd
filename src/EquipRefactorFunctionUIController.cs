/*
 * Runs the equipment wash panel. An equip arrives through the client event or as open data and is
 * shown with its wash cost and its current extra-effect lines, and the wash button sends a request
 * to the server. When the server's result arrives, a coroutine flashes ten random extras of the
 * same level, then shows the real one and swaps the wash button for save and cancel. Saving or
 * cancelling puts the panel back in its wash state. Client event handlers are added on enable and
 * removed on disable, and IsWashing refuses a new equip while a request is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EquipRefactorFunctionUIController : MonoBehaviour {

  /// <summary>
  /// Number of label rows InitLabels builds in each column; MakeAttrLabels writes effect i into row
  /// i.
  /// </summary>
  public const int MaxRandomAttrCount = 4;
  public string AttrLabelCellPath = "HeroEquipUI/EquipWashAttr";
  /// <summary>
  /// Rows for the equip's current extra; NewAttrLabels holds the rows for the washed result.
  /// </summary>
  List<UILabel> OriginalAttrLabels = new List<UILabel>();
  List<UILabel> NewAttrLabels = new List<UILabel>();

  public UILabel m_OldPrefix;
  public UILabel m_NewPrefix;
  public GameObject WashBtn;
  public GameObject SaveBtn;
  public GameObject CancleBtn;
  public EquipBaseItemCell EquipCell;
  public EquipBaseItemCell CostItemCell;
  public UILabel CostItemLabel;
  public GameObject NewAttrParent;
  public GameObject OriginalAttrParent;
  public UILabel GoldCost;
  public UILabel ImproveLbl;

  /// <summary>
  /// Set only in DoWashOperator after a request is sent; cancel, save, the cancel event and
  /// OnDisable clear it.
  /// </summary>
  bool mIsWashing = false;
  public bool IsWashing { get { return mIsWashing; } set { mIsWashing = value; } }
  EquipRefactorManager m_EquipRefactorManager;
  CItem m_Equip;

  /// <summary>
  /// Assigned in OnEnable and cleared in OnDisable, so Instance is null while the panel is
  /// inactive.
  /// </summary>
  static EquipRefactorFunctionUIController _Instance;
  public static EquipRefactorFunctionUIController Instance {
    get {
      return _Instance;
    }
  }

  void PutRefactorItem(CItem equip) {
    if (IsWashing) { return; }

    // WashBtn is hidden between a wash result and save or cancel, so a new equip is refused during
    // that choice.
    if (!WashBtn.activeInHierarchy) {
      return;
    }

    if (equip == m_Equip) {
      return;
    }
    m_Equip = equip;
    // ClearUI also wipes the new-result column and the cost label, which RefreshUI does not reset.
    ClearUI();
    RefreshUI();
  }


	void OnEnable () {
    EquipRefactorFunctionUIController._Instance = this;
    Singleton<Client>.Instance.EquipRefactorEve      += PutRefactorItem;
    Singleton<Client>.Instance.EquipRefactorResultEve+= EquipRefactorResult;
    Singleton<Client>.Instance.EquipRefactorSaveEve  += EquipWashOperationResult;
    Singleton<Client>.Instance.CancleRefactorEquip   += CancleWashEquip;
    Singleton<Client>.Instance.InventoryChange       += RefreshUI;
    InitLabels();
    ClearUI();
    SetBotttomLabel();
  }

  void OnQuestionBtn() {
    int TitleTextId= 46208;
    List<int> TextList = new List<int>();
    TextList.Add(46209);
    TextList.Add(46210);
    TextList.Add(46217);
    Client.DoOpenQuestionTips(TitleTextId, TextList);
  }

	/// <summary>
	/// Re-enables the wash collider in case the panel closed mid-animation, so the next opening is
	/// not left locked.
	/// </summary>
	void OnDisable () {
    EquipRefactorFunctionUIController._Instance = null;
    WashBtn.collider.enabled = true;
    IsWashing = false;
    Singleton<Client>.Instance.EquipRefactorEve      -= PutRefactorItem;
    Singleton<Client>.Instance.EquipRefactorResultEve-= EquipRefactorResult;
    Singleton<Client>.Instance.EquipRefactorSaveEve  -= EquipWashOperationResult;
    Singleton<Client>.Instance.CancleRefactorEquip   -= CancleWashEquip;
    Singleton<Client>.Instance.InventoryChange       -= RefreshUI;
  }

  void EquipSetUIOpenData(object para) {
    if (para != null) {
      PutRefactorItem(para as CItem);
    }
  }

  /// <summary>
  /// IsWashing is reset for any cancelled item, but the display is cleared only when the cancelled
  /// item is the one shown.
  /// </summary>
  void CancleWashEquip(CItem equip) {
    IsWashing = false;
    if (equip == m_Equip) {
      m_Equip = null;
      ClearUI();
    }
  }

  /// <summary>
  /// Builds MaxRandomAttrCount label rows under each parent and sets both layouts to vertical;
  /// called on every enable, but builds the rows only once.
  /// </summary>
  void InitLabels() {
    // The rows survive disable, so later enables return here and reuse them.
    if (OriginalAttrLabels.Count > 0) { return; }
    GameObject stateLabelObj = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(AttrLabelCellPath), typeof (GameObject));
    UILineFlowLayout layout = GetFlowLayout(OriginalAttrParent);

    layout.childrens = new List<UILineFlowLayoutChild>();
    layout.mStyle = LineFlowLayoutStyle.Vertical;
    for (int i=0; i<MaxRandomAttrCount; ++i) {
      GameObject item = NGUITools.AddChildNotLoseScale(OriginalAttrParent, stateLabelObj);
      layout.childrens.Add(new UILineFlowLayoutChild(item.transform, false));
      OriginalAttrLabels.Add(item.GetComponentInChildren<UILabel>());
    }

    UILineFlowLayout newLayout = GetFlowLayout(NewAttrParent);
    newLayout.mStyle = LineFlowLayoutStyle.Vertical;
    newLayout.childrens = new List<UILineFlowLayoutChild>();
    for (int i=0; i<MaxRandomAttrCount; ++i) {
      GameObject item = NGUITools.AddChildNotLoseScale(NewAttrParent, stateLabelObj);
      newLayout.childrens.Add(new UILineFlowLayoutChild(item.transform, false));
      NewAttrLabels.Add(item.GetComponentInChildren<UILabel>());
    }
    // Flags both layouts to arrange the rows just added.
    layout.IsNeedRefresh = true;
    newLayout.IsNeedRefresh = true;
    UILineFlowLayout.RefreshCount +=10;
  }

  /// <summary>
  /// Reuses the layout already on the object, adding one only when absent.
  /// </summary>
  UILineFlowLayout GetFlowLayout(GameObject go) {
    UILineFlowLayout flowLayout = go.GetComponent<UILineFlowLayout>();
    if (flowLayout == null) {
      flowLayout = go.AddComponent<UILineFlowLayout>();
    }
    return flowLayout;
  }

  void EquipRefactorResult(long itemId, int extraId) {
    if (m_Equip == null) { return; }
    // Results for other items are ignored.
    if(itemId != m_Equip.m_lItemID) { return; }
    // Blocks further washes for the animation's length; WashAnimationEnd turns the collider back
    // on.
    WashBtn.collider.enabled = false;
    StartCoroutine(
      EquipWashAnimation(extraId, new CommonEndCallBack(WashAnimationEnd))
    );
  }


  /// <summary>
  /// Receives the server's extraId boxed; RefreshUI reloads the old column, MakeAttrLabels then
  /// fills the new column, and the buttons swap to save and cancel.
  /// </summary>
  void WashAnimationEnd(object obj) {
    if (obj == null) { return; }
    WashBtn.collider.enabled = true;
    int extraId = (int)obj;
    RefreshUI();
    MakeAttrLabels(extraId, true);
    ChangeBtnState();
    SetBotttomLabel();
    SetBotttomLabel(extraId);
  }

  /// <summary>
  /// A negative extraId (the default) shows the gold cost; otherwise it shows the combat change
  /// from the equip's extras to the new ones. Example: old 120, new 150 gives green "+30"; new 100
  /// gives red "-20"; equal values give green "+0".
  /// </summary>
  void SetBotttomLabel(int extraId= -1) {
    if (extraId< 0) {
      GameObjectOperator.SetGameObjectActive(GoldCost.transform.parent);
      GameObjectOperator.SetGameObjectUnActive(ImproveLbl.transform.parent);
    }else {
      GameObjectOperator.SetGameObjectUnActive(GoldCost.transform.parent);
      GameObjectOperator.SetGameObjectActive(ImproveLbl.transform.parent);
      int bag = InventoryFormula.GetBag(m_Equip.m_nSlot);
      int oldCombat = EffectAndNum.GetEffectsCombat((m_Equip as CEquipItem).ExtraEffects);
      int newCombat = EffectAndNum.GetEffectsCombat(CEquipItem.GetExtraEffects(extraId, m_Equip.GetUseLevel()));
      if (newCombat >= oldCombat) {
        ImproveLbl.text = ColorOperation.MakeGreenColor("+" + (newCombat-oldCombat));
      } else {
        ImproveLbl.text = ColorOperation.MakeRedColor("-" + (oldCombat-newCombat));
      }
    }
  }


  /// <summary>
  /// Ten frames 0.1 s apart, about one second, then cb gets the real extraId.
  /// </summary>
  IEnumerator EquipWashAnimation(int extraId, CommonEndCallBack cb) {
    int extraRecordCount = CDataMgr.EquipExtraEffectsPro.GetRecordCount();
    for (int i= 0; i< 10; ++i) {
      // The level is read from the equip's current extra, so every flashed extra shares that
      // level.
      int levelNow = CDataMgr.EquipExtraEffectsPro.GetData<int>((m_Equip as CEquipItem).mExtraEffectId, WDB_EquipExtraEffectsPro.PrefixLevel);
      int randomExtraId = (m_Equip as CEquipItem).mExtraEffectId;
      // Keeps drawing until the level matches the current extra's level.
      while (true) {
        // Random.Range with int bounds excludes the upper bound, so rows 0 to count-1 are
        // drawn, the current extra's own row among them.
        int line = UnityEngine.Random.Range(0, extraRecordCount);
        randomExtraId = CDataMgr.EquipExtraEffectsPro.GetDataByNumber<int>(line, WDB_EquipExtraEffectsPro.ID);
        int level = CDataMgr.EquipExtraEffectsPro.GetData<int>(randomExtraId, WDB_EquipExtraEffectsPro.PrefixLevel);
        if (level == levelNow) {
          break;
        }
      }
      // Writes the random pick into the new column, prefix text included.
      MakeAttrLabels(randomExtraId, true);
      yield return new WaitForSeconds(0.1f);
    }
    if (cb != null) {
      cb(extraId);
    }
  }

  /// <summary>
  /// Handles the save event: plays the effect, shows the cost again, reloads the original column
  /// from the equip, empties the new column and swaps the buttons back.
  /// </summary>
  void EquipWashOperationResult() {
    IsWashing = false;
    GameObjectOperator.PlayGemCombineEffect(this.EquipCell.gameObject, Vector2.one);
    SetBotttomLabel();
    RefreshUI();
    ClearLabels(NewAttrLabels);
    ChangeBtnState();
  }

  /// <summary>
  /// Returns the panel to its no-equip state with placeholder prefixes.
  /// </summary>
  void ClearUI() {
    EquipCell.SetItem(null);
    CostItemLabel.text = string.Empty;
    ClearLabels(OriginalAttrLabels);
    ClearLabels(NewAttrLabels);

    GoldCost.text = "0";
    m_OldPrefix.text = CDataMgr.GetText(46121);
    m_OldPrefix.color = CItemProto.QualityColor[6];
    m_NewPrefix.text = CDataMgr.GetText(46122);
    m_NewPrefix.color = CItemProto.QualityColor[6];

  }
  /// <summary>
  /// Also handles InventoryChange; a fresh manager is built on each call so cost and cost count
  /// follow the current inventory.
  /// </summary>
  void RefreshUI() {
    if (m_Equip == null) { return; }
    m_EquipRefactorManager = new EquipRefactorManager(m_Equip as CEquipItem);
    EquipCell.SetItem(m_Equip);
    // 钻石消耗
    GoldCost.text = m_EquipRefactorManager.GetCostGoldCount().ToString();
    // 道具消耗
    int costId = m_EquipRefactorManager.GetCostItemId();
    // A cost id of zero or less means no item cost, and the cell is emptied.
    if (costId > 0) {
      CostItemCell.SetItem(new CItem(costId, 0));
      CostItemCell.SetItemCountStr(m_EquipRefactorManager.GetCostCountColorStr());
    } else {
      CostItemCell.SetItem(null);
    }
    MakeAttrLabels((m_Equip as CEquipItem).mExtraEffectId, false);
    m_OldPrefix.text = (m_Equip as CEquipItem).GetExtraEffectName(false);
  }


  /// <summary>
  /// isNew picks the column; only the new column's prefix is filled from the record's Desc.
  /// </summary>
  void MakeAttrLabels(int extraId, bool isNew) {
    if (isNew) {
      ClearLabels(NewAttrLabels);
      m_NewPrefix.text = CDataMgr.EquipExtraEffectsPro.GetData(extraId, WDB_EquipExtraEffectsPro.Desc).ToString();

    } else {
      // Clearing first leaves rows past the last effect empty.
      ClearLabels(OriginalAttrLabels);
    }
    List<EffectAndNum> extraEffects = CEquipItem.GetExtraEffects(extraId, m_Equip.GetUseLevel());
    for (int i = 0; i < extraEffects.Count; ++i) {
      EffectAndNum effect = extraEffects[i];
      if (isNew) {
        NewAttrLabels[i].text = effect.PackEffectColorEasyString();
      } else {
        OriginalAttrLabels[i].text = effect.PackEffectColorEasyString();
      }
    }
  }

  void ClearLabels(List<UILabel> labelList) {
    // Columns are told apart by reference, and each one's prefix is reset to its placeholder.
    if (labelList.Equals(NewAttrLabels)) {
      m_NewPrefix.text = CDataMgr.GetText(46122);
    }
    if (labelList.Equals(OriginalAttrLabels)) {
      m_OldPrefix.text = CDataMgr.GetText(46121);
    }
    // Rows take the equip's quality colour, or white when no equip is set.
    Color quatityColor = Color.white;
    if (m_Equip != null) {
      quatityColor = m_Equip.GetQuatityColor();
    }
    for (int i = 0; i < labelList.Count; ++i) {
      if (labelList[i] != null) {
        labelList[i].text = string.Empty;
        labelList[i].color = quatityColor;
      }
    }
  }

  void OnWashBtn() {
    if (IsWashing) { return; }
    if (m_Equip != null) {
      // A bound item washes at once; an unbound one goes through CheckIfItemIsBind, which is
      // handed DoWashOperator as its callback.
      if (m_Equip.m_bBind) {
        DoWashOperator(null);
      }else {
        ClientOperator.CheckIfItemIsBind(m_Equip, 
          DoWashOperator, 
          46133);
      }
    } else {
      Client.DoTishiCentreSimple(-202011);
    }
  }

  /// <summary>
  /// The item argument is not read; IsWashing is set only when the check passes and the request
  /// goes out.
  /// </summary>
  void DoWashOperator(CItemProto item) {
    if (m_EquipRefactorManager.CheckEquipCanRefactor()) {
      CClientSendMessage.SendEquipRefactor(m_Equip.m_lItemID);
      IsWashing = true;
    }
  }

  /// <summary>
  /// Sends nothing to the server: swaps the buttons back, empties the new column and shows the
  /// cost.
  /// </summary>
  void OnCancleBtn() {
    ChangeBtnState();
    ClearLabels(NewAttrLabels);
    SetBotttomLabel();
    IsWashing = false;
  }

  /// <summary>
  /// The panel updates later, when the save event calls EquipWashOperationResult.
  /// </summary>
  void OnSaveBtn() {
    if (m_Equip == null) { return; }
    CClientSendMessage.SendEquipRefactorSave(m_Equip.m_lItemID);
    IsWashing = false;
  }

  /// <summary>
  /// Each button flips: one active in the hierarchy is hidden, any other is shown.
  /// </summary>
  void ChangeBtnState() {
    WashBtn.SetActive(!(WashBtn.activeSelf && WashBtn.activeInHierarchy));
    CancleBtn.SetActive(!(CancleBtn.activeSelf && CancleBtn.activeInHierarchy));
    SaveBtn.SetActive(!(SaveBtn.activeSelf && SaveBtn.activeInHierarchy));
  }

}
