/*
 * Fills a panel of labels from a network player attribute record. Occupation becomes localized
 * text, name and level are copied, and battle stats are written only when the record carries them.
 */
using UnityEngine;

public class PvsRoleAttUIController : MonoBehaviour {

    public UILabel Lbl_Occr;
    public UILabel Lbl_name;
    public UILabel level;
    public UILabel life;
    public UILabel physics_attack;
    public UILabel physics_defence;
    public UILabel magic_attack;
    public UILabel magic_defence;
    public UILabel stunt_attack;
    public UILabel stunt_defence;
    public UILabel hit;
    public UILabel duck;
    public UILabel crit;
    public UILabel tenacity;
    public UILabel brokenarmour;
    public UILabel ward;

    public void SetBattleAttribute(net_protocol.PlayerAttr attr) {
        int Occr = attr.occupation;
        // Only occupations 0 to 3 map to text; any other value leaves Lbl_Occr showing whatever it
        // held before.
        switch (Occr) {
            case 0:
                Lbl_Occr.text = CDataMgr.GetText(EClientText.E_CT_1030);
                break;
            case 1:
                Lbl_Occr.text = CDataMgr.GetText(EClientText.E_CT_1031);
                break;
            case 2:
                Lbl_Occr.text = CDataMgr.GetText(EClientText.E_CT_1032);
                break;
            case 3:
                Lbl_Occr.text = CDataMgr.GetText(EClientText.E_CT_1033);
                break;
        }
        Lbl_name.text = attr.name;
        level.text = attr.level.ToString();
        net_protocol.PlayerBattleAttr battleAttr = attr.battleAttr;
        // When battleAttr is null the stat labels keep their previous values rather than being
        // cleared, so a panel reused for another player can show stale numbers.
        if (battleAttr != null) {
            life.text = battleAttr.life.ToString();
            physics_attack.text = battleAttr.physics_attack.ToString();
            physics_defence.text = battleAttr.physics_defence.ToString();
            magic_attack.text = battleAttr.magic_attack.ToString();
            magic_defence.text = battleAttr.magic_defence.ToString();
            crit.text = battleAttr.crt.ToString();
            tenacity.text = battleAttr.tenacity.ToString();
            brokenarmour.text = battleAttr.broken_armour.ToString();
            ward.text = battleAttr.ward.ToString();

        }
    }
}
