/*
 * Shows the derived combat stats of a PlayerBattleAttr in six labels, chosen by type as the
 * player's own or the viewed mercenary's normal or soul stats. The source is resolved only in
 * OnEnable. BattleAttrChanged events re-render whatever object was picked then.
 */
using UnityEngine;
using net_protocol;

public class BattleAttr : MonoBehaviour
{
	public enum Type
	{
		Role = 1,
		Mercenary = 2,
		Friend = 3,
        MerSoul = 4,
	}

    public int type;
	public UILabel      m_DefDam;
	public UILabel      m_DefHp;
	public UILabel      m_KickHp;
	public UILabel      m_SuckHp;
	public UILabel      m_TickHp;
	public UILabel		m_TickHpPre;
	
	private PlayerBattleAttr battle;
	
	void Awake () {
		Client.Instance.BattleAttrChanged += new Client.OnBattleAttrChanged( this.RefreshUI );
    }
	void Start() {
		UILabel[] ar = GetComponentsInChildren<UILabel>();
		for (int i=0; i<ar.Length; i++) {
			ar[i].gameObject.transform.localPosition += new Vector3(0, 1.5f,0);
		}
    }
    void OnDestroy() {
        // Removing a freshly built delegate works because delegate equality compares target and
        // method.
        Client.Instance.BattleAttrChanged -= new Client.OnBattleAttrChanged( this.RefreshUI );
    }
	void OnEnable () {
		if (type == (int)Type.Role) {
			battle = Client.CurPlayerBattleAttr;
		}
		else if (type == (int)Type.Mercenary) {
			Mercenary tMercenary =  Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
			// A missing mercenary leaves battle at its previous value.
			if (tMercenary != null) {
				battle = tMercenary.MercenaryAttr;
			}
		}
        else if (type == (int)Type.MerSoul)
        {
            Mercenary tMercenary =  Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
            if (tMercenary != null)
            {
                battle = tMercenary.MerSoulAttr;
            }
        }
		RefreshUI();
	}
	
	private void RefreshUI()
	{
		// A null battle leaves the labels untouched.
		if( battle != null ) {
			m_DefDam.text = battle.def_dam.ToString();
			m_DefHp.text = battle.def_hp.ToString();
			m_KickHp.text = battle.kick_hp.ToString();
			m_SuckHp.text = battle.suck_hp.ToString();
			m_TickHp.text = battle.tick_hp.ToString();
			m_TickHpPre.text = battle.tick_hp_pre.ToString();
		}
	}
}
