/*
 * Fills one scene-selection cell from a ModelGameScene. SetCellData stores the model, writes the
 * name, count and unlock labels, and loads the back and head textures from the per-battle table.
 * It also darkens the cell when the scene is locked or not forced open. Clicking an unselected
 * cell selects it, sends OnSelectScene to Target, and deselects the other cells found under the
 * same parent. IsAchieveScene must be set before SetCellData, because the labels read it during
 * that call.
 */
using UnityEngine;

public class SceneChooseCellController : MonoBehaviour {

    public UITexture BackTexture;
    public UITexture HeadTexture;
    public UISprite SelectedBack;
    public UILabel NameCountLbl;
    public UILabel LevelLbl;
    public GameObject Target;

    [HideInInspector]
    public ModelGameScene mCurrScene;   

    private bool mSelected = false;

	public UILabel mTag;

    private bool mIsAchieveScene = false;
    public bool IsAchieveScene
    {
        get
        {
            return mIsAchieveScene;
        }
        set
        {
            mIsAchieveScene = value;
        }
    }

    public void SetCellData(ModelGameScene sceneModel,bool forceOpen = true)
    {
        mCurrScene = sceneModel;
        DisplaySceneInfo();
        SetBackAndHeadTexture();

        // The scene counts as locked when the role level is below the unlock level, when a
        // positive ladder requirement exceeds the current ladder, or when forceOpen is false. A
        // ladder requirement of 0 is ignored.
        if(Client.ClientRole.level < mCurrScene.UnLockLevel
            || (mCurrScene.UnLockladder > 0
            && Client.LadderManager.CurLadder < mCurrScene.UnLockladder)
            || !forceOpen)
        {
            // Each qualifying call adds a new dark overlay beside BackTexture at alpha 185/255
            // (about 0.73). It is sized to BackTexture's scale and offset half its width left and
            // half its height up.
            UISprite obj = NGUITools.AddWidget<UISlicedSprite>(BackTexture.transform.parent.gameObject);
            obj.atlas = SelectedBack.atlas;
            obj.spriteName = "black_back_02";
            Color color = obj.color;
            color.a = 185f / 255f;
            obj.color = color;
            
            Vector3 scale = BackTexture.transform.localScale;
            obj.transform.localScale = scale;
            obj.transform.localPosition = new Vector3(-scale.x / 2,scale.y / 2);
        }
    }

    void OnClick()
    {
        // Clicking a cell that is already selected does nothing; a cell is only deselected when a
        // sibling is selected.
        if (mSelected == false)
        {
            Set(true);
        }
    }

