/*
 * Shows one award entry: a positive type sets the count label to "x" plus the count and names the
 * icon sprite after the type number. A type of zero or less hides the whole object.
 */
using UnityEngine;

public class AwardItemControl : MonoBehaviour
{
    public UILabel UICount;
    public UISprite UIIcon;

    public void DisplayItem(int type, int count)
    {
        if (type > 0)
        {
            if (UICount!=null)
            {
                UICount.text = "x" + count.ToString();
            }
            if(UIIcon!=null)
            {
                UIIcon.spriteName = type.ToString();
            }

            Visible = true;
        }
        else
        {
            Visible = false;
        }
    }

    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActive(value); }
    }
}
