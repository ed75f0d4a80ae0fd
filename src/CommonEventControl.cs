/*
 * When the life value changes while the scene is shown and health is at or below half, this turns
 * on common protection for the scene and fires the TriggerNewbieSceneBlackScreen component on the
 * same object.
 */
using UnityEngine;

[AddComponentMenu("Scripts/CommonEventControl")]
public class CommonEventControl : MonoBehaviour
{
    private UnderAttackControl mUnderAttackControl;

    void Awake()
    {
        mUnderAttackControl = GetComponent<UnderAttackControl>();
    }

    /// <summary>
    /// Both calls repeat on every later life change for as long as health stays at or below 50%.
    /// </summary>
    void OnLifeChanged()
    {
        if (SceneControl.mSelf.IsShowScene())
        {
            if (mUnderAttackControl.GetHPPer() <= 0.5f)
            {
                SceneControl.mSelf.SetAllCommonProtect(true);
                TriggerNewbieSceneBlackScreen mTriggerNewScreen = gameObject.GetComponent<TriggerNewbieSceneBlackScreen>();
                mTriggerNewScreen.DoTrigger();
            }
        }
    }
}
