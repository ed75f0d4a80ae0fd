/*
 * On each enable, shows this object only if the platform config key is true. When a positive
 * minimum VIP level applies, read from game config ID if ReadFromConfig is set, the VIP level must
 * also reach it; -1 or 0 skips that check.
 */
using UnityEngine;

public class UIItemPlatformVisible : MonoBehaviour {


    public string mVisibleKeyInPlatformConfig;

    public int visibleMinVipLevel = -1;


    public bool ReadFromConfig;
    public int ID;

	void OnEnable()
    {
        bool visible = PlatformSDKConfig.SharedInstance().GetBoolConfig(mVisibleKeyInPlatformConfig, false);
        if (ReadFromConfig)
        {
            visibleMinVipLevel = CDataMgr.GetGameConfig(ID);
        }

        if (visible && visibleMinVipLevel > 0)
        {
            visible = Client.VipMgr.Vip.Level >= visibleMinVipLevel; 
        }

        gameObject.SetActive(visible);
	}
}
