/*
 * Holds a label and a sprite cell for inspector wiring.
 */
using UnityEngine;

public class TigerSpriteController : MonoBehaviour
{
    public UILabel spriteLable;
    public UISprite spriteCell;
}
