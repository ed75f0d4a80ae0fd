/*
 * Drives the screen that combines fragments into one card. SetCombinePokerId creates a
 * PokerCombineManager, shows the card with its piece overlay and fills the fragment slots from the
 * manager's cost list. While enabled, manager events for cards and fragments refresh the slots,
 * and a combine result starts the Animator. The combine button checks each cost against held
 * fragments before sending the request. OnStopAnimation plays an effect, refreshes the slots and
 * shows a success prompt.
 */
using UnityEngine;
using table = net_protocol;
using System.Collections.Generic;

public class PokerCombineUIController : MonoBehaviour
{
    /// <summary>
    /// Base depth for slot textures; SetPokerTextureState drops it by 5 when the card reports no
    /// fragments.
    /// </summary>
    const int OrgDepth = 1025;
    private PokerCell mPokerCell;

    public PokerCombineItemCell[] RelicItemCells;

    public UILabel RelicNum;
    public UILabel NumLbl;

    private PokerCombineManager mCombineMgr;

    private Animator mCombineAnimator;

	void Start ()
    {
        //设置合成动画
        mCombineAnimator = GetComponent<Animator>();
        // Unity runs OnEnable before Start, so mPokerCell is already found here.
        mPokerCell.AddPokerPiece();
    }

    private void PlayCombineAnimation()
    {
        if (mCombineAnimator == null)
        {
            return;
        }
    }

    private void OnEnable()
    {
        Client.PokerMgr.OnPokerCombineResult += PokerCombineResult;
        Client.PokerMgr.OnPokerChange += PokerChange;
        Client.PokerMgr.OnPokerRelicChange += PokerRelicChange;
        // SetCombinePokerId and Start both use this, so the object must be enabled before either.
        mPokerCell = gameObject.GetComponentInChildren<PokerCell>();

    }

    //当某个牌改变时，改变框里面的数量
    private void PokerChange(table.PBPoker poker)
    {
        if (mCombineMgr == null)
        {
            return;
        }
        if (poker.pokerId == mCombineMgr.PokerId)
        {
            RefreshUI();
        }
    }

    //当某个牌碎片改变时，改变框里面的数量
    private void PokerRelicChange(table.PBPokerRelic relic)
    {
        if (mCombineMgr == null)
        {
            return;
        }
        // A temporary CItem maps the fragment id to its card id through Para1.
        CItem tempItem = new CItem(relic.pokerRelicId, 0);
        int relicPokerId = tempItem.GetPara1();
        if (relicPokerId == mCombineMgr.PokerId)
        {
            RefreshUI();
        }
    }

    private void OnDisable()
    {
        // Mirrors the OnEnable subscriptions, so a disabled or destroyed screen gets no manager
        // callbacks.
        Client.PokerMgr.OnPokerCombineResult -= PokerCombineResult;
        Client.PokerMgr.OnPokerChange -= PokerChange;
        Client.PokerMgr.OnPokerRelicChange -= PokerRelicChange;

    }

    private void PokerCombineResult()
    {
        if (mCombineMgr == null)
        {
            return;
        }
        // OnStopAnimation turns the Animator off again.
        mCombineAnimator.enabled = true;
    }
    
    public void SetCombinePokerId(int pokerId)
    {
        mCombineMgr = new PokerCombineManager(pokerId);
        mPokerCell.SetPokerInfo(pokerId, true);
        RefreshUI();
    }

    private void RefreshPiece(int para)
    {
        mPokerCell.RemovePokerPiece();
    }

