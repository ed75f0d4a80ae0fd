/*
 * Steps a panel along one axis by a fixed length with a spring tween, and each frame hides
 * whichever button points beyond the panel's range. The previous and next handlers store a step
 * direction in mCurDragDirction, then DragPanel turns it into a clamped target.
 */
using UnityEngine;
using System;

//拖拽式滚动条 控制类
public class DragPanelBtnController : MonoBehaviour 
{
	#region FIELD
	/// <summary>
	/// Margin used both ways: buttons hide 10 units inside the range, while targets may go up to 10
	/// units beyond it.
	/// </summary>
	private const float OFFSET = 10f;
	
	public Transform TargetDragPanel;
	public GameObject PreBtn;
	public GameObject NextBtn;
	public Vector3 DragDirection;
	public float DragLenthPerTime;
	public float DragStrength;
	public float BeginPosInDirAxis;
	public float EndPosInDirAxis;
	
	private Vector3 mCurDragDirction;
	private Vector3 mCurTargetPos;
	#endregion
	
	#region MonoBehaviour
	void Update () 
	{
		SetCtrlBtnVisibility();
	}
	#endregion
	
	#region UI Action Evenet
	private void DragPanel()
	{
		mCurTargetPos = CalculatorTargetPos();
		// The spring works in local space to match the localPosition that was read, and ignores
		// time scale so it moves while the game is paused.
		SpringPosition sp = SpringPosition.Begin(TargetDragPanel.gameObject, mCurTargetPos, DragStrength);
		sp.ignoreTimeScale = true;
	    sp.worldSpace = false;
	}
	#endregion
	
	#region Help
	/// <summary>
	/// Reads x when DragDirection has an x part, otherwise y; a zero direction gives 0.
	/// </summary>
	private float GetPosInDirAxis(Vector3 pos)
	{
		float posInDirAxis = 0;
		if(DragDirection.x != 0)
		{
			posInDirAxis =pos.x;
		}
		else if(DragDirection.y != 0)
		{
			posInDirAxis =pos.y;
		}
		return posInDirAxis;
	}
	
	/// <summary>
	/// Example with begin 0 and end 500: both buttons show between 10 and 490 exclusive, Pre hides
	/// at 10 or below, Next hides at 490 or above; each branch hides one button and leaves the
	/// other as it was.
	/// </summary>
	private void SetCtrlBtnVisibility()
	{
		float curPosInDirAxis = GetPosInDirAxis(TargetDragPanel.localPosition);
		float beginCtrlPos =  BeginPosInDirAxis + OFFSET;
		float endCtrlPos = EndPosInDirAxis - OFFSET;
		
		if(curPosInDirAxis>beginCtrlPos && curPosInDirAxis<endCtrlPos)
		{
			PreBtn.SetActive(true);
			NextBtn.SetActive(true);
		}
		else if(curPosInDirAxis<=beginCtrlPos)
		{
			PreBtn.SetActive(false);
		}
		else
		{
			NextBtn.SetActive(false);
		}	
	}
	
	/// <summary>
	/// Example: x at 480, step 100, direction +1 gives 580, clamped to 510 (end 500 plus 10).
	/// </summary>
	private Vector3 CalculatorTargetPos()
	{
		Vector3 curPos = TargetDragPanel.localPosition;
		float ctrlBegionPos = BeginPosInDirAxis - OFFSET;
		float ctrlEndPos = EndPosInDirAxis + OFFSET;
		if(mCurDragDirction.x != 0)
		{
			curPos += new Vector3(mCurDragDirction.x * DragLenthPerTime, 0, 0);
			curPos.x = Mathf.Clamp(curPos.x, ctrlBegionPos, ctrlEndPos);
		}
		else if(mCurDragDirction.y != 0)
		{
			curPos += new Vector3(0, mCurDragDirction.y * DragLenthPerTime, 0);
			curPos.y = Mathf.Clamp(curPos.y, ctrlBegionPos, ctrlEndPos);
		}
		return curPos;
	}
	#endregion
	
	#region 
	private void OnPreBtnClick()
	{
		// Previous moves against DragDirection, next moves along it.
		mCurDragDirction = -DragDirection;
		DragPanel();
	}
	
	private void OnNextBtnClick()
	{
		mCurDragDirction = DragDirection;
		DragPanel();
	}
	#endregion
}
