/// <summary>
/// 玩家击杀玩家
/// </summary>
using UnityEngine;

public class UIPushTowerGradeController : MonoBehaviour
{
    public UILabel KillCountLabel;

    public UILabel DeadCountLabel;

    public void RefreshContont(int killCount,int deadCount)
    {
        // Each label fills its count into a text template from the data manager. Awake shows both
        // counts as 0 before any update.
        KillCountLabel.text = string.Format(CDataMgr.GetText(46135),killCount);
        DeadCountLabel.text = string.Format(CDataMgr.GetText(46136), deadCount);

    }

    void Awake()
    {
        RefreshContont(0,0);
    }

}
