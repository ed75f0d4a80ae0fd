using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays its active children out in one line, each after the one before by its widgets' size plus
/// space: left to right (Horizontal) or top to bottom (Vertical). The anchor sets where the line
/// stands against this object: from it (Left, Top), centred on it (Center) or ending on it (Right,
/// Bottom). It lays out again in the next frames while IsNeedRefresh is set, mRefreshCount is above
/// zero (one frame each) or the shared RefreshCount is above zero (one frame each for all).
/// </summary>
public class UILineFlowLayout : MonoBehaviour
{
    public static int RefreshCount = 0;
    private static int mRefreshCountFrame = -1;

    public List<UILineFlowLayoutChild> childrens = new List<UILineFlowLayoutChild>();
    public LineFlowLayoutStyle mStyle = LineFlowLayoutStyle.Horizontal;
    public LineFlowLayoutAnchor mAnchor = LineFlowLayoutAnchor.Top;
    public float space = 0f;
    public int mRefreshCount = 0;
    public bool IsNeedRefresh = false;

    public LineFlowLayoutStyle Style
    {
        get { return mStyle; }
        set { mStyle = value; IsNeedRefresh = true; }
    }

    public LineFlowLayoutAnchor Anchor
    {
        get { return mAnchor; }
        set { mAnchor = value; IsNeedRefresh = true; }
    }

    void Start()
    {
        RefreshNow(false);
    }

    void Update()
    {
        if (IsNeedRefresh || mRefreshCount > 0 || RefreshCount > 0)
        {
            IsNeedRefresh = false;
            if (mRefreshCount > 0)
            {
                --mRefreshCount;
            }
            RefreshNow(false);
        }
    }

    void LateUpdate()
    {
        if (RefreshCount > 0 && mRefreshCountFrame != Time.frameCount)
        {
            mRefreshCountFrame = Time.frameCount;
            --RefreshCount;
        }
    }

    public void AddChild(GameObject go, bool isFixed = false)
    {
        AddChild(go.transform, isFixed);
    }

    public void AddChild(Transform tran, bool isFixed = false)
    {
        childrens.Add(new UILineFlowLayoutChild(tran, isFixed));
    }

    public void InsertChild(int index, Transform tran)
    {
        childrens.Insert(index, new UILineFlowLayoutChild(tran));
    }

    /// <summary>
    /// Forgets every child; the objects stay.
    /// </summary>
    public void RemoveAll()
    {
        childrens.Clear();
    }

    /// <summary>
    /// Lays the children out now; with refreshChildren the layouts under them first.
    /// </summary>
    public void RefreshNow(bool refreshChildren = false)
    {
        bool horizontal = mStyle == LineFlowLayoutStyle.Horizontal;
        List<Transform> moved = new List<Transform>();
        float pos = 0f;
        float end = 0f;

        foreach (UILineFlowLayoutChild child in childrens)
        {
            if (child == null || child.tran == null || !child.tran.gameObject.activeSelf)
            {
                continue;
            }
            if (refreshChildren)
            {
                UILineFlowLayout[] layouts = child.tran.GetComponentsInChildren<UILineFlowLayout>();
                for (int i = layouts.Length - 1; i >= 0; --i)
                {
                    layouts[i].RefreshNow(false);
                }
            }

            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, child.tran);
            if (b.size == Vector3.zero)
            {
                b = new Bounds(child.tran.localPosition, Vector3.zero);
            }

            if (child.isFixed)
            {
                end = horizontal ? b.max.x : b.min.y;
            }
            else
            {
                Vector3 p = child.tran.localPosition;
                if (horizontal)
                {
                    p.x += pos - b.min.x;
                    end = pos + b.size.x;
                }
                else
                {
                    p.y += pos - b.max.y;
                    end = pos - b.size.y;
                }
                child.tran.localPosition = p;
                moved.Add(child.tran);
            }
            pos = horizontal ? end + space + child.offset : end - space - child.offset;
        }

        // The line runs from 0 to end; the anchor moves it onto this object.
        float shift = 0f;
        if (mAnchor == LineFlowLayoutAnchor.Center)
        {
            shift = -end * 0.5f;
        }
        else if (horizontal ? mAnchor == LineFlowLayoutAnchor.Right : mAnchor == LineFlowLayoutAnchor.Bottom)
        {
            shift = -end;
        }
        if (shift != 0f)
        {
            Vector3 move = horizontal ? new Vector3(shift, 0f, 0f) : new Vector3(0f, shift, 0f);
            foreach (Transform t in moved)
            {
                t.localPosition += move;
            }
        }
    }
}
