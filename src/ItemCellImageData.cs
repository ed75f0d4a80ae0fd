/*
 * Shows one icon texture on an item cell. OnEnable finds or adds a child UITexture, and SetImage
 * loads a named material from TextureMgr into it. Size and depth come from a UISprite under the
 * parent when one exists. SetImageData, Empty and Lock set the lock flag before calling SetImage,
 * because that flag decides which scale SetImage applies. The mask calls tint the texture grey or
 * white, and OnDestroy releases the loaded material.
 */
using UnityEngine;

public class ItemCellImageData : MonoBehaviour
{
	private string mTextextureName;
	private UITexture mTexture;
	private bool isLocked = false;
	private readonly int defaultDepth = 2;
	private readonly Vector2 defaultScale = new Vector2(87.0f, 87.0f);
	/// <summary>
	/// Material names that Lock and Empty pass to SetImage; Lock also switches the texture to
	/// lockScale.
	/// </summary>
	public readonly static string m_sLocked = "FreezeIcon";
	public readonly static string m_sClear = "ClearIcon";
	private readonly Vector3 lockScale = new Vector3(37.0f, 44.0f, 0.0f);
	public bool DestroyWhenDisable = true;
	public UITexture IconTex
	{
		get
		{
			if (null == mTexture)
			{
				mTexture = GameObjectOperator.GetComponentInChildren<UITexture>(gameObject);
			}
			return mTexture;
		}
	}
	private void OnEnable()
	{
		mTexture = GameObjectOperator.GetComponentInChildren<UITexture>(gameObject);
		if (null == mTexture)
		{
			mTexture = NGUITools.AddWidget<UITexture>(gameObject);
		}		
		mTexture.MarkAsChanged();
	}
	/// <summary>
	/// A null name clears the material and stored name and returns before any lookup. Otherwise the
	/// size is the parent's first child UISprite scale shrunk by 6 on x and y, so a 93x93 sprite
	/// gives 87x87. Depth is one above the sprite so the icon draws over it. With no sprite, it
	/// falls back to 87x87 at depth 2.
	/// </summary>
	private void SetImage(string dataName)
	{
		if (null == dataName)
		{
			if (null != mTexture)
			{
				mTexture.material = null;
			}
			mTextextureName = null;
			return;
		}
		
		if (!string.IsNullOrEmpty(mTextextureName)
			&& string.Equals(mTextextureName, dataName))
		{
			return;
		}

		// transform.parent must exist here, or this lookup throws.
		var equipSprite = GameObjectOperator.GetComponentInChildren<UISprite>(transform.parent.gameObject);
		int depth = 0;
		Vector2 textureSize = Vector2.zero;
		if (null != equipSprite)
		{
			textureSize = equipSprite.transform.localScale - new Vector3(6.0f, 6.0f, 0.0f);
			depth = equipSprite.depth + 1;
		}
		else
		{
			textureSize = defaultScale;
			depth = defaultDepth;
		}
		int tempDepth;

		//按钮的拉伸效果可能会引起技能框尺寸出问题
		//因此需要重置这个值，不影响使用
		Vector3 tempS = transform.localScale;
		// Only x and y are reset to 1; z keeps its current value.
		tempS.x = tempS.y = 1;
		transform.localScale = tempS;
		
		// mTexture is only filled by OnEnable or IconTex, so it is looked up or created here if
		// neither has run yet.
		if (mTexture == null)
		{
			mTexture = GameObjectOperator.GetComponentInChildren<UITexture>(gameObject);
			if (null == mTexture)
			{
				mTexture = NGUITools.AddWidget<UITexture>(gameObject);
			}
		}
		tempDepth = depth;
		mTexture.depth = tempDepth;
		mTexture.material = Singleton<TextureMgr>.Instance.GetMaterial(dataName, mTexture, null);
		// A lock icon keeps its fixed 37x44 size instead of taking the cell size.
		if (isLocked)
		{
			mTexture.transform.localScale = lockScale;
		}
		else
		{
			mTexture.transform.localScale = textureSize;
		}
	}
	/// <summary>
	/// Clearing the lock flag first lets a previously locked cell get the cell size again; the tint
	/// is then reset to white.
	/// </summary>
	public void SetImageData(string dataName)
	{
		isLocked = false;
		SetImage(dataName);
		ClearMask();
	}

	public void SetImageDataWithMask(string dataName)
	{
		SetImageData(dataName);
		AddMask();
	}

	public void ClearMask()
	{
		if (null != mTexture)
		{
			mTexture.color = Color.white;
		}
	}

	public void AddMask()
	{
		if (null != mTexture)
		{
			// A colour of 66/255 on each channel multiplies the texture, darkening it to about a
			// quarter brightness.
			mTexture.color = new Color(66.0f / 255.0f, 66.0f / 255.0f, 66.0f / 255.0f);
		}
	}	

	public void Empty()
	{
		isLocked = false;
		SetImage(m_sClear);
	}
	
	public void Lock()
	{
		isLocked = true;
		SetImage(m_sLocked);
	}

	/// <summary>
	/// Releases the material obtained through TextureMgr when the cell is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (null != mTexture)
		{
			mTexture.ReleaseSyncLoadMaterial();
			mTexture = null;
		}
	}
}
