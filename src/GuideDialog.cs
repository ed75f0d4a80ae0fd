/*
 * Runs a guide step as a sequence of speaker-and-text lines. Open hides the chat and main-button
 * UI, parses the dialog string stored for the popup's Param, and shows the first line. Each click
 * shows the next line. After the last line it restores the main button and bottom bars, hides
 * itself, and asks the guide manager for the popup's NextPopUp.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDialog : MonoBehaviour {
	public UILabel m_LabelName;
	public UILabel m_LabelGuide;
	public UITexture m_NpcTexture;
    public GameObject m_ChatBtn;
    public GameObject m_ChatSimple;
    public MainFunctionButtonMove m_BigbuttonBtn;
    public GameObject m_BottomHorizontal;
    public GameObject m_BottomVertical;
	public GameObject m_GameHall;
	List<QuestDialogItem> m_Dialogs;
	int m_nCurrentDialog;
	PopUp m_PopUp;
	public void Open(PopUp pop) {
        if (m_ChatBtn != null)
        {
		    m_ChatBtn.SetActive(false);
        }
        if (m_ChatSimple != null)
        {
            m_ChatSimple.SetActive(false);
        }
        if(m_BigbuttonBtn != null)
        {
            m_BigbuttonBtn.gameObject.SetActive(false);
            if (!m_BigbuttonBtn.Inside)
            {
                m_BottomHorizontal.SetActive(false);
                m_BottomVertical.SetActive(false);
            }
        }
		gameObject.SetActive(true);
		int paramId = pop.Param;
		string strDialog = CDataMgr.Dialog.GetData<string>(paramId, "Dialog");
		// SetContent indexes this list directly, so it needs at least one entry.
		m_Dialogs = QuestData.ParseDialogList(strDialog);
		m_nCurrentDialog = 0;
		SetContent();
        m_PopUp = pop;
	}
	
	void SetContent() {
		QuestDialogItem item = m_Dialogs[m_nCurrentDialog];
		// Flag 0 names the player, -1 leaves the speaker label as it was, and any other value is
		// an NPC id whose name and image are loaded.
		if(item.m_Flag == 0)
		{
			if(Client.ClientRole != null)
			{
				m_LabelName.text = Client.ClientRole.name;
			}
		}
		else if(item.m_Flag != -1)
		{
			m_LabelName.text = CDataMgr.NPC.GetData<string>(item.m_Flag, WDB_NpcField.Name);
			Texture2D mtex = m_NpcTexture.AysnLoadTex((string)CDataMgr.NPC.GetData(item.m_Flag, WDB_NpcField.Image_2), ".png");
			if (mtex != null)
			{
                m_NpcTexture.material.mainTexture = mtex;
                m_NpcTexture.MakePixelPerfect();
			}
		}
		m_LabelGuide.text = item.m_strDialog;
	}

	void OnDisable () {
		m_NpcTexture.material.mainTexture = null;
	}

	void OnClick()
	{
		m_nCurrentDialog++;
		// With three lines, the first two clicks show lines two and three. The third click brings
		// the index to 3 and closes the dialog.
		if(m_nCurrentDialog >= m_Dialogs.Count)
		{
            if (m_BigbuttonBtn != null)
            {
                m_BigbuttonBtn.gameObject.SetActive(true);
                if (!m_BigbuttonBtn.Inside)
                {
                    m_BottomHorizontal.SetActive(true);
                    m_BottomVertical.SetActive(true);
                }
            }
			gameObject.SetActive(false);
			Client.GuideMgr.PopUp( m_PopUp.NextPopUp );
		}
		else
		{
			SetContent();
		}
	}
}
