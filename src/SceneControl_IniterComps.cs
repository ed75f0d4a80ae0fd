/*
 * Sets up scene operators for different game modes, each through a DoInit override that edits the
 * owning SceneControl. The base DoInit does nothing, and the normal initializer keeps it. The PVAI
 * initializer only clears IsNormalStart. The push-tower initializer builds the battle control and
 * sets the starting order. It then finds the local player's battle group and creates player models
 * and towers, and finally resets the grade, pauses the scene and anchors the exit button.
 */
using UnityEngine;
using net_protocol;
using EasyMotion2D;

public partial class SceneControl : MonoBehaviour
{
    public class SceneOperatorIniterCompBase : SceneOperatorComponentBase
    {
        public SceneOperatorIniterCompBase() { }
        /// <summary>
        /// An empty default; overrides call it so that any shared setup added here still runs.
        /// </summary>
        public virtual void DoInit() { }
    }
    /// <summary>
    /// 普通的组件初始化器组件
    /// </summary>
    public sealed class NormalSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public NormalSceneOperatorIniterComp()
        {
        }
    }
    /// <summary>
    /// PVAI的组件初始化器组件
    /// </summary>
    public sealed class PVAISceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public PVAISceneOperatorIniterComp()
        {
        }
        public override void DoInit()
        {
            // Without a scene control this initializer does nothing, though base.DoInit still
            // runs.
            if (mSceneControl != null)
            {
                mSceneControl.IsNormalStart = false;
            }
            base.DoInit();
        }
    }
    /// <summary>
    /// PushTower的组件初始化器组件
    /// </summary>
    public sealed partial class PushTowerSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public PushTowerSceneOperatorIniterComp()
        {
        }
        public override void DoInit()
        {
            base.DoInit();

            mSceneControl.mPushTowerBattleControl = new PushTowerBattleControl();

            mSceneControl.NeedSendMessageInPveMore = true;
            // The order must be set before the two range setters, because they receive it as their
            // argument.
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;
			// Battle status, player creation and tower creation happen only when the player list
			// has entries; otherwise only the later grade reset, pause and anchoring run.
			if (Client.PlayerList != null && Client.PlayerList.Count > 0)
			{
				mSceneControl.SceneStatue = (int)SceneStatu.Battle;
				// Stays 1 if the local role is not found in the list.
				int group = 1;
				for (int i = 0; i < Client.PlayerList.Count; i++)
				{
					PlayerAttr attr_ = Client.PlayerList[i];
					if (attr_ != null && attr_.role_id == Client.ClientRole.role_id)
					{
						group = attr_.battle_group;
						break;
					}
				}
				CreatPlayer(group);
				CreateTower(group);
			}
            // Runs whether or not any players were created.
            mSceneControl.mPushTowerBattleControl.RefreshGrade(0, 0);
            mSceneControl.Pause();
            // Adds an anchor that pins the exit button to the top-left corner, shifted 350 units
            // to the right.
            UIAnchor anchor = mSceneControl.UIExitButton.AddComponent<UIAnchor>();
            anchor.side = UIAnchor.Side.TopLeft;
            anchor.ExtraOffset = new Vector3(350f, 0f, 0f);
        }
        private void CreatPlayer(int roleBattleGroup)
        {
            Debug.Log("CreatPlayer");

            // Enemy UI slots are numbered from 4 and advance only for enemies, so two enemies get
            // 4 and 5, while friends pass -1.
            int roleUIInfosIndex = 4;
            int friendGroupIndex = 0;
            int enemyGroupIndex = 0;
            for (int i = 0; i < Client.PlayerList.Count; i++)
            {
                PlayerAttr info = Client.PlayerList[i];
                if (info == null)
                {
                    continue;
                }

                // Friend here means group 1 itself, not the local group, and it only chooses
                // moveOrder and which counter is used.
                bool is_friend = (info.battle_group == 1) ? true : false;

                // 创建 battle models container
                mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(info.role_id, info.specialIdArray);

                int playerModelId = Client.GetPlayerByProfession(info.occupation);
                if (playerModelId > 0)
                {
                    ModelPlayer player = mSceneControl.CreatePlayerModel(playerModelId);
                    if (player != null)
                    {
                        // Only the local player takes skills from RoleSkills; other players parse
                        // skills from their own entry below.
                        if (Client.ClientRole != null && player != null && Client.ClientRole.role_id == info.role_id)
                        {
                            player.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                            player.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
                        }
                        player.ParsePlayer(info);
                        player.ParseAttribute(info.battleAttr);
                        if (Client.ClientRole.role_id != info.role_id)
                        {
                            player.ParseSkills(info.skills);
                        }
                        int uiPosition_ = 0;
                        // With more than two players, every panel entry uses position 1.
                        if (Client.PlayerList.Count > 2)
                        {
                            uiPosition_ = 1;
                        }
                        int moveOrder = is_friend ? (-1) : 1;
                        // The counter counts earlier entries of the same group. It advances at the
                        // end of the loop even when no model was made, so for groups [1, 2, 1] the
                        // friend indices are 0 and 1 and the enemy index is 0.
                        int groupIndex = is_friend ? friendGroupIndex : enemyGroupIndex;
                        player.After = mSceneControl.GetEquipName(info.body);
                        player.NewWeapon = mSceneControl.GetEquipName(info.weapon);
                        if (info.battle_group == roleBattleGroup)
                        {
                            // Half the player count, rounded down, is passed, so five players give
                            // 2.
                            mSceneControl.InitFriendGamObj(Client.PlayerList.Count/2, moveOrder, info.role_id, player, groupIndex, player.After, player.NewWeapon);
                            // The local player gets no side-panel entry.
                            if (info.role_id != Client.ClientRole.role_id)
                            {
                                mSceneControl.CreateUIPlayerInfo(mSceneControl.UILPlayerPanel, uiPosition_, info.role_id, player, -1, false);
                            }
                        }
                        else
                        {
                            mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, moveOrder, info.role_id, player, groupIndex, player.After, player.NewWeapon);
                            mSceneControl.CreateUIPlayerInfo(mSceneControl.UIRPlayerPanel, uiPosition_, info.role_id, player, roleUIInfosIndex++, false);
                        }
                    }
                }
                if (is_friend)
                {
                    friendGroupIndex++;
                }
                else
                {
                    enemyGroupIndex++;
                }
            }
        }
    }
}
