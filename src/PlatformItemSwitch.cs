/*
 * Shows or hides a target object depending on whether a platform config string equals an expected
 * value, checking once at start and again each time platform analysis finishes.
 */
using UnityEngine;

public class PlatformItemSwitch : MonoBehaviour {
    public string PlatformKey;
    public string PlatformValue;
    public GameObject targetGameObject;

    // Use this for initialization
    void Start () {
        CheckItemSwitch();
        PlatformAnalyse.AnalyseFinished += CheckItemSwitch;
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into this destroyed component.
        PlatformAnalyse.AnalyseFinished -= CheckItemSwitch;
    }

    public void CheckItemSwitch()
    {
        string Key = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformKey, string.Empty);
        // A missing key yields an empty string, so the target hides unless PlatformValue is also
        // empty.
        if (Key.Equals(PlatformValue))
        {
            targetGameObject.SetActive(true);
        }
        else
        {
            targetGameObject.SetActive(false);
        }
    }
}
