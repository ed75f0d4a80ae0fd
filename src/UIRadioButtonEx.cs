/*
 * Radio-style toggle: a click shows its target and, when option is set, switches off every sibling
 * under the same parent so that only one target stays visible. InitCheck sets the state without
 * touching siblings.
 */
using UnityEngine;

public class UIRadioButtonEx : MonoBehaviour
{
    bool bActice = false;
    public GameObject target;
    public bool option = true;

    void Set(bool state)
    {
        if (null != target)
        {
            bActice = state;
            if (bActice != target.activeSelf)
            {
                target.SetActive(bActice);
            }

            if (option && bActice)
            {
                // GetComponentsInChildren also returns this button, hence the skip; each sibling's
                // Set(false) does not recurse, since the cascade only runs on true.
                UIRadioButtonEx[] brothers = transform.parent.GetComponentsInChildren<UIRadioButtonEx>();
                foreach (UIRadioButtonEx bro in brothers)
                {
                    if (bro != this)
                    {
                        bro.Set(false);
                    }
                }
            }
        }
    }

    void OnChooseButton()
    {
        Set(true);
    }

    void OnClick()
    {
        if (enabled && !bActice)
        {
            Set(true);
        }
    }

    public void InitCheck(bool state)
    {
        if (null != target)
        {
            bActice = state;
            if (bActice != target.activeSelf)
            {
                target.SetActive(bActice);
            }           
        }
    }
}
