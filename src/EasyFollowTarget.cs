using UnityEngine;

public class EasyFollowTarget : MonoBehaviour
{
    public GameObject Target = null;

    private UILabel mLabel;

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
	        // Adds this object's current y to the target's y each frame: label 1 and target 2 give
	        // 3, then 5.
	        float oriPos = transform.position.y;
	        Vector3 pos = Target.transform.position;
            pos.z = 1;
	        pos.y += oriPos;
            transform.position = pos;
	    }
	}
}
