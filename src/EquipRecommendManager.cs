/// <summary>
/// 战场一键装备管理器
/// </summary>
public static class EquipRecommendManager
{
   /// <summary>
   /// Walks every equip-bag slot from 0 to EquipSlot.MAX - 1 and returns true at the first slot
   /// whose recommendation gives a positive scene id; an empty slot passes a null item and can
   /// still get one.
   /// </summary>
   public static bool IsThereEquipCanRecommend()
   {
       CContainer equipBag = Client.Inventory.GetEquipBag();
       for (int partId = 0; partId < EquipSlot.MAX; partId++)
       {
           CItem ItemData = equipBag.LookItem(partId);

           int recommendSceneId = EquipRecommendManager.GetRecommendPartEquipSceneId(ItemData, partId);
           if (recommendSceneId > 0)
           {
               return true;
           }  
       }
       return false;
   }

   /// <summary>
   /// Returns the recommended scene id for this part, or -1 when no table line is found, the worn
   /// item already meets the line, or the scene's connected scene has not been passed.
   /// </summary>
   public static int GetRecommendPartEquipSceneId(CItem equipSet, int partId)
   {
       // Looks up the recommend-table line for this part id, narrowed by the role's level against
       // the PlayLvMin and PlayLvMax columns.
       WDBSheetLine targetLine = CDataMgr.FirstMatchThenGetMinMaxBetweenMatchLine(CDataMgr.EquipRecommend,
               WDB_EquipRecommend.PartID, partId,                                               //根据部位id找匹配
               WDB_EquipRecommend.PlayLvMin, WDB_EquipRecommend.PlayLvMax, Client.ClientRole.level);   //范围筛选
       if (targetLine == null)
       {
           return -1;
       }

       CItem equip =equipSet;
       int _sceneId = targetLine.GetData<int>(WDB_EquipRecommend.SceneID);
       if (equip != null)
       {
           CEquipItem cEquipment = equip as CEquipItem;
           
           //附品质
           int _quality = targetLine.GetData<int>(WDB_EquipRecommend.Quality);
           int _playLvMin = targetLine.GetData<int>(WDB_EquipRecommend.PlayLvMin);
          
           // Both conditions must hold to drop the part: with line quality 3 and PlayLvMin 20, an
           // item of quality 3 and use level 25 returns -1, while quality 2 at level 25 goes on to
           // the scene check.
           if((cEquipment.GetQuality() >= _quality) &&
               cEquipment.GetUseLevel() >= _playLvMin)
           {
               return -1;                                               //需求表要求的属性你都满足了，那这件装备就不推荐了
           }

           _sceneId = targetLine.GetData<int>(WDB_EquipRecommend.SceneID);
       }
       
       // The scene's Connect value names an earlier scene; zero or below means there is none, so
       // the scene is returned without a pass check.
       int connectId = CDataMgr.GameScene.GetData<int>(_sceneId, WDB_GameSceneField.Connect);
       if (connectId <= 0)     //需要的怪物组已经是最早的场景了，不需要过滤
       {
           return _sceneId;
       }
       // When a connected scene exists, the scene is offered only after the battle manager lists
       // that connected scene as passed.
       if (!Client.BattleMgr.ContainsPassedScene(connectId))
       {
           return -1;          //早于该副本的怪物组还没有通关的场景，那这副本就滤掉。
       }
       
       return _sceneId;
   }
}
