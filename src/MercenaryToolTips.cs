/*
 * Fills a tooltip for the mercenary in the viewed slot with its name, level, quality text, combat
 * power, icon and a label chosen by Selected. Its buttons send select, truce or dismiss requests
 * and then close the tooltip.
 */
using System;
using UnityEngine;

public class MercenaryToolTips : MonoBehaviour
{
	public UITexture m_Tex;
	public UILabel m_MercenaryName;
	public UILabel m_Level;
	public UILabel m_Rank;
	public UILabel m_Combat;
	public UILabel m_BattleLbl;
	private int m_Selected;

	private void OnEnable()
	{
		Mercenary mercenaryBySlotID = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
		if (mercenaryBySlotID != null)
		{
			this.m_MercenaryName.text = CDataMgr.Mercenary_Rorm.GetData<string>(mercenaryBySlotID.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
			this.m_Level.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1005), mercenaryBySlotID.Level);
			this.m_Rank.text = CDataMgr.Mercenary_Rorm.GetData<string>(mercenaryBySlotID.MercenaryID, WDB_Mercenary_Rorm.QualityDesc);
			this.m_Combat.text = mercenaryBySlotID.MercenaryAttr.combat_power.ToString();
			this.m_Selected = mercenaryBySlotID.Selected;
			// Selected above 0 picks the first text here; the same value decides in OnBattle
			// whether a truce or a select request is sent.
			if (this.m_Selected > 0)
			{
				this.m_BattleLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12056), new object[0]);
			}
			else
			{
				this.m_BattleLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12053), new object[0]);
			}
			// The icon path is MercenaryIcon under Textures/UI/HeadImg/mercenary/, loaded as .png.
			string filename = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetData<string>(mercenaryBySlotID.MercenaryID, WDB_Mercenary_Rorm.MercenaryIcon);
			this.m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(filename, this.m_Tex, TextureMgr.TextureResizeType.NotResize, false, ".png", null);
		}
	}

	private void OnBattle()
	{
		if (this.m_Selected > 0)
		{
			CClientSendMessage.SendMercenaryTruce();
		}
		else
		{
			CClientSendMessage.SendMercenarySelect();
		}
		// The tooltip is destroyed right after sending, without waiting for a reply.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDismiss()
	{
		CClientSendMessage.SendMercenaryDismiss();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
