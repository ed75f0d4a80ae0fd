// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Holds a panel's clipping modes; nothing is drawn.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
