/*
 * Snaps the stick direction to one of eight compass directions and drives it from the average of
 * all touches inside its circle. Position turns m_Position into an angle of 0 to 360 degrees,
 * counterclockwise from +x, and maps each 45-degree sector, centered on an axis or a diagonal, to
 * a vector whose components are -1, 0 or 1. Diagonals come back as (±1, ±1) and are not
 * normalized. Update_Impl fills m_Position and the force, and tells the DrawStick where to point
 * its piece.
 */
using UnityEngine;

public class EightWayJoyStick : JoystickBase
{
    public override Vector2 Position
    {
        get
        {
            Vector2 tt = m_Position;
            // calc direction
            if (Mathf.Approximately(m_Position.x, 0))
            {
                tt.y = (tt.y < 0) ? -1.0f : 1.0f;
                return tt;
            }

            // Atan of |y|/|x| gives a reference angle of 0 to 90 degrees, and the branches below
            // move it into its quadrant. Example: (-1, 1) gives 45, then 135, which maps to (-1,
            // 1).
            float ft = Mathf.Atan(Mathf.Abs(m_Position.y) / Mathf.Abs(m_Position.x)) * Mathf.Rad2Deg;

            if (m_Position.x < 0.0f && m_Position.y > 0.0f)
            {
                ft = 180 - ft;
            }
            else if (m_Position.x < 0.0f && m_Position.y <= 0.0f)
            {
                ft += 180;
            }
            else if (m_Position.x >= 0 && m_Position.y < 0)
            {
                ft = 360 - ft;
            }

            // Boundaries are shared by neighboring branches and the first match wins, so exactly
            // 22.5 maps to (1, 0).
            if ((ft >= 0 && ft <= 22.5f) || (ft >= 337.5f && ft <= 360))
            {
                tt.x = 1;
                tt.y = 0;
            }
            else if (ft >= 22.5f && ft <= 67.5f)
            {
                tt.x = 1;
                tt.y = 1;
            }
            else if (ft >= 67.5f && ft <= 112.5f)
            {
                tt.x = 0;
                tt.y = 1;
            }
            else if (ft >= 112.5f && ft <= 157.5f)
            {
                tt.x = -1;
                tt.y = 1;
            }
            else if (ft >= 157.5f && ft <= 202.5f)
            {
                tt.x = -1;
                tt.y = 0;
            }
            else if (ft >= 202.5f && ft <= 247.5f)
            {
                tt.x = -1;
                tt.y = -1;
            }
            else if (ft >= 247.5f && ft <= 292.5f)
            {
                tt.x = 0;
                tt.y = -1;
            }
            else if (ft >= 292.5f && ft <= 337.5f)
            {
                tt.x = 1;
                tt.y = -1;
            }

            return tt;
        }
    }

	protected override void Update_Impl()
	{
		base.Update_Impl ();

        // The base call has already zeroed the distance. All touches inside the circle are
        // averaged into one point.
        if (Input.touchCount > 0 )
        {
			int touchCountInCircle = 0;
			float totalX,totalY;
			totalX = totalY = 0;
								
			for(int i=0;i<Input.touchCount;i++)
			{
				Touch curTouch = Input.GetTouch(i);
				if(HitTest(curTouch.position.x, curTouch.position.y) == true)
				{
					totalX += curTouch.position.x;
					totalY += curTouch.position.y;
					touchCountInCircle++;
				}
			}
			
			if(touchCountInCircle > 0)
			{
				totalX /= touchCountInCircle;
				totalY /= touchCountInCircle;
				if (HitTest(totalX,totalY))
				{
					Vector2 touchPos = new Vector2(totalX, totalY);
					// transform.position is read as a fraction of the screen; for example, x =
					// 0.15 on a 1920-pixel screen puts the center at pixel 288.
					Vector2 touchDif = touchPos - new Vector2(transform.position.x*Screen.width, transform.position.y*Screen.height);
					
					// Force is the squared pixel distance from the center.
					m_fDistance = touchDif.sqrMagnitude;
					
					m_Position.x = touchDif.x;
					m_Position.y = touchDif.y;
					m_Position.Normalize();
		            GLDrawStick.mTouchPosition = touchPos;
		            GLDrawStick.mUpdateJoyStick = true;
					return;
				}
			}
		}
        // Reached when no touch is accepted. The piece stops following, but m_Position keeps its
        // last direction.
        GLDrawStick.mUpdateJoyStick = false;
	}
}
