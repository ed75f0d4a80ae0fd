/*
 * Draws one scene tile on the scene-through map from its position relative to the player's current
 * scene. Cleared scenes show a treasure sprite or their cleared image, the current scene is
 * enlarged and shows the player's head image, and later scenes show a lock. Set SceneIndex first,
 * then call RefreshPresent, which toggles the sprites and, when the scene picture is visible,
 * loads its texture at the end.
 */
using UnityEngine;

public class UISceneThroughContent : MonoBehaviour
{
    public UICheckbox CheckBox;
    public UILabel SceneCountLabel;
    public UITexture ScenePic;
    public UISprite TreasurePic;
    public UISprite GoldLockPic;
    public UISprite LockPic;

    private SafeInteger mSceneIndex = 0;
    public int SceneIndex
    {
        get { return mSceneIndex; }
        set
        {
            // Keeps the index within the table's records: 0 becomes 1, and anything above the
            // record count becomes the count.
            mSceneIndex = Mathf.Clamp(value, 1, CDataMgr.SceneThrough.GetRecordCount());
        }
    }

    /// <summary>
    /// The Type column is read straight into this enum, and only Treasure is compared against.
    /// </summary>
    private enum SceneType
    {
        None = 0,
        Treasure = 1,
    }

    public void RefreshPresent()
    {
        SceneCountLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_41001), SceneIndex);
        // Only set on the branches that turn ScenePic on, so the texture load at the end never
        // receives it as null.
        string picName=null;

        if (SceneIndex < Client.SceneThroughManager.CurrentSceneThroughIndex)       //当前的已通关的关卡
        {
            transform.localScale = Vector3.one;

            if (CDataMgr.SceneThrough.GetData<SceneType>(SceneIndex, WDB_SceneThrough.Type) == SceneType.Treasure)  //关卡通关后的图片(宝箱关卡)
            {
                TreasurePic.gameObject.SetActive(true);
                ScenePic.gameObject.SetActive(false);
                
            }
            else                                                                   //关卡通关后的图片(非宝箱关卡)
            {
                ScenePic.gameObject.SetActive(true);
                picName = CDataMgr.SceneThrough.GetData<string>(SceneIndex, WDB_SceneThrough.OldImage);
                ScenePic.color = Color.white;
                
                TreasurePic.gameObject.SetActive(false);
            }
            
            GoldLockPic.gameObject.SetActive(false);
            LockPic.gameObject.SetActive(false);

        }
        else if (SceneIndex == Client.SceneThroughManager.CurrentSceneThroughIndex)      //当前页面上的关卡
        {
            // The current scene is scaled to 1.2 while the other branches reset the scale to one,
            // so a tile that was current on an earlier refresh shrinks back.
            transform.localScale = Vector3.one * 1.2f;
            ScenePic.gameObject.SetActive(true);
            // The image comes from the player table, using the row that matches the role's
            // occupation, not from the scene table.
            picName = CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(Client.ClientRole.occupation), PlayerTableFiled.HeadImg);
            ScenePic.color = Color.white;
            GoldLockPic.gameObject.SetActive(false);
            LockPic.gameObject.SetActive(false);
            TreasurePic.gameObject.SetActive(false);
        }
        else        //当前关卡之后的关卡
        {
            transform.localScale = Vector3.one;

            if (CDataMgr.SceneThrough.GetData<SceneType>(SceneIndex, WDB_SceneThrough.Type) == SceneType.Treasure)
            {
                TreasurePic.gameObject.SetActive(true);
                GoldLockPic.gameObject.SetActive(true);
                LockPic.gameObject.SetActive(false);
            }
            else
            {
                LockPic.gameObject.SetActive(true);
                TreasurePic.gameObject.SetActive(false);
                GoldLockPic.gameObject.SetActive(false);
            }
           
             ScenePic.gameObject.SetActive(false);
           
        }
        // Texture loading happens once here for both visible cases; depth 50 and the bottom pivot
        // are reapplied on every refresh.
        if (ScenePic.gameObject.activeSelf)
        {
            ScenePic.material = Singleton<TextureMgr>.Instance.GetMaterialPath(picName, ScenePic, TextureMgr.TextureResizeType.ResizeBasedOnWidth, false, ".png", null);
            ScenePic.depth = 50;
            ScenePic.pivot = UIWidget.Pivot.Bottom;
        }
    }
}
