/*
 * Instantiates the shared background prefab under this object in Awake and tells it which config
 * entry to use. It routes the close button to this object. Callers can then replace the title by
 * text id or by literal string.
 */
using UnityEngine;

public class BackgroundGenerator : MonoBehaviour {

	public static readonly string BackgroundPrefabPath = "NewUI/NewUIPrefabs/CommonBackground/CommonBackground";

	public string m_BGConfigKey = string.Empty;
	
	public Vector3 m_BgLocalPos = Vector3.zero;

	private BackgroundController backController ;

	private void Awake()
	{
		// With no key no background is created, so backController stays null and both title
		// setters do nothing.
		if (string.IsNullOrEmpty(m_BGConfigKey)) 
		{
			Debug.Log("Back Ground Config Key Is Null");
			return;
		}
		GameObject ResourceInfo = (GameObject)Resources.Load (BackgroundPrefabPath, typeof(GameObject));
		
		GameObject BackObj = NGUITools.AddChildNotLoseScale( gameObject, ResourceInfo );
		BackObj.transform.localPosition = this.m_BgLocalPos;

		this.backController = BackObj.GetComponent<BackgroundController>();
		this.backController.UIname = m_BGConfigKey;

		// Close-button messages are sent to this GameObject, so the close handler must be on one
		// of its components.
		backController.CloseBtn.target = gameObject;

	}

	public void SetTitle(int textId)
	{
		if (this.backController != null) 
		{
			// Also storing the resolved text in CacheText keeps this title if the controller's
			// Start runs afterwards, since a non-empty CacheText takes precedence there.
			this.backController.CacheText = CDataMgr.GetText(textId);
			this.backController.UITitle.enabled = true;
			this.backController.UITitle.TextKeyID = textId;
			this.backController.UITitle.IsChange = true;
		}
	}

	public void SetTitleStr(string titleStrl)
	{
		if (this.backController != null) 
		{
			this.backController.CacheText = titleStrl;
			this.backController.UITitle.enabled = false;
			this.backController.UITitle.textLabel.text = titleStrl;
		}
	}
}
