/*
 * Makes an effect object follow a target model every frame while Working, placing it above the
 * target with an offset chosen by profession and facing direction. SetPosition binds the target
 * under a parent transform. DisplayForDaily instead pins the effect at a fixed local spot and
 * stops the following. Visible switches both the following and the GameObject's active state.
 */
using UnityEngine;

public class DisplayQuestEffect : MonoBehaviour {
	private ModelGameObject m_gTarget = null;
	private int m_iProfession;
	public bool Working = true;
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		// Nothing moves until SetPosition has bound a target that has an action component.
		if(Working)
		if(m_gTarget!=null && m_gTarget.CAction!=null)
		{
			

			Vector3 vec;			
			
			
			vec = m_gTarget.GObject.transform.position;
			int offsetSign = 1;
			// A negative facing x flips the horizontal offset, so the effect mirrors with the
			// model.
			if(m_gTarget.CAction.CurrDir().x < 0){
				offsetSign = -1;
			}
			// For profession 2 facing left, the offset is y+212 and x-10. Profession 3 gets no x
			// offset, and any other value gets only the shared +30 on y.
			if(m_iProfession == 0)
			{
				vec.y += 166;
				vec.x += offsetSign * 15;
			}
			else if(m_iProfession == 1)
			{
				vec.y += 166;
				vec.x += offsetSign * 15;
			}
			else if(m_iProfession == 2)
			{
				vec.y += 182;
				vec.x += offsetSign * 10;
			}
			else if(m_iProfession == 3)
			{
					vec.y += 160;
			}
			vec.y += 30;// 图片偏移
			vec.z = 1;
			transform.position = vec;
		}
		
	}
	
	public void SetPosition (ModelGameObject target,  Transform ParentTransform)
	{
		if(target!=null && ParentTransform!=null)
		{

			// Scale and rotation are saved before reparenting and restored after, so the effect
			// keeps its local values under the new parent.
			Vector3 localScale = transform.localScale;
			Quaternion localRotation = transform.localRotation;

			transform.parent = ParentTransform;
			transform.localScale = localScale;
			transform.localRotation = localRotation;			
			
			// Profession is read only here, so later changes take effect only on the next call.
			m_iProfession = target.CMove.Data.Profession;
			m_gTarget = target;
			Working = true;
			Visible = true;
    }
    }
	
	public void DisplayForDaily(Transform ParentTransform)
	{
		Vector3 localScale = transform.localScale;
		localScale.x = 320;
		localScale.y = 320;
		
		Vector3 localPosition = transform.localPosition;
		localPosition.x = 0;
		localPosition.y = 0;
		localPosition.z = -10;	
		
		Quaternion localRotation = transform.localRotation;
		
		transform.parent = ParentTransform;
		transform.localScale = localScale;
		transform.localPosition = localPosition;
		transform.localRotation = localRotation;			
		
		// Update stops moving it, and its active state is left as it was.
		Working = false;
	}
	
	public bool Visible {
		get {
			return gameObject.active;
		}
		set {
			Working = value;
			gameObject.SetActive(value);	
		}
	}
    
}
