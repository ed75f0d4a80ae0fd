// Stands in for the Unity engine's Animator: no controller file is held, so each time it is enabled it plays a
// blank clip from its start over the loop's time and ends it. As the blank sprite clips of an attack send their
// hit, the blank clip sends the event the screens' clips send at their end (OnStopAnimation). The loop drives it
// as it drives a script.
namespace UnityEngine
{
    public class Animator : MonoBehaviour
    {
        // the blank clip's length, as a blank sprite clip's
        const float BlankLength = 0.5f;
        const string BlankEndEvent = "OnStopAnimation";
        float m_Time = -1f;

        void OnEnable()
        {
            m_Time = 0f;
        }

        void Update()
        {
            if (m_Time < 0f)
            {
                return;
            }
            m_Time += Time.deltaTime;
            if (m_Time >= BlankLength)
            {
                m_Time = -1f;
                SendMessage(BlankEndEvent, 0, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
