/*
 * Once platform config has loaded, the first texture in LogoTextureList whose object name contains
 * the configured PlatformLogo value (default "default") is made visible; the others are left as
 * they are.
 */
using UnityEngine;
using System;

public class LogoController : MonoBehaviour {

    public UITexture[] LogoTextureList;

    public void OnLoadConfigSuccess()
    {
        UpdateLogo();
    }

    void UpdateLogo()
    {
        if (LogoTextureList == null || LogoTextureList.Length == 0)
        {
            return;
        }

        string logoName = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.PlatformLogo, "default");

        Debug.Log("UpdateLogo:" + logoName);

        foreach (UITexture logo in LogoTextureList)
        {

            if (logo != null && logo.name.Contains(logoName))
            {
                Helper.SetGameObjVisible(logo.gameObject, true);
                return;
            }
        }
    }
}
