/*
 * Each frame, shrinks PanelFollower's clip width as tran moves away from x = -910, then refreshes
 * both panels. Beyond 400 units the clip is left unchanged.
 */
using UnityEngine;

public class ClipWidget : MonoBehaviour {

    public UIPanel PanelLeader;
    public UIPanel PanelFollower;
    public Transform tran;

    private float m_pageX = -910;

    void Update()
    {
        Vector3 localPos = tran.localPosition;
        float tranX = localPos.x - m_pageX;

        Vector4 clip = PanelFollower.clipRange;
        if (Mathf.Abs(tranX) > 400)
        {
            return;
        }

        // Width falls from 400 to 0; for example, tranX = -100 gives width 300 centred at x = 50.
        clip.z = 400 - Mathf.Abs(tranX);

        if (tranX < 0)
        {
            clip.x = (400 - clip.z) / 2;
        }
        else
        {
            clip.x = -(400 - clip.z) / 2;
        }
        
        PanelFollower.clipRange = clip;
        PanelFollower.UpdateTransforms();
        PanelFollower.UpdateWidgets();
        PanelFollower.UpdateDrawcalls();

        PanelLeader.UpdateTransforms();
        PanelLeader.UpdateWidgets();
        PanelLeader.UpdateDrawcalls();
    }
}
