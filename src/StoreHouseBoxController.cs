/*
 * Fills a store house box's two labels, optional title and red marker. On OK it runs the stored
 * callback and then destroys the box's GameObject.
 */
using System;
using UnityEngine;

public class StoreHouseBoxController : MonoBehaviour {
    public UILabel boxContent;
    public UILabel hpContent;
    public GameObject RedPoint;
    public UILabel titleLabel;

    public StoreHouseBox.OnBtnPressed pressed;

    public void SetMessage(string content1, string content2, bool colorGreen)
    {
        // An empty string leaves whatever text the prefab already shows.
        if (!string.IsNullOrEmpty(content1))
        {
            boxContent.text = content1;
        }

        if (!string.IsNullOrEmpty(content2))
        {
            hpContent.text = content2;
            // colorGreen only takes effect when content2 is present. Passing false leaves the
            // label's existing color as it is.
            if (colorGreen)
                hpContent.color = Color.green;
            RedPoint.SetActive(true);
        }
        else
        {
            RedPoint.SetActive(false);
        }
    }

    public void SetTitle(string title)
    {
        if (!string.IsNullOrEmpty(title))
        {
            titleLabel.text = title;
        }
    }

    void OnOKClicked()
    {
        // A null callback is skipped, but the box is still destroyed.
        if (pressed != null)
           pressed();

        UnityEngine.Object.Destroy(gameObject);
    }
}
