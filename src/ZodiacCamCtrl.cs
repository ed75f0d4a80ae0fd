using UnityEngine;

/// <summary>
/// The camera object of the zodiac map; the zodiac screen turns it off when it closes.
/// </summary>
public class ZodiacCamCtrl : MonoBehaviour
{
}
