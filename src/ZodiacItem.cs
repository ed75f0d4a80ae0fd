/*
 * Shows one zodiac scene as a node on the map. Its avatar animation is drawn into a texture, which
 * is greyed out when the scene id is past Client.RuneMgr.MaxSceneId. A bobbing guide prefab marks
 * the node whose id equals that maximum. Clicking the node records its scene id and builds a scene
 * panel once; the panel's callback either enters the scene or opens the stamina purchase. Scene
 * and Avatar must be set before InitAvatar or OnClick run.
 */
using System;
using UnityEngine;

public class ZodiacItem : MonoBehaviour
{
	public GameObject m_DebugSpr;

	public GameObject m_SceneUI;

	public UITexture m_Tex;

	private GameObject m_SceneUIObject;

	private GameObject m_Guide;

	private ZodiacAvatar m_Avatar;

	private readonly string battleGuide = "HeroMap/BattleGuide";

	public ZodiacAvatar Avatar
	{
		set
		{
			this.m_Avatar = value;
		}
	}

	public Vector3 Position
	{
		get
		{
			return base.transform.localPosition;
		}
		set
		{
			base.transform.localPosition = value;
		}
	}

	public ZodiacScene Scene { get; set; }

	public void InitAvatar(string clipName, float zoom, int rotation, int offX = 0, int offY = 0)
	{
		if (this.m_Guide != null)
		{
			this.m_Guide.SetActive(false);
		}
		// The guide is hidden first, and the completion callback shows it again only for the
		// maximum scene, so the tint and the guide always follow the texture being ready.
		this.m_Avatar.PlayAnimation(ref this.m_Tex, clipName, null, null, zoom, delegate
		{
			Quaternion localRotation = this.m_Tex.transform.localRotation;
			this.m_Tex.transform.localRotation = new Quaternion(localRotation.x, (float)rotation, localRotation.z, localRotation.w);
			// A MaxSceneId of -1 skips the greying, so every node keeps full colour.
			if (Client.RuneMgr.MaxSceneId != -1 && this.Scene.sceneId > Client.RuneMgr.MaxSceneId)
			{
				this.m_Tex.color = new Color(0.4f, 0.4f, 0.4f, 1f);
			}
			else
			{
				this.m_Tex.color = new Color(1f, 1f, 1f, 1f);
			}
			this.AddBattleGuide();
		}, offX, offY);
	}

	private void AddBattleGuide()
	{
		if (this.Scene.sceneId == Client.RuneMgr.MaxSceneId)
		{
			if (this.m_Guide != null)
			{
				this.m_Guide.SetActive(true);
			}
			else
			{
				// The guide is built on the first match and reused on later calls.
				this.m_Guide = NGUITools.AddChild(base.gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(this.battleGuide)) as GameObject);
				TweenPosition tween = this.m_Guide.GetComponent<TweenPosition>();
				Transform texTrans = this.m_Tex.transform;
				// The tween floats 40 units up from the texture's top edge, 2 units closer on z;
				// for example, y=0 with scale y=200 gives 100 to 140.
				tween.from = new Vector3(texTrans.localPosition.x, texTrans.localPosition.y + texTrans.localScale.y / 2f, texTrans.localPosition.z - 2f);
				tween.to = new Vector3(texTrans.localPosition.x, texTrans.localPosition.y + texTrans.localScale.y / 2f + 40f, texTrans.localPosition.z - 2f);
			}
		}
	}

	private void OnClick()
	{
		CContainer runeBag = Client.Inventory.GetRuneBag();
		// A full rune bag only shows a notice; the click still goes on.
		if (runeBag.GetFreeCount() == 0)
		{
			Client.DoTishiCentreSimple(-10208, 1);
		}
		Client.CurrentScene.ID = this.Scene.sceneId;
		// The panel is built once per item, and later clicks only update the scene id.
		if (this.m_SceneUI != null && this.m_SceneUIObject == null)
		{
			this.m_SceneUIObject = NGUITools.AddChild(HeroZodiacUI.mSelf.gameObject, this.m_SceneUI);
			this.m_SceneUIObject.transform.localPosition = new Vector3(0f, 35f, -10f);
			SceneUI sceneUI = this.m_SceneUIObject.GetComponent<SceneUI>();
			sceneUI.SetZodiacClick(this.Scene.Desc, delegate(int id)
			{
				if (Client.RuneMgr.CheckSceneOpened(id))
				{
					Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_ZODIAC;
					Client.CurrentScene.ID = id;
					int staminaCost = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.CostTili);
					if (Client.ClientRole.stamina.CompareTo(staminaCost) < 0)
					{
						ClientOperator.BuyStamina(true, false);
					}
					else
					{
						CClientSendMessage.SendEnterZodiacScene(Client.CurrentScene.ID);
						Client.RuneMgr.InZodiacPveScene = true;
					}
				}
				else
				{
					Client.DoTishiCentreSimple(30160, 1);
				}
			});
			// Auto-fight is offered only for scenes below the maximum, or for all of them when the
			// maximum is -1.
			if (Client.CurrentScene.ID < Client.RuneMgr.MaxSceneId || Client.RuneMgr.MaxSceneId == -1)
			{
				sceneUI.SetAutoFightDelegate(delegate(int id)
				{
					HeroZodiacUI.mSelf.AutoFight.Open<ZodiacAutoFightUI>(delegate(ZodiacAutoFightUI fightUI)
					{
					});
				});
			}
		}
	}
}
