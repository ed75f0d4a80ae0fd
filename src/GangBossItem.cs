/*
 * Drives one selectable boss entry in a list. SetData loads a row by index from the BuildBoss
 * table, caches its ID and scene ID, hides the fight labels, and builds the icon and head picture
 * from the PerBattleMap entry for that scene. SetFightInfo starts a countdown when an open fight
 * belongs to this scene. A click or a starting fight sends funcName with the row to target and
 * highlights this item among its siblings. Update ticks the countdown once per second, and at zero
 * it hides the fight labels and sends finishName to target.
 */
using System;
using UnityEngine;
using net_protocol;

public class GangBossItem : MonoBehaviour
{
    /// <summary>
    /// Message name sent to target when the fight countdown ends.
    /// </summary>
    public string finishName = "FightFinish";
    [SerializeField]
    public UILabel m_BossNameLbl;
    [SerializeField]
    public UITexture m_BossIcon;
    [SerializeField]
    public UITexture m_HeadTex;
    [SerializeField]
    public UILabel m_SummonCountLbl;
    [SerializeField]
    public UILabel m_NeedPowerLbl;
    [SerializeField]
    public UILabel m_AuthorLbl;
    [SerializeField]
    public UILabel m_FightTimeLbl;

    int m_UseCount;

    /// <summary>
    /// Message sent to target with the table row on selection; with no target, Send does nothing
    /// and the highlight is not changed.
    /// </summary>
    public string funcName;
    public GameObject target;
    public GameObject selectBg;

    WDBSheetLine m_line;
    int m_SceneId;

    bool isShowTime;
    float fightTime;
    float flagCount;
    int m_ID;

    public int ID
    {
        get { return m_ID; }
    }

    public int SceneID
    {
        get { return m_SceneId; }
    }

    public void SetData(int index)
    {
        m_line = CDataMgr.BuildBoss.GetDataByNumber(index);
        m_ID = m_line.GetData<int>(BuildBossTable.ID);
        m_SceneId = m_line.GetData<int>(BuildBossTable.SceneId);

        Show(false);

        InitBossUI();
    }

    void Show(bool isShow)
    {
        Helper.SetGameObjVisible(m_AuthorLbl.gameObject, isShow);
        Helper.SetGameObjVisible(m_FightTimeLbl.gameObject, isShow);
    }

    public void SetTimes(int times)
    {
        m_UseCount = times;
        // Shows the name with remaining and total uses; Times 3 and 1 use give "Name(2/3)".
        m_BossNameLbl.text = string.Format("{0}({1}/{2})", m_line.GetData(BuildBossTable.Name), m_line.GetData<int>(BuildBossTable.Times) - m_UseCount, m_line.GetData(BuildBossTable.Times));
    }

    public void SetFightInfo(int open, int ID, int fight_cd_time, int call_cd_time, string callRoleName)
    {
        // Matches by scene ID rather than by ID, and only when open is 1; other calls leave the
        // item unchanged.
        if (open == 1 && CDataMgr.BuildBoss.GetData<int>(ID, BuildBossTable.SceneId) == m_SceneId)
        {
            isShowTime = true;

            Show(true);

            m_AuthorLbl.text = string.Format(CDataMgr.GetText(30088), callRoleName);
            fightTime = fight_cd_time;
            Send();
        }
    }

    void InitBossUI()
    {
        m_BossNameLbl.text = m_line.GetData<string>(BuildBossTable.Name);
        m_SummonCountLbl.text = string.Format("{0}/{1}", m_line.GetData<int>(BuildBossTable.Times) - m_UseCount, m_line.GetData(BuildBossTable.Times));
        m_NeedPowerLbl.text = string.Format("{0}", m_line.GetData(BuildBossTable.Sword));
        m_SummonCountLbl.text = string.Format("{0}/{1}", Helper.GetSceneCount(m_SceneId), Helper.GetSceneAllCount(m_SceneId));

        Shader shader = Shader.Find("Unlit/Transparent Colored");
        // A new material per texture keeps each item's texture off any shared material.
        Material mat = new Material(shader);
        m_BossIcon.material = mat;
        Texture2D tex = m_BossIcon.AysnLoadTex(CDataMgr.PerBattleMap.GetData<string>(m_SceneId, WDB_PerBattle.PrintPath), ".jpg");
        if (tex != null)
        {
            m_BossIcon.material.mainTexture = tex;
        }

        string headPath = CDataMgr.PerBattleMap.GetData<string>(m_SceneId, WDB_PerBattle.HeadPath);
        // HeadPosition holds "x,y" integers, so "10,-20" gives (10, -20, 0); a value that is not
        // an integer makes int.Parse throw.
        string[] pos = CDataMgr.PerBattleMap.GetData<string>(m_SceneId, WDB_PerBattle.HeadPosition).Split(',');
        Vector3 headPos = new Vector3(int.Parse(pos[0]), int.Parse(pos[1]), 0);
        pos = CDataMgr.PerBattleMap.GetData<string>(m_SceneId, WDB_PerBattle.UIScale).Split(',');
        // The x scale is negated, mirroring the head; "1,1" gives (-1, 1, 1).
        Vector3 headScale = new Vector3(-int.Parse(pos[0]), int.Parse(pos[1]), 1);
        m_HeadTex.transform.localPosition = headPos;
        m_HeadTex.transform.localScale = headScale;

        Material mat2 = new Material(shader);
        m_HeadTex.material = mat2;
        Texture2D tex2 = m_HeadTex.AysnLoadTex(headPath, ".png");
        if (tex2 != null)
        {
            m_HeadTex.material.mainTexture = tex2;
        }
    }

    void OnClick()
    {
        Send();
    }

    void Send()
    {
        if (target != null)
        {
            target.SendMessage(funcName, m_line, SendMessageOptions.DontRequireReceiver);

            SetSelected();
        }
    }

    void SetSelected()
    {
        // Searches every descendant of the parent, so each GangBossItem found needs its selectBg
        // assigned.
        GangBossItem[] items = transform.parent.GetComponentsInChildren<GangBossItem>();
        for (int i = 0; i < items.Length; i++)
        {
            bool bFlag = items[ i ] == this;
            items[ i ].selectBg.SetActive(bFlag);
        }
    }
    void SendFightFinish()
    {
        target.SendMessage(finishName, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if (isShowTime)
        {
            fightTime -= Time.deltaTime;

            flagCount += Time.deltaTime;

            // The label and the zero check run only on one-second ticks, so the finish message can
            // come up to a second after time runs out.
            if (flagCount >= 1)
            {
                flagCount = 0;
                int minutes = (int)(fightTime / 60);
                // For 90.4 seconds, minutes is 1 and second is 30; a slightly negative time shows
                // as 0 and 0.
                int second = (int)fightTime % 60;
                m_FightTimeLbl.text = string.Format(CDataMgr.GetText(30087), minutes, second);

                if (fightTime <= 0)
                {
                    isShowTime = false;
                    Show(isShowTime);

                    SendFightFinish();
                }
            }
        }
    }
}
