/*
 * Selection button for the GvG menu. Once the back sprite's texture is available, Update sizes the
 * sprite to its texture region and lifts it by half its height, one time only. A click sends
 * OnOpenWin with the index stored by Init to the parent, and nothing is sent when no parent was
 * given.
 */
using UnityEngine;

public class GvGSelBtn : MonoBehaviour
{
	public UISprite NameSpr;
    public UILabel lbl_name;
	public UISprite BackSpr;
	
	private bool m_bInit = false;

    private int mUiID;
    private GameObject mParentGo;
	
	public void Init( GameObject go , int id )
	{
        mParentGo = go;
		mUiID     = id;
	}

    void Update()
    {
		Texture2D tx = BackSpr.mainTexture as Texture2D;
        if (tx != null && BackSpr != null && m_bInit == false)
        {
            // For example, a UV width of 0.25 on a 512-pixel texture gives a scale of 128.
            float x = Mathf.Abs(BackSpr.outerUV.width * tx.width);
			float y = Mathf.Abs(BackSpr.outerUV.height * tx.height);
			float z = BackSpr.gameObject.transform.localScale.z;

			BackSpr.gameObject.transform.localScale = new Vector3( x , y , z );

			x = BackSpr.gameObject.transform.localPosition.x;
			y = y / 2.0f;
			z = BackSpr.gameObject.transform.localPosition.z;

			BackSpr.gameObject.transform.localPosition = new Vector3( x , y , z );

			m_bInit = true;
        }
    }
	
	void OnClick()
	{
		if( mParentGo != null )
		{
			mParentGo.SendMessage( "OnOpenWin" , mUiID , SendMessageOptions.DontRequireReceiver );
		}
	}
	
	void OnDestroy()
    {
		mParentGo = null;
	}
}
