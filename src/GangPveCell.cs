/*
 * One selectable gang dungeon entry: Start loads the UnionScene row at Index, fills power, the
 * name with a progress count and the required gang level, then builds the boss and head images.
 * When the gang level meets the row's UnionLv, the cell selects itself on start and on click,
 * sending the row to target's funName method and showing only its own selection background among
 * sibling cells; otherwise a dark overlay covers the image.
 */
using System;
using UnityEngine;

public class GangPveCell:MonoBehaviour
{
    public int Index;
    public UILabel m_SceneName;
    public UILabel m_RecomPower;
    public UILabel m_minUnlockLv;
    public GameObject target;
    public UISprite selectBg;
    public UITexture m_BossIcon;
    public UITexture m_HeadTex;
    public GameObject m_BackUI;
    public string funName;
    private int sceneId;
    private WDBSheetLine m_line;
    private int m_GangLv;

    void Start()
    {
        m_line = CDataMgr.UnionScene.GetDataByNumber(Index);
        if (m_line != null)
        {
            m_RecomPower.text = m_line.GetData<int>(WDB_UnionScene.Sword).ToString();
            m_GangLv = m_line.GetData<int>(WDB_UnionScene.UnionLv);
            sceneId = m_line.GetData<int>(WDB_UnionScene.SceneId);
            int idx = 0;
            CDataMgr.GameScene.GetFieldByName("UnLockLevel", out idx);
            m_SceneName.text = m_line.GetData<string>(WDB_UnionScene.Name) +
                string.Format("({0}/{1})", Helper.GetSceneCount(sceneId), Helper.GetSceneAllCount(sceneId));
            m_minUnlockLv.text = string.Format("{0}{1}", CDataMgr.GetText(41206), m_GangLv);
            InitItem();
            // Every unlocked cell sends in Start, so whichever unlocked cell starts last stays
            // selected.
            if (m_GangLv <= GangSenceController.mSelf.GangMgr.CurGang.gang_level)
                Send();
        }
    }

    private void InitItem()
    {
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        Material mat1 = new Material(shader);
        m_BossIcon.material = mat1;
        Texture2D tex = m_BossIcon.AysnLoadTex(CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.PrintPath),
            ".jpg");
        if (tex != null)
            m_BossIcon.material.mainTexture = tex;

        string headpath = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.HeadPath);
        // HeadPosition and UIScale are comma-separated integer pairs; e.g. "10,-20" places the
        // head at (10,-20).
        string[] headpos = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.HeadPosition).Split(',');
        Vector3 localpos = new Vector3(int.Parse(headpos[0]), int.Parse(headpos[1]), 0);

        headpos = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.UIScale).Split(',');
        // X scale is negated, so "100,100" gives (-100,100,1) and mirrors the head horizontally.
        Vector3 localscale = new Vector3(-int.Parse(headpos[0]), int.Parse(headpos[1]), 1f);

        m_HeadTex.transform.localPosition = localpos;
        m_HeadTex.transform.localScale = localscale;
        Material mat2 = new Material(shader);
        m_HeadTex.material = mat2;
        Texture2D ex = m_HeadTex.AysnLoadTex(headpath, ".png");
        if (ex != null)
            m_HeadTex.material.mainTexture = ex;
        if (m_GangLv > GangSenceController.mSelf.GangMgr.CurGang.gang_level)
        {
            UISprite sprite = NGUITools.AddWidget<UISlicedSprite>(m_HeadTex.transform.parent.gameObject);
            Vector3 backScal = m_BackUI.transform.localScale;
            sprite.transform.localScale = backScal;
            // The overlay takes the background's scale and is offset by half of it; e.g. 200x100
            // puts it at (-100,50).
            sprite.transform.localPosition = new Vector3(-backScal.x / 2, backScal.y / 2);
            sprite.atlas = this.selectBg.atlas;
            sprite.spriteName = "black_back_02";
            Color c = sprite.color;
            // An alpha of about 0.73 dims the locked entry's image.
            c.a = 0.7254902f;
            sprite.color = c;
        }
    }


    void OnClick()
    {
        if (target != null && m_GangLv <= GangSenceController.mSelf.GangMgr.CurGang.gang_level)
        {
            Send();
        }
    }

    void Send()
    {
        if (target != null)
        {
            target.SendMessage(funName, m_line, SendMessageOptions.DontRequireReceiver);
            SetSelected();
        }
    }

    void SetSelected()
    {
        // All GangPveCell components under the parent, this one included, are toggled so only one
        // selection background stays visible.
        var gnaguPveCell = transform.parent.GetComponentsInChildren<GangPveCell>();
        for (var i = 0; i < gnaguPveCell.Length; i++)
        {
            bool state = (gnaguPveCell[i] == this);
            gnaguPveCell[i].selectBg.gameObject.SetActive(state);
        }
    }
}
