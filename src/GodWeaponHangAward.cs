/*
 * Holds the label that GodWeaponSceneInfo fills with one block of award text.
 */
using UnityEngine;

public class GodWeaponHangAward : MonoBehaviour
{
    public UILabel LbL_HangAwad;        //挂机奖励
}
