/*
 * Shows a tip for one of two download failures and, on Reconnect, restarts the matching download
 * by messaging DownloadList or DownloadUpdate. SetUIOpenData must run before Reconnect, because
 * Reconnect reads the error key it stores in mCurrError.
 */
using UnityEngine;

public class NetErrorController : MonoBehaviour
{
	public GameObject DownloadList;
	public GameObject DownloadUpdate;
	public UILabel Tip;
	private string mCurrError;
	public static string downloadlisterror = "downloadlisterror";
	public static string updateerror = "updateerror";
	
	private string errorstring;

	void Start ()
	{

    }

    void Update()
    {

    }
    
	void SetUIOpenData(object parms) {
		// A non-string argument casts to null and matches neither key, so the tip text is left
		// unchanged.
		string currError = parms as string;
		mCurrError = currError;
		if(currError == downloadlisterror) {
			Tip.text = CDataMgr.GetText (EClientText.E_CT_34);
			Client.DoTipsCentreEnd();
			
			
		}
		else if(currError == updateerror) {
			Tip.text = CDataMgr.GetText (EClientText.E_CT_35);
		}
	}
	
	void Reconnect () {
		if(mCurrError == downloadlisterror) {
			DownloadList.SendMessage("StartDownLoadServerList");
			
			
		}		
		else if(mCurrError == updateerror) {
			DownloadUpdate.SendMessage("StartDownloadUpdate");
		}
	}
}
