/*
 * Places the object on Start from a layout type and offsets, sizing from an attached GUITexture
 * when one exists.
 */
using UnityEngine;

public class AlignMode : MonoBehaviour
{
    public LayoutType m_Type;
    public int LayoutOffsetX;
    public int LayoutOffsetY;
    public int CustomWidth;
    public int CustomHeight;

    // Use this for initialization
    void Start()
    {
        GUITexture sprite = GetComponent<GUITexture>();
        // The texture size overrides the inspector CustomWidth and CustomHeight, so those matter
        // only without a GUITexture.
        if (sprite != null)
        {
            CustomWidth = sprite.texture.width;
            CustomHeight = sprite.texture.height;
        }
        UpdatePos(LayoutOffsetX, LayoutOffsetY);
    }

    public void UpdatePos(int newOffsetX, int newOffsetY)
    {
        Vector2 pos = LayoutTool.GetPositionf(m_Type, newOffsetX, newOffsetY, CustomWidth, CustomHeight);
        // Keeps the current z so only the x and y position changes.
        Vector3 newPos = new Vector3(pos.x, pos.y, transform.position.z);
        transform.position = newPos;
    }
}
