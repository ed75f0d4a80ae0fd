// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Helpers to build the UI: children from prefabs, widgets, colliders, messages.
/// </summary>
static public class NGUITools
{
	/// <summary>
	/// Sound is not played.
	/// </summary>
	static public void PlaySound (AudioClip clip, float volume) { }

	/// <summary>
	/// A random whole number from min to max, both included.
	/// </summary>
	static public int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// A new empty object under parent, on its layer.
	/// </summary>
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(go, parent);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static public GameObject AddChildWithName (GameObject parent, string name)
	{
		GameObject go = AddChild(parent);
		go.name = name;
		return go;
	}

	/// <summary>
	/// A copy of prefab under parent at its origin, with no rotation and a scale of one.
	/// </summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(go, parent);
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// As AddChild, keeping the prefab's scale; a name, when given, replaces the copy's.
	/// </summary>
	static public GameObject AddChildNotLoseScale (GameObject parent, GameObject prefab, string name = null)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(go, parent);
		go.transform.localScale = prefab.transform.localScale;
		if (name != null) go.name = name;
		return go;
	}

	/// <summary>
	/// A copy of prefab under parent that keeps the prefab's position, rotation and scale.
	/// </summary>
	static public GameObject AddChildNotLoseAnything (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = prefab.transform.localPosition;
		t.localRotation = prefab.transform.localRotation;
		t.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>
	/// A UI prefab (under Resources/Prefab/UI/) under parent, keeping its scale.
	/// </summary>
	static public GameObject AddChildByPath (string path, GameObject parent)
	{
		return AddChildByResourcesPath("Prefab/UI/" + path, parent);
	}

	/// <summary>
	/// A prefab loaded from Resources by its full path under parent, keeping its scale.
	/// </summary>
	static public GameObject AddChildByResourcesPath (string path, GameObject parent)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		return AddChildNotLoseScale(parent, prefab);
	}

	/// <summary>
	/// A particle effect (under Resources/LiziEffects/Lizi/) under parent, keeping its scale.
	/// </summary>
	static public GameObject AddParticleByName (string name, GameObject parent)
	{
		return AddChildByResourcesPath("LiziEffects/Lizi/" + name, parent);
	}

	static void Attach (GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		go.layer = parent.layer;
	}

	/// <summary>
	/// Destroys every child at the end of the frame.
	/// </summary>
	static public void RemoveChild (Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; --i) Object.Destroy(parent.GetChild(i).gameObject);
	}

	/// <summary>
	/// Destroys every child at once.
	/// </summary>
	static public void RemoveChildImmediate (Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; --i) Object.DestroyImmediate(parent.GetChild(i).gameObject);
	}

	/// <summary>
	/// A new widget of type T under go, drawn above every widget already there.
	/// </summary>
	static public T AddWidget<T> (GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth + 1);

		GameObject child = AddChild(go);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	static public T AddWidget<T> (GameObject go, Vector3 scale) where T : UIWidget
	{
		T widget = AddWidget<T>(go);
		widget.cachedTransform.localScale = scale;
		return widget;
	}

	/// <summary>
	/// A box collider around the widgets under go.
	/// </summary>
	static public BoxCollider AddWidgetCollider (GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	static public void SendAll (GameObject[] targets, string functionName, object param, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
	{
		if (targets == null) return;
		foreach (GameObject go in targets)
		{
			if (go != null) go.SendMessage(functionName, param, options);
		}
	}

	/// <summary>
	/// The camera that draws the given layer.
	/// </summary>
	static public Camera FindCameraForLayer (int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}

	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	static public void SetActive (Transform t, bool state)
	{
		if (t != null) t.gameObject.SetActive(state);
	}
}
