/*
 * Shows one of two star objects, then reparents itself under a given transform at unit scale and
 * fixed depth.
 */
using UnityEngine;

public class QuestStarDisplay : MonoBehaviour
{
    public UISprite m_Star;
    public GameObject m_NoStar;
    public void displayStar(bool flag, Transform ParentTransform)
    {
        // False shows m_Star and hides m_NoStar; true does the reverse.
        if (!flag)
        {
            m_Star.gameObject.active = true;
            m_NoStar.gameObject.active = false;
        }
        else
        {
            m_Star.gameObject.active = false;
            m_NoStar.gameObject.active = true;
        }
        transform.parent = ParentTransform;
        Vector3 ScaleVector = ParentTransform.localScale;
        ScaleVector.x = 1.0f;
        ScaleVector.y = 1.0f;
        ScaleVector.z = 1.0f;
        transform.localScale = ScaleVector;
        // Local x and y take the world position read after reparenting; z is always -1.
        transform.localPosition = new Vector3(transform.position.x, transform.position.y,-1.0f);


    }

   

}
