// Stand-in for the Java class com.oksdk.helper.UnityPluginInterface: the newer channel SDK calls and the unzip helper.
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace com.oksdk.helper
{
    public class UnityPluginInterface : com.lk.sdk.PluginInterface
    {
        public void OKSDKInit(string objName, string customInfo)
        {
            mObjName = objName;
            Answer("onInitFinish", "{\"code\":\"1\"}");
        }

        public void OKSDKLogin(string objName, string ext)
        {
            mObjName = objName;
            mLoggedIn = true;
            Answer("onLoginFinish", "{\"code\":\"1\",\"userId\":\"" + DeviceAccount + "\",\"token\":\"\"}");
        }

        public void OKSDKLogout(string objName, string useless)
        {
            mObjName = objName;
            mLoggedIn = false;
            Answer("onLogoutFinish", "{\"code\":\"1\"}");
        }

        public void OKSDKExit(string objName)
        {
        }

        public void OKSDKPay(string objName, string amount, string customInfo, string productName, string productId, string extInfo)
        {
            mObjName = objName;
            AnswerPay(productId);
        }

        // The user center's one choice here: switch account, which the game takes as a logout.
        public void OKSDKUserCenter(string useless)
        {
            mLoggedIn = false;
            Answer("onSwitchAccountFinish", "{\"code\":\"1\"}");
        }

        public void OKSDKCreateRole(string json) { }
        public void OKSDKEnterGame(string extInfo) { }
        public void OKSDKEnterBBS(string useless) { }
        public void OKSDKUpdateLevel(string lvJson) { }

        public void OKSDKUnZipFile(string zipPath, string destDir)
        {
            if (!File.Exists(zipPath))
            {
                Debug.LogWarning("OKSDKUnZipFile: no file " + zipPath);
                return;
            }
            ZipFile.ExtractToDirectory(zipPath, destDir, true);
        }
    }
}
