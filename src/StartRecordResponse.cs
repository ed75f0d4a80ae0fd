/*
 * Handles press-and-hold voice recording. On press it shows the hint, loads the mike texture once
 * for both icons, mutes background music and starts recording. On release it hides the hint, stops
 * recording and restores the configured music volume.
 */
using UnityEngine;
using net_protocol;
public class StartRecordResponse : MonoBehaviour
{
	public GameObject RecordHint;
	public UITexture LeftMike;
	public UITexture RightMike;

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			Debug.LogWarning("pressed");
			GameObjectOperator.SetGameObjectActive(RecordHint);
			if (LeftMike.material == null || LeftMike.material.mainTexture == null)
			{
				LeftMike.material = Singleton<TextureMgr>.Instance.GetOtherMaterial
								("chat/mike.png", LeftMike, TextureMgr.TextureResizeType.NotResize);
				RightMike.material = LeftMike.material;
			}
			BackMusic.Instance.SetSourseVol(0);
			Singleton<HeroVoiceChat>.Instance.StartRecord((int)RecordChannelType.NewRole);
		}
		else
		{
			Debug.LogWarning("UnPressed");
			GameObjectOperator.SetGameObjectUnActive(RecordHint);
			Singleton<HeroVoiceChat>.Instance.StopRecord();
			BackMusic.Instance.SetSourseVol(Singleton<Client>.Instance.systemConfig.Backmusic);
		}
		
	}

	void OnDestroy()
	{
		LeftMike.ReleaseSyncLoadMaterial();
	}

	// Use this for initialization
	void Start()
	{
		// Initialises voice chat here only when no ChatSimpleUIController exists, since that
		// controller's Start does the same Init.
		ChatSimpleUIController TestStart = FindObjectOfType(typeof(ChatSimpleUIController)) as ChatSimpleUIController;
		if (TestStart == null)
		{
			string id = PlayerPrefs.GetString("arther_userId", " ");
			Singleton<HeroVoiceChat>.Instance.Init("YOUR_VOICE_APP_KEY", id, string.Empty);
		}
	}
}