    void Set(bool state)
    {
        mSelected = state;
        if (mSelected)
            GameObjectOperator.SetGameObjectActive(SelectedBack);
        else
			GameObjectOperator.SetGameObjectUnActive(SelectedBack);

        if (Target != null && mSelected)
        {
            Target.SendMessage("OnSelectScene", mCurrScene, SendMessageOptions.DontRequireReceiver);
        }

        if (mSelected)
        {
            // Siblings are found through the parent. Set(false) skips this block, so the calls do
            // not cascade.
            SceneChooseCellController[] controllers = transform.parent.GetComponentsInChildren<SceneChooseCellController>();
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] != this)
                {
                    controllers[i].Set(false);
                }
            }
        }
    }

    void SetBackAndHeadTexture()
    {
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        Material newMaterial = new Material(shader);
        BackTexture.material = newMaterial;
       
        string backPath = CDataMgr.PerBattleMap.GetData<string>(mCurrScene.SceneID, WDB_PerBattle.PrintPath);

        // The material returned by TextureMgr replaces the one assigned just above.
        BackTexture.material = Singleton<TextureMgr>.Instance.GetMaterialPath(
            backPath,
            BackTexture,
            TextureMgr.TextureResizeType.NotResize);

        string headPath = CDataMgr.PerBattleMap.GetData<string>(mCurrScene.SceneID, WDB_PerBattle.HeadPath);
        // HeadPosition must hold exactly two comma-separated integers, so "30,-12" gives local
        // position (30,-12,0). Otherwise a warning is logged and the head keeps its previous
        // position, scale and material.
        string[] posArray = CDataMgr.PerBattleMap.GetData<string>(mCurrScene.SceneID, WDB_PerBattle.HeadPosition).Split(',');
		if(posArray.Length != 2)
		{
			Debug.LogWarning(mCurrScene.SceneID + "Head Pos");
			return;
		}
        Vector3 pos = new Vector3(int.Parse(posArray[0]), int.Parse(posArray[1]), 0);

        posArray = CDataMgr.PerBattleMap.GetData<string>(mCurrScene.SceneID, WDB_PerBattle.UIScale).Split(',');
        // The x part is negated to mirror the head, so "120,150" gives scale (-120,150,1).
        // int.Parse throws on any part that is not an integer.
        Vector3 scale = new Vector3(-int.Parse(posArray[0]), int.Parse(posArray[1]), 1);
        HeadTexture.transform.localPosition = pos;
        HeadTexture.transform.localScale = scale;

        Material headMaterial = new Material(shader);
        HeadTexture.material = headMaterial;
        Texture2D tex = HeadTexture.AysnLoadTex(
            headPath,
            ".png");
        // The loader may return null, so the texture is set only when one comes back.
        if (tex != null)
        {
            HeadTexture.material.mainTexture = tex;
        }
    }

    void DisplaySceneInfo()
    {
        if (mCurrScene == null)
        {
            return;
        }
        int totalCount = GetSceneTotalCount(mCurrScene.SceneID);
        NameCountLbl.text = mCurrScene.SceneName + "(" + GetSceneCount(mCurrScene.SceneID) + "/" + totalCount + ")";
		// A positive ladder requirement shows text 47211 followed by the ladder's name; otherwise
		// the label shows the required level.
		if(mCurrScene.UnLockladder > 0){
			WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.Ladders,WDB_Ladders.Type,mCurrScene.UnLockladder);
			LevelLbl.text = CDataMgr.GetText(47211) + line.GetData<string>(WDB_Ladders.LadderName);
		}else{
			LevelLbl.text = "Lv." + mCurrScene.UnLockLevel;		
		}

        if (IsAchieveScene)
        {
            GameObjectOperator.SetGameObjectUnActive(LevelLbl);
            NameCountLbl.text = mCurrScene.SceneName;
        }
    }

    /// <summary>
    /// The total is the sheet's Number field plus count2 of the first day-count entry with this id,
    /// so Number 3 and count2 2 give 5. It returns 0 for a non-positive id, a missing sheet or row,
    /// or no Number field.
    /// </summary>
    private int GetSceneTotalCount(int sceneId)
    {
        int addCount = 0;
        foreach (net_protocol.PBCount count in Client.Instance.m_HeroDayCountList)
        {
            if (count.id == sceneId)
            {
                addCount = count.count2;
                break;
            }
        }
        int count2 = 0;
        if (sceneId > 0 && CDataMgr.GameScene != null)
        {
            int fieldIndex = 0;
            WDBSheetLine line = CDataMgr.GameScene.GetData(sceneId);
            if (line != null && CDataMgr.GameScene.GetFieldByName("Number", out fieldIndex))
            {
                count2 = int.Parse(line.GetData(fieldIndex).ToString());
                count2 += addCount;
            }

        }
        return count2;
    }

    private int GetSceneCount(int sceneId)
	{
        // A matching entry's count replaces the total, so count 1 shows "(1/5)". With no matching
        // entry the label reads total/total.
        int count = GetSceneTotalCount(sceneId);
        if (sceneId > 0 && Client.Instance.m_HeroDayCountList != null)
        {
            foreach (net_protocol.PBCount hdc in Client.Instance.m_HeroDayCountList)
            {
                if (hdc != null && hdc.id == sceneId)
                {
                    count = hdc.count;
                    break;
                }
            }  
        }

        return count;
    }
}
