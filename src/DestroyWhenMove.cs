/*
 * Destroys this GameObject immediately, on the first frame its position differs from where it was
 * at Start.
 */
using UnityEngine;

public class DestroyWhenMove : MonoBehaviour
{
    private Vector3 mOriPos;
	
	void Start ()
    {
        mOriPos = transform.position;
	}
	
	
	void Update ()
    {
	    if (transform.position != mOriPos)
        {
            DestroyImmediate(gameObject);
        }
	}
}
