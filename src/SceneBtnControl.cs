/*
 * Shows the field boss button when a scene starts whose scene-type entry is the field boss type.
 * It listens only while enabled, and nothing here hides the button again.
 */
using UnityEngine;

public class SceneBtnControl : MonoBehaviour
{
    public GameObject FieldBossBtn;

    void OnEnable()
    {
        Client.Instance.SceneStart += new Client.OnSceneStart(OnSceneStart);
    }

    void OnDisable()
    {
        Client.Instance.SceneStart -= new Client.OnSceneStart(OnSceneStart);
    }

    void OnSceneStart(params int[] sceneTypes)
    {
        if (sceneTypes[(int)GlobalSceneParamIndex.SceneType] == SceneType.FieldBossScene)
        {
            FieldBossBtn.SetActive(true);
        }
    }
}
