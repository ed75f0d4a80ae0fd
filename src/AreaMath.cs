/*
 * Tests whether targets lie in battle areas described by rows of the BattleAreas table, and
 * measures distances. GetModel builds a ModelArea from a table row on first request and keeps it
 * in mModelAreaDic, so the later checks read shape type, width, height, radius and angle from the
 * cache. IsTargetInArea and JudgeArea choose a rectangle, sector or centred-rectangle overlap test
 * by area type. Forward rectangles are shifted half their width along the facing sign. Positions
 * treat x as horizontal and y as depth, with height passed as a separate value.
 */
using System;
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;


public class AreaMath
{
    /// <summary>
    /// Keyed by the Id the loaded model reports, not by the id passed to GetModel; ids of zero or
    /// below are never stored.
    /// </summary>
    private Dictionary<int, ModelArea> mModelAreaDic = new Dictionary<int, ModelArea>();

    public AreaMath()
    {

    }

    /// <summary>
    /// Returns null when id is zero or negative or the table has no row for it; otherwise loads the
    /// model once and serves later calls from the cache.
    /// </summary>
    public ModelArea GetModel(int id)
    {
        ModelArea model = null;
        // Short-circuit order matters: for id <= 0 the dictionary is not read and model stays
        // null.
        if (id > 0 && !mModelAreaDic.TryGetValue(id, out model))
        {
            WDBSheetLine data = CDataMgr.BattleAreas.GetData(id);
            if (data != null)
            {
                model = new ModelArea();
                model.LoadConfig(CDataMgr.BattleAreas, data);
                mModelAreaDic.Add(model.Id, model);
            }
        }
        return model;
    }

    //是否在立方体内
    public bool IsInCubeArea(Vector3 srcPos, float srcHeight, Vector3 tarPos, float tarHeight, float tarWidth, float tarDeep, float tarMaxHeight, float tarMinHeight)
    {
        // The box is centred on tarPos in x and y but offset in height, e.g. tarPos.x = 10 and
        // tarWidth = 4 accept x in [8, 12]; edges count as inside.
        if ((srcPos.x <= tarPos.x + tarWidth * 0.5f) && (srcPos.x >= tarPos.x - tarWidth * 0.5f) &&
            (srcPos.y <= tarPos.y + tarDeep * 0.5f) && (srcPos.y >= tarPos.y - tarDeep * 0.5f) &&
            (srcHeight <= tarHeight + tarMaxHeight) && (srcHeight >= tarHeight + tarMinHeight))
        {
            return true;
        }

        return false;
    }


