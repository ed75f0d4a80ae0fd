/*
 * GvG main menu. Start builds one selection button per function entry from GVGMgr, placed at the
 * entry's position and given its list index, and then loads the background. A button click sends
 * OnOpenWin with that index, which hides this menu and turns on only the matching funUIs entry.
 */
using UnityEngine;
using System.Collections;

public class GvGMain : MonoBehaviour
{
    public UITexture tex_bg; // 背景图
	public GameObject[] funUIs; 
	void OnOpenWin( int i )
	{
		gameObject.SetActive( false );

		for( int j = 0 ; j < funUIs.Length ; j++ )
		{
			funUIs[ j ].SetActive(false);
		}

		// The index is the function list position, so funUIs has to follow the same order and have
		// at least as many entries.
		funUIs[ i ].SetActive( true );
	}

    void Start()
    {
        System.Collections.ArrayList arrayLists = Client.GVGMgr.GetFuncLists();
        //加载GUI
        for (int i = 0; i < arrayLists.Count; i++)
        {
            St_Func st_Func = arrayLists[i] as St_Func;

            GvGSelBtn btn = CreateFunc(st_Func);
            if (btn != null) btn.Init(gameObject, i);
        }

        // 设置背景
        Texture2D textrue = tex_bg.AysnLoadTex("Textures/UITexture/GVG/gvg_back", ".jpg");
        // The texture is assigned only when the load returned one; otherwise the material keeps
        // its current texture.
        if(textrue != null)
        {
            tex_bg.material.mainTexture = textrue;
        }
    }

    private GvGSelBtn CreateFunc(St_Func func)
	{
        GameObject UIReq = (GameObject)Resources.Load("Prefab/UI/GVG/Control/GvGSelBtn", typeof(GameObject));
		Transform mtransform = UIReq.transform;
		
		// 实例化展现窗口
		GameObject findgo = (GameObject)GameObject.Instantiate( UIReq, mtransform.position, mtransform.rotation);
		findgo.transform.parent = gameObject.transform;
		// Buttons are named from the function id, for example id 3 gives fun_3.
		findgo.name = "fun_" + func.Id;
		findgo.transform.localScale = new Vector3(1,1,1);
		findgo.transform.localPosition = new Vector3( ( float )func.Pos_X,
														( float)func.Pos_Y,
														1 );
		
		// 按钮设置
		UIRadioButton uirdb =  findgo.GetComponent<UIRadioButton>();
		if( uirdb != null )
		{
            uirdb.ActiveSprite = func.Icon_Active;
            uirdb.UnactiveSprite = func.Icon_UnActive;
		}
		
		GvGSelBtn sel = findgo.GetComponent< GvGSelBtn >();
		if( sel != null )
		{
            sel.lbl_name.text = func.Name;
		}

		return sel;
	}
}
