/*
 * Draws one selectable boss card. SetData fills the name with used and allowed counts, the
 * recommended power and the remaining count, then loads the icon and portrait from the scene's
 * config row. A click, or SetData with check set, sends the stored data to m_Target by SendMessage
 * under funcName. It then marks this card as the only selected one among the BossDataItem
 * components under the same parent.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 镇妖界面上面的那块大的boss显示界面
/// </summary>
public class BossDataItem : MonoBehaviour
{
    public UITexture m_BossIcon; // boss头像
    public UITexture m_HeadTex;  // boss立绘头像
    public UILabel m_lblSceneName; // boss名字
    public UILabel m_lblRecomPower; // 推荐战力
    public UILabel m_lblUsableCount; // 剩余次数
    public GameObject m_Target;
    public GameObject m_SelectBack;
    public GameObject m_FightCountNode;

    private object m_data;
    public string funcName = "ChooseBossItem";

    private void InitItemCell(int sceneId)
    {
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        // Each card gets its own material, so setting its texture does not change other widgets
        // sharing the shader.
        Material newMat = new Material(shader);
        m_BossIcon.material = newMat;
        // If the load returns null, the material keeps no main texture and the icon stays blank.
        Texture2D texture = m_BossIcon.AysnLoadTex(CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.PrintPath), ".jpg");

        if (texture != null)
        {
            m_BossIcon.material.mainTexture = texture;
        }

        string strHead = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.HeadPath);
        // HeadPosition holds two comma-separated integers, so "120,-40" places the portrait at
        // (120, -40, 0).
        string[] poss = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.HeadPosition).Split(',');
        Vector3 pos = new Vector3(int.Parse(poss[0]), int.Parse(poss[1]), 0);
        poss = CDataMgr.PerBattleMap.GetData<string>(sceneId, WDB_PerBattle.UIScale).Split(',');
        // The X scale is negated, mirroring the portrait: "1,1" gives (-1, 1, 1).
        Vector3 scale = new Vector3(-int.Parse(poss[0]), int.Parse(poss[1]), 1);

        m_HeadTex.transform.localPosition = pos;
        m_HeadTex.transform.localScale = scale;
        Material m = new Material(shader);
        m_HeadTex.material = m;
        Texture2D headTex = m_HeadTex.AysnLoadTex(strHead, ".png");
        if (headTex != null)
        {
            m_HeadTex.material.mainTexture = headTex;
        }
    }

    public void SetData(string name, int power, int useCount, int sceneId, object data, bool check)
    {
        m_data = data;
        // data must be a WDBSheetLine; its Times column is the cap, producing for example
        // "Name(2/5)".
        WDBSheetLine lines = data as WDBSheetLine;
        m_lblSceneName.text = string.Format("{0}({1}/{2})", name, useCount, lines.GetData<int>(WorldBossField.Times));

        m_lblRecomPower.text = System.Convert.ToString(power);

        m_lblUsableCount.text = string.Format("{0}/{1}", Helper.GetSceneCount(sceneId), Helper.GetSceneAllCount(sceneId));
        InitItemCell(sceneId);
        if (check)
        {
            // With check set, the card selects itself right away, as a click would.
            Send();
        }
    }

    public void ShowFightNode(bool show)
    {
        m_FightCountNode.SetActive(show);
    }


    void OnClick()
    {
        Send();
    }

    private void Send()
    {
        if (m_Target != null)
        {
            // DontRequireReceiver lets the call pass silently when the target has no method of
            // that name.
            m_Target.SendMessage(funcName, m_data, SendMessageOptions.DontRequireReceiver);
            SetSelected();
        }
    }

    private void SetSelected()
    {
        // Searching from the parent finds this card's siblings, so every other card's selection
        // background is turned off.
        BossDataItem[] items = transform.parent.GetComponentsInChildren<BossDataItem>();
        for (int i = 0; i < items.Length; i++)
        {
            bool isTarget = items[i] == this;
            items[i].m_SelectBack.SetActive(isTarget);
        }
    }
}
