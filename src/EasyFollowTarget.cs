using UnityEngine;

public class EasyFollowTarget : MonoBehaviour
{
    public GameObject Target = null;

    private UILabel mLabel;

    private float mOriPosY;

    void Awake()
    {
        mOriPosY = transform.position.y;
    }

    void OnEnable()
    {
        // Needs a UILabel on this object, or LateUpdate throws.
        mLabel = gameObject.GetComponent<UILabel>();
    }

    void OnEffectEnd()
    {
        Destroy(gameObject);
    }

	void LateUpdate ()
    {
        // Forces NGUI to rebuild the label every frame.
        mLabel.MarkAsChanged();
	    if (Target != null)
	    {
	        // Adds this object's y from when it was made to the target's y: label 1 and target 2
	        // give 3 every frame.
	        Vector3 pos = Target.transform.position;
            pos.z = 1;
	        pos.y += mOriPosY;
            transform.position = pos;
	    }
	}
}
