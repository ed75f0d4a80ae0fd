/*
 * Runs an options panel with a main page and account, system and update-info sub pages, plus
 * handlers for audio, display and control settings. IsMainOpen tracks whether the main page is
 * showing. OnClose hides the panel's parent when on the main page, but returns to the main page
 * from a sub page. Toggle handlers write to the client's systemConfig and save to PlayerPrefs at
 * once. The two volume values are written only when the panel is disabled.
 */
using UnityEngine;

public class OptionsControler : MonoBehaviour
{
	public GameObject MainForm;
    public GameObject AcountForm;
    public GameObject SystemForm;
    public GameObject UpdateInfoForm;

	private UISlider vol;
	private bool IsMainOpen = true;

    void OnEnable()
    {
        SetMainEnable();
    }

	void OnBackToMain()
	{
		SetMainEnable();
	}
	void OnClose()
	{
		if(IsMainOpen)
		{
			transform.parent.gameObject.SetActive(false);
		}
		else
		{
			SetMainEnable();
			IsMainOpen = true;
		}
	}
    void OnOpenAcount()
    {
        // If the sub page is not assigned, the main page stays open.
        if (AcountForm)
        {
            AcountForm.SetActive(true);
            MainForm.SetActive(false);
            IsMainOpen = false;
        }
    }

    void OnOpen91()
    {
        // The community button runs a platform action read from the SDK config. With no action
        // configured nothing is called, but the panel still counts as off the main page.
        string action = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.CommunityBtnAction, string.Empty);
        if (!string.IsNullOrEmpty(action))
        {
            string param = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.CommunityBtnActionParam, string.Empty);
            Singleton<PlatformCall>.Instance.Call(action, param);
        }

        IsMainOpen = false;
    }

    void onLeavePlatform(string msg)
    {
        Client.Instance.QuitGame();
    }


    void OnOpenSystem()
    {
        if (SystemForm)
        {
            SystemForm.SetActive(true);
            MainForm.SetActive(false);
            IsMainOpen = false;
        }
    }

    void OnOpenUpdateInfo()
    {
        if (UpdateInfoForm)
        {
            UpdateInfoForm.SetActive(true);
            MainForm.SetActive(false);
            IsMainOpen = false;
        }
    }

	void SetMainEnable()
	{
        Helper.SetGameObjVisibleIfNot(AcountForm, false);
        Helper.SetGameObjVisibleIfNot(SystemForm, false);
        Helper.SetGameObjVisibleIfNot(UpdateInfoForm, false);
        Helper.SetGameObjVisibleIfNot(MainForm, true);

		IsMainOpen = true;
	}
    void OnChangeVolume(float val)
    {
        // A slider value of exactly 1 returns early, so neither the stored volume nor the effect
        // volume changes for it.
        if (val == 1) return;
        Client.Instance.systemConfig.Volume = val;
        Client.DoMusicEffect(val);
        Debug.Log(Client.Instance.systemConfig.Volume.ToString());
    }
    void OnChangeBackMusic(float val)
    {
        if (val == 1) return;
        Client.Instance.systemConfig.Backmusic = val;
        BackMusic.Instance.SetSourseVol(val);
    }

    void OnSaveVolume(float val)
    {
    }

    void OnCheckHidePlayers(bool hide)
    {
        // Writes, saves and sends SendCityHidden only when the value changes, so toggling to the
        // same state sends no message.
        if (Client.Instance.systemConfig.HidePlayers != hide)
        {
            Client.Instance.systemConfig.HidePlayers = hide;
            PlayerPrefs.SetInt("HidePlayers", hide ? 1 : 0);
            PlayerPrefs.Save();
            CClientSendMessage.SendCityHidden(hide ? 1 : 0);
        }
    }

    void OnCheckShake(bool shake)
    {
        Client.Instance.systemConfig.Shake = shake;
        PlayerPrefs.SetInt("Shake", shake ? 1 : 0);
        PlayerPrefs.Save();
        Debug.Log("save shake" + Client.Instance.systemConfig.Shake.ToString());
    }

    void OnCheckMute(bool Mute)
    {
        Client.Instance.systemConfig.Mute = Mute;
        PlayerPrefs.SetInt("Mute", Mute ? 1 : 0);
        PlayerPrefs.Save();
        BackMusic.Instance.SetLisetnerMute(Mute);
        Debug.Log("save mute" + Client.Instance.systemConfig.Mute.ToString());
    }

    void OnDisable()
    {
        // A volume of 0 is saved as 0.001, so a stored zero is never written. For example, a
        // slider at 0 is saved as 0.001.
        PlayerPrefs.SetFloat("Volume",Client.Instance.systemConfig.Volume == 0f ? 0.001f: Client.Instance.systemConfig.Volume);
        PlayerPrefs.SetFloat("BackMusic", Client.Instance.systemConfig.Backmusic == 0f ? 0.001f : Client.Instance.systemConfig.Backmusic);
        PlayerPrefs.Save();
    }

    void OnCheckEightwayJoystick(bool isCheck)
    {
        Client.Instance.systemConfig.UseEightWayJoystick = isCheck;
    }

    public void OnBindAccount()
    {
        Singleton<PlatformCall>.Instance.Call("U3dBindAccount", string.Empty);
    }
}
