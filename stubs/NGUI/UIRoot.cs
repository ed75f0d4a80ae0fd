// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// The root of the UI: the one awake root is mSelf, and mCamera the camera under it. IsUpdate is
/// set once it has run a frame.
/// </summary>
public class UIRoot : MonoBehaviour
{
	static public UIRoot mSelf;

	public Camera mCamera;

	bool mUpdated = false;

	public bool IsUpdate { get { return mUpdated; } }

	void Awake ()
	{
		mSelf = this;
		if (mCamera == null) mCamera = GetComponentInChildren<Camera>();
	}

	void Start ()
	{
		if (mCamera == null) mCamera = GetComponentInChildren<Camera>();
	}

	void Update () { mUpdated = true; }

	void OnDestroy ()
	{
		if (mSelf == this) mSelf = null;
	}
}
