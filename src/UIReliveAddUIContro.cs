/*
 * Fills three relive progress bars each time the component is enabled, comparing the player's
 * current battle stats with the reference values of the current scene. OnEnable calls
 * InitProprety, which loads both RoleProprety snapshots and draws bars only if both loads succeed.
 * For each bar, GetSlideValue turns a stat pair into a scaled ratio, the ratio is mapped to one of
 * three color bands, and SetData writes the slider, percentage, sprite and hint label. mSlideValue
 * and mCurColor are shared scratch fields that are reset after every bar.
 */
using UnityEngine;
using net_protocol;

public class UIReliveAddUIContro : MonoBehaviour
{
    /// <summary>
    /// Index 0 shows life, 1 shows damage and 2 shows defence; all three must be assigned in the
    /// inspector because InitProprety writes to each.
    /// </summary>
    public UIReliveProgressBar[]ReliveBar = new UIReliveProgressBar[3];
    RoleProprety mCurRoleProprety = new RoleProprety();
    RoleProprety mDataRoleProprety = new RoleProprety();
    float mSlideValue = 0.1f;
    ColorType mCurColor = ColorType.Red;
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        InitProprety();
    }

    void InitProprety()
    {
        // The data load is skipped if the current-stat load fails; on any failure the bars keep
        // whatever they showed before.
        if (GetRoleCurrntProprety() && GetRoleDataProprety())
        {
            float[] mCmpValue = new float[3] { 1, 1, 1 };
            int tem = 0;
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    mSlideValue = GetSlideValue(mCurRoleProprety.mLife, mDataRoleProprety.mLife);
                    mCmpValue[i] = mSlideValue;
                }
                if (i == 1)
                {
					mSlideValue = GetSlideValue(mCurRoleProprety.mDamage, mDataRoleProprety.mDamage);
					mCmpValue[i] = mSlideValue;
                }

                if (i == 2)
                {
                    float[] mTem = new float[2];

                    for (int j = 0; j < 2; j++)
                    {
                        mTem[j] = GetSlideValue(mCurRoleProprety.mDefence[j], mDataRoleProprety.mDefence[j]);
                    }

                    // The defence bar shows the weaker of the physical and magic ratios; for
                    // example, 0.7 and 0.5 give 0.5.
                    if (mTem[0] <= mTem[1])
                    {
                        tem = 0;
                    }
                    else
                    {
                        tem = 1;
                    }
                    float Min = mTem[0] <= mTem[1] ? mTem[0] : mTem[1];
                    mSlideValue = Min;
                    mCmpValue[i] = mSlideValue;
                }

                // Bands: 0.8 and above is Green, 0.6 up to 0.8 is Purple, and below 0.6 is Red.
                // For example, life 800 against 1000 gives 0.8*0.85 = 0.68, so the bar is Purple.
                if (mSlideValue >= 0.8f)
                {
                    mCurColor = ColorType.Green;
                }
                else if (mSlideValue >= 0.6f && mSlideValue < 0.8f)
                {
                    mCurColor = ColorType.Purple;
                }
                else
                {
                    mCurColor = ColorType.Red;
                }

                SetData(mSlideValue, mCurColor, ReliveBar[i]);
                // Reset so the next bar starts from the defaults rather than from the previous
                // bar's values.
                mSlideValue = 0.1f;
                mCurColor = ColorType.Red;
            }
        }
    }

    enum ColorType
    {
        Green,
        Red,
        Purple,
    }

    /// <summary>
    /// The percentage is truncated, not rounded, so 0.685 shows "68%". Each band sets the
    /// foreground sprite name, a localized hint text and the hint color. The slider's foreground
    /// must carry a UISlicedSprite.
    /// </summary>
    void SetData(float slideVal, ColorType ColorTp, UIReliveProgressBar CurBar)
    {
        CurBar.ProgressBar.sliderValue = slideVal;
        CurBar.ValueLable.text = ((int)(slideVal * 100.0f)).ToString() + "%";
        UISlicedSprite tem = CurBar.ProgressBar.foreground.GetComponent<UISlicedSprite>();

        switch (ColorTp)
        {
            case ColorType.Green:
                tem.spriteName = "green_balance";
                CurBar.AutoLable.text = CDataMgr.GetText((int)EClientText.E_CT_7036);
                CurBar.AutoLable.color = Color.green;
                break;
            case ColorType.Red:
                tem.spriteName = "yellow_balance";
                CurBar.AutoLable.text = CDataMgr.GetText((int)EClientText.E_CT_7038);
                CurBar.AutoLable.color = Color.red;
                break;
            case ColorType.Purple:
                tem.spriteName = "red_balance";
                CurBar.AutoLable.text = CDataMgr.GetText((int)EClientText.E_CT_7037);
                CurBar.AutoLable.color = Color.yellow;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Scaling by 0.85 means a stat equal to the reference fills 85%; the bar reaches 100% only
    /// when the stat is about 1.18 times the reference.
    /// </summary>
    float GetSlideValue(float f1, float f2)
    {
        float temProBar = 0;
        temProBar = f1/f2;
        return temProBar*0.85f;
    }

    /// <summary>
    /// Destroying the component also destroys its whole GameObject.
    /// </summary>
    void OnDestroy()
    {
        Destroy(this.gameObject);
    }

    struct RoleProprety
    {
        public System.Int64 mLife;
        public System.Int64 mDamage;
        public System.Int64[] mDefence;
    }

    /// <summary>
    /// Returns false and leaves mCurRoleProprety untouched when no battle attributes exist. Damage
    /// uses magic attack for the magic occupation and physical attack otherwise, each raised by the
    /// crit and armour-break rates (per ten thousand) plus their damage bonuses.
    /// </summary>
    bool GetRoleCurrntProprety()
    {
        PlayerBattleAttr attr = Client.CurPlayerBattleAttr;
        if (attr != null)
        {
            mCurRoleProprety.mLife = attr.life;
            mCurRoleProprety.mDefence = new long[3];
            // Defence is raised by ward at half weight and by tenacity at 1.2 weight, both per ten
            // thousand, plus a ward damage term. For example, defence 1000, ward 2000, tenacity 0
            // and ward_dam 0 give 1000*1.1 = 1100.
            mCurRoleProprety.mDefence[(int)DefenceType.Arrt] = (int)((attr.physics_defence) * (1 + attr.ward / 20000.0f) * (1.0f + 1.2f * attr.tenacity / 10000.0f) + attr.ward / 10000.0f * attr.ward_dam);
            mCurRoleProprety.mDefence[(int)DefenceType.Magic] = (int)((attr.magic_defence) * (1 + attr.ward / 20000.0f) * (1.0f + 1.2f * attr.tenacity / 10000.0f) + attr.ward / 10000.0f * attr.ward_dam);
            if (Client.ClientRole.occupation == (int)WarriorType.Magic) //法师
            {
                mCurRoleProprety.mDamage = (long)(attr.magic_attack * (1 + attr.crt / 10000.0f) * (1 + attr.broken_armour / 10000.0f) + attr.crt / 10000.0f * attr.crt_dam + attr.broken_armour / 10000.0f * attr.broken_dam);
            }
            else
            {
                mCurRoleProprety.mDamage = (long)(attr.physics_attack * (1 + attr.crt / 10000.0f) * (1 + attr.broken_armour / 10000.0f) + attr.crt / 10000.0f * attr.crt_dam + attr.broken_armour / 10000.0f * attr.broken_dam);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks up the scene's SenceValue row id in the GameScene table, then reads HP, Damage and
    /// Defence from that row. Returns false if either table is missing.
    /// </summary>
    bool GetRoleDataProprety()
    {
        var game = CDataMgr.GameScene;
        if (game != null)
        {
            int sceneValueID = game.GetData<int>(Client.CurrentScene.ID, "SenceValue");

            var senceValue = CDataMgr.SceneValue;
            if (senceValue != null)
            {
                mDataRoleProprety.mLife = senceValue.GetData<int>(sceneValueID, "HP");
                mDataRoleProprety.mDamage = senceValue.GetData<int>(sceneValueID, "Damage");

                mDataRoleProprety.mDefence = new long[3];
                // Both defence slots get the same Defence value, so physical and magic defence are
                // measured against one reference.
                for (int i = 0; i < 2; i++)
                {
                    mDataRoleProprety.mDefence[i] = senceValue.GetData<int>(sceneValueID, "Defence");
                }

                return true;
            }
            return false;
        }
        return false;
    }
}

/// <summary>
/// Holds the three widgets that SetData writes for a single bar.
/// </summary>
public class UIReliveProgressBar : MonoBehaviour
{
    public UILabel AutoLable;
    public UILabel ValueLable;
    public UISlider ProgressBar;
}
