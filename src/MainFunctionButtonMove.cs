/*
 * Toggles button groups between two positions on click and tells the client the new state.
 */
using UnityEngine;

[System.Serializable]
public class MainFunctionButtonMoveNode
{
    public MainFunctionButtonController ctrl;
    public Vector3 dest_postion;
    public GameObject bg_go;
    public Vector3 bg_outside_postion;
    public Vector3 bg_inside_positon;
}


public class MainFunctionButtonMove : MonoBehaviour
{
    public GameObject m_LeftBottomButton;
	public GameObject m_GameBattleUI;
    public MainFunctionButtonMoveNode[] groups;
    public float duration = 0;
    bool inside = true;

    public bool Inside { get { return inside; } }
    /// <summary>
    /// When inside, each group jumps to dest_postion and then tweens to bg_inside_positon.
    /// Otherwise it tweens back to dest_postion, in both cases over duration.
    /// </summary>
    void OnClick()
    {
        for (int i = 0; i < groups.Length; i++)
        {
            MainFunctionButtonMoveNode node = groups[i];

            Vector3 dest = node.dest_postion;
            Vector3 bg = node.bg_inside_positon;
            if (inside)
            {
                node.ctrl.gameObject.transform.localPosition = dest;
                TweenPosition.Begin(node.ctrl.gameObject, duration, bg).method = UITweener.Method.Linear;
            }
            else
            {
                TweenPosition.Begin(node.ctrl.gameObject, duration, dest).method = UITweener.Method.Linear;
            }
           
        }

		// The left-bottom button hides when leaving the inside state. On return it reappears only
		// while the battle UI is inactive.
		bool bRefresh = false;
		if (inside)
		{
			m_LeftBottomButton.SetActive(false);
		}
		else
		{
			bRefresh = m_GameBattleUI.activeSelf == false;
		}
        inside = !inside;

        if (bRefresh)
		{
			m_LeftBottomButton.SetActive(true);
		}

		// Receives the state after toggling.
		Client.DoOpenBigButton(inside, duration);
    }
}
