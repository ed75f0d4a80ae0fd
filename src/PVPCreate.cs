/*
 * Room creation panel. Its button handlers store the match type on the shared PVPManager, store
 * the mode (2 arena, 1 melee), and step an index through 14 localized limit labels. OnCreate works
 * out a level bracket and sends the open-room request only when the chosen limit is 0 or matches
 * that bracket; otherwise it shows a hint. A flag blocks repeat sends until the panel is disabled.
 */
using UnityEngine;
using net_protocol;

public class PVPCreate : MonoBehaviour 
{
	public UILabel m_InputName;
	public PVPHall pvpHall;
	private bool m_bCreating;
	void OnCreate()
	{
		if(m_bCreating)return;
		PVPController.mSelf.PvpMgr.RoomName = pvpHall.m_RoleName.text;
		// The bracket comes from the level: 80 gives Floor(79/10)=7, 87 gives Ceil(8.6)=9, 93
		// gives Floor(9.2)+1=10, 97 gives Ceil(9.6)+1=11, and 105 gives 10+2=12.
		float m_leveLLimit = 0;
		if(Client.ClientRole.level<=90)
		{
			if(Client.ClientRole.level>85)
			{
				m_leveLLimit = Mathf.Ceil((Client.ClientRole.level-1)/10f);
			}
			else
			{
				m_leveLLimit = Mathf.Floor((Client.ClientRole.level-1)/10f);
			}
		}
		else if(Client.ClientRole.level>90 && Client.ClientRole.level<=100)
		{
			if(Client.ClientRole.level>95)
			{
				m_leveLLimit = Mathf.Ceil((Client.ClientRole.level-1)/10f)+1;
			}
			else
			{
				m_leveLLimit = Mathf.Floor((Client.ClientRole.level-1)/10f)+1;
			}
		}
		else if(Client.ClientRole.level > 100)
		{
			m_leveLLimit = (int)((Client.ClientRole.level-1)/10f) +2;
		}

	    if (m_PVPLimit >= 0 && m_PVPLimit < m_Limits.Length)
	    {
	        // Limit 0 is always accepted, and otherwise only bracket+1 is, so a level 87 player
	        // may choose index 10.
	        if (m_PVPLimit == 0 || m_PVPLimit == Mathf.RoundToInt(m_leveLLimit) + 1)
	        {
	            CClientSendMessage.SendPvpOpenRoom(pvpHall.m_RoleName.text, 1001, PVPController.mSelf.PvpMgr.Type, m_PVPLimit, m_PVPMode, Client.Pvp.RoomTP);
                m_bCreating = true;
                return;
	        }
	    }
	    Client.DoTishiCentre(0,CDataMgr.GetText(-10315),2);
	}

    void OnDisable()
    {
		m_bCreating = false;
    }

	void OnPVP1V1()
	{
		PVPController.mSelf.PvpMgr.Type = 1;
	}
	void OnPVP2V2()
	{
		PVPController.mSelf.PvpMgr.Type = 2;
	}
    void OnPVPModeArena()
	{
	    m_PVPMode = 2;
	}
    void OnPVPModeMelee()
	{
	    m_PVPMode = 1;
	}

    private int m_PVPLimit = 0;
    private int m_PVPMode  = 0;


    public UILabel m_Limit;

    private string[] m_Limits;
    void Awake()
    {
        m_Limits = new string[14];
        for (int i = 0; i < m_Limits.Length; i++)
        {
            // The labels come from consecutive text ids starting at 4200, one per limit index.
            m_Limits[i] = CDataMgr.GetText((EClientText)(4200 + i));
        }
        m_Limit.text = m_Limits[0];
    }
    void OnLimitLeft()
    {
        if (m_PVPLimit > 0)
        {
            --m_PVPLimit;
            m_Limit.text = m_Limits[m_PVPLimit];
        }
    }
	void OnLimitRight()
    {
        if (m_PVPLimit < m_Limits.Length - 1)
        {
            ++m_PVPLimit;
            m_Limit.text = m_Limits[m_PVPLimit];
        }
    }
	




}
