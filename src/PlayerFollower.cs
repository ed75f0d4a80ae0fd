/*
 * Creates and refreshes the companion that follows a player model. AddFairy looks up the prefab
 * name for a fairy id in the FairyFollow table, loads it from Resources under "Prefab/",
 * instantiates it at the player's transform and binds it to the player's ActionControl.
 * CreateFairy reuses that instance, loads its config row, downloads the needed bundles and loads
 * the clips in the download callback. When no fairy is equipped, it clears and hides the existing
 * one instead.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PlayerFollower
{
    public static FairyControl AddFairy(int id, Transform initTrans, ActionControl cAction)
    {
        if (id > 0 && CDataMgr.FairyFollow != null)
        {
            string name = CDataMgr.FairyFollow.GetData(id, WDB_StarFairy.Prefab).ToString();

            GameObject cOriginalFairyGO = GetPrefab("Prefab/" + name);
            if (cOriginalFairyGO != null)
            {
                GameObject cGO = (GameObject)GameObject.Instantiate(cOriginalFairyGO, initTrans.position, initTrans.rotation);
                FairyControl cFairy = cGO.GetComponent<FairyControl>();
                cFairy.ActionControl = cAction;
                // Setting Visible to true activates the new object and turns on its per-frame
                // following.
                cFairy.Visible = true;

                return cFairy;
            }
        }
        return null;
    }

    public static GameObject GetPrefab(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            GameObject cGameObject = (GameObject)Resources.Load(name, typeof(GameObject));

            return cGameObject;
        }

        return null;
    }

    public static void CreateFairy(ModelGameObject player)
    {
        if (player == null || player.CAction == null || player.ModelPlayer == null)   
        {
            return;
        }
        ModelPlayer data = player.ModelPlayer;

        if (data.IsEquipStarFairy)
        {
            if (player.CFairy == null)
            {
                player.CFairy = PlayerFollower.AddFairy(data.CurStarFairy, player.GObject.transform, player.CAction);               
            }

            GameObjectOperator.SetGameObjectActive(player.CFairy);

            if (player.CFairy != null)
            {
                WDBSheetLine line = CDataMgr.FairyFollow.GetData(data.CurStarFairy);
                player.CFairy.LoadConfig(CDataMgr.FairyFollow, line);
                // Widens the x offset by 10 units per character of the player's name, added to
                // whatever Dis_X holds after LoadConfig; a 4-character name adds 40.
                player.CFairy.Dis_X += data.Name.Length * 10;

                List<string> loadPath = player.CFairy.GetAllAsset();
                List<string> downloadPath = new List<string>();
                foreach (string path in loadPath)
                { 
                    downloadPath.Add(BundleManager.GetDownLoadAssetPath(path));
                }
               loadPath.Clear();
               Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(downloadPath, (obj) =>
               {
                   // The download finishes later, so the player and the fairy are checked again
                   // before the clips are loaded.
                   if (player == null || player.CFairy == null)
                   {
                       return;
                   }
                   player.CFairy.LoadAllAsset();
               }, null); 
            }
        }
        else
        {
            if (player.CFairy != null) 
            {
                player.CFairy.EmptyFairy();
                GameObjectOperator.SetGameObjectUnActive(player.CFairy);
            }            
        }
    }
}
