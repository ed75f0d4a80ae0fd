/*
 * Builds one hidden icon per tower from Client.TowerMgr.TowerList when the component wakes. Each
 * time the component is enabled, it shows only the towers that the role's level has unlocked.
 * Awake runs before the first OnEnable, so the list that Refresh walks is already filled. Update
 * also drives the client's per-frame update through Singleton<Client>.
 */
using UnityEngine;
using System.Collections;

public class TowerUI : MonoBehaviour
{
    //魔塔背景底图贴图
    public UITexture Back_tex;

    private ArrayList mTowerObjList = new ArrayList();


	// Use this for initialization
	void Awake () 
    {
        Init();
	}
	
	// Update is called once per frame
	void Update () 
    {
        Singleton<Client>.Instance.Update();
	}

    void OnEnable()
    {
        Refresh();
    }

    void Init()
    {
        for ( int i = 0; i < Client.TowerMgr.TowerList.Count; ++i )
        {
            St_Tower data = Client.TowerMgr.TowerList[i] as St_Tower;
            CreateTower(data);
        }

        //设置背景底图贴图
        Texture2D tex = Back_tex.AysnLoadTex("Textures/UITexture/Tower/tower_back",".jpg");
        if(tex != null)
        {
            // The background texture is replaced only when the load returned one.
            Back_tex.material.mainTexture = tex;
        }

    }

    void CreateTower(St_Tower tower)
    {
        GameObject obj = (GameObject)Resources.Load("Prefab/UI/Tower/Tower",typeof(GameObject));
        Transform t = obj.transform;
        GameObject towerObj = (GameObject)Instantiate(obj, t.position, t.rotation);


        towerObj.transform.parent = gameObject.transform;
        
        towerObj.name = "tower_" + tower.Id;
        towerObj.transform.localScale = new Vector3(1,1,1);


        // X and Y come from the tower data in the parent's local space; Z is fixed at 1.
        towerObj.transform.localPosition = new Vector3(tower.Pos_X, tower.Pos_Y, 1);

        Tower uitower = towerObj.GetComponent<Tower>();
        if (uitower != null)
        {
            uitower.lbl_name.text = tower.NameX;
            uitower.STower = tower;
        }

        UIRadioButton radioBtn = towerObj.GetComponent<UIRadioButton>();

        if (radioBtn != null)
        {
            radioBtn.ActiveSprite = tower.Icon_Active;
            radioBtn.UnactiveSprite = tower.Icon_UnActive;
        }

        mTowerObjList.Add(uitower);

        // Starts inactive; Refresh decides its visibility.
        towerObj.SetActive(false);
    }

    void Refresh()
    {
        //由于需要检测魔塔是否开启，将魔塔类单独提出
        for (int i = 0; i < mTowerObjList.Count;i++ )
        {
            Tower uiTower = mTowerObjList[i] as Tower;

            // Inclusive check: with role level 10 and UnLockLevel 10 the tower is shown.
            if (Client.ClientRole.level >= uiTower.STower.UnLockLevel)
            {
                uiTower.gameObject.SetActive(true);
            }
            else
            {
                uiTower.gameObject.SetActive(false);
            }
        }
    }

}
