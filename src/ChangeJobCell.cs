/*
 * Displays one job choice. SetData stores the job data, the selection callback and the avatar,
 * renders the avatar into the head image, and shows the active or inactive state. A click, or a
 * transfer event for this job's profession, reports the cell through the callback. OnDestroy
 * undoes the camera offset that SetData added.
 */
using UnityEngine;

public class ChangeJobCell : MonoBehaviour
{
	private ChangeJobController.OnSelectJobCell selectCell;

	public JobCellData m_Data;

	public UITexture m_HeadImage;

	public UILabel m_StateLbl;

	public GameObject m_NewFlag;

	public UISprite m_SprActiveFlag;

	public GameObject m_GoActiveFlag;

	public GameObject m_SelectFlag;

	public string[] m_FlagName;

	[HideInInspector]
	public bool isActiveState;

	private EquipGroupAvatarShowController m_Avatar;

	private void Start()
	{
		Singleton<Client>.Instance.TransferActive += TransferCellActive;
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.TransferActive -= TransferCellActive;
		if (m_Avatar != null)
		{
			// Subtracts the same posX and posY added in the SetData callback, so a shared avatar
			// camera returns to where it was.
			Vector3 localPosition = m_Avatar.m_Cam2D.transform.localPosition;
			localPosition.x -= m_Data.posX;
			localPosition.y -= m_Data.posY;
			m_Avatar.m_Cam2D.transform.localPosition = localPosition;
		}
	}

	private void TransferCellActive(int occupation)
	{
		// When the profession maps to this cell's player ID, the cell becomes active and selected.
		if (m_Data.ID == Client.GetPlayerByProfession(occupation))
		{
			isActiveState = true;
			SetActiveState(isActiveState);
			OnClick();
		}
	}

	public void SetData(JobCellData data, bool isActive, ChangeJobController.OnSelectJobCell select, EquipGroupAvatarShowController avatar)
	{
		m_Avatar = avatar;
		selectCell = select;
		m_Data = data;
		isActiveState = isActive;
		if (avatar != null)
		{
			avatar.InitWithOccupation(data.swepon, data.sbody, Client.GetProfessionByPlayerID(data.ID), delegate
			{
				// A material is created only if the head image has none.
				if (null == m_HeadImage.material)
				{
					Shader shader = Shader.Find("Unlit/Transparent Colored");
					m_HeadImage.material = new Material(shader);
				}
				Vector3 localPosition = avatar.m_Cam2D.transform.localPosition;
				localPosition.x += data.posX;
				localPosition.y += data.posY;
				avatar.m_Cam2D.transform.localPosition = localPosition;
				m_HeadImage.material.mainTexture = avatar.RenderTex;
				m_HeadImage.MakePixelPerfect();
			}, true);
		}
		m_NewFlag.SetActive(data.isNewOccu);
		// The cell for the player's current occupation selects itself during setup.
		if (data.ID == Client.GetPlayerByProfession(Client.ClientRole.occupation))
		{
			OnClick();
		}
		SetActiveState(isActive);
	}

	private void SetActiveState(bool isActive)
	{
		if (!isActive)
		{
			m_StateLbl.text = CDataMgr.GetText(8013);
			m_GoActiveFlag.SetActive(false);
			// m_FlagName needs at least two entries: index 0 for inactive, index 1 for active.
			m_SprActiveFlag.spriteName = m_FlagName[0];
		}
		else
		{
			m_StateLbl.text = m_Data.Name;
			m_GoActiveFlag.SetActive(true);
			m_SprActiveFlag.spriteName = m_FlagName[1];
		}
	}

	private void OnClick()
	{
		// If SetData gave no callback, the select flag stays hidden.
		if (selectCell != null)
		{
			selectCell(this);
			m_SelectFlag.SetActive(true);
		}
	}

	public void UnSelected()
	{
		m_SelectFlag.SetActive(false);
	}
}
