/*
 * Holds three label references for a rank page, with no behaviour.
 */
using UnityEngine;

public class PvsRankPageController : MonoBehaviour
{
    public UILabel Lbl_Group;
    public UILabel Lbl_Time;
    public UILabel Lbl_Tishi;
}
