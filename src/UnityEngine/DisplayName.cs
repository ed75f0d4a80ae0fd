/*
 * Shows a name label, and in king/queen challenge scenes a life bar, above a tracked game object.
 * One of the Set…Name methods builds the text for the current scene type and calls SetName_Impl.
 * SetName_Impl reparents the label, stores the target and turns the label on. Update then keeps
 * the label above the target every frame while Working is set.
 */
using System;
using UnityEngine;
using static Client;

namespace UnityEngine
{
    public class DisplayName : MonoBehaviour
    {
        public UILabel UIName;
        public UISliderAnimation UIBlood;
        private ModelGameObject m_gTarget;
        public bool Working = true;

        private void Awake()
        {
            UIName = GetComponent<UILabel>();
            UIBlood = transform.FindChild("LifeBar").GetComponent<UISliderAnimation>();

            // With no current scene or no life bar, the life bar is left in whatever active state
            // the prefab had.
            if (CurrentScene == null || UIBlood == null)
                return;

            if (CurrentScene.PvpType == (int)PVP_TYPE.PVP_CHALLENGE_KING
                || CurrentScene.PvpType == (int)PVP_TYPE.PVP_CHALLENGE_QUEEN)
            {
                UIBlood.gameObject.SetActive(true);
            }
            else
            {
                UIBlood.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Toggles only the label's GameObject; unlike Visible, it leaves Working unchanged.
        /// </summary>
        public bool visiable
        {
            set
            {
                if (UIName != null)
                {
                    UIName.gameObject.SetActive(value);
                }
            }
        }

        private void Update()
        {
            if (Working && m_gTarget != null
                && m_gTarget.CAction != null)
            {
                Vector3 targetPostion = m_gTarget.GObject.transform.position;
                // Lifts the label by the object height plus the collider height truncated to an
                // int, e.g. 0.5 + 2.7 → 2.5. z is set to 0.
                targetPostion.y += m_gTarget.CAction.ObjectHeight + (int)m_gTarget.CUnderAttack.Data.Collider_Height;
                targetPostion.z = 0.0f;
                this.transform.position = targetPostion;
            }
        }

        //无需更改此方法，更改SetName_Impl 则所有显示名字的地方都会被改
        public void SetPlayererName(ModelGameObject target, Color color, Transform parent)
        {
            if (UIName != null
                && target != null)
            {
                string name;
                if (Client.CurrentScene.Type == (int)SceneManager.SCENE_MODE.PVP && Client.CurrentScene.PvpType == (int)PVP_TYPE.PVP_ARENA)
                {
                    string playerLadderName = string.Empty;
                    // The local player's ladder rank comes from LadderManager's current ladder;
                    // other players' rank is derived from their LadderScore. A ladder of 0 leaves
                    // the prefix empty, so the text starts with a space.
                    if (target.SessionId == ClientRole.role_id)
                    {
                        if (Client.LadderManager.CurLadder != 0)
                        {
                            playerLadderName = string.Format(CDataMgr.GetText(45211), Client.LadderManager.CurLadderName, Client.LadderManager.CurLevel);
                        }
                        name = string.Format("{0} {1}", playerLadderName, target.CMove.Data.Name);
                    }
                    else
                    {
                        LadderManager.NameAndLevel level = LadderManager.GetNameByPoint((int)target.ModelPlayer.LadderScore);
                        if (level.Ladder != 0)
                        {
                            playerLadderName = string.Format(CDataMgr.GetText(45211), level.Name, level.Level);
                        }
                        name = string.Format("{0} {1}", playerLadderName, target.CMove.Data.Name);
                    }
                    SetName_Impl(target, color, parent, name);
                    return;
                }
                if(Client.CurrentScene.Type == (int)SceneManager.SCENE_MODE.PVP)
                {
                    if(Client.CurrentScene.PvpType == (int)PVP_TYPE.PVP_CHALLENGE_KING || Client.CurrentScene.PvpType == (int)PVP_TYPE.PVP_CHALLENGE_QUEEN)
                    {
                        name = string.Format("{0:d}", target.CMove.Data.Name);
                        SetName_Impl(target, color, parent, name);
                        return;
                    }
                }
                
                name = string.Format("Lv.{0} {1}", target.CMove.Data.Level, target.CMove.Data.Name);
                SetName_Impl(target, color, parent, name);
            }
        }

        public void SetPlayerNameInSoulCollect(ModelGameObject target, Color color, Transform parent)
        {
            // Uses the local role's level and name whatever the target is, and stores the text in
            // the GameObject's name before showing it.
            base.name = string.Format("Lv.{0} {1}", Client.ClientRole.level, Client.ClientRole.name);
            SetName_Impl(target, color, parent, base.name);
        }

        public void SetPlayererNameInLadder(ModelGameObject target, Color color, Transform parent)
        {
            if (UIName != null
                && target != null)
            {
            }
        }

        public void SetMercenaryName(ModelGameObject target, Color color, Transform parent, string name)
        {
            if (UIName != null
                && target != null)
            {
                SetName_Impl(target, color, parent, name);
            }
        }
        public bool Visible
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                // Keeps Working in step with active, so a hidden label stops following its target.
                Working = value;
                gameObject.SetActive(value);
            }
        }
        private void SetName_Impl(ModelGameObject target, Color color, Transform parent, string name)
        {
            // Setting transform.parent keeps the world transform, which changes the local scale
            // and rotation. They are saved here and restored after reparenting.
            Vector3 localscale = base.transform.localScale;
            Quaternion localQuation = base.transform.localRotation;

            base.transform.parent = parent;
            base.transform.localScale = localscale;
            base.transform.localRotation = localQuation;
            m_gTarget = target;
            UIName.color = color;
            Working = true;
            Visible = true;

            UIName.text = name;
        }

        private void OnDestroy()
        {
        }
    }
}
