/*
 * Drives one collapsible category row. It creates the row's subcategory buttons under
 * type_collect, stacks them by type2_start_postion and type2_space, and tracks whether the list is
 * open. LastAdd rebuilds the children and must run before the row is opened, because LastInit
 * sizes perType2Open and achi_choosed from achi_type2. SetType2Opened either switches all children
 * at once, or starts a FeintPostion from current_type2 toward openBoxY or closeBoxY. Update then
 * shows or hides one child per frame as current_type2 passes that child's threshold, using
 * next_dis_type2 as the cursor.
 */
using UnityEngine;
using System.Collections;
using System;

public class AchiType1Controller : MonoBehaviour {
	
	public bool[] achi_choosed;
	
	public float type2_start_postion;
	public float type2_space;
	public ArrayList achi_type2 = new ArrayList();
	public GameObject type2_prefeb;
	public Transform movePanleObject;
	public GameObject type2_choosed_data_recv;
	
	public GameObject type_collect;
	
	public UIPanel panel;
	
	public AchiUIController main;
	
	
	private bool type2_opened;
	
	public float type1_space;
	
	public UISprite bg;
	/// <summary>
	/// Cursor for the next child to show or hide. The values -1 and achi_type2.Count mean idle,
	/// because Update only acts when the cursor is in 0..Count-1.
	/// </summary>
	private int next_dis_type2 = -1;
	private float[] perType2Open = null;
	
	private float type2_bg_y;
	private float closeBoxY;
	private float openBoxY = 0;
	private bool type2_opening;
	public float current_type2;
	public bool GetType2Opened(){
		return type2_opened;
	}
	private bool next_reset_type2;
	public void LastInit(){
		float height = bg.gameObject.transform.localScale.y;
		// closeBoxY is the closed row height minus the background's y scale. For example, a
		// type1_space of -68 and a bg height of 60 give 8.
		this.closeBoxY = Mathf.Abs(this.type1_space) - height;
		// openBoxY uses the full child stack height instead. A GetChildHeight of -220 with a
		// height of 60 gives 160.
		this.openBoxY = Mathf.Abs(this.GetChildHeight()) - height;
		
		
		this.perType2Open = new float[this.achi_type2.Count];
		for(int i = 0; i < this.achi_type2.Count; i++){
			// This is the value current_type2 must reach before child i is shown. It is the
			// child's offset, plus half its background, minus half the row background. With start
			// -50, space -40, child bg 30 and height 60, i=1 gives 90+15-30 = 75.
			this.perType2Open[i] = Mathf.Abs(this.type2_start_postion + this.type2_space * i) + this.type2_bg_y / 2 - height / 2;
		}
		
		current_type2 = type2_opened ? openBoxY : closeBoxY;
		
		// achi_choosed is reallocated here, so its length always matches the children built just
		// before.
		this.achi_choosed = new bool[this.achi_type2.Count];
		
	}
	public void SetType2Opened(bool opened, bool immediately){
		// The XOR means that when the state is unchanged, only the flag assignment below runs.
		if(type2_opened ^ opened){
			type2_opening = opened;
			if(immediately == false){

				if(opened){
					// When opening from idle -1, the cursor moves to 0 so Update reveals from the
					// first child. When closing from Count, it moves to the last child so they
					// hide in reverse order.
					this.next_dis_type2++;
				}else{
					this.next_dis_type2--;
				}
				FeintPostion.Begin(this , 0.2f ,this.current_type2, opened ? openBoxY : closeBoxY).method = UITweener.Method.Linear;
			}else{
				if(opened){
					// Children are switched directly below, so the cursor is parked at a sentinel
					// that Update ignores.
					this.next_dis_type2 = achi_type2.Count;
				}else{
					this.next_dis_type2 = -1;
				}
				this.SetActive(opened);
			}
		}
		type2_opened = opened;
	}
	void OnEnable (){
		if(type2_opened == false){
			// A closed row hides its children again whenever it is enabled.
			this.SetActive(false);
		}
	}
	
