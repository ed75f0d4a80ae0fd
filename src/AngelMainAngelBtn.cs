/*
 * Shows one angel as a button. Init loads its unactive head image, price and name, and starts the
 * button dimmed. SetActive switches between full and dimmed colour and toggles the light effect. A
 * click sends a creation request with the stored index only while Active is 1.
 */
using UnityEngine;

public class AngelMainAngelBtn : MonoBehaviour {

	public UITexture mSprite;
	
	private static Color mActiveColor = new Color(255f, 255f, 255f, 255f);
	private static Color mUnActiveColor = new Color(0.4f, 0.4f, 0.4f, 255f);
	
	private string mStrUnactiveSprteName;
	
	private int mIndex;
	public int Index
	{
		get{ return mIndex; }
		set{ mIndex = value; }
	}
	
	private int mActive;
	public int Active
	{
		get{ return mActive; }
	}
	
	public Gold   mMoney;
	public UILabel mLblName;
	public GameObject mLightEffect;
	
	public void Init(Angel angle, int k)
	{
		if (angle != null)
		{
			mStrUnactiveSprteName = angle.GetUnActiveImage();
			
			Shader shader = Shader.Find("Unlit/Transparent Colored");

			// A new material per button lets each one set its own texture without touching the
			// others.
			Material material = new Material(shader);
			
			mSprite.material = material;

            var tex = mSprite.AysnLoadTex("Textures/UI/HeadImg/Npc/" + mStrUnactiveSprteName, ".png");
            if (tex != null)
            {
                mSprite.material.mainTexture = tex;
                mSprite.transform.localScale = new Vector3(82, 82, 1);
            }		
			
			// The scale is set again so the button stays 82 by 82 even when no texture loads.
			mSprite.transform.localScale = new Vector3(82,82,1);
			
			mSprite.color = mUnActiveColor;

            mSprite.depth = 10;
			
			mMoney.Money = angle.GetMoney();
			
			mLblName.text = angle.GetName();
			
			mIndex = k;
			
			mLightEffect.SetActive(false);
		}
	}
	
	public void HideName()
	{
		if (mLblName != null)
		{
			mLblName.gameObject.SetActive(false);
		}
		
		if (mMoney != null)
		{
			mMoney.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reads the label's own active flag, and returns false when no name label is assigned.
	/// </summary>
	public bool isNameActive()
	{
		if (mLblName != null)
		{
			return mLblName.gameObject.active;
		}
		
		return false;
	}
	
	public void SetActive(int active)
	{
		if (active == 1)
		{
			mSprite.color = mActiveColor;
			
			mLightEffect.SetActive(true);
		}
		else
		{
			mSprite.color = mUnActiveColor;
			
			mLightEffect.SetActive(false);
		}
		
		mActive = active;
	}
	
	public void OnClick()
	{
		if (mActive == 1)
		{
			CClientSendMessage.SendRequestPowerCreate(mIndex);
		}
	}
}
