/*
 * Role-name screen: on enable it subscribes to the client's random-name and confirm events, fills
 * the input with the role's current name and requests a random name. A server reply replaces the
 * input text. Confirming sends the typed name unless it is empty or the default prompt text. The
 * server's confirmation hides the screen and broadcasts ShowNextOrCloseDialog to the scene UI
 * camera.
 */
using UnityEngine;
using System;

public class UICreateRoleName : MonoBehaviour
{
    public UnityEngine.GameObject ConfirmButton;
    public UIInput NameInput;
    public UnityEngine.GameObject RandomNameButton;
    private string mDefaultInputStr;

    private void Start()
    {
        UnityEngine.Debug.Log("UICreateRoleName");
        mDefaultInputStr = CDataMgr.GetText(8359);
    }

    private void OnEnable()
    {
        Singleton<Client>.Instance.GetRandomName += GetRandomNameHandler;
        Singleton<Client>.Instance.ConfirmRoleName += ConfirmNameFromServer;
        NameInput.text = Client.ClientRole.name;
        OnRequestRandonName();
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.GetRandomName -= GetRandomNameHandler;
        Singleton<Client>.Instance.ConfirmRoleName -= ConfirmNameFromServer;
    }

    private void OnRequestRandonName()
    {
        CClientSendMessage.SendGetRandomName();
        // The random button stays hidden until GetRandomNameHandler re-enables it, so no second
        // request can be sent while one is pending.
        RandomNameButton.SetActive(false);
    }

    private void OnConfirmName()
    {
        string name = NameInput.text;
        if (string.IsNullOrEmpty(name) || name.Equals(mDefaultInputStr))
        {
            string strTip = CDataMgr.GetText(7007);
            Client.DoTishiCentre(0, strTip, 2);
        }
        else
        {
            CClientSendMessage.SendConfirmRoleName(name);
        }
    }


    private void GetRandomNameHandler(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            // An empty reply falls back to occupation-based text plus a number from 0 to 999; for
            // example, occupation 2 reads text 1032.
            NameInput.text = string.Format("{0}{1:d}", 
                CDataMgr.GetText(Client.ClientRole.occupation + 1030), new System.Random().Next(0,1000));
        }
        else
        {
            NameInput.text = name;
        }
        RandomNameButton.SetActive(true);
    }

    private void ConfirmNameFromServer(string name)
    {
        SceneControl.mSelf.UICreteRoleNameGo.SetActive(false);

        SceneControl.mSelf.RefreshRoleName(name);
        UnityEngine.Camera uiCamera = SceneControl.mSelf.SceneUICamera;
        uiCamera.BroadcastMessage("ShowNextOrCloseDialog");
    }
}
