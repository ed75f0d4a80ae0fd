/*
 * Shows Controller only while this object's SpringPosition is present and enabled, checking every
 * frame; at start, and otherwise, Controller is hidden.
 */
using UnityEngine;

public class PageControlCollider : MonoBehaviour
{
    public GameObject Controller;

    private void Start()
    {
        this.Controller.SetActive(false);
    }

    private void Update()
    {
        SpringPosition spring = base.gameObject.GetComponent<SpringPosition>();
        if (spring != null && spring.enabled)
        {
            this.Controller.SetActive(true);
        }
        else
        {
            this.Controller.SetActive(false);
        }
    }
}
