using UnityEngine;

/// <summary>
/// Label holder for one ghost reward cell.
/// </summary>
public class GhostAccretaAwardCellController : MonoBehaviour
{

    public UILabel Lbl_award;
    // Use this for initialization
    void Start()
    {

    }
}
