/*
 * Shows one of two sprites depending on whether activity 102 or 306 is running when enabled, and
 * sends the match-entry request on click only while the normal sprite is shown.
 */
using UnityEngine;

public class PVPOpenZSZZ : MonoBehaviour {
    [SerializeField]
    public GameObject TargetUI = null;
    
    [SerializeField]
    public GameObject NormalSprite = null;
    
    [SerializeField]
    public GameObject CheckSprite = null;
        
    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    
    void OnEnable()
    {
        if (Client.ActivityMgr.HasRunActivity(102) || Client.ActivityMgr.HasRunActivity(306))
        {
            SetEnable(true);
        }
        else
        {
            SetEnable(false);
        }
    }
    
    void OnClick()
    {
        // The active NormalSprite acts as the enabled flag, so with CheckSprite showing, a click
        // does nothing.
        if (NormalSprite.activeSelf == true)
        {        
            CClientSendMessage.SendZSZZEnterMatch();
        }
    }
    
    public void SetEnable(bool bEnable)
    {
        // Both are hidden first so exactly one ends active: true shows NormalSprite, false shows
        // CheckSprite.
        NormalSprite.SetActive(false);
        CheckSprite.SetActive(false);
    
        if (bEnable == true)
        {
            NormalSprite.SetActive(bEnable);
        }
        else
        {
            CheckSprite.SetActive(!bEnable);
        }
    }	
}
