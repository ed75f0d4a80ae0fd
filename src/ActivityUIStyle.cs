/*
 * Holds inspector-assigned label and texture references for an activity panel, with no logic.
 */
using UnityEngine;

public class ActivityUIStyle : MonoBehaviour
{
    public UILabel lbl_time;
    public UILabel lbl_DesCribe;
    public UITexture title_Tex;
    public UILabel title_name;
    public UILabel level_desc;
}
