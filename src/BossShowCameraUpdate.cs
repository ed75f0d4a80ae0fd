/*
 * Keeps this object at a camera transform's local position each frame, optionally shifted by an
 * "x,y" offset from battle data, and fades the sprite's alpha after 2.7 seconds. SetData must run
 * before Update.
 */
using UnityEngine;
using EasyMotion2D;
public class BossShowCameraUpdate : MonoBehaviour
{

    Transform cameraTrans;
    int xOffset;
    int yOffset;

    bool mOffset;
    float mStartTime;

    EasyMotion2D.SpriteRenderer mRender;

    //是否需要偏移
    public void SetData(EasyMotion2D.SpriteRenderer render, Transform trans
        , int orderId, bool offset = false)
    {
        mOffset = offset;
        cameraTrans = trans;
        string cs = CDataMgr.Battle.GetData<string>(orderId, WDB_BattleField.Coordinates);
        string[] parts = cs.Split(',');
        // Any other part count leaves both offsets unchanged, and a part that fails to parse sets
        // its offset to 0.
        if (parts.Length == 2)
        {
            int.TryParse(parts[0], out xOffset);
            int.TryParse(parts[1], out yOffset);
        }
        mStartTime = Time.time;
        mRender = render;
        

    }

	// Update is called once per frame
	void Update ()
	{
	    float dT = Time.time - mStartTime;
	    if (dT > 2.7f)
	    {
            Color c = mRender.color;
            // The alpha drops by a fixed step each frame, so how long the fade takes depends on
            // the frame rate.
            c.a -= 0.0433333333f;
            mRender.color = c;
	    }
	    Vector3 ps = cameraTrans.localPosition;

	    if (mOffset)
	    {
	        ps.x += xOffset;
            ps.y += yOffset;
	    }
        transform.localPosition = ps;
	}
}
