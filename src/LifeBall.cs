/*
 * Switches one life ball sprite between gray for flag 0 and red for any other flag.
 */
using UnityEngine;

public class LifeBall : MonoBehaviour
{
    public UISprite SPR_Ball;

    //设置生命球的显示
    public void SetFlag(int Flag)
    {
        if (Flag == 0)
        {
            SPR_Ball.spriteName = "choice_on_gray";
        }
        else
        {
            SPR_Ball.spriteName = "choice_on_red";
        }
    }
}
