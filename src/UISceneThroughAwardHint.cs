/*
 * Shows a scene's award hint: a tip label from the scene table with a box sprite placed beside it,
 * and optionally a row of three first-clear reward items. RefreshAwardHint fills the label and
 * takes the normal layout. The first-clear layout shows the reward row, fills it from the same
 * table row, and places the label and sprite from a different base position.
 */
using UnityEngine;

public class UISceneThroughAwardHint : MonoBehaviour {

    public GameObject FirstThroughAwardHint;
    public ItemCell[] Items;
    public GameObject BoxAwardHint;
    public UISprite BoxSprite;
    public UILabel BoxAwardHintLabel;
    public Vector3 WithAwardBoxHintPos;
    public Vector3 WithoutAwardBoxHintPos;

    private void Awake()
    {
        // The reward row starts hidden and the box hint shown until a refresh picks a layout.
        FirstThroughAwardHint.SetActive(false);
        BoxAwardHint.SetActive(true);
    }

    public void RefreshAwardHint(int sceneIndex)
    {
        BoxAwardHintLabel.text = CDataMgr.SceneThrough.GetData<string>(sceneIndex, WDB_SceneThrough.TipText).ToString();
        ShowNormalAwardHint(sceneIndex);
    }

    private bool IsSceneFirstThrough(long sceneIndex)
    {
        // A mismatch with the manager's selected index is only logged; the answer still comes from
        // the manager's current selection, not from sceneIndex.
        if (sceneIndex != (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex)
        {
            LKDebug.LogError("IsSceneFirstThrough - sceneIndex is error!");
        }
        Client.SceneThroughManager.SetIsCurSelectSceneFirstThrough();
        return Client.SceneThroughManager.IsCurSelectSceneFirstThrough;
    }

    private void ShowFirstThroughAwardHint(int sceneIndex)
    {
        FirstThroughAwardHint.SetActive(true);
        SetAwardItems(sceneIndex);
        AddPicAfterLabel(BoxAwardHintLabel, BoxSprite, WithAwardBoxHintPos, true);
    }

    private void ShowNormalAwardHint(int sceneIndex)
    {
        FirstThroughAwardHint.SetActive(false);
        AddPicAfterLabel(BoxAwardHintLabel, BoxSprite, WithoutAwardBoxHintPos, false);
    }

    private void AddPicAfterLabel(UILabel lbl, UISprite pic, Vector3 basePos, bool firstThrough)
    {
        if (firstThrough)
        {
            lbl.pivot = UIWidget.Pivot.Left;
            pic.pivot = UIWidget.Pivot.Left;
            lbl.transform.localPosition = basePos;
            // The sprite starts where the left-pivoted label ends, estimated as relativeSize.x
            // times FontSize; with 6 and 20 it sits 120 units right of basePos.
            Vector3 v = new Vector3(basePos.x + lbl.relativeSize.x*lbl.FontSize, basePos.y, basePos.z);
            pic.gameObject.transform.localPosition = v;
        }
        else
        {
            lbl.pivot = UIWidget.Pivot.Right;
            pic.pivot = UIWidget.Pivot.Right;
            pic.gameObject.transform.localPosition = basePos;
            // Mirrored case: the sprite is anchored at basePos and the right-pivoted label ends at
            // the sprite's left edge; relativeSize.x of 1 with an x scale of 40 moves the label 40
            // units left.
            Vector3 v = new Vector3(basePos.x - pic.relativeSize.x*pic.transform.localScale.x, basePos.y, basePos.z);
            lbl.transform.localPosition = v;
        }
    }

    private void SetAwardItems(int sceneIndex)
    {
        // Reads three id and count pairs from one table row into slots 0 to 2, so Items needs at
        // least three cells.
        WDBSheetLine _stdLine = CDataMgr.SceneThrough.GetData(sceneIndex);
        int id = _stdLine.GetData<int>(WDB_SceneThrough.FirstPass_0);
        int number = _stdLine.GetData<int>(WDB_SceneThrough.Num_0);
        SetItem(0, id, number);
        id = _stdLine.GetData<int>(WDB_SceneThrough.FirstPass_1);
        number = _stdLine.GetData<int>(WDB_SceneThrough.Num_1);
        SetItem(1, id, number);
        id = _stdLine.GetData<int>(WDB_SceneThrough.FirstPass_2);
        number = _stdLine.GetData<int>(WDB_SceneThrough.Num_2);
        SetItem(2, id, number);
    }
    private void SetItem(int index, int itemId,int itemNum)
    {
        CItem item = new CItem(itemId, itemNum);
        Items[index].SetItemData(item);
    }

}
