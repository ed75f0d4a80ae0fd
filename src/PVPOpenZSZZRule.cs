/*
 * On click, loads the rule tip prefab, adds it as a child of TransParent, shows it and destroys it
 * when its callback fires.
 */
using UnityEngine;

public class PVPOpenZSZZRule : MonoBehaviour
{	
    [SerializeField]
    /// <summary>
    /// 父类ui
    /// </summary>
    public GameObject TransParent = null;
    
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// 鼠标点击--打开规则界面
	/// </summary>
	void  OnClick()
	{
	    if (TransParent == null)
	        return;

	    // The prefab is loaded and instantiated on every click, so repeated clicks add another tip
	    // each time; a missing prefab does nothing.
	    GameObject prefab = Resources.Load("Prefab/UI/PVP_ZSZZRuleTip", typeof (GameObject)) as GameObject;
	    if (prefab != null)
	    {
	        GameObject tip = NGUITools.AddChild(TransParent, prefab);
            Vector3 pos = tip.transform.localPosition;
            // Only z is replaced with -10; the x and y set by NGUITools are kept.
            tip.transform.localPosition = new Vector3(pos.x, pos.y, -10);

            PVPZSZZTipController contro = tip.GetComponent<PVPZSZZTipController>();
	        // The callback ignores its type argument.
	        contro.DisPlay(delegate(int type)
	            {
	                contro.DestroyAll();
	            });
	    }	    
	    
	}
}
