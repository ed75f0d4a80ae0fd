// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Plays audioClip when the button is clicked (sound does nothing here).
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	[SerializeField] float volume = 1f;

	void OnClick ()
	{
		if (enabled) NGUITools.PlaySound(audioClip, volume);
	}
}
