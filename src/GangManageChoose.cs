/*
 * Drives a drop-down style chooser: clicking this object shows or hides the chooseButton objects,
 * and picking one of three options copies that button's label text, sprite and image-button
 * sprites onto this object and onto currentManageText, then folds the list away. The pucker flag
 * records whether the list is open; OnClick flips it, and OnEnable reapplies it to the buttons
 * each time the object is enabled.
 */
using UnityEngine;

public class GangManageChoose : MonoBehaviour {

    public GameObject[] chooseButton;
    public UILabel currentManageText;
    /// <summary>
    /// True while the choice buttons are shown; it starts true, but Start closes the list at once.
    /// </summary>
    bool pucker = true;    

    void OnClick()
    {
        if (pucker)
        {
            PuckerOff();
            pucker = false;
        }
        else
        {
            PuckerOn();
            pucker = true;
        }
    }

    void PuckerOnInternal()
    {
        for (int i = 0; i < chooseButton.Length; i++)
        {
            chooseButton[i].SetActive(true);
        }
    }

    void PuckerOffInternal()
    {
        for (int i = 0; i < chooseButton.Length; i++)
        {
            chooseButton[i].SetActive(false);
        }
    }

    void PuckerOn()
    {
        PuckerOnInternal();
        pucker = true;
    }

    void PuckerOff()
    {
        PuckerOffInternal();
        pucker = false;
    }

	// Use this for initialization
	void Start () {
        // Shows option 2 at start, so chooseButton needs at least three entries; OnExistClick,
        // OnOtherClick and OnManageClick pick indexes 0, 1 and 2.
        SetData(2);
        PuckerOff();
	}

    void OnEnable()
    {
        // Applies the stored open or closed state to every button again on each enable, without
        // changing the flag.
        if (pucker)
        {
            PuckerOnInternal();
        }
        else
        {
            PuckerOffInternal();
        }
    }
	
#region _private   
    public void OnExistClick()
    {
        Debug.Log("OnExistClick");
        SetData(0);

        PuckerOff();
    }

    public void OnOtherClick()
    {
        Debug.Log("OnOtherClick");
        SetData(1);

        PuckerOff();
    }

    public void OnManageClick()
    {
        Debug.Log("OnManageClick");
        SetData(2);

        PuckerOff();
    }

    void SetData(int index)
    {
        // The chosen button needs a UILabel, UISprite and UIImageButton in itself or its children,
        // and this object needs a UISprite and a UIImageButton; a missing one gives null here and
        // the copy below throws.
        UILabel chooseLabel = chooseButton[index].GetComponentInChildren<UILabel>();
        currentManageText.text = chooseLabel.text;
        UISprite currentSprite = gameObject.GetComponentInChildren<UISprite>();
        UISprite chooseSprite = chooseButton[index].GetComponentInChildren<UISprite>();
        currentSprite.spriteName = chooseSprite.spriteName;
        // Resizes the sprite to the native pixel size of the sprite name just copied.
        currentSprite.MakePixelPerfect();

        UIImageButton currentButton = this.GetComponent<UIImageButton>();
        UIImageButton chooseImageButton = chooseButton[index].GetComponentInChildren<UIImageButton>();
        currentButton.normalSprite = chooseImageButton.normalSprite;
        currentButton.hoverSprite = chooseImageButton.hoverSprite;
        currentButton.pressedSprite = chooseImageButton.pressedSprite;
        currentButton.disableSprite = chooseImageButton.disableSprite;
    }
#endregion

}
