/*
 * Draws an item in a cell: the count label, a quality border, a particle for higher-quality
 * equipment, a red tint for gear the role cannot use, and an equipment info overlay with use
 * level, strength level, bag corner and upgrade hint. SetItemData sets everything from wk through
 * ItemCellProto, and Clear/ClearItemInfo hide it again. Shared static templates for the border and
 * info overlay are built once and cloned into each cell. The cell listens for RefreshEquipInfo
 * while enabled and redraws on every enable.
 */
using UnityEngine;

public class ItemCellData : ItemCellProto
{
    /// <summary>
    /// Built once, kept hidden, and shared by every cell as the source that MakeEquipInfoGameObject
    /// clones.
    /// </summary>
    static private  GameObject m_EquipInfoPrefab = null;
    /// <summary>
    /// Built once from the first cell's background sprite, under the main UI camera, and kept
    /// hidden. Later cells clone it as their border.
    /// </summary>
    static private  GameObject m_ItemQualityBorderPrefab = null;
    
    [HideInInspector]
    public EquipInfo m_EquipCellInfo = null;

    [HideInInspector]
    public UISprite m_EquipBord = null;

    [HideInInspector]
    public  UISprite m_BackGround = null;

    [HideInInspector]
    public  UILabel m_ItemCountLable = null;
    static public string EquipInfoPrefabPath = "HeroEquipUI/ZEquipInfo";

    /// <summary>
    /// Upper bound of the container range, from E_LOOK_EQUIP up, that may show a bag corner sprite.
    /// </summary>
    private const int LastCornerBag = 29;

    public bool IsHowEquipCornorShow = false;
    public bool IsShowEquipInfo = true;
    public float BackgroundAlpha = 0.7f;
    public bool IsShowEquipUpGradeHint = true;
    public bool IsShowParticle = true;
    public bool IsShowItemQuality = true;
    #region get/set

    private string LastGoodParticle;
    /// <summary>
    /// Falls back to the first UILabel among the children when none was assigned, and caches it.
    /// </summary>
    protected UILabel GetItemCountLable()
    {
        if (m_ItemCountLable == null)
        {
            m_ItemCountLable = gameObject.GetComponentInChildren<UILabel>();
        }
        return m_ItemCountLable;
    }

    /// <summary>
    /// Needs a background sprite for its atlas and scale, and a main UI camera to hold the
    /// template. If either is missing it returns, and the template stays null until a later call.
    /// </summary>
    private void MakeBorderPrefab()
    {
        if (m_ItemQualityBorderPrefab == null)
        {
            if (m_BackGround == null)
            {
                m_BackGround = gameObject.GetComponentInChildren<UISprite>();
            }

            if(m_BackGround == null)
            {
                return;
            }

            if (UICamera.mainCamera != null)
            {
                UISlicedSprite sprite = NGUITools.AddWidget<UISlicedSprite>(UICamera.mainCamera.gameObject, m_BackGround.transform.localScale);
                m_ItemQualityBorderPrefab = sprite.gameObject;
                GameObjectOperator.SetGameObjectUnActive(m_ItemQualityBorderPrefab);
                
                sprite.atlas = m_BackGround.atlas;
                sprite.spriteName = "casing_92_s_gray";
                            
            }

        }
    }

    public void SetCountStr(string text)
    {
        UILabel lable = GetItemCountLable();

        if (lable == null)
        {
            return;
        }

        lable.text = text;
    }

