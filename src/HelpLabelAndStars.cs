/*
 * Holds one award row's text label and star objects, which HelpInfoCellNew fills.
 */
using UnityEngine;

public class HelpLabelAndStars : MonoBehaviour
{
    public UILabel TextLabel;
    public GameObject[] Stars;
}
