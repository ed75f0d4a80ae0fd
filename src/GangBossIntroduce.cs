/*
 * Fills the label with text 30086 on each enable; CloseUI destroys its own object.
 */
using UnityEngine;

public class GangBossIntroduce : MonoBehaviour 
{
    public UILabel IntroduceLbl;

    void OnEnable()
    {
        IntroduceLbl.text = CDataMgr.GetText(30086);
    }

    void CloseUI()
    {
        Destroy(this.gameObject);
    }
}