    private void RefreshUI()
    {
        if (mCombineMgr == null)
        {
            return;
        }
        // Every slot is hidden first so that only the slots chosen below show.
        for (int i = 0; i < RelicItemCells.Length; i++)
        {
            RelicItemCells[i].SetGameObjectUnActive();
        }
        PokerModel pokerModel = new PokerModel(mCombineMgr.PokerId);
        List<ItemIdAndCount> itemList = mCombineMgr.GetPokerCombineCost();
        // Two costs go into slots 2 and 3, and four into slots 0, 1, 4 and 5, so at least six
        // slots are needed. Any other count shows every slot, fills the first ones in order and
        // passes null to the rest, which hides their count marker.
        if (itemList.Count == 2)
        {
            RelicItemCells[2].SetGameObjectActive();
            RelicItemCells[3].SetGameObjectActive();
            RelicItemCells[2].SetItem(new CItem(itemList[0].ItemId, Client.PokerMgr.GetRelicNum(itemList[0].ItemId)));
            RelicItemCells[3].SetItem(new CItem(itemList[1].ItemId, Client.PokerMgr.GetRelicNum(itemList[1].ItemId)));
        }
        else if (itemList.Count == 4)
        {
            RelicItemCells[0].SetGameObjectActive();
            RelicItemCells[1].SetGameObjectActive();
            RelicItemCells[4].SetGameObjectActive();
            RelicItemCells[5].SetGameObjectActive();
            RelicItemCells[0].SetItem(new CItem(itemList[0].ItemId, Client.PokerMgr.GetRelicNum(itemList[0].ItemId)));
            RelicItemCells[1].SetItem(new CItem(itemList[1].ItemId, Client.PokerMgr.GetRelicNum(itemList[1].ItemId)));
            RelicItemCells[4].SetItem(new CItem(itemList[2].ItemId, Client.PokerMgr.GetRelicNum(itemList[2].ItemId)));
            RelicItemCells[5].SetItem(new CItem(itemList[3].ItemId, Client.PokerMgr.GetRelicNum(itemList[3].ItemId)));
        }
        else
        {
            for (int i = 0; i < RelicItemCells.Length; i++)
            {
                RelicItemCells[i].SetGameObjectActive();
                if (i < itemList.Count)
                {
                    RelicItemCells[i].SetItem(new CItem(itemList[i].ItemId, Client.PokerMgr.GetRelicNum(itemList[i].ItemId)));
                }
                else
                {
                    RelicItemCells[i].SetItem(null);
                }
            }
        }
        int relicNum = pokerModel.GetRelicNum();
        RelicNum.text = relicNum.ToString();
        NumLbl.text = Client.PokerMgr.GetPokerNum(pokerModel.PokerId).ToString();
        // When the card reports no fragments, slot textures sit 5 below OrgDepth; otherwise they
        // return to OrgDepth.
        if (relicNum <= 0)
        {
            SetPokerTextureState(false);
        }
        else
        {
            SetPokerTextureState(true);
        }
    }

    private void SetPokerTextureState(bool up)
    {
        for (int i = 0; i < RelicItemCells.Length; i++)
        {
            UITexture texture = GameObjectOperator.GetComponentInChildren<UITexture>(RelicItemCells[i].gameObject);
            if (texture == null)
            {
                continue;
            }
            if (!up)
            {
                texture.depth = OrgDepth - 5;
            }
            else
            {
                texture.depth = OrgDepth;
            }
        }
    }

    private void OnStopAnimation(int param)
    {
        mCombineAnimator.enabled = false;
        GameObjectOperator.PlayGemCombineEffect(mPokerCell.gameObject, new Vector2(3f, 3f));
        RefreshUI();
        Client.DoTishiCentre(0, "合成成功！", 1);
    }

    private void OnCombineBtn()
    {
        if (mCombineMgr == null)
        {
            return;
        }
        List<ItemIdAndCount> itemList = mCombineMgr.GetPokerCombineCost();
        //检查消耗够不够
        for (int i = 0; i < itemList.Count; i++)
        {
            // The first cost not covered by held fragments shows a prompt and stops before any
            // request is sent.
            if (Client.PokerMgr.GetRelicNum(itemList[i].ItemId) < itemList[i].ItemCount)
            {
                Client.DoTishiCentre(0, "残片不足", 2);
                return;
            }
        }
        CClientSendMessage.SendPokerCombine(mCombineMgr.PokerId);
    }

    private void OnCancleBtn()
    {
        // Destroying the object also runs OnDisable, which removes the event handlers.
        Destroy(gameObject);
    }
}
