/*
 * Clicking in bag mode sends a rune embed request, while other modes show a system text instead;
 * the panel is hidden either way.
 */
using UnityEngine;

public class XiLianLayInBtn : MonoBehaviour {

    public XiLianUI UI;

    void OnClick()
    {
        if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Bag)
        {
            CClientSendMessage.SendRuneEmbed(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurSelectCons, -1);
        }
        else
        {
            Client.ShowSystemText(EClientText.E_CT_8005);
        }
        UI.gameObject.SetActive(false);
    }
}
