using UnityEngine;

/// <summary>
/// Click handler for the ghost UI object; it does nothing yet.
/// </summary>
public class ClickEquipGhost : MonoBehaviour
{

    public GameObject m_GhostUI;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnClick()
    {
    }
}
