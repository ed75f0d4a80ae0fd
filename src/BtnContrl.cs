/*
 * Holds a button object and whether it is shown; serializable for Inspector editing.
 */
using UnityEngine;
[System.Serializable]
public class BtnContrl
{
	public GameObject btn;
	public bool enable = false;
}
