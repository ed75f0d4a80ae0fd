/*
 * Positions a guide arrow next to a target. Open picks a right, mirrored-right or down arrow from
 * the PopUp's Param and stores the target; LateUpdate then copies the target's position each
 * frame, adds the popup's offsets, and hides the icon once the target goes inactive. Enabling and
 * disabling the icon sets GuideMgr.isShowGuideClick. The G key toggles a debug mode whose OnGUI
 * panel edits its own copy of the offsets by an adjustable step.
 */
using UnityEngine;

public class GuideIcon : MonoBehaviour
{
    public GameObject m_RightObj;
    public GameObject m_DownObj;
    public Transform m_Trans;
    public UILabel m_RightLabel;
    public UILabel m_DownLabel;

    /// <summary>
    /// The step the debug buttons add to or subtract from the offsets; it resets to 1 each time
    /// debug mode is switched on.
    /// </summary>
    int space = 1;

    void OnEnable()
    {
        // The flag follows this object's active state; GuideViewController.ShowAutoPath reads it.
        Client.GuideMgr.isShowGuideClick = true;
    }

    void OnDisable()
    {
        Client.GuideMgr.isShowGuideClick = false;
    }

    Transform m_TargetTrans;
    PopUp m_PopUp;

    #region Debug

    private bool DebugGuide = false;
    private int offX = 0;
    private int offY = 0;

    #endregion

    public void Open(PopUp pop, Transform targetTrans)
    {
        // Param 0 returns before anything changes, so the icon keeps whatever active state it
        // already had.
        if (pop.Param == 0)
            return;
        gameObject.SetActive(true);

        if (pop.Param == 1)
        {
            m_RightObj.SetActive(true);
            m_RightLabel.text = pop.Text;
            // Abs restores a positive x scale on the label and the arrow, in case an earlier Param
            // 3 open mirrored them.
            m_RightLabel.transform.localScale = new Vector3(Mathf.Abs(m_RightLabel.transform.localScale.x),
                                                            m_RightLabel.transform.localScale.y,
                                                            m_RightLabel.transform.localScale.z);
            m_RightObj.transform.localScale = new Vector3(Mathf.Abs(m_RightObj.transform.localScale.x),
                                                            m_RightObj.transform.localScale.y,
                                                            m_RightObj.transform.localScale.z);
        }
        else if (pop.Param == 2)
        {
            m_DownObj.SetActive(true);
            m_DownLabel.text = pop.Text;
        }
        else if (pop.Param == 3)
        {
            m_RightObj.SetActive(true);
            m_RightLabel.text = pop.Text;
            m_RightLabel.transform.localScale = new Vector3(-Mathf.Abs(m_RightLabel.transform.localScale.x),
                                                            m_RightLabel.transform.localScale.y,
                                                            m_RightLabel.transform.localScale.z);
            // Each call with Param 3 sets a negative scale, so repeated opens keep the arrow mirrored.
            m_RightObj.transform.localScale = new Vector3(-Mathf.Abs(m_RightObj.transform.localScale.x),
                                                            m_RightObj.transform.localScale.y,
                                                            m_RightObj.transform.localScale.z);
        }
        m_TargetTrans = targetTrans;
        m_PopUp = pop;
    }
    void LateUpdate()
    {
        // Entering debug mode copies the popup's configured offsets, so tuning starts from the
        // values in use.
        if (Input.GetKeyDown(KeyCode.G))
        {
            DebugGuide = !DebugGuide;
            if (DebugGuide)
            {
                space = 1;
                offX = m_PopUp.OffsetX;
                offY = m_PopUp.OffsetY;
            }
        }

        if (m_TargetTrans != null)
        {
            // Once the target is inactive, the icon hides itself and drops the target, so later
            // frames skip tracking until Open is called again.
            if (!m_TargetTrans.gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                m_TargetTrans = null;
                return;
            }
            // Matching the world position first and then reading localPosition converts the target
            // into the icon parent's space, where the offsets apply. For example, a converted
            // (100, 50) with offsets 20 and -10 becomes (120, 40, 0).
            Vector3 pos = m_TargetTrans.position;
            m_Trans.position = pos;
            pos = m_Trans.localPosition;
            if (DebugGuide)
            {
                pos.x += offX;
                pos.y += offY;
            }
            else
            {
                pos.x += m_PopUp.OffsetX;
                pos.y += m_PopUp.OffsetY;
            }
            pos.z = 0;
            m_Trans.localPosition = pos;
        }
    }

    public void HideArrow()
    {
        m_RightObj.SetActive(false);
        m_DownObj.SetActive(false);
    }

    void OnGUI()
    {
        if (DebugGuide)
        {
            // The panel's buttons change only offX and offY, never the PopUp, so turning debug off
            // returns the icon to the popup's own offsets.
            GUILayout.BeginArea(new Rect(100, 100, 250, 150), GUI.skin.box);

            //调整偏移系数
            GUILayout.BeginVertical();
            GUILayout.TextField("Space: " + space + " OffsetX: " + offX + "  OffsetY: " + offY);

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Sub S"))
            {
                space--;
            }
            if (GUILayout.Button("Add S"))
            {
                space++;
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(5);
            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Sub OffsetX"))
            {
                offX -= space;
            }
            if (GUILayout.Button("Add OffsetX"))
            {
                offX += space;
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(5);
            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Sub OffsetY"))
            {
                offY -= space;
            }
            if (GUILayout.Button("Add OffsetY"))
            {
                offY += space;
            }
            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
