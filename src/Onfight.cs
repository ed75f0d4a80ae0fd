/*
 * Only holds a reference to one UILabel, mAdd.
 */
using UnityEngine;

public class Onfight : MonoBehaviour
{
    public UILabel mAdd;
}