	public GameObject AddChild(AchiType data, string name){

		GameObject result = (GameObject) Instantiate(type2_prefeb);
		result.transform.parent = type_collect.transform;
		
		Vector3 scal = result.transform.localScale;
		scal.Set(1,1,1);
		result.transform.localScale = scal;
		
		Vector3 pos = result.transform.localPosition;
		pos.x = 0;
		pos.y = type2_start_postion + type2_space * achi_type2.Count;
		pos.z = 0;
		result.transform.localPosition = pos;
		
		result.GetComponent<UIDragObject>().target = movePanleObject;
		
		UIRadioLableButton radio = result.GetComponent<UIRadioLableButton>();
		radio.userData = data;
		radio.userDataRecv_Order = new GameObject[1];
		radio.userDataRecv_Order[0] = this.type2_choosed_data_recv;
		
		result.GetComponentInChildren<UILabel>().text = name;
		achi_type2.Add(result);
		
		// Every added child overwrites this value, so LastInit uses the last child's sprite
		// height.
		this.type2_bg_y = result.GetComponentInChildren<UISprite>().gameObject.transform.localScale.y;
		return result;
	}
	
	public void UnChooseAllType2(){
		for(int i = 0; i < achi_type2.Count; i++){
			GameObject obj = (GameObject)achi_type2[i];
			UIRadioLableButton radio = obj.GetComponent<UIRadioLableButton>();
			// achi_choosed must already be sized by LastInit, or this index throws.
			radio.SendMessage("OnReset");
			this.achi_choosed[i] = false;
		}
	}
	public void SetActive(bool active){
		foreach(GameObject obj in this.achi_type2){
			obj.SetActive(active);
		}
	}
	
	public void Clear(){
		foreach(GameObject obj in this.achi_type2){
			Destroy(obj);
		}
		this.achi_type2.Clear();
	}
	public void LastAdd(CAchiType2UIData[] datas){
		// The order matters: children first, then LastInit, which needs them, then the reset that
		// needs achi_choosed, and finally everything starts hidden.
		this.Clear();
		foreach(CAchiType2UIData data in datas){
			this.AddChild(data.type2_value, data.type2_name);
		}
		this.LastInit();
		this.UnChooseAllType2();
		this.SetActive(false);
	}
	
	void Update (){
		FeintPostion feint = this.GetComponent<FeintPostion>();
		if(feint != null){
			// Update only acts while a FeintPostion component exists and the cursor is inside the
			// list.
			if(this.next_dis_type2 >= 0 && this.next_dis_type2 < this.achi_type2.Count){
				if(this.type2_opening){
					if(current_type2 >= this.perType2Open[this.next_dis_type2]){
						GameObject ob = (GameObject)this.achi_type2[this.next_dis_type2];

						ob.SetActive(true);
						if(next_reset_type2){
							ob.SendMessage("OnReset");
						}
						if(next_dis_type2 == this.achi_type2.Count - 1){
							// After the last child appears, if the panel needs a constrain offset
							// to fit it, movePanleObject springs by minus type2_space on y.
							Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform,  ((GameObject)achi_type2[this.next_dis_type2]).transform);

							Vector2 moveInfo = this.panel.CalculateConstrainOffset(bound.min, bound.max);
							if(moveInfo.magnitude > 0){
								//we can't bove it so move
								Vector3 move = movePanleObject.localPosition;
								move.y -= this.type2_space;
								SpringPosition sp = SpringPosition.Begin(movePanleObject.gameObject, move, 13);
								sp.ignoreTimeScale = true;
								sp.worldSpace = false;
							}
							// Clearing the flag here means only one opening sends OnReset.
							this.next_reset_type2 = false;
						}
						next_dis_type2 ++;
					}
				}else{
					if(current_type2 <= this.perType2Open[this.next_dis_type2]){
						((GameObject)this.achi_type2[this.next_dis_type2]).SetActive(false);

						next_dis_type2 --;
					}
				}
			}
		}
	}
	
	public void OnClick(){
		main.ChooseType1(this, type2_opened, false);
	}
	public float GetChildHeight(){
		// For example, with start -50, space -40 and 4 children: -100 - 120 = -220.
		return this.type2_start_postion * 2 + this.type2_space * (this.achi_type2.Count - 1);
	}
	public void nextResetType2(){
		// The reset is only flagged while the row is closed, so its next opening resets each child
		// as it appears.
		this.next_reset_type2 = !this.type2_opened;
	}
	/// <summary>
	/// This needs at least one child, because ArrayList index 0 throws on an empty list.
	/// </summary>
	public void Click0(){
		((GameObject)this.achi_type2[0]).SendMessage("OnClick");
	}
}
