/*
 * Runs the magic box panel. Enabling it resets the controls, subscribes to the box events and asks
 * the server to open the box, and each reply reloads the slots from Client.MagicBoxManager.
 * Buttons send the add-diamond, clear, smelt and rearrange requests, and a smelt reply plays a
 * two-second effect over the result slot. Disabling unsubscribes and stops that effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class MagicBoxUIController : MonoBehaviour {

    public GameObject AddInputBtn ;
    public GameObject CancleBtn ;
    public UILabel Lbl_AddCount ;
    public GameObject[] Items;
    public GameObject ComposeItem ;
    public AudioClip ComposeClip ;
    public UILabel Lbl_AddBtn ;
    public GameObject RuleGo;
    public UITexture backGround;

    /// <summary>
    /// Subscribes before sending the open request, so the MagicBoxOpen reply reaches RefreshUI.
    /// </summary>
    void OnEnable()
    {
        InitUI();
        Singleton<Client>.Instance.MagicBoxOpen += OnMagicBoxOpen;
        Singleton<Client>.Instance.MagicItemDrag += OnMagicItemDrag;
        Singleton<Client>.Instance.MagicBoxAdd += OnMagicBoxAdd;
        Singleton<Client>.Instance.MagicBoxCompose += OnMagicBoxCompose;
        Client.NetWork.SendNetEmptyMessage( NetOpcodes_C2SEnum.C2S_PANDORABOX_OPEN );
    }

    /// <summary>
    /// Stopping by name matches the StartCoroutine("PlayEffect") call in OnMagicBoxCompose.
    /// </summary>
    void OnDisable()
    {
        Singleton<Client>.Instance.MagicBoxOpen -= OnMagicBoxOpen;
        Singleton<Client>.Instance.MagicItemDrag -= OnMagicItemDrag;
        Singleton<Client>.Instance.MagicBoxAdd -= OnMagicBoxAdd;
        Singleton<Client>.Instance.MagicBoxCompose -= OnMagicBoxCompose;
        StopCoroutine("PlayEffect");

    }

    void InitUI()
    {
        // A mismatch between Items and MagicBoxManager.ItemCount is only logged. RefreshUI indexes
        // Items up to ItemCount, so Items needs at least that many entries.
        if ( Items.Length != Client.MagicBoxManager.ItemCount )
        {
            Debug.Log(" data error !!! ");
        }
        Lbl_AddCount.gameObject.SetActive(false);
        AddInputBtn.SetActive(false);
        CancleBtn.SetActive(true);
        RuleGo.SetActive( false );
        backGround.material.mainTexture = backGround.AysnLoadTex("Textures/UITexture/MagicMox/magicbox", ".png");
    }

    /// <summary>
    /// Each slot gets its position and count. An itemId of 0 or less gives an empty cell; otherwise
    /// a CItem is built from the ID and the item string. Each cell's callback stores a dragged
    /// position in CurDragPos. The compose slot follows the same rule, and the diamond labels are
    /// refreshed last.
    /// </summary>
    void RefreshUI()
    {
        for ( int i = 0 ; i < Client.MagicBoxManager.ItemCount ; ++i )
        {
            int pos = Client.MagicBoxManager.MagicData[ i ].pos;
            int count = Client.MagicBoxManager.MagicData[ i ].count;
            if ( Client.MagicBoxManager.MagicData[ i ].itemId <= 0 )
            {
                Items[i].GetComponent<MagicBoxItemCell>().SetData(pos,
                   null, count, (pos2) =>
                   {
                       Client.MagicBoxManager.CurDragPos = pos2;
                   });
            }
            else
            {
                CItem item = new CItem();
                item.Init( Client.MagicBoxManager.MagicData[ i ].itemId , 0 , 0 , Client.MagicBoxManager.MagicData[ i ].itemStr , null );
                Items[ i ].GetComponent<MagicBoxItemCell>().SetData(pos,
                    item, count, (pos2) =>
                        {
                            Client.MagicBoxManager.CurDragPos = pos2;
                        } );
            }
        }
        if ( Client.MagicBoxManager.ComposeItemId <= 0 )
        {
            ComposeItem.GetComponent<MagicBoxItemCell>().SetData(null, Client.MagicBoxManager.ComposeItemCount);
        }
        else
        {
            CItem item = new CItem ();
            item.Init( Client.MagicBoxManager.ComposeItemId , 0 , 0 , Client.MagicBoxManager.ComposeStr , null );
            ComposeItem.GetComponent<MagicBoxItemCell>().SetData(item, Client.MagicBoxManager.ComposeItemCount);
        }
        SetDiomindLbl();
    }

    /// <summary>
    /// Button scales are reset to 1 first. When BShowDiomind is false, the add controls hide.
    /// </summary>
    void SetDiomindLbl()
    {
        AddInputBtn.transform.localScale = new Vector3(1f, 1f, 1f);
        CancleBtn.transform.localScale = new Vector3(1f, 1f, 1f);

        if (!Client.MagicBoxManager.BShowDiomind())
        {
            Lbl_AddCount.gameObject.SetActive(false);
            AddInputBtn.SetActive(false);
        }
        else
        if ( Client.VipMgr.CanOpenMagicbox() )
        { 
            AddInputBtn.SetActive(true);

            int bindNum = Client.MagicBoxManager.GetCostNum(Client.MagicBoxManager.AddTimes + 1);
            Lbl_AddBtn.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7193), bindNum);
            Lbl_AddCount.gameObject.SetActive(true);
            string diominStr = string.Format("[{0:s}]{1:s}{2:s}", "6fff21", Client.MagicBoxManager.AddDiomind.ToString(), "[-]");
            Lbl_AddCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7194), diominStr);
            if ( Client.MagicBoxManager.AddDiomind == 0 )
            {
                Lbl_AddCount.gameObject.SetActive( false );
            }
        }
    }
    void OnMagicBoxOpen()
    {
        RefreshUI();
    }
    void OnMagicItemDrag()
    {
        RefreshUI();
    }
    void OnMagicBoxAdd()
    {
        SetDiomindLbl();
    }


    /// <summary>
    /// The effect starts before the slots refresh; the sound volume comes from
    /// Helper.GetMusicEffectVal.
    /// </summary>
    void OnMagicBoxCompose()
    {
        StartCoroutine("PlayEffect");
        RefreshUI();
        NGUITools.PlaySound(ComposeClip, Helper.GetMusicEffectVal());
    }
    void OnAddInputBtn()
    {
        // The add-diamond request carries a value of 0.
        PBInt msg = new PBInt();
        msg.int_value = 0;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_PANDORABOX_ADD_DIAMOND, msg);
    }

    void OnCancleBtn()
    {
        //item_id = -1, 表示将当新item_i所在的pos处的宝石全部删除
        //pos = -1, 表示全部删除
        C2SPandoraBoxAddItem msg = new C2SPandoraBoxAddItem();
        msg.pos = -1;
        msg.item_id = -1;
        Client.NetWork.SendNetMessage<C2SPandoraBoxAddItem>(NetOpcodes_C2SEnum.C2S_PANDORABOX_CHANGE, msg);
    }

    /// <summary>
    /// When bShowTips is set, smelting waits until text 7198 is confirmed; the cancel path sends
    /// nothing.
    /// </summary>
    void OnComposeBtn()
    {
        if ( Client.MagicBoxManager.bShowTips )
        {
            MessageBox messageBox = new MessageBox();
            messageBox.Show(CDataMgr.GetText(EClientText.E_CT_7198), this.gameObject, () =>
            {
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PANDORABOX_SMELT);
            }, null);
        }
        else
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PANDORABOX_SMELT);
        }
    }

    /// <summary>
    /// Outside GameHall, this panel hides and the weapon list is shown in place, instead of loading
    /// the GodWeapon scene.
    /// </summary>
    void OnGhostGemBtn()
    {
        if ( Application.loadedLevelName == "GameHall" )
        {
            Singleton<Client>.Instance.AsyncLoadLevel( "GodWeapon" , EClientState.E_CS_GodWeapon );
        }
        else
        {
            gameObject.SetActive(false);
            Client.DoUINodeShow("WeaponListUI", true);


            WeaponController.Instance().PosReset();
            WeaponController.Instance().Visiable = true;
        }
    }

    /// <summary>
    /// Sends a rearrange request only when the inventory reports one is needed.
    /// </summary>
    void OnTrimBtn()
    {
        if ( Client.Inventory.NeedRearrange( BagUIController.UIBagEnum ) )
        {
            CClientSendMessage.SendInventoryRearrange( BagUIController.UIBagEnum );
        }
    }

    
    /// <summary>
    /// Clones the effect prefab, parents it beside ComposeItem at the same local position with unit
    /// scale, and destroys it after two seconds.
    /// </summary>
    IEnumerator PlayEffect()
    {
        GameObject gPrefab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
        Transform initTrans = gPrefab.transform;

        GameObject gObject = (GameObject)Instantiate(gPrefab, initTrans.position, initTrans.rotation);

        gObject.transform.parent = ComposeItem.transform.parent;
        gObject.transform.localScale = new Vector3(1, 1, 1);
        gObject.transform.localPosition = ComposeItem.transform.localPosition;

        yield return new WaitForSeconds(2);

        Destroy(gObject);
    }

    void OnRuleBtn()
    {
        RuleGo.SetActive( true );
    }

    void OnCloseRule()
    {
        RuleGo.SetActive( false );
    }

    void OnDestroy()
    {
        if ( backGround != null && backGround.material != null && backGround.material.mainTexture != null )
        {
            backGround = null;
        }
    }
}
