/*
 * Plays subtitles from the Movie/timeline config. Entry n is read from the keys start_n, len_n and
 * text_n, and the label shows text_n while elapsed time lies between start_n and start_n + len_n.
 */
using UnityEngine;


/// <summary>
/// 字幕时间轴
/// </summary>
public class TextTimeLine : MonoBehaviour
{
	public UILabel ShowText;
	
	private float mPlayTime;
	private int mFrame;
	private GemConfig mConfig;
	private bool mTimeLineEnd;
	
	//当前显示字幕的帧范围时间
	private float mFrameBegin;
	private float mFrameEnd;
	private string mShow;
	
	// Use this for initialization
	void Start ()
	{
		mConfig = new GemConfig("Movie/timeline");
		if (!mConfig.Analyze())
		{
			Debug.Log("timeline file error!");
		}
		Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mTimeLineEnd)
		{
			return;
		}
		
		mPlayTime += Time.deltaTime;
		//在时间范围内，显示该帧的字幕
		if (mPlayTime >= mFrameBegin && mPlayTime <= mFrameEnd)
		{
			ShowText.text = mShow;
		}
		else if (mPlayTime > mFrameEnd)
		{
			// Once past the current entry's end, moves to the next index. When that entry does not
			// exist, the label is blanked and the old range is kept, so this branch runs again on
			// every later frame.
			mFrame++;
			if (!GetFrameData())
			{
				ShowText.text = string.Empty;
			}
		}
		else
		{
			ShowText.text = string.Empty;
		}
	}
	
	//开始播放
	private void Play()
	{
		mPlayTime = 0f;
		mFrame = 0;
		mTimeLineEnd = false;
		GetFrameData();
	}
	
	//返回值：是否取到该帧的字幕数据
	private bool GetFrameData()
	{
		if (mConfig.HasName(MakeStringByFrame("start", mFrame)))
		{
			mFrameBegin = mConfig.GetFloat(MakeStringByFrame("start", mFrame), 0f);
			mFrameEnd = mFrameBegin + mConfig.GetFloat(MakeStringByFrame("len", mFrame), 0f);
			mShow = mConfig.GetString(MakeStringByFrame("text", mFrame), string.Empty);
			return true;
		}
		
		return false;
	}
	
	private string MakeStringByFrame(string name, int frame)
	{
		// For example, the name start with frame 3 gives start_3.
		return string.Format("{0}_{1:d}", name, frame);
	}
}
