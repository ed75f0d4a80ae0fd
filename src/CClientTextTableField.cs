/*
 * Resolves the text table's column positions once, by header name, in the static constructor, so
 * callers can read rows by index; if CDataMgr.Text is null, all four stay 0.
 */
using UnityEngine;

public class CClientTextTableField {
	public static readonly int m_nText;
	public static readonly int m_nPriority;
	public static readonly int m_nColor;
	public static readonly int m_TextID;
	public CClientTextTableField() {
	}
	static CClientTextTableField() {
		WDBData a = CDataMgr.Text;
		if (a != null) {
			a.GetFieldByName("Text", out CClientTextTableField.m_nText);
			a.GetFieldByName("Priority", out CClientTextTableField.m_nPriority);
			a.GetFieldByName("Color", out CClientTextTableField.m_nColor);
			a.GetFieldByName("TextID", out CClientTextTableField.m_TextID);
		}
	}
}
