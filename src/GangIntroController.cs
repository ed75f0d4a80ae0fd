/*
 * Handles focus changes on the gang intro input, and only for a member at gang position 9 while
 * both gang records exist. Gaining focus reloads the stored intro. Losing focus with changed text
 * asks for confirmation, then either sends the new intro or restores the stored one.
 */
using UnityEngine;
using S2CMsg = net_protocol;
using C2SMsg = net_protocol;
public class GangIntroController : MonoBehaviour {
    public UIInput input;

    void OnSelect(bool focus)
    {
        if (GangSenceController.mSelf.GangMgr.Me == null)
            return;

        if (GangSenceController.mSelf.GangMgr.CurGang == null)
            return;

        if (GangSenceController.mSelf.GangMgr.Me.gang_position != 9)
            return;
        if (focus == false)
        {
            // Unchanged text skips the prompt.
            if (GangSenceController.mSelf.GangMgr.CurGang.intro == input.text)
                return;
            MessageBox box = new MessageBox();
            box.Show(CDataMgr.GetText(9049), UICamera.mainCamera.gameObject, () =>
            {
                SendTheNewIntro();
            },
            () =>
            {
                RecoveIntro();
            });
        }
        else
        {
            RecoveIntro();
        }
    }

    void SendTheNewIntro()
    { 
        CClientSendMessage.SendGangChangeIntro(input.text);
    }

    void RecoveIntro()
    {
        input.text = GangSenceController.mSelf.GangMgr.CurGang.intro;
    }
}
