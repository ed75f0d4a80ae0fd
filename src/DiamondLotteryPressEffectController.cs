/*
 * Implements a hold-to-claim bar: while the button is pressed, the sprite's width grows each
 * frame. When it reaches MaxLength, the reward request goes to LotteryUI and the bar resets to
 * zero. Releasing early also empties the bar.
 */
using UnityEngine;

public class DiamondLotteryPressEffectController : MonoBehaviour {

    public UISlicedSprite pressSprite;
    bool mIsNowPress = false;
    public GameObject LotteryUI;
    public int MaxLength = 412;
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            mIsNowPress = true;
        }
        else
        {
            mIsNowPress = false;
            SetSpriteScaleX(0);            
        }
    }
    void Update()
    {
        if (mIsNowPress)
        {
            if (pressSprite.transform.localScale.x < MaxLength)
            {
                
                float width = pressSprite.transform.localScale.x;
                // The width grows by MaxLength per second, so a full hold takes about one second
                // whatever MaxLength is. For example, at 60 frames per second with the default
                // 412, each frame adds about 6.9.
                width+=Time.deltaTime * MaxLength;
                if (width >= MaxLength)
                {
                    width = MaxLength;
                    // DontRequireReceiver keeps SendMessage from raising an error if LotteryUI has
                    // no OnGetRewardBtn.
                    LotteryUI.SendMessage("OnGetRewardBtn", SendMessageOptions.DontRequireReceiver);
                    SetSpriteScaleX(0);
                    // Clearing the flag means the player must release and press again to send
                    // another request.
                    mIsNowPress = false;
                    
                }
                else
                {
                    SetSpriteScaleX(width);
                }
                
            }
            
        }
    }

    void SetSpriteScaleX(float x)
    {
        Vector3 scale = pressSprite.transform.localScale;
        // Only X changes; the Y and Z of the current scale are passed through to SetSize.
        scale.x = x; 
        pressSprite.SetSize(scale);
    }
}
