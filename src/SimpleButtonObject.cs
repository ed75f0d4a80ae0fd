/*
 * One serializable button with layout values and an activity type, shown or hidden according to
 * whether its position, offset by a parent position, lies in a hide area. Tick only rechecks
 * visibility; SetData rechecks it and then moves the button.
 */
using UnityEngine;
using System;

[Serializable]
public class SimpleButtonObject
{
	public GameObject btn;      
    public bool enable; 
    public float btnSize;
    public float btnSpace;
	public ENUM_ACTIVITY ActivityType;

	public Vector3 getPostion()
	{
		return btn.transform.position;
	}

    /// <summary>
    /// The hide area is everything right of hideArea.x and below hideArea.y, z ignored. Example:
    /// hide (100, 50), parent (0, 0), local (120, 20) is hidden.
    /// </summary>
    private bool inUnValid(ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        Vector3 loc = btn.transform.localPosition;
        Vector3 real_loc = parentLocalPostion + loc;
        return (real_loc.x >= hideArea.x && real_loc.y <= hideArea.y);
    }

    private void SetVisable(ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        bool isNotValid  = inUnValid(ref hideArea, ref parentLocalPostion);
        // SetActive is called only when the state has to change.
        if(!btn.activeSelf)
        {
            if(!isNotValid)
            {
                btn.SetActive(true);
            }
        }
        else
        {
            if (isNotValid)
            {
                btn.SetActive(false);
            }
        }
    }

    public void Tick(ref Vector3 hideArea, Vector3 parentLocalPostion)
    {
        if (enable)
        {
            SetVisable(ref hideArea, ref parentLocalPostion);
        }
    }

    /// <summary>
    /// Returns true when the button is enabled and repositioned, keeping its z; a disabled button
    /// is deactivated and returns false.
    /// </summary>
    public bool SetData(float x, float y, ref Vector3 hideArea, ref Vector3 parentLocalPostion)
    {
        if (enable)
        {
            SetVisable(ref hideArea, ref parentLocalPostion);
            
            Transform t = btn.transform;
            Vector3 p = t.localPosition;
            p.x = x;
            p.y = y;
            t.localPosition = p;

            return true;
        }
        else
        {
            btn.SetActive(false);
        }
        return false;
    } 
}
