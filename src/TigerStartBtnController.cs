/*
 * The slot-machine start button: a click sends OnBeginAndBuyTimes to Target, and SetEnable
 * switches between the normal and checked sprites and sets VipBtn to match.
 */
using UnityEngine;

public class TigerStartBtnController : MonoBehaviour
{
    public UISprite NormalSprite; 
    public UISprite CheckSprite;
    public GameObject Target;
    public BoultAnimation SpriteAnimation;
    public UIImageButton VipBtn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        Target.SendMessage("OnBeginAndBuyTimes", SendMessageOptions.DontRequireReceiver);
        
    }

    public void SetEnable( bool state)
    {
        NormalSprite.gameObject.SetActive(false);
        CheckSprite.gameObject.SetActive(false);
        if (state)
        {
            NormalSprite.gameObject.SetActive(true);
        }
        else
        {
            CheckSprite.gameObject.SetActive(true);
        }
        VipBtn.enable = state;
    }

    public bool IsStartState()
    {
        // True after SetEnable(true), since only that path activates the normal sprite.
        return NormalSprite.gameObject.active;
    }

    
}
