/*
 * Shows the client's update text on start; one handler hides the panel and another destroys it
 * immediately.
 */
using UnityEngine;

public class UpdateInfoControler : MonoBehaviour
{
    public UILabel info;

    // Use this for initialization
    void Start()
    {
        info.text = Singleton<Client>.Instance.updateInfo;
    }

    void OnCloseInfo()
    {
        gameObject.SetActive(false);
    }

    void OnDestroySelf()
    {
        DestroyImmediate(gameObject);
    }
}
