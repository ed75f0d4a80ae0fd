/*
 * Runs the shared Client singleton's update once per Unity frame.
 */
using UnityEngine;

public class AngelUIControl : MonoBehaviour {

    public AngelUIControl()
    { }

    private void Update()
    {
        Singleton<Client>.Instance.Update();
    }
}
