/*
 * Lights one star sprite for each entry in the star list and hides the rest; each entry's value
 * picks the sprite's look.
 */
using UnityEngine;
using System.Collections.Generic;



public class CellStars : MonoBehaviour
{
    public UISprite[] sprites;

    public void SetStars(List<int> stars)
    {
        // Goes by sprite slot, not by list length. For example, with four sprites and stars [5, 6]
        // the first two show "purple_star" and "star_2" and the last two are hidden. Null slots
        // are skipped.
        for (int i = 0; i < sprites.Length; i++)
        {
            var sprite = sprites[i];
            if (sprite == null)
            {
                continue;
            }

            if (i < stars.Count)
            {
                int color = stars[i];
                if (color == 5)
                {
                    sprite.spriteName = "purple_star";
                }
                else if (color == 6)
                {
                    sprite.spriteName = "star_2";
                }
                else
                {
                    sprite.spriteName = "pink_star";
                }
                sprite.gameObject.SetActive(true);
            }
            else
            {
                sprite.gameObject.SetActive(false);
            }
        }

    }

}
