/*
 * Holds inspector references for a sprite page: item cells, a resonate button and a texture. It
 * has no behaviour of its own.
 */
using UnityEngine;

public class SpritePageController : MonoBehaviour {
	public AngelBlessItemCell[] mItemCell;
	public GodResonateBtn mGhostResonate;
	public UITexture mSpriteTexture;
}