    #endregion
    /// <summary>
    /// 添加套装标识，显示特效
    /// </summary>
    private void MakeGoodEquipParticle(CItemData item)
    {

        // For equipment, quality and prefix level pick the effect: quality 6 with prefix 2 uses
        // OrangeGood, 6 with prefix 1 uses OrangeSS, 7 uses Red, and 5 with prefix up to 2 uses
        // PurpleGood. Every other equipment case hides the particle. A non-null item that is not
        // CEquipItem leaves it as it is.
        if (item != null)
        {
            CEquipItem equ = item as CEquipItem;
            if (equ != null)
            {
                if (item.GetQuality() == 6 && equ.GetPrefixLevel() == 2)
                {
                    AddParticle(OrangeGoodParticlePath);
                }
                else if (item.GetQuality() == 6 && equ.GetPrefixLevel() == 1)
                {
                    AddParticle(OrangeSSParticlePath); 
                }
                else if (item.GetQuality() == 7)
                {
                    AddParticle(RedGoodParticlePath); 
                }
                else if (item.GetQuality() == 5 && equ.GetPrefixLevel() <= 2)
                {
                    AddParticle(PurpleGoodParticlePath);
                }
                
                else
                {
                    if(m_Particle != null)
                    {
                        m_Particle.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (m_Particle != null)
            {
                m_Particle.SetActive(false);
            }
        }
    }

    private string OrangeGoodParticlePath = "zhuangbeihecheng";
    private string RedGoodParticlePath = "zhuangbeihechengRed";
    private string PurpleGoodParticlePath = "beibao_zizhuang";
    private string OrangeSSParticlePath = "zhuangbeihechengSS";
    protected GameObject m_Particle;

    /// <summary>
    /// Reuses the current particle when the name matches LastGoodParticle. Otherwise it replaces it
    /// with a new one and records the new name.
    /// </summary>
    void AddParticle(string particleName)
    {
        if (m_Particle == null)
        {
            m_Particle = NGUITools.AddParticleByName(particleName, this.gameObject);
            LastGoodParticle = particleName;
        }
        else if (particleName.Equals(LastGoodParticle))
        {
            m_Particle.SetActive(true);
        }
        else
        {
            // An active cell destroys the old particle. An inactive one only hides it before the
            // new one is added.
            if (gameObject.activeSelf)
            {
                Object.Destroy(m_Particle);
            }
            else
            {
                m_Particle.SetActive(false);
            }
            
            m_Particle = NGUITools.AddParticleByName(particleName, this.gameObject);
            LastGoodParticle = particleName;
        }


        
    }

    /// <summary>
    /// Loads the info prefab from Resources, instantiates it once into the static field and hides
    /// it, so clones start inactive.
    /// </summary>
    static private void MakeEquipInfoPrefab()
    {
        if (m_EquipInfoPrefab == null)
        {
            GameObject prefab = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipInfoPrefabPath), typeof(GameObject));
            m_EquipInfoPrefab = Instantiate(prefab) as GameObject;

            GameObjectOperator.SetGameObjectUnActive(m_EquipInfoPrefab);
        }
    }

    /// <summary>
    /// Order matters. The proto sets wk first, and the count and equip info that follow read wk,
    /// not the argument.
    /// </summary>
    public void SetItemData(CItemData item)
    {
        base.SetItemProto(item);
        this.SetItemCount();
        this.SetItemQuality(item);
        this.SetUseMask(item);
        this.SetEquipInfo();
    }

    public CItemData GetItemData()
    {
        return wk as CItemData;
    }

    public override void Clear()
    {
        base.Clear();
        this.ClearItemInfo();
    }

    public void ClearItemInfo()
    {
        this.ClearItemCount();
        GameObjectOperator.SetGameObjectUnActive(m_EquipBord); ;
        this.SetUseMask(null);
        GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo);
        GameObjectOperator.SetGameObjectUnActive(m_Particle);
    }

    private void ClearItemCount()
    {
        UILabel lable = GetItemCountLable();
        if (lable != null)
        {
            lable.text = string.Empty;
        }
    }

