/*
 * Fills a panel of labels with the basic stats of a PlayerBattleAttr. The source is chosen by
 * type: the player's own stats, the viewed mercenary's stats, or its soul stats. A static override
 * set through PreSetBattle takes precedence over all of these. The panel refreshes on enable and
 * whenever the client raises BattleAttrChanged; it subscribes in Awake and unsubscribes in
 * OnDestroy.
 */
using UnityEngine;
using net_protocol;

public class BaseAttr : MonoBehaviour
{
	public enum Type
	{
		Role = 1,
		Mercenary = 2,
		Friend = 3,
        MerSoul = 4,
	}

    /// <summary>
    /// Holds a Type value as a plain int on the component and is compared against the enum casts
    /// below.
    /// </summary>
    public int type;
	public UILabel      m_Stamina;
	public UILabel      m_Str;
    public UILabel      m_Int;
	public UILabel      m_Armor;
	public UILabel      m_Life;
	public UILabel      m_Tenacity;
	public UILabel      m_PhysicsAttack;
	public UILabel      m_PhysicsDefence;
	public UILabel      m_MagicAttack;
	public UILabel      m_MagicDefence;
	public UILabel      m_Crt;
	public UILabel      m_CrtDam;
	public UILabel      m_BrokenArmour;
	public UILabel      m_BrokenDam;
	public UILabel      m_Ward;
	public UILabel		m_WardDam;
	
	private PlayerBattleAttr battle;
    /// <summary>
    /// Static, so it is shared by every instance. It must be set before the panel is enabled, and
    /// OnDestroy of any instance clears it.
    /// </summary>
    public static PlayerBattleAttr PreBattle = null;


    public static void PreSetBattle(PlayerBattleAttr battle)
    {
        PreBattle = battle;
    }

	void Awake () {
		Client.Instance.BattleAttrChanged += new Client.OnBattleAttrChanged( this.RefreshUI );
	}

    void OnDestroy()
    {
        Client.Instance.BattleAttrChanged -= RefreshUI;
        PreBattle = null;
    }

	void Start() {
		UILabel[] ar = GetComponentsInChildren<UILabel>();
		for (int i=0; i<ar.Length; i++) {
			// Each child label is nudged up by 1.5 local units, once, at start.
			ar[i].gameObject.transform.localPosition += new Vector3(0, 1.5f,0);
		}
    }

	void OnEnable () {
		RefreshUI();
	}

	private void SetBattelAttrInfo()
	{
        // The override wins and switches type to Friend. Since Friend matches no branch below,
        // battle later keeps whatever it last held even after PreBattle is cleared.
        if (PreBattle != null)
        {
            battle = PreBattle;
            type = (int)Type.Friend;
            return;
        }
		if (type == (int)Type.Role) {
			battle = Client.CurPlayerBattleAttr;
		}
		else if (type == (int)Type.Mercenary) {
			// When the viewed slot holds no mercenary, battle keeps its previous value rather than
			// being cleared.
			Mercenary tMercenary =  Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
            if (tMercenary != null)
            {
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
	}
	
	private void RefreshUI()
	{
		SetBattelAttrInfo();
		// A null battle leaves every label with its previous text.
		if( battle != null ) {
			m_Stamina.text = battle.stamina.ToString();
			m_Str.text = battle.strength.ToString();
            m_Int.text = battle.intelligence.ToString();
			m_Armor.text = battle.armor.ToString();
			m_Life.text = battle.life.ToString();
			m_Tenacity.text = battle.tenacity.ToString();
			m_PhysicsAttack.text = battle.physics_attack.ToString();
			m_PhysicsDefence.text = battle.physics_defence.ToString();
			m_MagicAttack.text = battle.magic_attack.ToString();
			m_MagicDefence.text = battle.magic_defence.ToString();
			m_Crt.text = battle.crt.ToString();
			m_CrtDam.text = battle.crt_dam.ToString();
			m_BrokenArmour.text = battle.broken_armour.ToString();
			m_BrokenDam.text = battle.broken_dam.ToString();
			m_Ward.text = battle.ward.ToString();
			m_WardDam.text = battle.ward_dam.ToString();
		}
	}
}
