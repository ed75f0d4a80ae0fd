/*
 * Places a trap actor at the centre of a grid cell or at a given point, then passes its birth
 * direction and, when positive, its zoom to the action controller.
 */
using UnityEngine;
using EasyMotion2D;

// 陷阱类
public class TrapControl : ControlActionBase
{
    public TrapControl() { }

    void Awake()
    {
        Start();
    }

    public void InitPos(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column, float zoom)
    {
        Vector3 postition = transform.position;
        // Centres the trap in a 1-based cell. With left 0, cellWidth 10 and column 3, x = 0 + 2*10
        // + 5 = 25; y is found the same way from row.
        postition.x = left + (column - 1) * cellWidth + cellWidth / 2;
        postition.y = bottom + (row - 1) * cellHeight + cellHeight / 2;
        InitPos(dir, postition, zoom);
    }

    public void InitPos(int dir, Vector3 postition, float zoom)
    {
        transform.position = postition;

        if (m_aActionControl != null)
        {
            // A zoom of zero or below keeps the controller's current scale.
            if (zoom > 0)
            {
                m_aActionControl.Scale = zoom;
            }

            m_aActionControl.BornDir = dir;
        }
    }
}
