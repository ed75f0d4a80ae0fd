/*
 * Holds per-axis scroll speeds, both defaulting to 1; nothing in this class reads them.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
	public float m_ScrollSpeedX = 1f;
	public float m_ScrollSpeedY = 1f;
}
