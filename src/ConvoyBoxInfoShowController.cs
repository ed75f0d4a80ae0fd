/*
 * Popup for one convoy score box. SetData fills the message labels and shows either the claimable
 * or the non-claimable view. OK sends the open request and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConvoyBoxInfoShowController : MonoBehaviour 
{
	public GameObject mBoxCanGet;
	public GameObject mBoxCanNotGet;

	public UILabel title;
	public UILabel[] messages;

	private int mCurBoxIndex;

	void Start()
	{
	
	}

	public void SetData( bool showOkBtn, int boxIndex, List<string> msgList )
	{
		mCurBoxIndex = boxIndex;
		// Messages beyond the label count are dropped, and extra labels keep their earlier text.
		for( int i = 0; i < msgList.Count; i ++ )
		{
			if( i < messages.Length )
			{
				messages[i].text = msgList[i];
			}
		}

		mBoxCanGet.SetActive( showOkBtn );
		mBoxCanNotGet.SetActive( !showOkBtn );
	}

	void OnClickOK()
	{
		// The request uses a one-based box number, so index 0 is sent as 1.
		CClientSendMessage.SendScoreBoxOpen( mCurBoxIndex + 1 );

		OnClickCancel();
	}

	void OnClickCancel()
	{
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
	}
}
