using UnityEngine;

/// <summary>
/// ToolTipsCtrl is only held here; this class has no behaviour of its own.
/// </summary>
public class AngelBlessEquipItem : MonoBehaviour
{
    public GameObject ToolTipsCtrl;

    void Start()
    {
    }

	// Update is called once per frame
    void Update()
    {
    }
}
