/*
 * Shows one combatant's head-up panel: portrait, name with optional level, life bar with multi-bar
 * count, an angry/exp bar, a blinking death marker (ChaImg), an auto-fight toggle, and buff icons
 * of the model at AttachedSessionId. Death arms a blink that Update plays frame by frame, and
 * SetLife, Visible and the end of the blink clear it. DeathCha instead pins the marker visible
 * through m_bChaImgVisible, so Update's cleanup leaves it shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerInfo : MonoBehaviour
{
	public UITexture HeadImg;
	public UISprite ChaImg;
	public UILabel NameText;
	public UISlider ExpBar;
	public UISliderAnimation LifeBar;
	public UIMultiTimesSliderController MultiTimesSliderController;
	public int Type = 0;

    public UILabel BloodNumLabel;               //头：XX Bar
    public UILabel BloodNum;                    //User:XX Bar
    public bool NeedResizeHeadIconAsOriginPic;  //谨慎配置该值，用于将头像按原图进行缩放

    public GameObject MercenaryContainer;

	private float m_fExp;
	/// <summary>
	/// True while the death blink in Update is running. A positive life value or any Visible
	/// assignment cancels it.
	/// </summary>
	private bool m_bDeath;
	/// <summary>
	/// Time of the last marker toggle. Each blink step waits m_fDeathImgTime * m_iCount seconds
	/// from this stamp.
	/// </summary>
	private float m_fDisplayImgTime;
	/// <summary>
	/// True when the next blink step shows the marker, false when it hides it.
	/// </summary>
	private bool m_bDisplayCha;
	/// <summary>
	/// Set by DeathCha and cleared by ReLive. While it is set, Update does not hide the marker.
	/// </summary>
	private bool m_bChaImgVisible;

	public UILabel AotuFightLabel;
	private EnableAutoFightHandler autoFightHandler;
	public GameObject AutoFightButton;
	private bool IsAutoFighting = false;

	//Buff图片集
	public List<UITexture> UITextureList = new List<UITexture>(BufferControl.MaxEffectIconCount);
	//buffer 缓存
	private Dictionary<int, Material> mCacheBuffEffectIconDic = new Dictionary<int, Material>(BufferControl.MaxEffectIconCount);

	/// <summary>
	/// Readable only inside the class. Values of 0 or below turn off the buff icon refresh.
	/// </summary>
	public long AttachedSessionId
	{
		private get;
		set;
	}

	private float m_fDeathImgTime = 0.12f;
	/// <summary>
	/// Remaining show steps of the blink. Death resets it to 3.
	/// </summary>
	private int m_iCount = 3;

	public delegate void EnableAutoFightHandler(bool enable);
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public void InitInfo(ModelPlayer model)
	{
		SetHeadImg(model.Head_img);
		SetName((int)model.Level, model.Name);
		SetLife(0.9999f, 0.9999f);
		Visible = true;

		if (ChaImg.gameObject.activeSelf)
		{
			ChaImg.gameObject.SetActive(true);
		}
	}

	void Update()
	{
		// With a count of 3, the marker shows once the last stamp is over 0.36 s old. It then
		// hides and shows at 0.24 s intervals, then at 0.12 s, and ends shown with a count of 0.
		if (m_bDeath && m_iCount > 0)
		{
			if (m_bDisplayCha && Time.time - m_fDisplayImgTime > m_fDeathImgTime * m_iCount)
			{
				ChaImg.gameObject.SetActive(true);
				m_bDisplayCha = false;
				m_iCount--;
				m_fDisplayImgTime = Time.time;
			}
			else if (Time.time - m_fDisplayImgTime > m_fDeathImgTime * m_iCount)
			{
				ChaImg.gameObject.SetActive(false);
				m_fDisplayImgTime = Time.time;
				m_bDisplayCha = true;
			}
		}
		else if (m_bDeath && m_iCount <= 0)
		{
			// After the blink, two or more battle mercenaries keep the panel visible. Otherwise
			// the panel is hidden.
			if(Client.MercenaryMgr.GetBattleMercenaryNum() >= 2)
			{
				m_bDeath = false;
			}
			else
			{
				Visible = false;
				m_bDeath = false;
			}
		}

        // Hides a marker left on by the blink, or by a death followed by a revive, unless DeathCha
        // pinned it.
        if (!m_bDeath && ChaImg != null && ChaImg.gameObject.activeSelf && !m_bChaImgVisible)
        {
            //BUG598:地图PVE挂机后角色死亡又成功复活，未更新UIPlayerInfo界面头像血条状态更新为活着状态
            ChaImg.gameObject.SetActive(false);
        }

		// Buff icons refresh every frame except in seven-player PK.
		if ( Client.CurrentScene.PvpType != EPvpType.E_PVP_SEVENPK )
        UpdateBufferEffectIcon();
	}

	public void SetHeadImg(string name)
	{
		if (HeadImg != null)
		{
			// The portrait uses NotResize unless the inspector flag asks to scale by the source
			// image. It then draws at depth 600, anchored at its bottom.
			TextureMgr.TextureResizeType type = NeedResizeHeadIconAsOriginPic ? TextureMgr.TextureResizeType.ResizeBasedOnOrigin : TextureMgr.TextureResizeType.NotResize;
            HeadImg.material = Singleton<TextureMgr>.Instance.GetMaterialPath(name, HeadImg, type, false, ".png", null);
            HeadImg.depth = 600;
            HeadImg.pivot = UIWidget.Pivot.Bottom;
        }
	}

	public void SetName(int level, string name)
	{
		if (NameText != null)
		{
			// The level prefix from text 46101 is dropped for levels of 0 or below, and in soul
			// PVE, ladder PVP and seven-player PK.
			if (level <= 0
				|| (SceneControl.mSelf != null && SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVE_One && Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_Soul)
			   || (SceneControl.mSelf != null && SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_LADDER)
			   || (SceneControl.mSelf != null && SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK))
			{
				NameText.text = name;
			}
			else
			{
				NameText.text = string.Format(CDataMgr.GetText(46101), level) + " " + name;
			}
		}
	}

	public void SetAngry(float v)
	{
		if (ExpBar != null)
		{
			m_fExp = v;
			ExpBar.sliderValue = v;
		}
	}

	public void SetLife(float oldValue, float newValue)
	{
		if (LifeBar != null)
		{
			LifeBar.Set(oldValue, newValue);

			// A positive life stops a running death blink. A revive mid-blink therefore leaves the
			// marker as it was, and Update then hides it unless pinned.
			if (newValue > 0)
			{
				m_bDeath = false;
			}

			// The bar count label changes only for multi-bar widgets.
			if (BloodNum != null && MultiTimesSliderController.MultiTimes > 1)
            {
                BloodNum.text = Convert.ToString(MultiTimesSliderController.CurrentTimes);
            }

		}
    }

    public void SetBloodNum(int bloodNum)
    {
        MultiTimesSliderController.MultiTimes = bloodNum;
        // A count of 1 or less hides the bar count and its heading.
        if (bloodNum > 1)
        {
            //头上及血条和数量
            BloodNumLabel.gameObject.SetActive(true);
            BloodNum.gameObject.SetActive(true);
        }
        else
        {
            //头上及血条和数量
            BloodNumLabel.gameObject.SetActive(false);
            BloodNum.gameObject.SetActive(false);
        }
    }
	public void DeathCha(float oldValue)
	{
		if (LifeBar != null)
		{
			LifeBar.Set(oldValue, 0);
		}

		if (ChaImg != null)
		{
			// Pins the marker visible, unlike the timed blink of Death.
			ChaImg.gameObject.SetActive(true);
			m_bChaImgVisible = true;
		}
	}

	public void ReLive()
	{
		if (ChaImg != null)
		{
			ChaImg.gameObject.SetActive(false);
		}
		// Unpins the marker. The angry/exp bar, not the life bar, is refilled to 0.9999.
		m_bChaImgVisible = false;

		if (ExpBar != null)
		{
			m_fExp = 0.9999f;
			ExpBar.sliderValue = m_fExp;
		}
	}

	public void Death(float oldValue)
	{
		// Only widgets that have a marker blink. Widgets without one are hidden at once.
		if (ChaImg != null)
		{
			if (LifeBar != null)
			{
				LifeBar.Set(oldValue, 0);
				if (BloodNum != null && MultiTimesSliderController.MultiTimes > 1)
                {
                    BloodNum.text = "0";
                }
			}

			m_iCount = 3;
			m_bDeath = true;
			m_bDisplayCha = true;
		}
		else//怪物没有二级头像
		{
			Visible = false;
		}
	}

	public bool Visible
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			// The setter cancels the death blink even when the value is unchanged, and showing the
			// widget hides the marker.
			if (value != gameObject.activeSelf)
			{
				gameObject.SetActive(value);
			}

			m_bDeath = false;
			if(value)
			{
				ChaImg.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// A null handler hides the button. Otherwise the button is reset to the computer_on sprite
	/// with text 500, and the handler is stored for AutoFight.
	/// </summary>
	public void ResetAutoFight(EnableAutoFightHandler handler)
    {
		//不支持手动自动挂机
		if (handler == null)
		{
			AutoFightButton.SetActive(false);
		}
		else
		{
			AutoFightButton.SetActive(true);
			UISprite button = AutoFightButton.GetComponentInChildren<UISprite>();
			button.spriteName = "computer_on";
			button.MakePixelPerfect();
			AotuFightLabel.text = CDataMgr.GetText(500);
		}

		autoFightHandler = handler;
	}
	
	public void SetAutoFightButtonPos(float x,float y)
	{
		if(AutoFightButton!=null)
		{
			float z = AutoFightButton.transform.localPosition.z;
			AutoFightButton.transform.localPosition = new Vector3(x,y,z);
		}
	}
	
   //点击图标挂机
	private void AutoFight()
	{
		// Ignored when there is no scene or while SceneStatue is 1. Starting, but not stopping, is
		// also refused in group PVE while IsGoing returns true. Each toggle flips IsAutoFighting,
		// swaps the sprite and text, and passes the new state to the handler.
		if (SceneControl.mSelf == null)
		{
			return;
		}

		if(SceneControl.mSelf.SceneStatue == 1)//死亡状态
		{
			return;
		}

		if (autoFightHandler != null)
		{
			if(IsAutoFighting==false)
			{
				if(SceneControl.mSelf.SceneType == (int)SceneInfo.SceneType.PVE_Group//冲关时按钮不可用
					&& SceneControl.mSelf.IsGoing())
				{
					return;
				}
				IsAutoFighting = true;

				UISprite button = AutoFightButton.GetComponentInChildren<UISprite>();
				button.spriteName = "computer_off";
				AotuFightLabel.text = CDataMgr.GetText(501);

				autoFightHandler(IsAutoFighting);
			}
			else
			{
				IsAutoFighting = false;

				UISprite button = AutoFightButton.GetComponentInChildren<UISprite>();
				button.spriteName = "computer_on";
				AotuFightLabel.text = CDataMgr.GetText(500);

				autoFightHandler(IsAutoFighting);
			}
		}
	}

    /// <summary>
    /// Update定时更新BUFFICON显示状态
    /// </summary>
    private void UpdateBufferEffectIcon()
    {
        // Icon slot n gets the material of the n-th buff id. Materials are cached per id, so each
        // path is loaded once, and slots past the last id are hidden.
        if (AttachedSessionId > 0)
        {
            ModelGameObject attachedModeGameObject = SceneControl.mSelf.GetModelGo(AttachedSessionId);
            if (attachedModeGameObject != null && attachedModeGameObject.Valid)
            {
                int finalUsedIndex = 0;
                List<int> effectIconIdList = attachedModeGameObject.CBuffer.EffectIconIdList;
				
                for (int i = 0; i < effectIconIdList.Count; i++)
                {
                    Material tempIconMaterial = null;
                    if ( !mCacheBuffEffectIconDic.TryGetValue(effectIconIdList[i], out tempIconMaterial) )
                    {
                        string effectIconPath = SceneControl.mSelf.BattleCacheContainer.GetModelBufferEffectIcon(effectIconIdList[i]);
                        tempIconMaterial = Singleton<TextureMgr>.Instance.GetMaterialPath(effectIconPath, UITextureList[finalUsedIndex], TextureMgr.TextureResizeType.NotResize, false, ".png", null);
                        mCacheBuffEffectIconDic.Add(effectIconIdList[i], tempIconMaterial);
                    }

                    UITextureList[finalUsedIndex].material = tempIconMaterial;
					
                    if (!UITextureList[i].gameObject.activeSelf)
                    {
                        UITextureList[i].gameObject.SetActive(true);
                    }
                    finalUsedIndex++;
                }
                //关闭之前点亮的图标
                for (int i = finalUsedIndex; i < UITextureList.Count; i++)
                {
                    if (UITextureList[i].gameObject.activeSelf)
                    {
                        UITextureList[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

	public void DestroyAll()
	{
		// Destroys the child widgets and drops their references, empties the icon list and cache,
		// then destroys this panel's own object.
		if (HeadImg != null)
		{
			GameObject.Destroy(HeadImg.gameObject);
			HeadImg = null;
		}

		if (ChaImg != null)
		{
			GameObject.Destroy(ChaImg.gameObject);
			ChaImg = null;
		}

		if (NameText != null)
		{
			GameObject.Destroy(NameText.gameObject);
			NameText = null;
		}

		if (ExpBar != null)
		{
			GameObject.Destroy(ExpBar.gameObject);
			ExpBar = null;
		}

		if (LifeBar != null)
		{
			GameObject.Destroy(LifeBar.gameObject);
			LifeBar = null;
		}
		UITextureList.Clear();
		mCacheBuffEffectIconDic.Clear();
		//释放自己
		GameObject.Destroy(gameObject);
	}
}
