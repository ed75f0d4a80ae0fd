/*
 * Mirrors this component's enable and disable onto mGameObject's active state; does nothing while
 * mGameObject is unset.
 */
using UnityEngine;

public class UIEnable : MonoBehaviour {

    public GameObject mGameObject;


	void OnEnable () 
    {
        if(mGameObject != null)
        {
            mGameObject.SetActive(true);
        }

	}

    void OnDisable()
    {
        if (mGameObject != null)
        {
            mGameObject.SetActive(false);
        }
    }
}
