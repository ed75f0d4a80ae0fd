using UnityEngine;

/// <summary>
/// One child of a UILineFlowLayout. A fixed child keeps the position it is given and the next
/// child follows it; offset adds to the space after it (a negative offset overlaps).
/// </summary>
[System.Serializable]
public class UILineFlowLayoutChild
{
    public Transform tran;
    public bool isFixed;
    public float offset = 0f;

    public UILineFlowLayoutChild(Transform tran, bool isFixed = false)
    {
        this.tran = tran;
        this.isFixed = isFixed;
    }
}
