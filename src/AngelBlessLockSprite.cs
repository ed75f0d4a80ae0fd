using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour of its own.
/// </summary>
public class AngelBlessLockSprite : MonoBehaviour 
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