    /// <summary>
    /// The count shows only when the quantity is above 1: 1 gives an empty label, and 1500 is
    /// passed through Helper.TransferNum.
    /// </summary>
    public virtual void SetItemCount()
    {
        UILabel lable = GetItemCountLable();
        CItemData item = GetItemData();
        if ((null != lable) && (null != item) && (1 < item.m_nQuantity))
        {
            lable.text = Helper.TransferNum(item.m_nQuantity);
        }
        else if(lable != null)
        {
            lable.text = string.Empty;
        }
    }

    /// <summary>
    /// Handler for the client's RefreshEquipInfo event. It redraws only equipment whose part ID
    /// matches the one given.
    /// </summary>
    protected virtual void RefreshEquipInfo(int partId)
    {
        if(wk == null || wk.GetFunction() !=(int)CItemFuncType.E_FUNC_TYPE_EQUIPMENT)
        {
            return;
        }

        if(wk as CEquipItem == null)
        {
            return;
        }
        if((wk as CEquipItem).GetPartId() != partId)
        {
            return;
        }
        SetEquipInfo();

    }
    public virtual bool CheckIfSetEquipInfo()
    {
        if (wk == null || wk.GetFunction() != (int)CItemFuncType.E_FUNC_TYPE_EQUIPMENT)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Does nothing while the cell is inactive in the hierarchy, so OnEnable calls SetItemData
    /// again to catch up. For a non-equipment item, an existing overlay is emptied and hidden.
    /// </summary>
    public virtual void SetEquipInfo()
    {
        if(!gameObject.activeInHierarchy || !IsShowEquipInfo)
        {
            return;
        }
        if (!CheckIfSetEquipInfo())
        {
            if (m_EquipCellInfo == null)
            {
                return;
            }

            m_EquipCellInfo.m_LevelLbl.text = string.Empty;
            m_EquipCellInfo.m_UseLbl.text = string.Empty;
            GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo);
            return; 
        }
        if(wk ==null || wk as CEquipItem == null)
        {
            return; 
        }

        MakeEquipInfoGameObject();
        
        CEquipItem equ = wk as CEquipItem;
        int Lv = CDataMgr.Equip.GetData<int>(equ.GetID(), CEquipTableField.UseLv);
        string Lvstr = "Lv."+Lv.ToString();

        // The use level is red when above the role's level and white otherwise. The strength label
        // reads "+N", or stays empty at 0.
        if (Lv > Client.ClientRole.level)
        {
            m_EquipCellInfo.m_UseLbl.text = ColorOperation.MakeRedColor(Lvstr);
        }
        else
        {
            m_EquipCellInfo.m_UseLbl.text = ColorOperation.MakeWhiteColor(Lvstr);
        }
        m_EquipCellInfo.m_LevelLbl.text = (equ.Mutable.StrLevel == 0) ? string.Empty : ("+" + equ.Mutable.StrLevel.ToString());
        int curbag = InventoryFormula.GetBag((wk as CItem).m_nSlot);

        
        // The corner sprite is shown only when IsHowEquipCornorShow is set and the slot's bag is
        // the inventory or within E_LOOK_EQUIP..LastCornerBag. Only the inventory, look-equip and
        // suit bags set a sprite name here.
        if (IsHowEquipCornorShow && (curbag == (int)CItemContainerType.E_INVENTORY || (curbag >= (int)CItemContainerType.E_LOOK_EQUIP && curbag <= LastCornerBag)))
        {
            if (curbag == (int)CItemContainerType.E_INVENTORY)
            {

                m_EquipCellInfo.m_EquipSprite.spriteName = "corner_e_1";
                
            }
            if (curbag == (int)CItemContainerType.E_LOOK_EQUIP)
            {
                m_EquipCellInfo.m_EquipSprite.spriteName = "corner_e_3";
            }
            if (curbag == (int)CItemContainerType.E_SUIT_BAG)
            {

                m_EquipCellInfo.m_EquipSprite.spriteName = "corner_e_4";

            }
            GameObjectOperator.SetGameObjectActive(m_EquipCellInfo.m_EquipSprite);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo.m_EquipSprite);
           
        }
        if (!IsShowEquipUpGradeHint)
        {
            
            GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo.m_UpSprite);
            return;
        }

       
        // Items already in the inventory bag never get the upgrade arrow.
        if (curbag == (int)CItemContainerType.E_INVENTORY)
        {

            GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo.m_UpSprite);

        }     
        else
        {
           
            // Compares with whatever is worn in the same part. An empty slot counts as 0 power, so
            // 500 against 450, or against an empty slot, shows the arrow if the role type fits.
            CItem upItem = Client.Inventory.GetEquipBag().LookItem(equ.GetPartId());
            int upPower = upItem == null ? 0 : ((upItem as CEquipItem).CombatPower);
            if(equ.CombatPower > upPower && wk.CheckRoleType())
            {
                GameObjectOperator.SetGameObjectActive(m_EquipCellInfo.m_UpSprite);    
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_EquipCellInfo.m_UpSprite);
            }
        }

    }

    /// <summary>
    /// Builds the shared template if needed, clones it into this cell once and shows it.
    /// </summary>
    public void MakeEquipInfoGameObject()
    {
        if (m_EquipInfoPrefab == null)
        {
            MakeEquipInfoPrefab();
        }

        if (m_EquipCellInfo == null  && m_EquipInfoPrefab != null)
        {
            m_EquipCellInfo = NGUITools.AddChildNotLoseScale(gameObject,m_EquipInfoPrefab).GetComponent<EquipInfo>();
        }

        GameObjectOperator.SetGameObjectActive(m_EquipCellInfo);
    }
    /// <summary>
    /// Hides the border first and shows it again only for equipment, gem or SOUL_T items of quality
    /// 3 or more. Its colour comes from CItemData.QualityColors[quality]. All other cases reset the
    /// background and hide the particle.
    /// </summary>
    public void SetItemQuality(CItemData item)
    {
        GameObjectOperator.SetGameObjectUnActive(m_EquipBord);
        if (m_BackGround == null)
        {
            m_BackGround = gameObject.GetComponentInChildren<UISprite>();
        }

        if (m_BackGround == null)
        {
            return;
        }

        int quality = 0;
        if (IsShowItemQuality && item != null)
        {
            if (item.GetFunction() == (int)CItemFuncType.E_FUNC_TYPE_EQUIPMENT ||
            item.GetFunction() == (int)CItemFuncType.E_FUNC_TYPE_GEM ||
            item.GetFunction() == (int)CItemFuncType.E_FUNC_TYPE_SOUL_T)
            {
                if ((quality = item.GetQuality()) >= 3)
                {
                    if (m_ItemQualityBorderPrefab == null)
                    {
                        MakeBorderPrefab();
                    }

                    if (IsShowParticle)
                    {
                        MakeGoodEquipParticle(item);
                    }

                    // The border is cloned once per cell, scaled to the background and then
                    // reused. Only its colour changes between items.
                    if (m_EquipBord == null && m_ItemQualityBorderPrefab != null)
                    {
                        GameObject borderGo = NGUITools.AddChild(gameObject, m_ItemQualityBorderPrefab);
                        borderGo.transform.localScale = m_BackGround.transform.localScale;
                        m_EquipBord = borderGo.GetComponent<UISlicedSprite>();
                    }

                    if (m_EquipBord != null) m_EquipBord.color = CItemData.QualityColors[quality];


                    GameObjectOperator.SetGameObjectActive(m_EquipBord);
                }
                else
                {
                    SetOrgSprite(m_BackGround);
                    if (m_Particle != null)
                    {
                        m_Particle.SetActive(false);
                    }
                }
            }
            else
            {
                SetOrgSprite(m_BackGround);
                if (m_Particle != null)
                {
                    m_Particle.SetActive(false);
                }
            }

        }
        else
        {
            SetOrgSprite(m_BackGround);
            if (m_Particle != null)
            {
                m_Particle.SetActive(false);
            }
            
        }
    }

    /// <summary>
    /// Shop version: it uses the first child UISprite each time and builds the border directly with
    /// AddWidget rather than from the shared template. It adds no particle.
    /// </summary>
    public void SetShopItemQuality(CItemData item)
    {
        GameObjectOperator.SetGameObjectUnActive(m_EquipBord);

        UISprite sprite = gameObject.GetComponentInChildren<UISprite>();
        if (sprite == null)
        {
            return;
        }

        if (item != null)
        {
            if (item.GetQuality() >= 3)
            {

                if (m_EquipBord != null)
                {
                    GameObjectOperator.SetGameObjectActive(m_EquipBord);
                }
                else
                {
                    m_EquipBord = NGUITools.AddWidget<UISlicedSprite>(gameObject, sprite.transform.localScale);
                    m_EquipBord.atlas = sprite.atlas;

                    

                }
                m_EquipBord.spriteName = "casing_92_s_gray";
                m_EquipBord.color = CItemData.QualityColors[item.GetQuality()];
            }
            else
            {
                SetOrgSprite(sprite);
            }
        }
        else
        {
            SetOrgSprite(sprite);
        }
    }

    /// <summary>
    /// Loads the base atlas from Resources on each call, sets the plain background sprite and
    /// applies BackgroundAlpha to the colour's alpha.
    /// </summary>
    private void SetOrgSprite(UISprite sprite)
    {
        GameObject atlasObj = Resources.Load("NewUI/NewUIAtlas/HeroBit32/HeroNewBase/HeroNewBaseUI") as GameObject;
        sprite.atlas = atlasObj.GetComponent<UIAtlas>();
        sprite.spriteName = "littlecasing";

        Color col = sprite.color;
        col.a = BackgroundAlpha;
        sprite.color = col;
    }

    /// <summary>
    /// Tints the first child UITexture, inactive ones included. It is reset to white, then set red
    /// for equipment or ghost items whose CheckRoleType fails. A null item leaves it white, which
    /// is how ClearItemInfo removes the mask.
    /// </summary>
    public virtual void SetUseMask(CItemData item)
    {
        UITexture[] textureArr = gameObject.GetComponentsInChildren<UITexture>(true);
        if (textureArr == null || textureArr.Length < 1)
        {
            return;
        }

        UITexture texture = textureArr[0];
        if (texture != null)
        {
            texture.color = Color.white;
        }


        if (item != null)
        {
            if ((item.GetFunction() == (int)CItemFuncType.E_FUNC_TYPE_EQUIPMENT || item.GetFunction() == (int)CItemFuncType.E_FUNC_TYPE_GHOST) && !item.CheckRoleType() && texture != null)
            {
                texture.color = Color.red;
            }
        }
    }

    /// <summary>
    /// Paired with the subscription in OnEnable, so only enabled cells react to RefreshEquipInfo.
    /// </summary>
    protected void OnDisable()
    {
        Singleton<Client>.Instance.RefreshEquipInfo -= RefreshEquipInfo;
    }

    /// <summary>
    /// Redraws from wk on each enable, because SetEquipInfo skips work while the cell is inactive.
    /// Background alpha is then set to BackgroundAlpha.
    /// </summary>
    protected virtual void OnEnable()
    {
        Singleton<Client>.Instance.RefreshEquipInfo += RefreshEquipInfo;
        if (wk != null)
        {
            SetItemData(wk as CItemData);
        }
        else
        {
            SetItemData(null);
        }

        if(m_BackGround == null)
        {
            m_BackGround = gameObject.GetComponentInChildren<UISprite>();
        }

        Color col = m_BackGround.color;
        col.a = BackgroundAlpha;
        m_BackGround.color = col;

        //新增  装备情况
        if (CheckIfSetEquipInfo()) MakeEquipInfoGameObject();
    }

}
