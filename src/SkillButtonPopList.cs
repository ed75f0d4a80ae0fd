/*
 * Runs an expanding list of skill buttons. A click toggles it. PuckerOn tweens the background's y
 * scale and highlights the selected skill's button, then Update reveals one button each time the
 * scale passes the next step target. PuckerOff and Update hide buttons as the scale shrinks. The
 * pucker, action, opened_count and step_target fields link the tween to Update. Reset must run
 * first (OnEnable calls it) so the count and scale start at zero.
 */
using UnityEngine;

public class SkillButtonPopList : MonoBehaviour
{
	public GameObject[] chooseButton;//按钮列表
	public Transform scale_backgroud;//背景
	public float init_scale;//初始背景大小
	public Camera ui_camera;
	public Transform ui_root;
	public Transform[] positionArray;
	public UILabel[] labels;
	
	private bool pucker;//是否展开
	private bool action;//是否正在动作
	private int opened_count;//打开按钮数量
	private float step_target;//当前步骤目标缩放值
	
	private void Awake()
	{
		// Falls back to scene objects by name when the Inspector leaves these unset; In and
		// scaleLocalScale need both.
		if(ui_camera==null) {
			ui_camera = GameObject.Find("Camera").GetComponent<Camera>();
		}
		if(ui_root==null) {
			ui_root = GameObject.Find("UI Root (2D)").GetComponent<Transform>();
		}
	}

	private void OnEnable()
	{
		Reset();
	}
	
	private void OnClick()
	{
		if (pucker) {
			PuckerOff();
		}
		else {
			PuckerOn();
		}
	}

	public void DisbleButtons()
	{
		for(int i=0;i<chooseButton.Length;i++) {
			chooseButton[i].SetActive(false);
		}
	}
	
	private void ScaleMove(int id)//缩放动画
	{
		// Only y is replaced, so the background grows or shrinks vertically and keeps its x and z
		// scale.
		Vector3 target = scale_backgroud.localScale;
		target.y = GetStepTarget(id);

		TweenScale ts = TweenScale.Begin(scale_backgroud.gameObject, 0.2f, target);
		ts.method = UITweener.Method.Linear;
	}
	
	public void PuckerOn()//弹出按钮列表
	{
		// The tween always runs to the full height (init_scale times the button count). Update
		// then reveals buttons one by one as the scale passes each step target: with 3 buttons and
		// init_scale 10, the targets are 10, 20 and 30.
		if (opened_count < chooseButton.Length) {
			pucker = true;
			action = true;

			ScaleMove(chooseButton.Length);
			SetStepTarget(opened_count + 1);
		}

		//选择箭头背景
		int idIndex=-1;
		var sList=Client.RoleSkills.Skills[Client.RoleSkills.SelectSkillClassID-1].subSkills;

		// Walks downward, so idIndex ends as the skillPos of the lowest-indexed sub-skill whose
		// skillPos is not -1. It stays -1 if none has one.
		for(int i=sList.Count-1; i>=0; --i) {
			if(sList[i].skillPos!=-1) {
				idIndex=sList[i].skillPos;
			}
		}
		for(int i=chooseButton.Length; i>0; --i) {
			UIImageButton button=chooseButton[i-1].GetComponent<UIImageButton>();
			// Buttons are matched in reverse order: with 3 buttons and idIndex 0, chooseButton[2]
			// is lit while labels[0] is tinted.
			if(idIndex==(chooseButton.Length-i)) {
				button.target.spriteName="button_blu_big_light";
				button.normalSprite="button_blu_big_light";
				button.hoverSprite="button_blu_big_light";
				button.pressedSprite="button_blu_big_light";

				labels[idIndex].color=new Color(1,248/255f,231/255f);
			}
			else {
				if(i==chooseButton.Length) {
					button.target.spriteName="button_blu_big";
					button.normalSprite="button_blu_big";
					button.hoverSprite="button_blu_big";
					button.pressedSprite="button_blu_big_light";
				}
				else {
					button.target.spriteName="button_blu_big";
					button.normalSprite="button_blu_big";
					button.hoverSprite="button_blu_big";
					button.pressedSprite="button_blu_big_light";
				}
				labels[chooseButton.Length-i].color=new Color(185/255f,176/255f,218/255f);
			}

		}
	}
	
	public void PuckerOff()//收起按钮列表
	{
		if (opened_count > 0) {
			pucker = false;
			action = true;

			// Hides the topmost visible button at once. The scale tween toward 0 then drives
			// Update to hide the rest.
			opened_count--;
			chooseButton[opened_count].SetActive(false);
			SetStepTarget(opened_count);
			ScaleMove(0);
		}
	}
	
	public void Reset()//恢复
	{
		DisbleButtons();

		Vector3 target = scale_backgroud.localScale;
		target.y = GetStepTarget(0);
		scale_backgroud.localScale=target;

		pucker = false;
		action = false;
		opened_count = 0;
		step_target = 0;
	}
	
	private float GetStepTarget(int id)//获取步骤目标缩放值
	{
		// A linear step size: step id covers id multiples of init_scale.
		return init_scale * id;
	}
	
	private void SetStepTarget(int id)//设置步骤目标缩放值
	{
		step_target = GetStepTarget(id);
	}
	
#region UPDATE
	private void Update()
	{
		if (action) {
			Vector3 scale = scale_backgroud.localScale;

			if (pucker) {
				// The tween moves the scale, and this polls it each frame against the current step
				// target. Crossing it advances opened_count, sets the next target and shows the
				// newest button.
				if (scale.y >= step_target) {
					if (opened_count < chooseButton.Length) {
						opened_count++;
						SetStepTarget(opened_count + 1);
					}
					else {
						action = false;
					}
					chooseButton[opened_count - 1].SetActive(true);
				}
			}
			else {
				if (scale.y <= step_target) {
					if (opened_count > 0) {
						opened_count--;
						chooseButton[opened_count].SetActive(false);
						SetStepTarget(opened_count);
					}
					else {
						action = false;
					}
				}
			}
		}

		// While the list is open, holding the left button anywhere outside every positionArray
		// rectangle collapses it.
		if (Input.GetMouseButton(0) && pucker) {
			Vector3 mouse = Input.mousePosition;

			bool inflag = false;
			for (int i = 0; i < positionArray.Length;i++ ) {
				inflag = inflag || In(mouse.x, mouse.y, positionArray[i]);
			}
			if (!inflag) {
				PuckerOff();
			}
		}
	}
	
	private bool In(float x, float y, Transform position)
	{
		Vector3 Range = scaleLocalScale(position.localScale);
		Vector3 pos = ui_camera.WorldToScreenPoint(position.position);

		// The rectangle is centred on the transform's screen position, inclusive on its low edges
		// and exclusive on its high ones.
		return x >= pos.x-Range.x/2 && x<pos.x+Range.x/2 && y>=pos.y-Range.y/2 && y<pos.y+Range.y/2;
	}
	
	private Vector3 scaleLocalScale(Vector3 scale)//技能图标实际缩放
	{
		// Turns a local scale into a screen-pixel size. It projects the scale times the root's x
		// scale as a world point, then subtracts the screen centre.
		scale = ui_camera.WorldToScreenPoint(scale*ui_root.localScale.x);

		scale.x = scale.x-Screen.width/2f;
		scale.y = scale.y-Screen.height/2f;

		return scale;
	}
#endregion
}
