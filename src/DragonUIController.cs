/*
 * Drives the dragon-ball panel. On Awake it requests dragon data, and when DragonGetEve fires it
 * fills the role power, the left effect dots, the dragon stone count, the right-hand ball cells
 * with their connecting lines, and the upgrade-item count. While enabled it listens to client and
 * dragon-manager events to refresh single parts, or to play tweens that fly a copy of a ball to
 * its matching left dot before the right side is rebuilt on the next frame. The bottom panel shows
 * either activation or upgrade, depending on whether the next dot still belongs to the current
 * dragon type. Right-hand cells and line sprites are kept in lists and reused across refreshes,
 * hidden rather than destroyed when fewer are needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DragonUIController : MonoBehaviour 
{
	//左侧小点cell集合
	private List<DragonLeftDotCell> mDotaCells = new List<DragonLeftDotCell>();
	//右侧龙珠cell集合
	private List<DragonBallCell> mDragonCells = new List<DragonBallCell>();

	/// <summary>
	/// Connector sprites between neighbouring right-hand cells; RefreshRightDragonCells adds to
	/// this list only when it needs more lines than it holds.
	/// </summary>
	private List<UISprite> mLineSprites = new List<UISprite>();

	public UILineFlowLayout LeftDotParent;
	public UILabel RolePowerLbl;
	public UILabel UpgradePromoteLbl;
	public GameObject LeftDotCellPrefab;
	public GameObject AcitveBottonParent;
	public GameObject DragonSoulBottonParent;
	public UILabel DragonStoneCostLbl;
	public UILabel DragonGoldCostLbl;
	public UILabel NextEffectLbl;
	public UILabel DragonName;
	public UILabel DragonStoneNum;
	public UITexture DragonTexture;
	public UITexture DragonBackTexture;
	public UISlider UpgradeExp;
	public UILabel UpgradeHintLbl;
	public UILabel DragonSoulLbl;
	public UIButtonMessage UpgradeBtn;
	public GameObject RightDragonCellParent;
	public GameObject UIDragonCellPrefab;
	public GameObject LinePrefab;
	public GameObject AddProbabilityBtn;


	/// <summary>
	/// Lines that lead to a dot beyond the current one get disable_color, and all other lines get
	/// normal_color.
	/// </summary>
	private static Color disable_color = new Color(0.25f,0.25f,0.25f,1f);
	private static Color normal_color = new Color(1f,1f,1f,1f);


	#region 调色
	/// <summary>
	/// Hex text edited in the colour panel that key S toggles; OnGUI applies it to DragonTexture
	/// when Set Color is pressed.
	/// </summary>
	string colorStr = "FFFFFF";
	bool ShowColorConfig = false;
	#endregion

	#region 坐标设置
	/// <summary>
	/// tmpGo is a cell made on key A that follows the mouse, and uiCamera is looked up the first
	/// time OnGUI needs it.
	/// </summary>
	GameObject tmpGo;
	bool ShowMouse = false;
	Camera uiCamera;
	#endregion

	/// <summary>
	/// Subscribing before the request is sent means a reply cannot arrive with no listener. Unlike
	/// the OnEnable subscriptions, this handler is removed only in OnDestroy.
	/// </summary>
	void Awake()
	{
		this.DragonName.text = string.Empty;
		this.NextEffectLbl.text = string.Empty;
		Client.Instance.DragonGetEve += DragonGetEve;
		Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_GET);
	}

	void OnDestroy()
	{
		Client.Instance.DragonGetEve -= DragonGetEve;
	}

	private void DragonGetEve()
	{
		// Unity's overloaded == makes this true for a destroyed component, so a late event does
		// not touch torn-down UI.
		if((this == null)||(this.gameObject == null))return;
		RefreshRolePower();
		RefreshLeftDotCell();
		RefreshDragonStone();
		// RefreshRightDragonCells also updates the dragon name and colours, the promotion label
		// and the bottom panel.
		RefreshRightDragonCells();
		RefreshDragonSouleLbl();
	}

	public void OnEnable()
	{
		Client.Instance.BattleAttrChanged += RefreshRolePower;
		Client.DragonMgr.DragonEffectChange += RefreshLeftDotCell;
		Client.DragonMgr.DragonDotChange += PlayOpenDotEffectAndRefreshUI;
		Client.Instance.DragonStoneChange += RefreshDragonStone;
		Client.DragonMgr.DragonUpgradeSuccess += PlayDragonUpgradeEffectAndRefreshUI;
		Client.Instance.InventoryChange += RefreshDragonSouleLbl;
		Client.DragonMgr.DragonUpdateBottom += SetBottonState;
		// The picture is loaded on every enable; OnDisable releases it, so the two calls stay
		// paired.
		this.DragonTexture.material = TextureMgr.Instance.GetOtherMaterial(string.Format("dragon/dragon.png"), this.DragonTexture, TextureMgr.TextureResizeType.NotResize);
	}

	void OnDisable ()
	{
		Client.Instance.BattleAttrChanged -= RefreshRolePower;
		Client.DragonMgr.DragonEffectChange -= RefreshLeftDotCell;
		Client.DragonMgr.DragonDotChange -= PlayOpenDotEffectAndRefreshUI;
		Client.Instance.DragonStoneChange -= RefreshDragonStone;
		Client.DragonMgr.DragonUpgradeSuccess -= PlayDragonUpgradeEffectAndRefreshUI;
		Client.Instance.InventoryChange -= RefreshDragonSouleLbl;
		Client.DragonMgr.DragonUpdateBottom -= SetBottonState;
		this.DragonTexture.ReleaseSyncLoadMaterial();
	}

	void OnActiveDotBtn()
	{
		Client.DragonMgr.SendDragonOpen();
	}

	/// <summary>
	/// Flies a ball toward the left dot that shows the same effect, moving it in world space while
	/// shrinking it from twice its current scale to zero over duration seconds. With createNewOne a
	/// recoloured clone is made under the same parent and the original stays put; otherwise the
	/// given object moves itself. Only the position tween reports its end, to
	/// OnDotChangeEffectFinish. Nothing happens for inactive cells or when no left dot matches.
	/// </summary>
	private void PlayDragonDotCellMoveEffecr(DragonBallCell cell,float duration = 1f,bool createNewOne = true)
	{
		if (cell == null || (!cell.gameObject.activeSelf || !cell.gameObject.activeInHierarchy))return;
		if(cell != null)
		{
			int effectId = GetEffectId(cell.mDrgonDotId);
			DragonLeftDotCell leftCell = GetLeftDotCell(effectId);
			if(leftCell != null)
			{
				GameObject moveBall = cell.gameObject;
				if(createNewOne)
				{
					moveBall = NGUITools.AddChildNotLoseAnything(cell.transform.parent.gameObject,cell.gameObject);
					DragonBallCell tmpCell = moveBall.GetComponent<DragonBallCell>();
					if(tmpCell != null)
					{
						tmpCell.SetDragonBallColor(cell.DragonRowId);
					}
				}
				TweenWorldPosition tweenPos = TweenWorldPosition.Begin(moveBall,duration,leftCell.transform.position);
				tweenPos.method = UITweener.Method.Acceler;
				tweenPos.eventReceiver = this.gameObject;
				tweenPos.callWhenFinished = "OnDotChangeEffectFinish";
				TweenScale tweenScale = TweenScale.Begin(moveBall,duration,Vector3.zero);
				tweenScale.eventReceiver = null;
				// from is set after Begin, so a clone at scale 0.6 starts its shrink at 1.2.
				tweenScale.from = moveBall.transform.localScale * 2;
				tweenScale.method = UITweener.Method.Acceler;
			}
		}
	}

	/// <summary>
	/// 龙珠升级成功后调用，用于播放动画和刷新界面
	/// </summary>
	public void PlayDragonUpgradeEffectAndRefreshUI()
	{
		if((this == null)||(this.gameObject == null))return;
		// Each flight lasts 0.5 s plus 0.3 s per index, so with three balls they land at 0.5, 0.8
		// and 1.1 s, one after another.
		for (int i = 0; i < mDragonCells.Count; i ++)
		{
			PlayDragonDotCellMoveEffecr(this.mDragonCells[i],0.5f + i*0.3f);
		}
		Client.DoTishiCentreSimple(8388,1);
		StartCoroutine(WaitToRefreshUI());
	}

	private IEnumerator WaitToRefreshUI()
	{
		// Yielding an int makes Unity wait one frame, not five seconds. The flying clones are not
		// in mDragonCells, so the rebuild does not stop them.
		yield return 5;
		if((this == null)||(this.gameObject == null))yield break;
		RefreshRightDragonCells();
	}

	/// <summary>
	/// 激活某个龙珠成功后调用，用于播放动画和刷新界面
	/// </summary>
	public void PlayOpenDotEffectAndRefreshUI()
	{
		// Finds the cell for the dot just activated (CurDragonDotId), clones it, and grows the
		// clone to double size over 0.3 s. PlayOneDotScaleEnd then flies the clone to its left
		// dot. If no cell matches, only the refresh is scheduled.
		DragonBallCell cell = null;
		for (int i = 0; i < mDragonCells.Count; i ++)
		{
			if (mDragonCells[i].mDrgonDotId == Client.DragonMgr.CurDragonDotId)
			{
				cell = mDragonCells[i];
				break;
			}
		}
		if (cell != null)
		{
			cell = NGUITools.AddChildNotLoseAnything(cell.transform.parent.gameObject,cell.gameObject).GetComponent<DragonBallCell>();
			DragonBallCell scaleCell = cell.GetComponent<DragonBallCell>();
			if(scaleCell != null)
			{
				scaleCell.SetDragonBallColor(cell.DragonRowId);
			}
			TweenScale tweenScale = TweenScale.Begin(cell.gameObject,0.3f,cell.transform.localScale * 2);
			tweenScale.eventReceiver = this.gameObject;
			tweenScale.callWhenFinished = "PlayOneDotScaleEnd";
			tweenScale.method = UITweener.Method.Acceler;
		}

		StartCoroutine(WaitToRefreshUI());
	}

	public void PlayOneDotScaleEnd(UITweener tween)
	{
		// Halving undoes the grow tween, for example 0.6 → 1.2 → 0.6. The move then shrinks from
		// twice that size, which is the grown size again. createNewOne is false because this
		// object is already a clone.
		tween.transform.localScale = tween.transform.localScale / 2;
		PlayDragonDotCellMoveEffecr(tween.GetComponent<DragonBallCell>(),1f,false);
	}

	/// <summary>
	/// Runs when a flying ball reaches its left dot: it plays the combine effect on that dot and
	/// destroys the flying object. If the object has no ball component or no dot matches, it is
	/// left where it is.
	/// </summary>
	private void OnDotChangeEffectFinish(UITweener tween)
	{
		DragonBallCell cell = tween.GetComponent<DragonBallCell>();
		if(cell == null)return;
		DragonLeftDotCell dCell = GetLeftDotCell(GetEffectId(cell.mDrgonDotId));
		if (dCell == null) return;
		GameObjectOperator.PlayGemCombineEffect(dCell.gameObject,Vector3.zero * 2);
		UnityEngine.Object.Destroy(tween.gameObject);
	}

	private int GetEffectId(int dragonDotId)
	{
		int professionId = Client.ClientRole.occupation;
		// EffectAndNum is indexed by occupation; column 0 holds the effect id, so the same dot can
		// map to different left cells for different classes.
		int effectId =(int) CDataMgr.Dragon.GetData(dragonDotId,WDB_Dragon.EffectAndNum[professionId,0]);
			return effectId;
	}

	private DragonLeftDotCell GetLeftDotCell(int effectId)
	{
		// Linear search that returns the first left cell with this effect id, or null.
		DragonLeftDotCell leftCell = null;
		for (int i = 0; i < mDotaCells.Count; i ++)
		{
			if(mDotaCells[i].mEffectId == effectId)
			{
				leftCell = mDotaCells[i];
				break;
			}
		}
		return leftCell;
	}

	/// <summary>
	/// 刷新右侧龙珠大小cell
	/// </summary>
	public void RefreshRightDragonCells()
	{
		RefreshDragonInfo();
		RefreshUpdradePromotion();
		SetBottonState();

		List<DragonBallCell> curDragonCells = GetDragonBallCells();
		//隐藏所有的line
		for (int i = 0; i < mLineSprites.Count; i ++)
		{
			GameObjectOperator.SetGameObjectUnActive(mLineSprites[i]);
		}
		//根据大小珠cell集合的数量过去line   以及初始化line
		for (int i = 0; i < curDragonCells.Count-1;i ++)
		{
			UISprite tmpLine;
			// Pooled sprites are reactivated in order, and new ones are made only when the pool
			// runs short.
			if(i < mLineSprites.Count)
			{
				GameObjectOperator.SetGameObjectActive(mLineSprites[i]);
				tmpLine = mLineSprites[i];
			}
			else
			{
				tmpLine = NGUITools.AddChildNotLoseScale(RightDragonCellParent,LinePrefab).GetComponent<UISprite>();
				mLineSprites.Add(tmpLine);
			}
			InitLinePosAndScale(curDragonCells[i],curDragonCells[i + 1],tmpLine);
		}
	}

	private void SetBottonState()
	{
		// typeId starts as the current dragon type. It is replaced by the type of the next dot
		// when a dot is active and NextNum is not -1. If it stays equal, the activation panel with
		// stone cost is shown; otherwise the next dot belongs to another type and the upgrade
		// panel is shown. With no active dot (id 0) or no next dot, activation shows.
		int typeId = Client.DragonMgr.CurDragonID;
		if(Client.DragonMgr.CurDragonDotId != 0)
		{
			int nextDotId = (int)CDataMgr.Dragon.GetData(Client.DragonMgr.CurDragonDotId,WDB_Dragon.NextNum);
			if(nextDotId != -1)
			{
				typeId = (int)CDataMgr.Dragon.GetData(nextDotId,WDB_Dragon.Type);
			}
		}

		if (typeId == Client.DragonMgr.CurDragonID)
		{
			GameObjectOperator.SetGameObjectActive(AcitveBottonParent);
			GameObjectOperator.SetGameObjectUnActive(DragonSoulBottonParent);
			SetDragonStoneCostAndEffect();
		}
		else
		{
			GameObjectOperator.SetGameObjectActive(DragonSoulBottonParent);
			GameObjectOperator.SetGameObjectUnActive(AcitveBottonParent);
			RefreshDragonUpgradeExp();
		}
	}

	/// <summary>
	/// 刷新龙珠升级进度
	/// </summary>
	private void RefreshDragonUpgradeExp()
	{
		// Progress is CurDragonUpgradeExp over CostItemNum: for example, 30 of 120 puts the slider
		// at 0.25 and the hint names 90 more. Award and CurUpgradeProbability are divided by 100
		// with integer division before the % sign, so 2550 shows as 25%.
		int currentAdvanceExp = Client.DragonMgr.CurDragonUpgradeExp;
		int maxAdvanceExp = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.CostItemNum);
		int awardProbability = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.Award);
		UpgradeExp.sliderValue = (float)currentAdvanceExp/(float)maxAdvanceExp;
		if(currentAdvanceExp < maxAdvanceExp)
		{
			// UIButtonMessage sends functionName to target, so one button switches between
			// OnAddDragonExp below the target and OnDragonUpgrade at or above it.
			UpgradeBtn.target = this.gameObject;
			UpgradeBtn.functionName = "OnAddDragonExp";
			UpgradeBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(40351);
			UpgradeHintLbl.text = CDataMgr.GetText(40353) + " " + (maxAdvanceExp - currentAdvanceExp) + " "+ CDataMgr.GetText(40354)
				+ " " + (ColorOperation.MakeGreenColor(awardProbability/100 + "%"));
			GameObjectOperator.SetGameObjectUnActive(AddProbabilityBtn);
		}
		else
		{
			UpgradeBtn.target = this.gameObject;
			UpgradeBtn.functionName = "OnDragonUpgrade";
			UpgradeBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(40352);
			UpgradeHintLbl.text = CDataMgr.GetText(40355) + " " + ColorOperation.MakeGreenColor(Client.DragonMgr.CurUpgradeProbability/100+"%");
			GameObjectOperator.SetGameObjectActive(AddProbabilityBtn);
		}
	}
	/// <summary>
	/// 刷新进阶石数量
	/// </summary>
	private void RefreshDragonSouleLbl()
	{
		if((this == null)||(this.gameObject == null))return;
		// Counts the current level's cost item in the main bag; the count is refreshed on
		// inventory changes.
		int needGoodsId = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.CostItem);
		int curGoodsCount = Client.Inventory.GetMainBag().GetItemCountByItemId(needGoodsId);
		DragonSoulLbl.text = curGoodsCount.ToString();
	}

	private void OnDragonUpgrade()
	{
		// The advance request is sent only when a next level exists (Next is not -1) and progress
		// has reached CostItemNum. Each failed check shows a centre tip and returns.
		int nextDragonLevelId = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.Next);
		if (nextDragonLevelId == -1)
		{
			Client.DoTishiCentreSimple(-201102,1);
			return;
		}

		int maxUpgradeExp = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.CostItemNum);
		if(Client.DragonMgr.CurDragonUpgradeExp < maxUpgradeExp)
		{
			Client.DoTishiCentreSimple(-201106,1);
			return;
		}
		Client.DragonMgr.SendDragonAdvance();
	}

	private void OnAddDragonExp()
	{
		// A single add-exp request is sent when at least one cost item is held. Otherwise
		// CheckItemIsEnough gets the amount still missing, for example 120 − 30 = 90.
		int nextDragonLevelId = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.Next);
		if (nextDragonLevelId == -1)
		{
			Client.DoTishiCentreSimple(-201102,1);
			return;
		}
		int needGoodsId = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.CostItem);
		int curGoodsCount = Client.Inventory.GetMainBag().GetItemCountByItemId(needGoodsId);
		int needGoldsCount = (int)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.CostItemNum) - Client.DragonMgr.CurDragonUpgradeExp;//必要的进阶石数量
		if(curGoodsCount > 0)
		{
			Client.DragonMgr.SendDragonAddExp();
		}
		else
		{
			ClientOperator.CheckItemIsEnough(needGoodsId,needGoldsCount,true);
		}
	}

	private void OnAddProbabilityBtn()
	{
		// Config value 41 is passed as the blue diamond cost, and value 42 is shown divided by 100
		// as a percentage. The request is sent only from the confirm callback.
		int blueDiamond = CDataMgr.GetGameConfigByIndex(41);
		int redDiamond = CDataMgr.GetGameConfigByIndex(42);
		string showStr = CDataMgr.GetText(46526) + ColorOperation.MakeGreenColor(redDiamond/100 + "%"+ CDataMgr.GetText(40356));
		ClientOperator.CheckBlueAndRedDiamond(blueDiamond,showStr,delegate() {

			Client.DragonMgr.SendAddDragonAdvanceProbability();
		}, true);
	}

	private static MessageBox.OnOK yh;

	/// <summary>
	/// 设置龙珠消耗和龙珠效果
	/// 如果当前已经激活，显示下阶龙珠的消耗和效果
	/// 如果当前没有激活，显示当前龙珠的消耗和效果
	/// </summary>
	private void SetDragonStoneCostAndEffect()
	{
		int dragonDotId = -1;
		// With no dot active the first dot, id 1, is shown; otherwise the successor of the current
		// dot. If there is no successor (-1), the labels keep their earlier text.
		if (Client.DragonMgr.CurDragonDotId == 0)
		{
			dragonDotId = 1;
		}
		else
		{
			dragonDotId = (int)CDataMgr.Dragon.GetData(Client.DragonMgr.CurDragonDotId,WDB_Dragon.NextNum);
		}
		if(dragonDotId == -1)return;
		
		int professionId = Client.ClientRole.occupation;
		int effectId = (int)CDataMgr.Dragon.GetData(dragonDotId,WDB_Dragon.EffectAndNum[professionId,0]);
		// Column 1 of the occupation's pair is the effect amount, shown after the effect name as "
		// +50" for a value of 50.
		int effectValue = (int)CDataMgr.Dragon.GetData(dragonDotId,WDB_Dragon.EffectAndNum[professionId,1]);
		int costDragonStone = (int)CDataMgr.Dragon.GetData(dragonDotId, WDB_Dragon.deplete);
		DragonStoneCostLbl.text = ColorOperation.MakeGreenColor(costDragonStone);
		DragonGoldCostLbl.text = ColorOperation.MakeGoldColor(CDataMgr.Dragon.GetData(dragonDotId,WDB_Dragon.CostMoney));
		NextEffectLbl.text = CDataMgr.GetPublicEffectString(effectId) + ColorOperation.MakeGreenColor("  +"+effectValue);
		UILineFlowLayout layout =  DragonGoldCostLbl.transform.parent.GetComponent<UILineFlowLayout>();
		if(layout != null)
		{
			// The parent flow layout's mRefreshCount is raised after the cost labels change, as
			// RefreshLeftDotCell does after adding dots.
			layout.mRefreshCount ++;
		}
	}

	/// <summary>
	/// 填充数据，根据传入的两个龙珠cell，初始化两龙珠间的line的坐标和缩放
	/// </summary>
	private void InitLinePosAndScale(DragonBallCell ballFrom,DragonBallCell ballTo,UISprite line)
	{
		// Places the line at the midpoint of the two cells, stretches its x scale to their
		// distance with thickness 3, and turns it by the angle between from−to and the x axis. The
		// angle is negated unless from is higher, because Vector3.Angle is unsigned. For example,
		// from (100,50) to (0,0) gives midpoint (50,25), length ≈111.8 and +26.6°.
		Transform cellTransformFrom = ballFrom.transform;
		Transform cellTransformTo = ballTo.transform;
		Transform lineTransform = line.transform;
		lineTransform.transform.localPosition = (cellTransformFrom.localPosition + cellTransformTo.localPosition)/2;
		lineTransform.transform.localScale = new Vector3(Vector3.Distance(cellTransformFrom.localPosition,cellTransformTo.localPosition),3,1);
		
		Vector3 fromTo = cellTransformFrom.localPosition - cellTransformTo.localPosition;
		float angle = Vector3.Angle(fromTo, Vector3.right);
		if(cellTransformFrom.localPosition.y > cellTransformTo.localPosition.y)
		{
			lineTransform.transform.localEulerAngles = new Vector3(0,0,angle);
		}
		else
		{
			lineTransform.transform.localEulerAngles = new Vector3(0,0,-angle);
		}

		if(ballTo.mDrgonDotId > Client.DragonMgr.CurDragonDotId)
		{
			line.color = disable_color;
		}
		else
		{
			line.color = normal_color;
		}


	}
	/// <summary>
	/// 获取cell集合
	/// </summary>
	public List<DragonBallCell> GetDragonBallCells()
	{
		//此时界面已有元素
		List<DragonBallCell> curDrgonCells = new List<DragonBallCell>();
		// Matches the pooled cells to the dot rows of the current type. The first needCellCount
		// pooled cells are shown and reused, missing ones are created and pooled, and extras are
		// hidden. With 5 pooled and 3 needed, cells 0–2 show and 3–4 hide; with 3 pooled and 5
		// needed, 2 are created. Each kept cell then receives its row number, in row order.
		int curCount = mDragonCells.Count;
		List<int> curDragonRows = this.GetCurDragonDotRows();
		int needCellCount = curDragonRows.Count;
		int maxCount = Math.Max(curCount,needCellCount);
		for (int i = 0; i < maxCount; i ++)
		{
			if(curDrgonCells.Count == needCellCount && i < curCount)
			{
				//数据源已够用，但当前cell超出
				GameObjectOperator.SetGameObjectUnActive(mDragonCells[i]);
			}
			else if(i >= curCount)
			{
				//数据源当前不足
				GameObject cell = NGUITools.AddChildNotLoseScale(RightDragonCellParent,UIDragonCellPrefab);
				DragonBallCell dragonBall= cell.GetComponent<DragonBallCell>();
				curDrgonCells.Add(dragonBall);
				mDragonCells.Add(dragonBall);
			}
			else if(i < curCount)
			{
				GameObjectOperator.SetGameObjectActive(mDragonCells[i]);
				curDrgonCells.Add(mDragonCells[i]);
			}
		}
		for (int i = 0; i < curDragonRows.Count; i ++)
		{
			curDrgonCells[i].SetDragonCellInfo(curDragonRows[i]);
		}
		return curDrgonCells;
	}
	/// <summary>
	/// 获取当前的的龙珠有好个点
	/// </summary>
	/// <returns>The cur dragon dot rows.</returns>
	private List<int> GetCurDragonDotRows()
	{
		// Scans the Dragon table by row number and collects rows whose Type equals the current
		// dragon id, stopping at the first non-matching row after a match. Only the first
		// contiguous run is kept, and the list is empty if no row matches.
		int curDragonType = Client.DragonMgr.CurDragonID;

		int dbRecordCount = CDataMgr.Dragon.GetRecordCount();
		List<int> dotRows = new List<int>();
		//从头查询
		bool needBreak = false;
		for (int i = 0; i < dbRecordCount; i ++)
		{
			int type = (int)CDataMgr.Dragon.GetDataByNumber(i,WDB_Dragon.Type);
			if(type == curDragonType)
			{
				needBreak = true;
				dotRows.Add(i);
			}
			else if(needBreak)
			{
				//已找到龙珠类型，则结束循环
				break;
			}
		}
		return dotRows;
	}
	/// <summary>
	/// 刷新界面右侧龙珠相应的信息
	/// </summary>
	public void RefreshDragonInfo()
	{
		// Both colours come from the level row as strings and are converted with alpha 1.
		string colorData = (string)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.PictureColour);
		DragonTexture.color = ColorOperation.GetColorFromStr(colorData,1);
		string backColor = CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.StarColour).ToString();
		DragonBackTexture.color = ColorOperation.GetColorFromStr(backColor,1);
		DragonName.text = (string)CDataMgr.DragonLevel.GetData(Client.DragonMgr.CurDragonID,WDB_DragonLevel.DragonName);
	}
	/// <summary>
	/// 刷新角色龙石
	/// </summary>
	public void RefreshDragonStone()
	{
		DragonStoneNum.text = Client.ClientRole.dragon_stone.ToString();
	}

	private void OnDragonSoulBtn()
	{

	}

	private void RefreshRolePower()
	{
		RolePowerLbl.text = Client.CurPlayerBattleAttr.combat_power.ToString();
	}

	/// <summary>
	/// 刷新龙珠升级后的加成
	/// </summary>
	private void RefreshUpdradePromotion()
	{
		int curLevelId = Client.DragonMgr.CurDragonID;
		// Shows the Award of the level named by UnlockDragon as a whole percent, or "0" when
		// UnlockDragon is -1.
		int nextlevelId = (int)CDataMgr.DragonLevel.GetData(curLevelId,WDB_DragonLevel.UnlockDragon);
		if(nextlevelId == -1)
		{
			UpgradePromoteLbl.text = "0";
			return;
		}
		UpgradePromoteLbl.text = (int)CDataMgr.DragonLevel.GetData(nextlevelId,WDB_DragonLevel.Award)/100 +"%";
	}

	private void RefreshLeftDotCell()
	{
		// The left dots are built only once; after that they are just refreshed.
		if (this.mDotaCells.Count > 0)
		{
			for (int i = 0; i < mDotaCells.Count; i ++)
			{
				mDotaCells[i].RefreshCell();
			}
			return;
		}
		// Otherwise the layout is cleared, and one cell is made for each DragonDot row whose
		// comma-separated Profession list contains the player's profession id (for example, "1,3"
		// matches 3). A non-numeric entry makes Convert.ToInt32 throw.
		NGUITools.RemoveChild(LeftDotParent.transform);
		LeftDotParent.childrens = new List<UILineFlowLayoutChild>();
		int role = Client.GetPlayerByProfession(Client.ClientRole.occupation);
		int number = CDataMgr.DragonDot.GetRecordCount();
		for (int i = 0; i < number; i ++)
		{
			string professionData = (string)CDataMgr.DragonDot.GetDataByNumber(i,WDB_DragonDot.Profession);
			string[] professions = professionData.Split(',');
			bool needCreate = false;
			for (int j = 0; j < professions.Length; j ++)
			{
				if(role == Convert.ToInt32(professions[j]))
				{
					needCreate = true;
					break;
				}
			}
			if(!needCreate)
			{
				continue;
			}
			GameObject go = NGUITools.AddChildNotLoseScale(LeftDotParent.gameObject,LeftDotCellPrefab);
			Vector3 tPos = go.transform.localPosition;
			if(Client.DragonMgr.CurDragonID < 401 )
			{
				tPos.x += 10;
				go.transform.localPosition = tPos;
			}
			DragonLeftDotCell cell = go.GetComponent<DragonLeftDotCell>();
			cell.SetBaseCellInfo((int)CDataMgr.DragonDot.GetDataByNumber(i,WDB_DragonDot.Id));
			mDotaCells.Add(cell);
			// Each cell is registered both in mDotaCells and in the layout's children list.
			LeftDotParent.childrens.Add(new UILineFlowLayoutChild(go.transform,false)); 
		}
		LeftDotParent.mRefreshCount += 2;
	}


	void Update()
	{
		// Key A creates a scaled-down cell once and toggles whether it follows the mouse; key S
		// toggles the colour panel.
		if(Input.GetKeyUp(KeyCode.A))
		{
			if(tmpGo == null)
			{
				tmpGo = NGUITools.AddChildNotLoseScale(RightDragonCellParent,UIDragonCellPrefab);
				tmpGo.transform.localScale = new Vector3(0.6f,0.6f,1f);
			}
			ShowMouse = !ShowMouse;
		}
		if(Input.GetKeyUp(KeyCode.S))
		{
			this.ShowColorConfig = !this.ShowColorConfig;
		}
	}

	void OnGUI()
	{
		if(ShowColorConfig)
		{
			GUILayout.BeginVertical();
			string originStr = GUILayout.TextField(colorStr,GUILayout.Width(100),GUILayout.Height(100));
			if(!originStr.Equals(colorStr))
			{
				colorStr = originStr;
			}
			if(GUILayout.Button("Set Color"))
			{
				DragonTexture.color = ColorOperation.GetColorFromStr(colorStr,1);
			}

			GUILayout.EndVertical();
		}
		// While ShowMouse is set, tmpGo follows the mouse's world point under the UI camera, and
		// its local x and y are printed in red, relative to RightDragonCellParent.
		if(!ShowMouse)
			return;
		if(uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
		}

		Vector3 pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
		tmpGo.transform.position = pos;
		GUI.color = Color.red;
		GUI.Label(new Rect(400,50, 200, 200), "X :" + (int)tmpGo.transform.localPosition.x + "               Y" + (int)tmpGo.transform.localPosition.y);


	}
}
