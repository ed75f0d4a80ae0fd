/*
 * Provides tappable regions on a hall background. Each GameHallBtn has a rectangle offset from its
 * Target's position. When a touch begins off any UI widget, the first enabled button whose
 * rectangle contains the world point is chosen and its Target is shown. On release, OnClick is
 * sent to the Target if the finger stayed near where it started, then the Target is hidden. The
 * Enable flags decide which Text objects Reset shows, and GuideOpen can enable a button by name.
 */
using System;
using UnityEngine;

[Serializable]
public class GameHallBtn
{
	public GameObject Target;
	public GameObject Text;
	public Rect m_Collider;
	public bool Enable;
	[NonSerialized]
	public Vector2 m_MapColliderStart;
}

public class GameHallBgTouch : MonoBehaviour {
 
	
	public GameHallBtn[] Btns;

	public UnityEngine.Camera camera2D;
	/// <summary>
	/// Compared against squared distance, so a touch counts as a tap if it moved less than 100
	/// screen units.
	/// </summary>
	static readonly public float touchDiff = 10000;
	
	GameObject m_ChoosedObject;
	Vector2 m_OldPostion;
	Vector2 m_LastPostion;
	int m_nOldTouchCount = 0;
	
	void Start() {
		InitBtns();
	}
	
	/// <summary>
	/// Every Target starts hidden; a Target is only shown while its button is pressed.
	/// </summary>
	void OnEnable() {
		for( int i = 0; i < Btns.Length; i++ ) {
			Btns[i].Target.SetActive( false );
		}
		
		Reset();
	}
	
	void InitBtns() {
		for( int i = 0; i < Btns.Length; i++ ) {
			GameHallBtn lBtn = Btns[i];
			GameObject obj = lBtn.Target;
			Vector3 lPos = obj.transform.position;
			// The start point is the rectangle's top-left corner. For example, a Target at (100,
			// 50) with collider (-20, 10, 40, 30) gives start (80, 60), and SetChoosed hits x 80
			// to 120, y 30 to 60.
			lBtn.m_MapColliderStart.x = lPos.x + lBtn.m_Collider.x;
			lBtn.m_MapColliderStart.y = lPos.y + lBtn.m_Collider.y;
		}
	}
	
	void SetChoosed( Vector3 postion ) {
		Vector3 lVec = camera2D.ScreenToWorldPoint( postion );
		for( int i = 0; i < Btns.Length; i++ ) {
 			GameHallBtn lBtn = Btns[i];
			if( !lBtn.Enable ) {
				continue;
			}
			if( lVec.x >= lBtn.m_MapColliderStart.x && 
				lVec.x <= lBtn.m_MapColliderStart.x + lBtn.m_Collider.width && 
				lVec.y >= lBtn.m_MapColliderStart.y - lBtn.m_Collider.height && 
				lVec.y <= lBtn.m_MapColliderStart.y) {
				m_ChoosedObject = lBtn.Target;
				m_ChoosedObject.SetActive( true );
				return;
			}
		}
	}
	
	void Update() {
		if( null == Btns || 0 == Btns.Length ) {
			return;
		}
		
		bool lDoIt = false;
		
		bool lChoosed = false;
		if( Input.touchCount > 0 ) {
			// The selection happens only on the frame a touch begins, never while the finger is
			// already down.
			if( 0 == m_nOldTouchCount ) {
				if( null == UICamera.TouchPressObject ) {
					Touch lTouch = Input.GetTouch( 0 );
					m_OldPostion = lTouch.position;
					SetChoosed( new Vector3(m_OldPostion.x, m_OldPostion.y) );
				}
			}
			
			if( null != m_ChoosedObject ) {
				Touch lTouch = Input.GetTouch( 0 );
				// Records the latest position of the first touch while a button is held. It is
				// also set on the press frame, so a touch that does not move gives a zero
				// difference.
				m_LastPostion = lTouch.position;
			}
			
			m_nOldTouchCount = Input.touchCount;
		}
		else {
			if( m_nOldTouchCount > 0 ) {
				lChoosed = (null != m_ChoosedObject);
				// If a UI object is pressed at release, no click is sent, but the chosen Target is
				// still hidden below.
				if( null == UICamera.TouchPressObject && lChoosed ) {
					Vector2 lDiff = m_LastPostion - m_OldPostion;
					if( lDiff.sqrMagnitude < touchDiff ) {
						lDoIt = true;
					}
				}
				
				m_nOldTouchCount = 0;
			}
		}
		
		if( lChoosed ) {
			if( lDoIt) {
				m_ChoosedObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			}
			m_ChoosedObject.SetActive( false );
			m_ChoosedObject = null;
		}
	}
	
	void Reset() {
		for( int i = 0; i < Btns.Length; i++ ) {
			GameHallBtn lBtn = Btns[i];
			if( !lBtn.Enable ) {
				if( lBtn.Text.active ) {
					lBtn.Text.SetActive( false );
				}
			}
			else {
				if( !lBtn.Text.active ) {
					lBtn.Text.SetActive( true );
				}
			}
		}
	}
	
	/// <summary>
	/// Matches by the Target's name, enables only the first match, and refreshes the Text objects
	/// only when this object is active.
	/// </summary>
	public void GuideOpen( string strBtn ) {
		foreach( GameHallBtn lBtn in Btns ) {
			if( lBtn.Target.name == strBtn ) {
				lBtn.Enable = true;
				
				if( gameObject.active ) {
					Reset();
				}
				return;
			}
		}
	}
		
	
}