    //是否在区域内
    public bool IsInHeightArea(float checkHeight, float areaMin, float areaMax)
    {
        if ((checkHeight <= areaMax) && (checkHeight >= areaMin))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false if the area id does not load or its type has no case; otherwise the plane test
    /// must pass and the vertical spans must overlap.
    /// </summary>
    public bool IsTargetInArea(int areaId, int areaDir, Vector3 areaPos, float areaHeight, ModelGameObject targetGo)
    {
        bool lbRet = true;
        bool lbAreaRet = false;
        ModelArea area = GetModel(areaId);
        if (area != null)
        {
            Vector3 targetPos = targetGo.GObject.transform.position;
            // The cast truncates collider sizes, so 3.7 becomes 3 before any test uses it.
            float tarWidth = (int)targetGo.CMove.Data.Collider_Width;
            float tarDeep = (int)targetGo.CMove.Data.Collider_Deep;

            float areaMinHeight = areaHeight + area.HeightMin;
            float areaMaxHeight = areaHeight + area.HeightMax;

            // The target's vertical span runs from its current object height up by its collider
            // height.
            float targetMin = targetGo.CAction.ObjectHeight;
            float targetMax = targetMin + (int)targetGo.CMove.Data.Collider_Height;

            switch (area.Type)
            {
                case EAreaType.E_RECTANGLE:
                    // Moves the rectangle so its near edge sits on areaPos, e.g. areaPos.x = 0 and
                    // Width = 6 give centre 3 and span [0, 6] facing right, or [-6, 0] facing
                    // left.
                    if (areaDir >= 0)
                    {
                        areaPos.x += area.Width / 2;
                    }
                    else
                    {
                        areaPos.x -= area.Width / 2;
                    }
                    lbAreaRet = JudgeRectangleIntersect(areaPos, area.Width, area.Height, targetPos, tarWidth, tarDeep);
                    break;
                case EAreaType.E_SECTOR:
                    lbAreaRet = JudgeSectorRectangleIntersect(areaDir, areaPos, area.Radius, area.Angle, targetPos, tarWidth, tarDeep);
                    break;
                case EAreaType.E_CENTER_RECTANGLE:
                    // Width and Height act as half-extents here, so the box is doubled around
                    // areaPos without any facing shift.
                    lbAreaRet = JudgeRectangleIntersect(areaPos, area.Width * 2, area.Height * 2, targetPos, tarWidth, tarDeep);
                    break;
                default:
                    break;
            }
            // Spans that only touch still count as overlapping, since both comparisons are strict.
            if ((targetMin > areaMaxHeight) || (targetMax < areaMinHeight))
            {
                lbAreaRet = false;
            }
            else
            {
                lbAreaRet &= lbRet;
            }
        }
        return lbAreaRet;
    }

    /// <summary>
    /// Same plane tests as IsTargetInArea, but the caller supplies the target's size and no height
    /// check is made.
    /// </summary>
    public bool JudgeArea(int id, int dir, Vector3 center, Vector3 target, float targetWidth, float targetHeight)
    {
        ModelArea modle = GetModel(id);
        if (modle != null)
        {
            switch (modle.Type)
            {
                case EAreaType.E_RECTANGLE:
                    if (dir >= 0)
                    {
                        center.x += modle.Width / 2;
                    }
                    else
                    {
                        center.x -= modle.Width / 2;
                    }
                    return JudgeRectangleIntersect(center, modle.Width, modle.Height, target, targetWidth, targetHeight);
                case EAreaType.E_SECTOR:
                    return JudgeSectorRectangleIntersect(dir, center, modle.Radius, modle.Angle, target, targetWidth, targetHeight);
                case EAreaType.E_CENTER_RECTANGLE:
                    return JudgeRectangleIntersect(center, modle.Width * 2, modle.Height * 2, target, targetWidth, targetHeight);
                default:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Only rectangle-type models are tested; any other type or a null model gives false.
    /// </summary>
    public bool JudgeRectangle(ModelArea modle, int dir, Vector3 center, Vector3 target)
    {
        if (modle != null && modle.Type == EAreaType.E_RECTANGLE)
        {
            return JudgeRectangle(modle.Width, modle.Height, dir, center, target);
        }

        return false;
    }

    /// <summary>
    /// Axis-aligned overlap: centres must be no farther apart on each axis than the two half-sizes
    /// added, e.g. x gap 5 with widths 6 and 4 passes because 5 &lt;= 3 + 2.
    /// </summary>
    public bool JudgeRectangleIntersect(Vector3 center, float centerWidth, float centerHeight, Vector3 targetCenter, float targetWidth, float targetHeight)
    {
        if (centerWidth >= 0 && centerHeight >= 0 && targetWidth >= 0 && targetHeight >= 0)
        {
            float disX = Mathf.Abs(targetCenter.x - center.x);
            float disY = Mathf.Abs(targetCenter.y - center.y);

            if (disX <= (centerWidth / 2 + targetWidth / 2) &&
                disY <= (centerHeight / 2 + targetHeight / 2))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the overlap of the area box and target box; when they do not overlap, the resulting
    /// width or height is negative, and a missing model leaves an all-zero Rect.
    /// </summary>
    public Rect CalRectangleIntersectRect(int modelId, int dir, Vector3 center, Vector3 target, float targetWidth, float targetHeight)
    {
        Rect rect = new Rect();
        ModelArea modle = GetModel(modelId);
        if (modle != null)
        {
            if (modle.Type == EAreaType.E_RECTANGLE)
            {
                if (dir >= 0)
                {
                    center.x += modle.Width / 2;
                }
                else
                {
                    center.x -= modle.Width / 2;
                }
            }
            // Width and Height are used as full sizes for every type, including centred
            // rectangles.
            rect.xMin = Mathf.Max(center.x - modle.Width*0.5f, target.x - targetWidth*0.5f);
            rect.xMax = Mathf.Min(center.x + modle.Width*0.5f, target.x + targetWidth*0.5f);

            rect.yMin = Mathf.Max(center.y - modle.Height*0.5f, target.y - targetHeight*0.5f);
            rect.yMax = Mathf.Min(center.y + modle.Height*0.5f, target.y + targetHeight*0.5f);
        }

        return rect;
    }

    /// <summary>
    /// Approximates the sector by a box whose half-depth is the cone's spread at the target's
    /// leading edge; angle is in degrees.
    /// </summary>
    public bool JudgeSectorRectangleIntersect(int sectorDir, Vector3 sectorCenter, float radius, float angle, 
        Vector3 targetCenter, float targetWidth, float targetHeight)
    {
        if (radius >= 0 && targetWidth >= 0 && targetHeight >= 0 && angle >= 0)
        {
            // Picks the target edge on the facing side. For facing right, the target's right edge
            // must lie right of the sector centre to go on.
            float targetEdgeX = targetCenter.x + targetWidth / 2;
            if (sectorDir < 0)
            {
                    targetEdgeX = targetCenter.x - targetWidth/2;
            }
            if ((sectorDir >= 0 && sectorCenter.x < targetEdgeX)
                || (sectorDir < 0 && sectorCenter.x > targetEdgeX))
            {
                // Spread grows with the edge's x distance, e.g. angle 90 and an edge 4 units ahead
                // give halfHeight 4 * tan(45°) = 4.
                float halfHeight = Mathf.Abs(targetEdgeX - sectorCenter.x) * Mathf.Tan(Mathf.Deg2Rad*angle/2);

                float disX = Mathf.Abs(targetCenter.x - sectorCenter.x);
                float disY = Mathf.Abs(targetCenter.y - sectorCenter.y);

                // Reach on x uses half the radius, so centres may be at most radius / 2 +
                // targetWidth / 2 apart.
                if (disX <= (radius / 2 + targetWidth / 2) &&
                    disY <= halfHeight + targetHeight / 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Point test: the target must lie within height/2 of center in y and between center and center
    /// plus width on the facing side, edges included.
    /// </summary>
    public bool JudgeRectangle(float width, float height, int dir, Vector3 center, Vector3 target)
    {
        if (target.y >= center.y - height / 2 && target.y <= center.y + height / 2)
        {
            if (dir >= 0)
            {
                if (target.x >= center.x && target.x <= center.x + width)
                {
                    return true;
                }
            }
            else
            {
                if (target.x <= center.x && target.x >= center.x - width)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Point test against a true circle sector; dir scales x, so a negative dir mirrors the cone to
    /// face left.
    /// </summary>
    public bool JudgeInSector(ModelArea modle, float dir, Vector3 center, Vector3 target)
    {
        if (modle != null && modle.Type == EAreaType.E_SECTOR)
        {
            float targetX = target.x - center.x;
            float targetY = target.y - center.y;

            if (targetX * targetX + targetY * targetY <= modle.Radius * modle.Radius)
            {
                // An angle of 360 or more accepts every point inside the radius.
                if (modle.Angle >= 360)
                {
                    return true;
                }

                // A target level with the centre in y passes even when it is behind the facing
                // direction.
                if (target.y == center.y)
                {
                    return true;
                }

                targetX *= dir;

                // Atan2 gives degrees in (-180, 180], e.g. relative (1, 1) with dir 1 gives 45,
                // which fails for Angle 60 since the limit is ±30.
                float rad = Mathf.Atan2(targetY, targetX) * Mathf.Rad2Deg;
                if (rad >= modle.Angle / 2 * -1 && rad <= modle.Angle / 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Planar distance on x and y only; z is ignored.
    /// </summary>
    public static float GetDis(Vector3 v1, Vector3 v2)
    {
        return Mathf.Sqrt((v2.x - v1.x) * (v2.x - v1.x) + (v2.y - v1.y) * (v2.y - v1.y));
    }

    /// <summary>
    /// Treats height as a third axis alongside x and y, e.g. offsets 3, 0 and 4 give 5.
    /// </summary>
    public static float GetDistanceWithHeight(Vector3 srcPos, float srcHeight, Vector3 tarPos, float tarHeight)
    {
        return Mathf.Sqrt(Mathf.Pow(tarPos.x - srcPos.x, 2) + Mathf.Pow(tarPos.y - srcPos.y, 2) + Mathf.Pow(tarHeight - srcHeight,2 ));
    }
}
