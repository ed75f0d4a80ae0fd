// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// Base of every drawn UI element: colour, depth, pivot and size (the transform's scale). Its
/// geometry spans local x 0..1 and y 0..-1, moved by the pivot; nothing is drawn.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth = 0;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mChanged = true;

	public bool IsUpdateEveryFrame = false;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	/// <summary>
	/// Where the pivot puts the geometry: TopLeft (0, 0), Center (-0.5, 0.5), BottomRight (-1, 1).
	/// </summary>
	internal Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2(-(p % 3) * 0.5f, (p / 3) * 0.5f);
		}
	}

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = UIPanel.Find(cachedTransform); return mPanel; }
		set { mPanel = value; }
	}

	public virtual Material material { get { return null; } set { } }

	public virtual Texture mainTexture
	{
		get { Material mat = material; return mat != null ? mat.mainTexture : null; }
	}

	/// <summary>
	/// Size of the geometry before the transform's scale.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	public virtual void MarkAsChanged () { mChanged = true; }

	void Start () { OnStart(); }

	protected virtual void OnStart () { }

	public virtual bool OnUpdate () { return false; }

	/// <summary>
	/// Rounds the position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect ()
	{
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		cachedTransform.localPosition = pos;
	}

	public virtual void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) { }
}
