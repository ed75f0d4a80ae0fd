/*
 * Handles the exit button of a battle scene. A click either leaves the scene through SceneControl
 * or, in seven-player PK, guild GVG PK and PVE challenge mode, shows a confirmation prompt
 * instead. The component's enabled flag acts as a latch against repeated clicks.
 */
using UnityEngine;

public class UIExitButton : MonoBehaviour
{
	void OnClick()
	{
		// The first click disables the button. Only the three prompt branches re-enable it, so
		// after a plain exit, or when no SceneControl exists, later clicks do nothing.
		if (enabled)
		{
			enabled = false;

			if (SceneControl.mSelf != null)
			{
				// 七星竞技切磋离开逻辑特别
				if (SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVP
					&& Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK)
				{
					enabled = true;

					SevenPKExit();
				}
				else if(SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVP
					&& Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
				{
					enabled = true;

					GVGExit();
				}
				else if(SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVE_One
					&& Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_CHALLENGE)
				{
					enabled = true;
					
					ChallengeBossExit();
				}
				else
				{
					SceneControl.mSelf.OnExitScene();
				}
			}
		}
	}

	void SevenPKExit()
	{
		// With ExitDic present, a true entry for the local role ends as FailExit after the
		// conversion below, and a false entry ends as ActiveExit. Without ExitDic, the current
		// exit type is converted in place.
		if(SceneControl.mSelf.ExitDic != null)
		{
			if(SceneControl.mSelf.ExitDic[Client.ClientRole.role_id])
			{
				Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.DeadNone;
			}
			else
			{
				Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.None;
			}

		}

		if(Client.PvpSevenMgr!=null)
		{
			if(Client.PvpSevenMgr.BattleExitType == ENUM_BATTLE_EXIT_TYPE.None)
			{
				Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.ActiveExit;
			}
			else if(Client.PvpSevenMgr.BattleExitType == ENUM_BATTLE_EXIT_TYPE.DeadNone)
			{
				Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.FailExit;
			}
		}

		// GVGExit uses the same tips prefab. It is parented to this button at a fixed offset, and
		// then the scene is paused.
		string proKey = "Prefab/UI/PVPSeven/SevenPKTips";
		GameObject go = (GameObject)Resources.Load(proKey, typeof(GameObject));
		GameObject childGo = NGUITools.AddChild(gameObject,go);
		childGo.transform.localPosition = new Vector3(140,-300,0);

		SceneControl.mSelf.Pause();
		SceneControl.mSelf.IsBegin = true;
	}

	void GVGExit()
	{
		Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.GVGExit;

		string proKey = "Prefab/UI/PVPSeven/SevenPKTips";
		GameObject go = (GameObject)Resources.Load(proKey, typeof(GameObject));
		GameObject childGo = NGUITools.AddChild(gameObject,go);
		childGo.transform.localPosition = new Vector3(140,-300,0);

		SceneControl.mSelf.Pause();
		SceneControl.mSelf.IsBegin = true;
	}
	
	void ChallengeBossExit()
	{
		// The damage is computed from game config entry 314 and shown in text 47581. It is sent
		// only when the player confirms.
		int damage = SceneControl.mSelf.RoleBattleDamage(CDataMgr.GameConfig.GetData<int>(314, WDB_GameConfig.Param));
		
		MessageBox mb = new MessageBox();
		GameObject go = mb.Show(string.Format(CDataMgr.GetText(47581), damage), gameObject, delegate() {
			CClientSendMessage.SendChallengeEnd(damage, false);
		}, null);
		if(go!=null)
		{
			// Keeps x and y and moves the box to z -1.
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -1);
		}
	}
}
