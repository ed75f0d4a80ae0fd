using UnityEngine;

/// <summary>
/// Makes the panel on this object (a panel inside a scrolling one) clip where its parent panel
/// clips.
/// </summary>
public class ClipOccur : MonoBehaviour
{
    public UIPanel parent;

    private UIPanel mPanel;

    void LateUpdate()
    {
        if (parent == null)
        {
            return;
        }
        if (mPanel == null)
        {
            mPanel = GetComponent<UIPanel>();
        }
        Vector4 clip = parent.clipRange;
        Vector3 center = mPanel.cachedTransform.InverseTransformPoint(parent.cachedTransform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
        mPanel.clipping = parent.clipping;
        mPanel.clipRange = new Vector4(center.x, center.y, clip.z, clip.w);
        mPanel.clipSoftness = parent.clipSoftness;
    }
}
