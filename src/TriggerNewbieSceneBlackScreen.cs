/*
 * Adds AddedPrefab as a child of the scene's center object once; later DoTrigger calls do nothing
 * because of mIsTriggered.
 */
using UnityEngine;

public class TriggerNewbieSceneBlackScreen : MonoBehaviour
{
    public UnityEngine.GameObject AddedPrefab;
    private bool mIsTriggered = false;
    public void DoTrigger()
    {
        if (!mIsTriggered)
        {
            NGUITools.AddChild(SceneControl.mSelf.CenterObj, AddedPrefab);
            mIsTriggered = true;
        }
    }
}
