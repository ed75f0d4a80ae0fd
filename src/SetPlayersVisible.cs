/*
 * Tells the city controller that a UI opened on enable and closed on disable, doing nothing when
 * there is no controller instance.
 */
using UnityEngine;


public class SetPlayersVisible : MonoBehaviour
{
    
    public Component targetCity;

    private void OnEnable()
    {
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.OpenOneUI();
        }
    }

    private void OnDisable()
    {
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.CloseOneUI();
        }
    }
}
