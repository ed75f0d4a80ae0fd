/*
 * Drives the stick from the single touch nearest its center: writes the normalized direction and
 * the squared distance, and tells DrawStick where to point its piece.
 */
using UnityEngine;

public class Joystick : JoystickBase
{
	protected override void Update_Impl()
	{
		base.Update_Impl ();

        if (Input.touchCount > 0)
        {
			Touch curTouch = Input.GetTouch(0);
			#region find the nearest one
			// The nearest touch is found before the range test, so if that touch is out of range,
			// no touch is used this frame.
			float minDist = PointDistanceSqr( curTouch.position.x, curTouch.position.y );
			for (int i = 1; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				float dist = PointDistanceSqr( touch.position.x, touch.position.y );
				if( minDist > dist )
				{
					minDist = dist;
					curTouch = touch;
				}
			}
			#endregion
			if (HitTest(curTouch.position.x,curTouch.position.y))
			{
	            // The direction is normalized below, and its length is kept only as the squared
	            // distance in m_fDistance.
	            Vector2 touchDif = curTouch.position - new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height);
				
				m_fDistance = touchDif.sqrMagnitude;
				    
				m_Position.x = touchDif.x;
				m_Position.y = touchDif.y;
				m_Position.Normalize();
                GLDrawStick.mTouchPosition = curTouch.position;
                GLDrawStick.mUpdateJoyStick = true;
			}
            else
            {
                GLDrawStick.mUpdateJoyStick = false;
            }
		}
		else
        {
            GLDrawStick.mUpdateJoyStick = false;
        }
	}
}
