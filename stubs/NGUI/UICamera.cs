// A small replacement of the NGUI toolkit, written from its callers.
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends touches to the UI objects under a UI camera: OnPress(true), OnPress(false), then
/// OnClick; a finger that moves sends OnDrag(delta) to the object it pressed and, lifted over
/// another, OnPress(false) then OnDrop(the dragged object) to that one. The touch screen here is
/// the host, which taps an object through SimulateClick and holds or drags one through
/// SimulatePress, SimulateDrag and SimulateRelease.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Where a touch hit the UI (the engine stand-in has no physics raycasts).
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
	}

	static List<UICamera> mList = new List<UICamera>();

	/// <summary>
	/// The UI camera sending the current event (null outside events).
	/// </summary>
	static public UICamera current;
	static public Camera lastCamera;
	static public RaycastHit lastHit;
	static public Vector2 lastTouchPosition = Vector2.zero;

	/// <summary>
	/// The UI object being pressed, or null while no touch is on the UI.
	/// </summary>
	static public GameObject TouchPressObject;

	static GameObject mDragged;
	static bool mMoved;

	Camera mCam;

	Camera cachedCamera
	{
		get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; }
	}

	/// <summary>
	/// The camera of the first UI camera.
	/// </summary>
	static public Camera mainCamera
	{
		get
		{
			mList.RemoveAll(delegate(UICamera c) { return c == null; });
			return mList.Count > 0 ? mList[0].cachedCamera : null;
		}
	}

	void Awake () { mList.Add(this); }

	void OnDestroy () { mList.Remove(this); }

	/// <summary>
	/// The UI camera that sees the given layer; the first one when none does.
	/// </summary>
	static UICamera FindCameraFor (int layer)
	{
		mList.RemoveAll(delegate(UICamera c) { return c == null; });
		foreach (UICamera uc in mList)
		{
			Camera cam = uc.cachedCamera;
			if (cam != null && (cam.cullingMask & (1 << layer)) != 0) return uc;
		}
		return mList.Count > 0 ? mList[0] : null;
	}

	/// <summary>
	/// A tap on target, as a touch on it would give: nothing when it is inactive or its collider
	/// is off.
	/// </summary>
	static public void SimulateClick (GameObject target)
	{
		if (!IsTouchable(target)) return;
		Vector3 pos = target.transform.position;
		TouchAt(pos, target.layer);

		// An object that takes no NGUI event (the battle's sticks, drawn by GL at their position as
		// a fraction of the screen) gets the tap as a device touch there; one out of the UI (the
		// ground) where the world's 2D camera shows it.
		bool ui = false, sprite = false;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
		{
			ui |= Array.Exists(mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == "OnClick" || m.Name == "OnPress");
			sprite |= mb.GetType().FullName == "EasyMotion2D.SpriteRenderer";
		}
		Vector2 screen = new Vector2(pos.x * Screen.width, pos.y * Screen.height);
		bool world = true;
		for (Transform t = target.transform; t != null; t = t.parent) world &= t.GetComponents<UICamera>().Length == 0;
		if (world)
			foreach (Camera cam in Camera.allCameras)
				if (cam.orthographic && cam.GetComponents<UICamera>().Length == 0 && (cam.cullingMask & (1 << target.layer)) != 0) { screen = cam.WorldToScreenPoint(pos); break; }
		// A sprite of the world (the city's NPCs) takes no NGUI event: the scene's own pick of the touch does.
		if (!ui || (world && sprite)) Input.Tap(screen);
		if (world && sprite) { current = null; return; }

		TouchPressObject = target;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		TouchPressObject = null;
		current = null;
	}

	static bool IsTouchable (GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return false;
		Collider col = target.GetComponent<Collider>();
		return col == null || col.enabled;
	}

	/// <summary>
	/// The finger at pos, a point of the world seen by the UI camera of that layer: the hit and
	/// its screen point.
	/// </summary>
	static void TouchAt (Vector3 pos, int layer)
	{
		current = FindCameraFor(layer);
		lastCamera = current != null ? current.cachedCamera : null;
		RaycastHit hit = new RaycastHit();
		hit.point = pos;
		lastHit = hit;
		lastTouchPosition = lastCamera != null ? (Vector2)lastCamera.WorldToScreenPoint(pos) : Vector2.zero;
	}

	/// <summary>
	/// A finger put down on target and held there: OnPress(true), and the device's touch (Input)
	/// until it is lifted. False when no touch lands on it (inactive, or its collider off).
	/// </summary>
	static public bool SimulatePress (GameObject target)
	{
		if (!IsTouchable(target)) return false;
		TouchAt(target.transform.position, target.layer);
		Input.Hold(lastTouchPosition, true);
		TouchPressObject = target;
		mDragged = target;
		mMoved = false;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		current = null;
		return true;
	}

	/// <summary>
	/// The held finger moved to pos: OnDrag with the move in screen pixels, to the object it
	/// pressed.
	/// </summary>
	static public void SimulateDrag (Vector3 pos)
	{
		if (mDragged == null) return;
		Vector2 from = lastTouchPosition;
		TouchAt(pos, mDragged.layer);
		Input.Hold(lastTouchPosition, true);
		Vector2 delta = lastTouchPosition - from;
		mMoved |= delta != Vector2.zero;
		mDragged.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	/// <summary>
	/// The finger lifted over target: OnPress(false) to the object it pressed, then OnClick when it
	/// is lifted where it was put down without moving, or OnDrop on target with the dragged object
	/// when it is lifted over another.
	/// </summary>
	static public void SimulateRelease (GameObject target)
	{
		GameObject pressed = mDragged;
		mDragged = null;
		TouchPressObject = null;
		Input.Hold(lastTouchPosition, false);
		if (pressed == null) return;
		current = FindCameraFor(pressed.layer);
		pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (target == pressed)
		{
			if (!mMoved) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		else if (target != null)
		{
			target.SendMessage("OnDrop", pressed, SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}
}
