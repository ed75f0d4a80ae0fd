/*
 * Panel for the chosen gang dungeon: ChooseItem receives a UnionScene row and shows today's
 * GANG_SCENE_TYPE_COUNT, the two reward items and the stamina cost from GameScene, and EnterScene
 * uses that stored row to enter the scene as PveOne_Type 6.
 */
using UnityEngine;

public class GangPveController : MonoBehaviour
{

    private WDBSheetLine m_CurrLine;
    public ItemCell[] m_AwardItem;
    public UILabel m_UsableCount;
    public UILabel m_TitleLbl;
    public UILabel m_CostTili;

    public BackgroundGenerator m_Generator;

    void Start()
    {
        m_Generator.SetTitle(30044);
        m_TitleLbl.text = string.Format("{0}:", CDataMgr.GetText(8244));

    }


    void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The count label updates even when line is null; the rest casts line to WDBSheetLine and
    /// stores it for EnterScene.
    /// </summary>
    void ChooseItem(object line)
    {
        m_UsableCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(DayCountEnum.GANG_SCENE_TYPE_COUNT));
        if (line != null)
        {
            m_CurrLine = line as WDBSheetLine;
            int mSceneID = m_CurrLine.GetData<int>(WDB_UnionScene.SceneId);

            int idx = 0;

            SetAwardItem(m_AwardItem[0], m_CurrLine.GetData<int>(WDB_UnionScene.Reward1));
            SetAwardItem(m_AwardItem[1], m_CurrLine.GetData<int>(WDB_UnionScene.Reward2));

            CDataMgr.GameScene.GetFieldByName("Win_1_1", out idx);
            string speName = CDataMgr.GameScene.GetData<string>(mSceneID, idx);
            // Both award labels show the bag count of the item id in the scene's Win_1_1 field,
            // not of Reward1 or Reward2.
            m_AwardItem[0].GetComponentInChildren<UILabel>().text = Helper.GetBagItemNum(System.Convert.ToInt32(speName));
            m_AwardItem[1].GetComponentInChildren<UILabel>().text = Helper.GetBagItemNum(System.Convert.ToInt32(speName));
            CDataMgr.GameScene.GetFieldByName("CostTili", out idx);
            m_CostTili.text = string.Format("{0}:{1}", CDataMgr.GetText(7376), CDataMgr.GameScene.GetData(mSceneID, idx));
        }
    }

    private void SetAwardItem(ItemCell cell, int itemId)
    {

        CItem m_goodline = new CItem(itemId);
        if (m_goodline != null)
        {
            // Items whose function is 20 are wrapped as CEquipItem with the same id.
            if (m_goodline.GetFunction() == 20)
            {
                cell.SetItem(new CEquipItem(itemId));
            }
            else
            {
                cell.SetItem(m_goodline);
            }
        }

    }
    void EnterScene()
    {
        // m_CurrLine must already be set by ChooseItem.
        Client.CurrentScene.ID = m_CurrLine.GetData<int>(WDB_UnionScene.SceneId);
        Client.CurrentScene.PveOne_Type = 6;
        CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
    }
}
