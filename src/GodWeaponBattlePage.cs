/*
 * Exposes one public GameObject field for other scripts or the Inspector to set.
 */
using UnityEngine;

public class GodWeaponBattlePage : MonoBehaviour
{
    public GameObject BarrierParent;
}
