/*
 * Builds the wing-selection list each time the panel is enabled and destroys the rows when it is
 * disabled, so the rows match Client.WingMgr.CurWing at opening. Clicking an unlocked row stores
 * its id in mShowId and recolours all rows. OnShowBtn sends that id with C2S_WING_HIDE, and
 * OnHideBtn sends 0. While enabled, the panel also closes itself on the manager's HideWing event.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class WingSelectUIController : MonoBehaviour {

    public GameObject ListParent;
    public GameObject CellPrafab;

    List<WingSelectCell> mCellList = new List<WingSelectCell>();

    void OnDestroy() {
        if (mCellList != null) {
            mCellList.Clear();
            mCellList = null;
        }
    }

    /// <summary>
    /// Not reset on disable, so the last selection carries over to later openings. It starts at 0.
    /// </summary>
    private int mShowId;

    void OnEnable() {
        // Paired with the removal in OnDisable, so enable cycles do not stack handlers.
        Client.WingMgr.HideWing += new WingManager.OnHideWing(OnHideWing);
        CreateList();
    }

    void OnDisable()
    {
        Client.WingMgr.HideWing -= OnHideWing;
        if (mCellList != null)
        {
            for (int i = 0; i < mCellList.Count; i++)
            {
                if (mCellList[i] != null && mCellList[i].gameObject != null)
                {
                    Destroy(mCellList[i].gameObject);
                    mCellList[i] = null;
                }
            }
            mCellList.Clear();
        }
    }
    void CreateList()
    {
        ListParent.transform.localPosition = Vector3.one;
        for (int i = 0; i < CDataMgr.WingWing.GetRecordCount(); i++)
        {
            WDBSheetLine sheete = CDataMgr.WingWing.GetDataByNumber(i);
            if (sheete != null)
            {
                GameObject clontag = NGUITools.AddChild(ListParent, CellPrafab);
                clontag.transform.localScale = Vector3.one;
                // Rows sit 75 units apart, starting at y=75: row 0 at 75, row 1 at 0, row 2 at
                // −75.
                clontag.transform.localPosition = new Vector3(0, (75) - 75 * i, 0);
                WingSelectCell cell = clontag.GetComponent<WingSelectCell>();
                if (cell != null)
                {
                    int id = sheete.GetData<int>(WDB_WingWing.ID);
                    string name = sheete.GetData<string>(WDB_WingWing.WingName);
                    string color = string.Empty;
                    // Rows with id ≤ CurWing.Level are unlocked. The others turn grey and get id
                    // −1, so their clicks stop at the wingid <= 0 check.
                    if (id <= Client.WingMgr.CurWing.Level)
                    {
                        color = "e3bf8f";
                    }
                    else
                    {
                        color = "686868";
                        id = -1;
                    }
                    bool bShow = false;
                    //判断刷新status
                    if (Client.WingMgr.CurWing.bShow && Client.WingMgr.CurWing.DisPlayWing == id)
                    {
                        bShow = true;
                    }
                    cell.SetData(id, name, color,bShow, (wingid) =>
                    {
                        if (wingid <= 0)
                        {
                            return;
                        }
                        mShowId = wingid;
                        // The chosen row turns fff8e7 and gets the flag. Every other row drops the
                        // flag and returns to its unlocked or locked colour by the sign of its id.
                        foreach (WingSelectCell item in mCellList)
                        {
                            if (item.WingId == wingid)
                            {
                                item.RefreshData(true,"fff8e7");
                            }
                            else
                            {
                                item.RefreshData(false, item.WingId > 0 ? "e3bf8f" : "686868");
                            }
                        }
                    });
                }
                // Dragging any row moves the whole list parent.
                clontag.GetComponent<UIDragObject>().target = ListParent.transform;
                mCellList.Add(cell);
            }
        }
    }
    //显示称号
    void OnShowBtn() {
        // Level ≤ 0 means no wing yet, so it shows E_CT_7269 and sends nothing. No selection shows
        // E_CT_7302.
        if (Client.WingMgr.CurWing.Level <= 0) {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7269), 1);
            return;
        }
        if (mShowId <= 0) {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7302), 1);
            return;
        }
        PBInt head = new PBInt();
        head.int_value = mShowId;
        // The same opcode serves both buttons: a wing id to show it, 0 to hide.
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_WING_HIDE, head);
    }
    //不显示称号
    void OnHideBtn() {
        if (Client.WingMgr.CurWing.bShow) {
            PBInt head = new PBInt();
            head.int_value = 0;
            Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_WING_HIDE, head);
        }
    }

    void OnHideWing() {
        this.gameObject.SetActive(false);
    }
}
