using UnityEngine;
using System.Collections;
using System;
using System.Diagnostics;
using net_protocol;
using System.Collections.Generic;
using System.IO;
public class ClientCheatController : MonoBehaviour
{
    private bool isShowMgsBox = false;//是否显示作弊提示弹窗
    private bool isSendMessage = false;//是否向服务器发送作弊消息
    //重置
    public void Reset()
    {
        isSendMessage = false;
        isShowMgsBox = false;
    }

    void Awake()
    {
        Singleton<Client>.Instance.SecurityMgr.RecordCheat += this.OnRecordCheat;
        Singleton<Client>.Instance.SecurityMgr.BlueStackEvent += this.BlueStackLogic;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SecurityMgr.RecordCheat -= this.OnRecordCheat;
        Singleton<Client>.Instance.SecurityMgr.BlueStackEvent -= this.BlueStackLogic;
    }

    private void BlueStackLogic()
    {
        PBString _str = new PBString();
        _str.str_value = GetCheatDesc(ClientCheatType.BlueStacks);
        Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_CHEAT_INFO, _str);
        StartCoroutine("ExitGame");
        ExecuteForBinaryCheat();
    }
    public void OnRecordCheat()
    {
#if UNITY_EDITOR 
        UnityEngine.Debug.LogWarning("cheat logic is disable by editor mode");
#elif UNITY_STANDALONE_WIN  || UNITY_STANDALONE_OSX || UNITY_EDITOR
        UnityEngine.Debug.LogWarning("cheat logic is disable by pc mode,for future");
#else
         if (Singleton<Client>.Instance.SecurityMgr.cheatType == ClientCheatType.None)
        {
        }
        else
        {
            if (isShowMgsBox)
            {
                return;
            }

            /// 发送作弊信息
            PBString _str = new PBString();
            _str.str_value = GetCheatDesc(Singleton<Client>.Instance.SecurityMgr.cheatType);

            if (!isSendMessage)
            {
                Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_CHEAT_INFO, _str);
                UnityEngine.Debug.Log("success balala : " + (int)Singleton<Client>.Instance.SecurityMgr.cheatType);
                isSendMessage = true;
            }


            switch (Singleton<Client>.Instance.SecurityMgr.cheatType)
            {
                case ClientCheatType.Data:
                    ExecuteForDataCheat();
                    break;
                case ClientCheatType.Version:
                    ExecuteForVersionCheat();
                    break;
                case ClientCheatType.Binary:
                case ClientCheatType.Hook:
                case ClientCheatType.ProgressHook:
                    StartCoroutine("ExitGame");
                    ExecuteForBinaryCheat();
                    break;
                default:
                    break;
            }
        }
#endif

    }

    void ExecuteForDataCheat()
    {
        string dataFileUrl = Singleton<Client>.Instance.ServerlistResult.updatepath + BundleManager.DeciceKind + "data.as" + "?id=" + DateTime.Now.Ticks;
        StartCoroutine(StartDownloadVersionBundle(dataFileUrl, "data.as"));
    }

    void ExecuteForVersionCheat()
    {
        string versionFileUrl = Singleton<Client>.Instance.ServerlistResult.updatepath + BundleManager.DeciceKind + "version.txt.as" + "?id=" + DateTime.Now.Ticks;
        StartCoroutine(StartDownloadVersionBundle(versionFileUrl, "version.txt.as"));
    }

    void ExecuteForBinaryCheat()
    {
        ShowCheatMessage();
    }

    IEnumerator StartDownloadVersionBundle(string url, string fileName)
    {
        UnityEngine.Debug.LogWarning("Url:"+url);
        WWW www = new WWW(url);

        yield return www;

        if (www.error == null && www.bytes.Length > 0)
        {
            string filePath = string.Format("{0}{1}", GameDefine.BUNDLE_LOCAL_CACHE_PATH, fileName);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            BundleLocalIOManager.Write(www.bytes, fileName, null, true);
        }

        ShowCheatMessage();
    }
    /// <summary>
    /// 显示作弊警告弹窗
    /// </summary>
    void ShowCheatMessage()
    {
        StartCoroutine(WaitingRandomSecBeforShowMessage());
    }

    IEnumerator WaitingRandomSecBeforShowMessage()
    {
        int seconds = new System.Random().Next(1, 3);
        yield return new WaitForSeconds(seconds);
        Client.NetWork.DisConnect();

        if (!isShowMgsBox)
        {
            isShowMgsBox = true;
            MessageBox _msb = new MessageBox();
            _msb.ShowTimeSingleBtn(getMessage(), GameObject.Find("Camera"), this.gameObject,
                Singleton<InnerLocalization>.Instance.GetLocalizationText("OK", string.Empty),
                delegate
                {
                    StartCoroutine("ExitGame");
                    isShowMgsBox = false;
                    isSendMessage = false;
                }, 15f,
            delegate
            {
                StartCoroutine("ExitGame");
                isShowMgsBox = false;
                isSendMessage = false;
            });
        }
    }
    /// <summary>
    /// 获取作弊弹窗内容
    /// </summary>
    /// <returns></returns>
    string getMessage()
    {
        string _temp = string.Empty;
        switch (Singleton<Client>.Instance.SecurityMgr.cheatType)
        {
            case ClientCheatType.BlueStacks:
                _temp = CDataMgr.GetText((int)ErrorCode.CheatTypeTwo);
                break;
            default:
                _temp = CDataMgr.GetText((int)ErrorCode.CheatTypeOne);
                break;
        }


        return _temp;
    }

    IEnumerator ExitGame()
    {
        yield return new WaitForSeconds(0.1f);
        Application.Quit();
    }

    string GetCheatDesc(ClientCheatType type)
    {
        string _info = string.Empty;
        switch (type)
        {
            case ClientCheatType.Binary:
                _info = "dll error";
                break;
            case ClientCheatType.Data:
                _info = "data error";
                break;
            case ClientCheatType.Version:
                _info = "version error";
                break;
            case ClientCheatType.Hook:
                _info = "use hook tool";
                break;
            case ClientCheatType.ProgressHook:
                _info = "use progress hook";
                break;
            case ClientCheatType.BlueStacks:
                _info = "use bluestacks on pc";
                break;
            default:
                _info = "unkown error";
                break;
        }
        return _info;
    }
}

public class EmulatorData
{
    public int type;
    public string name;
}
