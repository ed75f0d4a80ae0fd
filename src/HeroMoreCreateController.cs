/*
 * Fills a vertical list with one entry per game scene that the player's level has unlocked, and
 * lets a chosen entry ask for a new room. Start sets the note label and then calls CreateRoom.
 * CreateRoom reads the scene list held by Client.PveMoreSceneMgr and places a prefab copy under
 * ItemParent for each unlocked scene. Each entry gets its cost from GetBaoShi, three win values
 * from GetWin, and a callback that sends the create request. OnCancel hides this object and sets
 * the manager's CurrState to 1.
 */
using UnityEngine;
using System;

public class HeroMoreCreateController : MonoBehaviour
{
    //预制件
    public GameObject SceneItemPrefab;
    //父物体
    public Transform ItemParent;

    public UILabel UINote;

    void Start()
    {
        UINote.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1010));
        //创建
        CreateRoom();
    }

    //创建场景房间
    void CreateRoom()
    {
        if (Client.PveMoreSceneMgr.MGameScenes.Count > 0)
        {
            Vector3 tmpV = Vector3.zero;
            int lineNum = 0;
            foreach (ModelGameScene model in Client.PveMoreSceneMgr.MGameScenes)
            {
                // Locked scenes are skipped without using up a row, so lineNum counts only placed
                // entries and the list has no gaps.
                if (Client.ClientRole.level >= model.UnLockLevel)
                {
                    GameObject itemObj = NGUITools.AddChild(ItemParent.gameObject, SceneItemPrefab);

                    // Rows start at y = 165 and step 56 downward, so the third placed entry
                    // (lineNum 2) sits at 165 - 112 = 53, while x and z stay 0.
                    tmpV.y = 165 - lineNum * 56;
                    itemObj.transform.localPosition = tmpV;

                    SceneItemControl itemCtrl = itemObj.GetComponent<SceneItemControl>();
                    if (itemCtrl != null)
                    {
                        int baoshi = GetBaoShi(model);

                        int win1 = GetWin(model, 1);
                        int win2 = GetWin(model, 2);
                        int win4 = GetWin(model, 4);

                        // The callback sends the create-room request with the scene id that
                        // SceneItemControl passes back and the current scene's PveMoreType, which
                        // the manager's CurrBattleTp setter sets to 1 or 4.
                        itemCtrl.SetData(model.SceneID, model.SceneName, model.UnLockLevel, baoshi, win1, win2, win4, 
                            delegate(int sceneId)
                        {
                            //发送创建房间信息
                            CClientSendMessage.SendPveCreateRoom(sceneId, Client.CurrentScene.PveMoreType);
                        });
                    }

                    UIDragObject dragCtrl = itemObj.GetComponent<UIDragObject>();
                    if (dragCtrl != null)
                    {
                        // Pointing the drag at ItemParent makes dragging any entry move the whole
                        // list.
                        dragCtrl.target = ItemParent;
                    }

                    lineNum++;
                }
            }
        }
    }

    /// <summary>
    /// Returns the amount from the first of the three item slots that has both a positive id and a
    /// positive amount, but only when that item's Function field is 507; otherwise it returns 0.
    /// Example: Item_1 is 0 and Item_2 is 12 with MinNum_2 of 3, which gives 3 if item 12 matches.
    /// </summary>
    private int GetBaoShi(ModelGameScene model)
    {
        int itemID = model.Item_1;
        int itemNum = model.MinNum_1;
        if (itemID <= 0 || itemNum <= 0)
        {
            if (model.Item_2 > 0)
            {
                itemID = model.Item_2;
                itemNum = model.MinNum_2;
            }
        }
        // A slot 2 with a positive id but a non-positive amount still fails this test, so slot 3
        // is tried next.
        if (itemID <= 0 || itemNum <= 0)
        {
            if (model.Item_3 > 0)
            {
                itemID = model.Item_3;
                itemNum = model.MinNum_3;
            }
        }
        if (CDataMgr.Item != null && itemID > 0 && itemNum > 0)
        {
            WDBSheetLine line = CDataMgr.Item.GetData(itemID);
            int index = 0;
            if (line != null && CDataMgr.Item.GetFieldByName("Function", out index))
            {
                // int.Parse throws if the Function cell is not an integer.
                int function = int.Parse(line.GetData(index).ToString());
                if (function == 507)
                {
                    return itemNum;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns Win_n_1 from the first WinType_n slot, checked in the order 1, 2, 3, that equals
    /// type, or 0 when none matches or model is null.
    /// </summary>
    private int GetWin(ModelGameScene model, int type)
    {
        if (model != null)
        {
            if (model.WinType_1 == type)
            {
                return Convert.ToInt32(model.Win_1_1);
            }
            else if (model.WinType_2 == type)
            {
                return Convert.ToInt32(model.Win_2_1);
            }
            else if (model.WinType_3 == type)
            {
                return Convert.ToInt32(model.Win_3_1);
            }
        }
        return 0;
    }

    /// <summary>
    /// Hides the panel without destroying the entries already created.
    /// </summary>
    private void OnCancel()
    {
        this.gameObject.SetActive(false);

        Client.PveMoreSceneMgr.CurrState = 1;
    }
}
