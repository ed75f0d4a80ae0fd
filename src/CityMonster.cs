/*
 * A clickable monster in the city scene. Init stores the monster's data and plays the first clip
 * found on the attached SpriteAnimation. A click on the monster shows a confirmation box, and
 * confirming sends a request to enter the monster's scene. The level check runs inside the confirm
 * callback, so a player below the required level sees the system text only after confirming.
 */
using UnityEngine;
using EasyMotion2D;

public class CityMonster : CityObject
{
	public CityMonserInfo mMonsterInfo;
	
	public string StrClip1;
	public string StrClip2;
	public string StrClip3;
	public float Scale;
	
	private SpriteAnimation m_Animation;
	private SpriteAnimationClip[] m_Clips;
	private SpriteAnimationClip m_CurrentClip;

    public void Init(CityMonserInfo info, string strClip1, string strClip2, string strClip3,float scale)
    {
		mMonsterInfo = info;
		StrClip1 = strClip1;
		StrClip2 = strClip2;
		StrClip3 = strClip3;
		Scale = scale;
		
		m_Animation = this.GetComponent<SpriteAnimation>();
		m_Clips = SpriteAnimationUtility.GetAnimationClips(m_Animation);
		// With no clips, nothing plays and UpdateDepth is not called.
		if ( m_Clips.Length > 0 )
		{
			m_CurrentClip = m_Clips[0];
			m_Animation.Play(m_CurrentClip.name);
			m_Animation.clip = m_CurrentClip;	
            
			UpdateDepth();
		}
    }
	
	private void OnClick() 
	{
		if (!m_ReceiveClickEvent) 
		{
			return;
		}
        GameObject mainPanel = GameObject.Find("MainUIPanel");
        if (mainPanel != null)
        {
            MessageBox box = new MessageBox();
            box.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_10001), mMonsterInfo.Name), mainPanel, delegate() 
            {
                // The enter request is sent and the monster ID recorded only when the role level
                // is at least the monster's Level.
                if (Client.ClientRole.level < mMonsterInfo.Level)
                {
                    Client.ShowSystemText(EClientText.E_CT_1100);
                    return;
                }
                else
                {
                    CClientSendMessage.SendActivityEnterScene(302, mMonsterInfo.SceneID);
                    Client.ActivityMgr.AttackCity.MonsterID = mMonsterInfo.ID;
                }

            }, (MessageBox.OnCancel)null);
        }
    }
}
