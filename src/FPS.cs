/*
 * Shows frames per second by counting Update calls and, once more than a second of real time
 * passes, writing the count and restarting it.
 */
using UnityEngine;

public class FPS :MonoBehaviour
{
	public UILabel mFPSLabel = null;
	
	float time;
	int c;
	
	void Start()
	{
		time = Time.realtimeSinceStartup;
		if( null == mFPSLabel )
		{
			mFPSLabel = this.gameObject.GetComponent<UILabel>();
		}
	}
	
	void Update()
	{
		c++;
		
		if( Time.realtimeSinceStartup - time > 1f )
		{
			time = Time.realtimeSinceStartup;
			if( null != mFPSLabel )
			{
				mFPSLabel.text = "FPS:" + c.ToString();
			}
			c = 0;
		}
	}
}
