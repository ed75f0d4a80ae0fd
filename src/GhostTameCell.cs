using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the sprite and label slots for one tame cell; it has no behaviour of its own.
/// </summary>
public class GhostTameCell : MonoBehaviour {
	public UISprite IconCell;
	public UISprite LightIconCell;
	public UILabel Lbl_CellCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
