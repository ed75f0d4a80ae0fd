/*
 * Holds per-scene map layout data for a battle: scene id, flag position and path points. GetData
 * finds an entry by scene id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SceneData
{
	public int sceneId;
	[NonSerialized]
	public bool foldout;

	public Vector2 flag = Vector2.zero;
    public List<Vector2> path = new List<Vector2>();
}

public class BattleMapAsset : ScriptableObject {

	public List<SceneData> m_Data = new List<SceneData>();

	/// <summary>
	/// Linear scan that returns the first entry with a matching id, or null when there is none.
	/// </summary>
	public SceneData GetData(int sceneId) {
		foreach (SceneData data in m_Data)
		{
			if (data.sceneId == sceneId)
			{
				return data;
			}
		}
		return null;
	}
}
