/*
 * Hands out depth values from one static counter shared by all callers, keeping results between 5
 * and 9000.
 */
using UnityEngine;

public class DepthOperator {
	
	public const int COMMON_NPC_DEPTH = 9001;
	public const int SHOW_NPC_DEPTH = 4;
	private const int MIN_DEPTH = 5;
	private const int MAX_DEPTH = 9000;
	public static int mDepth = MAX_DEPTH;
	
	
	/// <summary>
	/// The first call returns 8999. When the counter is at 5, the next call wraps it and returns
	/// 9000.
	/// </summary>
	public static int GetRightDepth() {
		mDepth--;
		if (mDepth < MIN_DEPTH)
		{
			mDepth = MAX_DEPTH;
		}
		return mDepth;
	}
}
