/*
 * Sends a create-gang request with the name from the input label. An empty name, or one still
 * equal to the placeholder text 8209, is rejected with a tip.
 */
using UnityEngine;
using net_protocol;

public class CreatGangUIController : MonoBehaviour 
{
    public GameObject Inputtext;
    public GameObject BtnCreate;

    string tishiContent;

    void Awake()
    {
        tishiContent = CDataMgr.GetText(8209);
        Button.SetDelegateToButton(BtnCreate, () => { OnSendCreateGang(); });
    }

    void OnSendCreateGang()
    {
        string gangName = Inputtext.GetComponent<UILabel>().text;
        // Comparing with the placeholder text stops an untouched field from being sent as a name.
        if (gangName == string.Empty || gangName.Equals(tishiContent))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9012), 0);
            return;
        }
        CClientSendMessage.SendCreateGang(gangName);
    }

    void OnDoCreatGang(PBGang gang)
    {
        GangSenceController.mSelf.GangMgr.InitCurrentGang(gang);        
    }

    void OnClose()
    {
        gameObject.SetActive(false);
    }
}
