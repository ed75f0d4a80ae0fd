/*
 * Drags the camera across a background by finger movement, clamped to that background's bounds.
 * GameHallBgScroll receives a background via OnSetBG and creates a TouchBgScroll controller on the
 * first call. Each frame, Update asks the controller for the pointer movement since the last frame
 * and shifts its own transform the opposite way. Camera positions are remembered per background in
 * m_CameraSave, so switching back to a background restores where it was left.
 */
using UnityEngine;
using System.Collections;

abstract class BGScrollCtrl {
	protected Vector2 m_vOldPostion;
	protected bool m_bValidStart;
	
	public virtual void clear() {
		m_bValidStart = false;
	}
	
	/// <summary>
	/// Outputs zero on the press frame and whenever no valid drag is active, otherwise the movement
	/// since the previous call, and re-anchors to the current point.
	/// </summary>
	public abstract void GetDevicePostionT( out float xT, out float yT );
}

class MouseBgScroll : BGScrollCtrl{
	public override void GetDevicePostionT( out float xT, out float yT ) {
		xT = 0f;
		yT = 0f;
		if( Input.GetMouseButtonDown(0) ) {
			// A drag only starts when the press did not land on a UI object, so pressing widgets
			// does not scroll the background.
			if( null == UICamera.TouchPressObject ) {
				m_vOldPostion.x = Input.mousePosition.x;
				m_vOldPostion.y = Input.mousePosition.y;
				m_bValidStart = true;
			}
			else {
				m_bValidStart = false;
			}
		}
		else if( m_bValidStart && Input.GetMouseButton(0) ) {
			xT = Input.mousePosition.x - m_vOldPostion.x;
			yT = Input.mousePosition.y - m_vOldPostion.y;
			
			m_vOldPostion.x = Input.mousePosition.x;
			m_vOldPostion.y = Input.mousePosition.y;
		}	
	}
}

class TouchBgScroll : BGScrollCtrl{
	
	int m_nTouchRecord ;
	public TouchBgScroll() {
		m_nTouchRecord = 0;
	}
	
	public override void GetDevicePostionT( out float xT, out float yT ) {
		xT = 0f;
		yT = 0f;
		if( Input.touchCount == 1 ) {
			Touch lTouch = Input.GetTouch( 0 );
			// m_nTouchRecord holds last frame's touch count, so zero here marks the first frame of
			// a single touch, which sets the anchor instead of moving.
			if( 0 == m_nTouchRecord ) {
				if( null == UICamera.TouchPressObject ) {
					m_vOldPostion.x = lTouch.position.x;
					m_vOldPostion.y = lTouch.position.y;
					m_bValidStart = true;
				}
				else {
					m_bValidStart = false;
				}
			}
			else if( m_bValidStart ) {
				xT = lTouch.position.x - m_vOldPostion.x;
				yT = lTouch.position.y - m_vOldPostion.y;
				
				m_vOldPostion.x = lTouch.position.x;
				m_vOldPostion.y = lTouch.position.y;
			}
		}
		
		// Updated on every call, including frames with zero or several touches, so a later single
		// touch starts a new anchor.
		m_nTouchRecord = Input.touchCount;
	}
}

class CameraSaveSlot {
	public GameObject m_bg;
	public Vector3 m_Postion;
	
	public CameraSaveSlot( GameObject obj,ref Vector3 postion ) {
		m_bg = obj;
		m_Postion  = postion;
	}
}



public class GameHallBgScroll : MonoBehaviour {
	GameObject bg;
	float m_fWidth;
	float m_fHeight;
	Vector3 m_vOriPostion;
	BGScrollCtrl m_Ctrl;
	
	/// <summary>
	/// Slots are class instances, so assigning m_Postion inside the foreach updates the stored
	/// entry.
	/// </summary>
	public ArrayList m_CameraSave = new ArrayList( 2 );
	
	void Init() {
		if( m_Ctrl == null ) {
			m_Ctrl = new TouchBgScroll();
		}
	}
	
	void OnSetBG(CListenBgOpen look) {
		Init();
		if( null != bg ) {
			foreach( CameraSaveSlot slot in m_CameraSave ) {
				if( bg == slot.m_bg ) {
					slot.m_Postion = transform.position;
				}
			}
		}
		
		bg = look.bg;
		// Ends any drag still in progress on the previous background.
		m_Ctrl.clear();
		m_fWidth = look.width;
		m_fHeight = look.height;
		m_vOriPostion = bg.transform.position;
		
		foreach( CameraSaveSlot slot in m_CameraSave ) {
			if( bg == slot.m_bg ) {
				transform.position = slot.m_Postion;
				return;
			}
		}
		
		// A background seen for the first time starts the camera at x 0, y 0, z -1 and records
		// that in a new slot.
		Vector3 lVec = transform.position;
		lVec.x = 0;
		lVec.y = 0;
		lVec.z = -1;
		transform.position = lVec;
		CameraSaveSlot lSlot = new CameraSaveSlot( bg,ref lVec );
		m_CameraSave.Add( lSlot );
	}
	
	// Update is called once per frame
	void Update () {
		if( null == m_Ctrl ) {
			return;
		}
		float xT, yT;
		m_Ctrl.GetDevicePostionT( out xT, out yT );
		if( xT != 0 || yT != 0 ) {
			Vector3 lVec = transform.position;
			// Subtracting the delta moves the camera against the finger, so the content follows
			// it.
			lVec.x -= xT;
			lVec.y -= yT;
			// For example, with m_vOriPostion.x 0 and m_fWidth 1920, the bounds passed for x are
			// 480 and 1440; for y with origin 0 and height 1280 they are -960 and -320.
			lVec.x = GemFormula.FixValue( lVec.x, m_vOriPostion.x + 480f, m_vOriPostion.x + (m_fWidth - 480f) );
			lVec.y = GemFormula.FixValue( lVec.y, m_vOriPostion.y - m_fHeight + 320f, m_vOriPostion.y - 320f );
			transform.position = lVec;
		}
	}
}
