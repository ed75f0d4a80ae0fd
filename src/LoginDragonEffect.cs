using UnityEngine;
public class LoginDragonEffect : MonoBehaviour
{
    BoultAnimation m_DragonAni;
    // Use this for initialization
    void Start()
    {
        m_DragonAni = GetComponent<BoultAnimation>();

        // Each pass overwrites the sprite name, so only the last frame (effect_long_yanjing_15)
        // stays set.
        for (int i = 0; i < 16; i++)
        {
            m_DragonAni.ScaleX = 2.5f;
            m_DragonAni.ScaleY = 2.5f;
            m_DragonAni.SetSpriteName(string.Format("effect_long_yanjing_{0:d2}", i));
        }
        m_DragonAni.PlayStop();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
