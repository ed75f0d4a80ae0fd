using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places its active Children one Offset apart, down from this object (or to the right with a
/// Horizontal style); hidden children leave no gap.
/// </summary>
public class UIEasyLineFlowLayout : MonoBehaviour
{
    public List<GameObject> Children = new List<GameObject>();
    public float Offset = 40f;
    public LineFlowLayoutStyle Style = LineFlowLayoutStyle.Vertical;

    void Start()
    {
        RepositionNow();
    }

    public void RepositionNow()
    {
        int index = 0;
        foreach (GameObject child in Children)
        {
            if (child == null || !child.activeSelf)
            {
                continue;
            }
            Vector3 pos = child.transform.localPosition;
            if (Style == LineFlowLayoutStyle.Horizontal)
            {
                pos.x = index * Offset;
            }
            else
            {
                pos.y = -index * Offset;
            }
            child.transform.localPosition = pos;
            ++index;
        }
    }
}
