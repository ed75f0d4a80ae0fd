/*
 * Rebuilds the page each time cell data arrives. It destroys the items from the previous data and
 * scans every Constellation_Scene row, keeping only rows whose battle id matches the page config.
 * Each kept row's columns are copied into a ZodiacScene, and one item prefab is spawned for it,
 * placed at the row's x and y. Each item's avatar is then set up from the row's head image, zoom,
 * rotation and offsets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of the zodiac map: a ZodiacItem per Constellation_Scene row of the page's battle.
/// </summary>
public class ZodiacPageController : BasePageViewCell
{
    public GameObject m_ItemPrefab;

    private List<ZodiacItem> m_Items = new List<ZodiacItem>();

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // cellData is expected to be a ZodiacPageConfig; anything else gives null here.
        ZodiacPageConfig config = cellData as ZodiacPageConfig;
        for (int i = 0; i < m_Items.Count; ++i)
        {
            // Old items are destroyed and the list is cleared before rebuilding, so repeated calls
            // do not pile up items.
            GameObject.Destroy(m_Items[i].gameObject);
        }
        m_Items.Clear();

        WDBData db = CDataMgr.Constellation_Scene;
        int recordCount = db.GetRecordCount();
        for (int i = 0; i < recordCount; ++i)
        {
            // Every row is scanned on each call and rows of other battles are skipped, so a battle
            // with no rows leaves the page empty.
            if (db.GetDataByNumber<int>(i, ConstellationTable.BattleId) != config.battleId)
            {
                continue;
            }
            ZodiacScene scene = new ZodiacScene();
            scene.ID = db.GetDataByNumber<int>(i, ConstellationTable.ID);
            scene.sceneId = db.GetDataByNumber<int>(i, ConstellationTable.ScendID);
            scene.SceneName = db.GetDataByNumber<string>(i, ConstellationTable.SceneName);
            scene.PosX = db.GetDataByNumber<int>(i, ConstellationTable.Xsit);
            scene.PosY = db.GetDataByNumber<int>(i, ConstellationTable.Ysit);
            scene.HeadImg = db.GetDataByNumber<string>(i, ConstellationTable.Head_Img);
            scene.Zoom = db.GetDataByNumber<float>(i, ConstellationTable.Zoom);
            scene.BattleId = config.battleId;
            scene.OffsetX = db.GetDataByNumber<int>(i, ConstellationTable.XCamOffset);
            scene.OffsetY = db.GetDataByNumber<int>(i, ConstellationTable.YCamOffset);
            scene.Desc = db.GetDataByNumber<string>(i, ConstellationTable.Desc);
            scene.Rotation = db.GetDataByNumber<int>(i, ConstellationTable.Rotation);

            GameObject obj = NGUITools.AddChild(gameObject, m_ItemPrefab);
            // Items are named after the row ID; for example, ID 7 gives Item7.
            obj.name = "Item" + scene.ID;
            ZodiacItem item = obj.GetComponent<ZodiacItem>();
            item.Position = new Vector3(scene.PosX, scene.PosY, 0f);
            item.Scene = scene;
            // The avatar is found among the new object's children and assigned before InitAvatar
            // runs.
            item.Avatar = obj.GetComponentInChildren<ZodiacAvatar>();
            item.InitAvatar(scene.HeadImg, scene.Zoom, scene.Rotation, scene.OffsetX, scene.OffsetY);
            m_Items.Add(item);
        }
    }
}
