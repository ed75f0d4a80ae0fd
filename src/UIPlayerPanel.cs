/*
 * Creates and tracks UIPlayerInfo widgets, one per session id. Type 0 instantiates BigPrefab and
 * takes its y from BigPositions. Other types, or type 0 without BigPrefab, use SmallPrefab and
 * SmallPositions. A valid posIndex picks the row directly; otherwise a running index hands out
 * rows in creation order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerPanel : MonoBehaviour
{
	public float[] SmallPositions;
	public float[] BigPositions;
	public GameObject BigPrefab;
	public GameObject SmallPrefab;
	/// <summary>
	/// Running row counters. They advance only for widgets placed without a valid posIndex, and
	/// once past the array end such widgets keep the prefab's y.
	/// </summary>
	private int m_iBigIndex;
	private int m_iSmallIndex;

	private Dictionary<long, UIPlayerInfo> m_dPlayers;

	public UIPlayerInfo CreateUIInfo(int type, long session, string name, int level, int posIndex = -1, bool isMer = false)
	{
		// Returns null for a session of 0 or below, for a session already present, and when no
		// prefab applies.
		if (session > 0)
		{
			if (m_dPlayers == null)
			{
				m_dPlayers = new Dictionary<long, UIPlayerInfo>();
			}

			if (!m_dPlayers.ContainsKey(session))
			{
				GameObject go = null;
				if (type == 0 && BigPrefab != null)
				{
					Transform tempTrans = BigPrefab.transform;
					go = GameObject.Instantiate(BigPrefab, tempTrans.position, tempTrans.rotation) as GameObject;
					go.transform.parent = transform;
					// The prefab's world position becomes the local position, and only y is
					// replaced.
					Vector3 pos = tempTrans.position;
					if (BigPositions != null)
					{
						if (posIndex >= 0 && posIndex < BigPositions.Length)
						{
							pos.y = BigPositions[posIndex];
						}
						else
						{
							if (m_iBigIndex < BigPositions.Length)
							{
								pos.y = BigPositions[m_iBigIndex];
								m_iBigIndex++;
							}
						}
					}
					go.transform.localPosition = pos;
					go.transform.localRotation = tempTrans.rotation;
					go.transform.localScale = tempTrans.localScale;
				}
				else if (SmallPrefab != null)
				{
					Transform tempTrans = SmallPrefab.transform;
					go = GameObject.Instantiate(SmallPrefab, tempTrans.position, tempTrans.rotation) as GameObject;
					go.transform.parent = transform;
					Vector3 pos = tempTrans.position;
					if (SmallPositions != null)
					{
						if (posIndex >= 0 && posIndex < SmallPositions.Length)
						{
							pos.y = SmallPositions[posIndex];

							// Mercenary rows shift down 45 per index past 2. For example, posIndex
							// 4 gives SmallPositions[4] - 90, while indexes 0 to 2 give no shift.
							int tempIndex = (posIndex - 2);
							if (tempIndex < 0)
							{
								tempIndex = 0;
							}

							if (isMer)
							{
								pos.y -= 45 * tempIndex;
							}
						}
						else
						{
							if (m_iSmallIndex < SmallPositions.Length)
							{
								pos.y = SmallPositions[m_iSmallIndex];

								if (isMer)
								{
									// Auto-placed mercenaries shift by 45 per running index; for
									// example, index 2 gives -90.
									pos.y -= 45 * m_iSmallIndex;
								}

								m_iSmallIndex++;
							}
						}
					}

					// The prefab's name picks a 65-unit horizontal shift, right for one name and
					// left for the other.
					if (SmallPrefab.name == "UILSPlayerInfo")
					{
						pos.x += 65;
					}
					else if (SmallPrefab.name == "UIRSPlayerInfo")
					{
						pos.x -= 65;
					}
					go.transform.localPosition = pos;
					go.transform.localRotation = tempTrans.rotation;
					go.transform.localScale = tempTrans.localScale;
				}

				if (go != null)
				{
					UIPlayerInfo tempUIInfo = go.GetComponent<UIPlayerInfo>();
					tempUIInfo.SetName(level, name);

					// The marker starts hidden.
					tempUIInfo.ChaImg.gameObject.SetActive(false);

					m_dPlayers.Add(session, tempUIInfo);
					
					return tempUIInfo;
				}
			}
		}
		return null;
	}

	public void InitDefault()
	{
		// Creates two hidden, full-life widgets with fixed sessions 110 and 119, both taking rows
		// from the running counters. The second is made only if the first succeeds.
		UIPlayerInfo playerSmallUIInfo = CreateUIInfo(0, 110, "110", 1, -1, false);
		if (playerSmallUIInfo != null)
		{
			playerSmallUIInfo.Visible = false;

			playerSmallUIInfo.SetLife(1, 1);

			UIPlayerInfo playerBigUIInfo = CreateUIInfo(1, 119, "119", 1, -1, false);
			playerBigUIInfo.SetLife(1, 1);
			playerBigUIInfo.Visible = false;
		}
	}

	public Dictionary<long, UIPlayerInfo> PlayerInfos
	{
		get
		{
			// Created lazily, so callers always get a dictionary.
			if (m_dPlayers == null)
			{
				m_dPlayers = new Dictionary<long, UIPlayerInfo>();
			}
			return m_dPlayers;
		}
	}

	public UIPlayerInfo GetPlayerInfo(long session)
	{
		if (m_dPlayers != null)
		{
			if (m_dPlayers.ContainsKey(session))
			{
				return m_dPlayers[session];
			}
		}

		return null;
	}

	//清除玩家(Boss)头顶信息
	public void AllNoDisPlayer()
	{
		// Hides every widget but keeps them registered.
		if (m_dPlayers != null)
		{
			Dictionary<long, UIPlayerInfo>.Enumerator enumerator = m_dPlayers.GetEnumerator();

			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Value != null)
				{
					enumerator.Current.Value.Visible = false;
				}
			}
		}
	}

	public void DestroyAll()
	{
		// Only the references are dropped; the prefabs themselves are not destroyed here.
		if (SmallPositions != null)
		{
			SmallPositions = null;
		}
		if (BigPositions != null)
		{
			BigPositions = null;
		}
		if (BigPrefab != null)
		{
			BigPrefab = null;
		}
		if (SmallPrefab != null)
		{
			SmallPrefab = null;
		}

		if (m_dPlayers != null)
		{
			// Each widget tears down its own children before the dictionary is cleared and this
			// object is destroyed.
			foreach (UIPlayerInfo itor in m_dPlayers.Values)
			{
				if (itor != null)
				{
					itor.DestroyAll();
				}
			}
			m_dPlayers.Clear();
			m_dPlayers = null;
		}

		GameObject.Destroy(gameObject);
	}
}
