/*
 * Renders one ladder page's character display. RefreshUI stores the page data and rebuilds the
 * headup title and name, both raised or lowered by an offset that depends on the player's
 * occupation. SetShowAvatar links an avatar controller, passes RefreshAvantar as its callback, and
 * shows its render texture in ShowTex. RefreshAvantar loads the player's equip-group data, swaps
 * the weapon and body models on the avatar, and sets up the effect runtimes. OnDisable clears
 * those effects and releases the texture's material.
 */
using UnityEngine;


public class LadderDisplayController : MonoBehaviour {
	public UITexture ShowTex;
	public GameObject [] m_EffectCells;
	
	//EquipGroup指示
	EquipGroupAvatarShowController mAvatar ;
	EquipGroupData mGroupData;
	EquipGroupRunTimeData mParticleRunTimeData;//用于脚底特效和掉落粒子
	public EquipGroupRunTimeData mShowBackRuntime;//用于播背后的X号特效

   
    public GameObject TitlePrefab;
    public GameObject NamePrefab;
    public Vector3 TitlePosition = new Vector3(-265.6f, 156.0f, 0.0f);
    public Vector3 NamePosition = new Vector3(-265.6f, 98.0f, 0.0f);

    GameObject mTitleObj = null;
    GameObject mNameObj = null;
    float mYOffset;

    LadderLineData mData;

    public void RefreshUI(LadderLineData data)
    {
        mData = data;
        RefreshHeadup();
       
    }
    public void RefreshHeadup()
    {
        CalculateHeadupYOffset();
        RefreshTitle();
        RefreshNameBorder();
    }
    /// <summary>
    /// Occupations not listed keep the previous mYOffset. For example, a robber gets -40, so the
    /// title sits at y 116 instead of 156.
    /// </summary>
    void CalculateHeadupYOffset()
    {
        if (Client.ClientRole.occupation == EPlayerProfession.E_WARRIOR)
        {
            mYOffset = 0;
        }
        else if (Client.ClientRole.occupation == EPlayerProfession.E_ROBBER)
        {
            mYOffset = -40;
        }
        else if (Client.ClientRole.occupation == EPlayerProfession.E_GUNNER)
        {
            mYOffset = -20;
        }
        else if (Client.ClientRole.occupation == EPlayerProfession.E_RABBI)
        {
            mYOffset = 10;
        }
    }
    void RefreshTitle()
    {
        // Hides the previous title so only the newly added child is visible. mData must already be
        // set through RefreshUI.
        if (mTitleObj != null)
        {
            mTitleObj.SetActive(false);
        }
        mTitleObj = GameObjectOperator.AddChild(this.gameObject, TitlePrefab);
        mTitleObj.transform.localPosition = new Vector3(TitlePosition.x, TitlePosition.y + mYOffset, TitlePosition.z);
        HeadUpTitle title = mTitleObj.GetComponent<HeadUpTitle>();
        title.SetTitle(mData.BestTitleID, true);
       
    }
    void RefreshNameBorder()
    {
        if (mNameObj != null)
        {

            mNameObj.SetActive(false);

        }
        mNameObj = GameObjectOperator.AddChild(this.gameObject, NamePrefab);
        mNameObj.transform.localPosition = new Vector3(NamePosition.x, NamePosition.y + mYOffset, NamePosition.z);
        // Puts the name on this object's layer, so it renders with the avatar display's camera.
        mNameObj.layer = this.gameObject.layer;
        PlayerName playerName = mNameObj.GetComponent<PlayerName>();
        // Produces text such as "Lv.12 PlayerName".
        string name = string.Format("Lv.{0} {1}",Client.ClientRole.level,Client.ClientRole.name);
        playerName.Init(name, Color.green, mData.BestNameBorder, true);
      
    }
	public void SetShowAvatar( EquipGroupAvatarShowController avatar ) {
		mAvatar = avatar;
		GameObjectOperator.SetGameObjectActive(avatar);
		
		mAvatar.Init(RefreshAvantar);
        
		// A material is created only on the first call; later calls reuse it and just rebind
		// mainTexture to the avatar's render texture.
		if( ShowTex.material == null ) {
			Shader shader	= Shader.Find( "Unlit/Transparent Colored");	
			Material mat = new Material( shader );
			ShowTex.material = mat;
		}
		
		ShowTex.material.mainTexture = mAvatar.RenderTex;
		ShowTex.depth = 10;//避免渲染有问题

    }
    private void InitEquipEffectData()
    {
        int equipGroupId = Client.ClientRole.equipGroupId;
        // An equipGroupId of 0 skips the lookup. The scan covers all rows, so if several IDs
        // match, the last one wins. If none match, the earlier data is kept.
        if (equipGroupId != 0)
        {
            int count = CDataMgr.EquipGroup.GetRecordCount();
            for (int j = 0; j < count; j++)
            {
                WDBSheetLine line = CDataMgr.EquipGroup.GetDataByNumber(j);
                int index = line.GetData<int>(CEquipGroupTableField.ID);
                if (index == equipGroupId)
                {
                    mGroupData = new EquipGroupData(line);
                    // The particle runtime is built on the avatar's animation, so mAvatar must be
                    // set before this runs.
                    mParticleRunTimeData = new EquipGroupRunTimeData(mAvatar.m_Animation);
                }
            }
        }
       
    }
	void RefreshAvantar() {

        InitEquipEffectData();

		// An empty slot, or an item without Const data, passes an empty model name to
		// ReplaceEquip.
		string weaponModel = string.Empty;
		string bodyModel = string.Empty;
        CItem weaponItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weaponItem != null && weaponItem.Const != null)
        {
            weaponModel = weaponItem.Const.GetEquipModel();
        }
        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)
        {
            bodyModel = bodyItem.Const.GetEquipModel();
        }
		// Each callback replays the avatar and stores the new asset as the old one, which becomes
		// the asset replaced on the next refresh.
		Equip.ReplaceEquip(  weaponModel, mAvatar.RenderClip, mAvatar.m_sOldWeapon, delegate( EasyMotion2D.SpriteAnimationClip renderClip, EquipAsset newWeapon ) {
			mAvatar.Play();
			mAvatar.m_sOldWeapon = newWeapon;
		});
		Equip.ReplaceEquip( bodyModel, mAvatar.RenderClip, mAvatar.m_sOldBody, delegate( EasyMotion2D.SpriteAnimationClip renderClip, EquipAsset newBody ) {
			mAvatar.Play();
			mAvatar.m_sOldBody = newBody;
		});
		
		if( null != mParticleRunTimeData ) {
			mParticleRunTimeData.SetEquipGroupId( Client.ClientRole.equipGroupId );
		}
		// The back effect is created and started once; later refreshes reuse the existing runtime.
		if( null == mShowBackRuntime ) {
			mShowBackRuntime = new EquipGroupRunTimeData( mAvatar.m_Animation );
			mShowBackRuntime.PlayGroundEffect();
		}
	}
	
	void OnDisable()
	{
		if( null != mParticleRunTimeData ) {
			mParticleRunTimeData.Clear();
		}
		if( null != mShowBackRuntime ) {
			mShowBackRuntime.Clear();
		}
		
		if( null != ShowTex ) {
			ShowTex.ReleaseSyncLoadMaterial();
		}
	}
}
