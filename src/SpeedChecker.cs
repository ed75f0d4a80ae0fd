/*
 * Handles timing checks raised by Client. On CheatCheck it waits the given interval and then sends
 * the received time back to the server. On CheatCatch it closes the network and quits, first
 * showing a message box when a UI root exists.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SpeedChecker : MonoBehaviour
{
    static MessageBox.OnOK mOnOk;

    void Start()
    {
        Client.Instance.CheatCheck += CheatCheck;
        Client.Instance.CheatCatch += CheatCatch;
    }

    void OnDestroy()
    {
        // Unsubscribing stops events from reaching this component after it is destroyed.
        Client.Instance.CheatCheck -= CheatCheck;
        Client.Instance.CheatCatch -= CheatCatch;
    }

    private void CheatCheck(long time, int intertime)
    {
        StartCoroutine(Report(time, intertime));
    }

    private void CheatCatch()
    {
        Client.NetWork.Close();
        if (UIRoot.mSelf != null)
        {
            MessageBox box = new MessageBox();
            box.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_56), UIRoot.mSelf.gameObject, 
                delegate
                {
                    Application.Quit();
                });
        }
        else
        {
            Application.Quit();
        }
    }

    private System.Collections.IEnumerator Report(long time, int intertime)
    {
        // intertime is in milliseconds, so 1500 becomes a 1.5 second wait, which Unity scales by
        // Time.timeScale.
        yield return new WaitForSeconds(intertime / 1000f);
        net_protocol.PBLong t = new net_protocol.PBLong();
        t.long_value = time;
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_CHEAT_CHECK, t);
    }
}
