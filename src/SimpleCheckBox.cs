/*
 * A toggle whose checked state is shown by m_BackSprite. Each enable resets it to unchecked. A
 * click flips the state and sends the new value to m_EventReceiver.
 */
using UnityEngine;

public class SimpleCheckBox : MonoBehaviour
{
	public GameObject m_BackSprite = null;
	public GameObject m_EventReceiver;
    public bool active;
    public string m_FunctionName = "OnCheckBox";

	void OnEnable () 
	{
        GameObjectOperator.SetGameObjectUnActive(m_BackSprite);

        active = false;
	}

    void OnClick()
    { 
        active = !active;
        Set(active);
        // DontRequireReceiver means no error is raised when the receiver has no method with this
        // name.
        m_EventReceiver.SendMessage(m_FunctionName, active, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Changes the state and the visual without sending the message.
    /// </summary>
    public void Set(bool state)
    {
        if (state)
        { 
            GameObjectOperator.SetGameObjectActive(m_BackSprite);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_BackSprite);
        }
        active = state;
    }
}
