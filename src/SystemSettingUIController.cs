/*
 * Fills the settings panel from the stored configuration each time it is enabled. It then applies
 * a newly chosen performance level from its radio buttons.
 */
using UnityEngine;

public class SystemSettingUIController : MonoBehaviour
{
    public UISlider VolumeUI;
    public UISlider BackMusicUI;
    public GameObject CheckMute;
    public GameObject CheckHidePlayers;
    public GameObject CheckShake;

    public UICheckbox EightWayJoyStickCheckbox;
    public UICheckbox WholeCircleJoyStickCheckbox;

    public UIRadioButton[] m_RadioBtns;

    void OnEnable()
    {
        VolumeUI.sliderValue = Singleton<Client>.Instance.systemConfig.Volume;
        BackMusicUI.sliderValue = Singleton<Client>.Instance.systemConfig.Backmusic;
        CheckMute.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.Mute;
        CheckShake.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.Shake;
        CheckHidePlayers.GetComponent<UICheckBox_Ex>().isChecked = Singleton<Client>.Instance.systemConfig.HidePlayers;
        // The two joystick checkboxes start in opposite states, both taken from
        // UseEightWayJoystick.
        EightWayJoyStickCheckbox.startsChecked = Singleton<Client>.Instance.systemConfig.UseEightWayJoystick;
        WholeCircleJoyStickCheckbox.startsChecked = !Singleton<Client>.Instance.systemConfig.UseEightWayJoystick;

        PerformanceLevel level = Client.PerformanceManager.PlayerSetLevel;
        for (int index = 0; index < m_RadioBtns.Length; index++)
        {
            // Each button carries index + 1 as its value, so the third button stands for level 3.
            // The button matching the saved level is sent OnClick so that it shows as selected.
            m_RadioBtns[index].user_data = index + 1;
            if ((int)level == index + 1)
            {
                m_RadioBtns[index].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
        // When no level was saved (Unknown), the second button is highlighted.
        if (level == PerformanceLevel.Unknown)
        {
            m_RadioBtns[1].SetBackSelect(true);
        }
    }

    private void OnChoosedButton(object obj)
    {
        // obj is the chosen button's value. An unchanged level does nothing; otherwise the level
        // is set and a new PerformanceManager replaces the old one.
        PerformanceLevel level = (PerformanceLevel)((int)obj);

        if (level != Client.PerformanceManager.PlayerSetLevel)
        {
            Client.PerformanceManager.DoPlayerSetLevel(level);
            Client.PerformanceManager = new PerformanceManager();
        }
    }
}
