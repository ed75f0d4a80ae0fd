/*
 * Lays out one club cell per tavern record and builds mercenary avatars for them and for
 * MercenaryBaseUI. Awake places the cells in a row and gives each an avatar prefab by index. The
 * static InitMercenary creates an avatar under a parent the first time and, on every call, plays
 * the model's animation. Avatar parents reach the cells later through OnMessageFromParent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MercenaryClubUI:MonoBehaviour
{
	
	
	public GameObject Parent ;
	public GameObject MercenaryClubCellPrefab;

    void OnClose()
    {
        // Closing hides the parent object instead of destroying this panel.
        gameObject.transform.parent.gameObject.SetActive(false);
    }

	// Use this for initialization
	void Awake () 
	{
		for( int i = 0 ; i < CDataMgr.Mercenary_Tavern.GetRecordCount() ; ++i)
		{
			int MercenaryTypeID = CDataMgr.Mercenary_Tavern.GetDataByNumber<int>(i,WDB_Mercenary_Tavern.ID);
			int MercenaryID = CDataMgr.Mercenary_Tavern.GetDataByNumber<int>(i,WDB_Mercenary_Tavern.MercenaryID);
			GameObject cellObject = NGUITools.AddChild(Parent,MercenaryClubCellPrefab);
			
			// Cells are spaced 463 units apart from x = -210, so cell 0 sits at -210 and cell 1 at
			// 253.
			cellObject.transform.localPosition = new Vector3(-210f + 463f*i, 0f, -1);
			
			MercenaryClubCell cell = cellObject.GetComponent<MercenaryClubCell>();
			
			cell.MercenaryTypeID = MercenaryTypeID;
			cell.MercenaryID = MercenaryID;
			// Prefab names count from 1, so cell 0 uses MercenaryAvatar1.
			cell.AvatarPrefab = Resources.Load("Prefab/UI/MercenaryAvatar" + (i+1), typeof(GameObject)) as GameObject;
		}
	}



	
    /// <summary>
    /// The ref parameters let a newly created avatar be written back into the caller's field, so
    /// later calls reuse it. With no model found it returns before touching anything.
    /// </summary>
    public static void InitMercenary(int mercenaryID, ref GameObject avatarParent, ref UITexture texture, ref MercenaryAvatar avatar, ref GameObject m_AvatarPrefab)
    {
        int playerID = Client.MercenaryMgr.GetModelPlayerID(mercenaryID);
        ModelPlayer model = Client.MercenaryMgr.GetMonsterModel(playerID);

        if (model == null)
            return;

        string clip = Client.MercenaryMgr.GetActorClipByID(model.Actor);

        if (avatar == null)
        {
            avatarParent.SetActive(true);
            GameObject go = NGUITools.AddChild(avatarParent, m_AvatarPrefab);
            avatar = go.GetComponent<MercenaryAvatar>();
            avatar.m_avatarTexture = texture;
        }

        avatar.PlayAnimation(playerID, clip, model.Before, model.After, 1f);
    }
	
	void OnMessageFromParent(object obj)
	{
		GameObject go = obj as GameObject;
		UIParentMessageContainer container = go.GetComponent<UIParentMessageContainer>();
		if(container == null)
			return;
		
		// Cells are paired with RefObject entries by index; the first null entry ends the loop and
		// leaves the remaining cells without an avatar.
		MercenaryClubCell[] cells = GetComponentsInChildren<MercenaryClubCell>(true);
		for(int i = 0 ; i < cells.Length ; ++i)
		{
			MercenaryClubCell cell = cells[i];
			if(container.RefObject[i] == null)
				return;
			cell.AvatarParent = container.RefObject[i];
            cell.AvatarParent.SetActive(true);
            InitMercenary(cell.MercenaryID, ref cell.AvatarParent, ref cell.texture, ref cell.avatar, ref cell.AvatarPrefab);
		}
	}

	/// <summary>
	/// Builds one cell avatar per second, spreading the work over several frames.
	/// </summary>
	IEnumerator InitAvatar(MercenaryClubCell[] cells)
	{
		int length = cells.Length;
		for(int i=0 ; i<length ; ++i)
		{
            InitMercenary(cells[i].MercenaryID, ref cells[i].AvatarParent, ref cells[i].texture, ref cells[i].avatar, ref cells[i].AvatarPrefab);
			yield return new WaitForSeconds(1f);
		}
	}

}
