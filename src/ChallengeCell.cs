/*
 * Shows one challenge quest as a clickable cell. When clicked, it records the quest's index as the
 * current quest and opens the detail view, which reads that index.
 */
using UnityEngine;

public class ChallengeCell : MonoBehaviour
{

    public UILabel m_label;
    public UISprite m_spirte;
    public static Color finish_color = new Color(0.40784314f, 0.40784314f, 0.40784314f, 1f);
    public static Color normal_color = new Color(0.8901961f, 0.7490196f, 0.56078434f, 1f);
    /// <summary>
    /// Stays -1 until SetData runs, so a cell that was never filled ignores clicks.
    /// </summary>
    public int questIndex = -1;
    public string finish_spName;
    public string normal_spName;

    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void SetData(string questName,int index,bool isFinished)
    {
        m_label.text = questName;
        this.questIndex = index;
        m_spirte.spriteName = isFinished ? finish_spName : normal_spName;
        // Resizes the widget to match whichever sprite was just chosen.
        m_spirte.MakePixelPerfect();
        m_label.color = isFinished ? finish_color : normal_color;
    }
    
    private void OnClick()
    {
        // 启动Quest详情界面 
        if(questIndex < 0)
            return ;
        Client.ChallengeMgr.CurIndex = questIndex;
        Client.DoUINodeShow("QuestDetail", true);
    }
}
