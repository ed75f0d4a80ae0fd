/*
 * Holds an array of avatar show controllers assigned in the inspector.
 */
using UnityEngine;

public class ChangeAvatarController : MonoBehaviour
{
	public EquipGroupAvatarShowController[] m_Avatar;
}
