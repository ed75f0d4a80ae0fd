/*
 * Shows a quality-colored background for the stone embedded in the equip-bag slot given by
 * equipId, hidden when the slot is empty or holds no stone. The sprite list is built in Awake, and
 * the view refreshes on enable and on each stone-embed event; the handler is removed on destroy.
 */
using UnityEngine;
using System.Collections;


public class StoneUI : MonoBehaviour
{
    public int equipId;    //装备ID

    public UISprite background;

    ArrayList mSpriteNames = new ArrayList();

    void Awake()
    {
        Init();
        Singleton<Client>.Instance.stoneEmbed += new Client.OnStoneEmbed(stoneEmbed);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.stoneEmbed -= new Client.OnStoneEmbed(stoneEmbed);
    }

    void OnEnable()
    {
        refreshStone();
    }

    void refreshStone()
    {
        CItem equip = Client.Inventory.GetEquipBag().LookItem(equipId);
        if (equip != null)
        {

            int crystalId = equip.Mutable.StoneID;
            if (crystalId != 0)
            {
                WDBSheetLine data = CDataMgr.Enchant_Power.GetData(crystalId);
                if (data != null)
                {
                    int quality = data.GetData<int>(WDB_Enchant_Power.Quality);

                    // Quality counts from 1, so quality 3 selects green_st; if the table row is
                    // missing, the background keeps its previous state.
                    background.spriteName = mSpriteNames[quality - 1] as string;
                    background.enabled = true;
                }
            }
            else
                background.enabled = false;
        }
        else
        {
            background.enabled = false;
        }
    }

    void Init()
    {
        mSpriteNames.Add("gray_st");
        mSpriteNames.Add("white_st");
        mSpriteNames.Add("green_st");
        mSpriteNames.Add("blue_st");
        mSpriteNames.Add("purple_st");
        mSpriteNames.Add("orange_st");
        mSpriteNames.Add("red_st");
        mSpriteNames.Add("gold_st");
    }


    void stoneEmbed(CItem item)
    {
        refreshStone();
    }
}
