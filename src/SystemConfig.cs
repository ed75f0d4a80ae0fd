/*
 * Holds client settings in memory, loaded from PlayerPrefs by Init, which should run before the
 * properties are read. Only UseEightWayJoystick and ShowDialog write back to PlayerPrefs and save
 * when set. The other setters change memory alone.
 */
using UnityEngine;

public class SystemConfig
{
    // 摇杆模式  整圆/八向
    private static readonly string EightWayJoystick = "UseEightWayJoystick";
    // 对话框显示开关
    private static readonly string ShowDialogKey = "ShowDialog";

    private float mVolume = 1.0f;
    private float mBackMusic = 1.0f;
    private bool mHidePlayers = false;
    private bool mMute = true;
    private bool mShake = true;
    private bool mUseEightWayJoystick;  // 摇杆模式  整圆/八向
    public bool mShowDialog;   // show dialog

    public void Init()
    {
        // GetFloat returns 0 for a missing key, so a missing volume and a stored 0 both become 1
        // and are written back. BackMusic follows the same rule.
        mVolume=PlayerPrefs.GetFloat("Volume");
        if (mVolume == 0)
        {
            PlayerPrefs.SetFloat("Volume", 1.0f);
            mVolume = 1.0f;
        }

        mBackMusic = PlayerPrefs.GetFloat("BackMusic");
        if (mBackMusic == 0)
        {
            PlayerPrefs.SetFloat("BackMusic", 1.0f);
            mBackMusic = 1.0f;
        }
        // Any nonzero stored int means true. A missing key reads 0, so these flags become false
        // even though the fields start true.
        mMute = PlayerPrefs.GetInt("Mute")==0?false:true;
        mShake = PlayerPrefs.GetInt("Shake")==0?false:true;
        mHidePlayers = PlayerPrefs.GetInt("HidePlayers")==0?false:true;
        mShowDialog = PlayerPrefs.GetInt(ShowDialogKey, 0) == 0 ? false : true;

        // Unlike the other flags, the joystick mode defaults to eight-way when its key has never
        // been stored.
        if (!PlayerPrefs.HasKey(EightWayJoystick))
        {
            PlayerPrefs.SetInt(EightWayJoystick, 1); // 默认八向
        }
        mUseEightWayJoystick = PlayerPrefs.GetInt(EightWayJoystick) == 0 ? false : true;

        // The loaded mute flag is passed to BackMusic.
        BackMusic.Instance.SetLisetnerMute(mMute);
    }

    public float Volume
    {
        get { return mVolume; }
        set { mVolume = value; }
    }

    public float Backmusic
    {
        get { return mBackMusic; }
        set { mBackMusic = value; }
    }
    public bool HidePlayers
    {
        get { return mHidePlayers; }
        set { mHidePlayers = value; }
    }

    public bool Mute
    {
        get { return mMute; }
        set { mMute = value; }
    }

    public bool Shake
    {
        get { return mShake; }
        set { mShake = value; }
    }

    public bool UseEightWayJoystick
    {
        get { return mUseEightWayJoystick; }
        set
        {
            PlayerPrefs.SetInt(EightWayJoystick, value ? 1 : 0);
            PlayerPrefs.Save();
            mUseEightWayJoystick = value;
        }
    }

    public bool ShowDialog
    {
        get { return mShowDialog; }

        set
        {
            PlayerPrefs.SetInt(ShowDialogKey, value ? 1 : 0);
            PlayerPrefs.Save();
            mShowDialog = value;
        }
    }
}
