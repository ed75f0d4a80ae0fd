/*
 * Shows the runes set into the current weapon along with the weapon's large picture. On enable it
 * redraws the rune cells, at once if an object named BundleManagerObj exists or after 0.1 seconds
 * otherwise, then loads the weapon texture and subscribes to rune and resonance updates. Runes are
 * drawn by clearing every cell, then building one display item per rune slot of the weapon found
 * by mCurWeaponID and placing it in the cell whose Slot matches. A rune update redraws the cells
 * and, with flag 1, plays a merge effect over the weapon picture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuneRoleEquip : MonoBehaviour
{
    private const string mGhostTexPath = "Textures/UITexture/RuneWeapon/magicsoul";

    public UITexture Weapon_Tex;
    public RuneLayInItemCell[] EqipItem;

    public int PageID = 0;

    /// <summary>
    /// Item id of the weapon looked up through Client.ItemCollector; it stays -1 until SetCurEquip
    /// finds an equip.
    /// </summary>
    private long mCurWeaponID = -1;

    private Texture mTex;
    private void SetCurEquip()
    {
        CItem equip = null;
        if (PageID == 0)
        {
        }
        else if(PageID == 2)
        {
        }

        if (equip != null)
        {
            mCurWeaponID = equip.m_lItemID;
        }
    }

    private IEnumerator LateRefreshItem()
    {
        yield return new WaitForSeconds(0.1f);
        RefreshWeaponRune();
    }

    private void Refresh()
    {
        RefreshWeaponRune();
    }

    private void Start()
    {

        Refresh();
    }

    private void OnEnable()
    {
        SetCurEquip();
        GameObject gameObj = GameObject.Find("BundleManagerObj");

        if (gameObj != null)
        {
            RefreshWeaponRune();
        }
        else
        {
            StartCoroutine(LateRefreshItem());
        }
        RefreshWeaponTex();
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;
        Singleton<Client>.Instance.ResonanceLevel += OnResonanceLevel;
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;
        Singleton<Client>.Instance.ResonanceLevel -= OnResonanceLevel;
    }

    private void RefreshWeaponRune()
    {
        for (int i = 0; i < EqipItem.Length; ++i)
        {
            // Every cell is cleared first, so a slot the weapon lacks leaves its cell empty.
            EqipItem[i].Clear();
            EqipItem[i].InitStar(false);
        }
        CItem weapon = null;
        Client.ItemCollector.FindItem(mCurWeaponID, out weapon);
        if (weapon != null)
        {
            if (weapon.Rune_slots != null)
            {
                for (int i = 0; i < weapon.Rune_slots.Count; ++i)
                {
                    net_protocol.PBRuneSlot slot = weapon.Rune_slots[i];
               
                    RefreshWeaponRune(slot);
                }
            }
       
        }
    }

    private RuneLayInItemCell GetEquipItem(int slot)
    {
        RuneLayInItemCell cell = null;
        for (int i = 0; i < EqipItem.Length; ++i)
        {
            // Linear search on Slot that returns the first match, or null when no cell has that
            // slot, in which case that rune is not drawn.
            if(slot == EqipItem[i].Slot)
            {
                cell = EqipItem[i];
                break;
            }
        }
        return cell;
    }

    private void RefreshWeaponRune(net_protocol.PBRuneSlot Runeslot)
    {
        if (Runeslot == null)
            return;
        RuneLayInItemCell tmpWeapon = GetEquipItem(Runeslot.slot);
        if (tmpWeapon != null)
        {
            // The display item is built from the slot's rune_id and carries only this one slot, so
            // its equip-type tooltip describes just that rune.
            CItem runeItem = new CItem();
            runeItem.Init(Runeslot.rune_id, 0, 0, string.Empty, null);
            List<net_protocol.PBRuneSlot> Runes = new List<net_protocol.PBRuneSlot>();
            Runes.Add(Runeslot);
            runeItem.Rune_slots = Runes;
            runeItem.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Equip;
            runeItem.MutableRune.RuneType = 1;

            tmpWeapon.SetItemProto(runeItem);
        }
    }

    private void RefreshWeaponTex()
    {
        CItem weapon = null;
        Client.ItemCollector.FindItem(mCurWeaponID, out weapon);

        bool show = false;
        if (weapon != null)
        {
            int bag = InventoryFormula.GetBag(weapon.m_nSlot);
            // The picture is shown only when the weapon's slot maps to bag 8 or 5; a weapon in any
            // other bag leaves the texture as it was, while a weapon that is not found clears it.
            if (bag == 8
                || bag == 5)
            {
                show = true;
            }

            if (show)
            {
                string tex_path = null;

                WDBData itemtb = CDataMgr.Equip;
                int tid = weapon.GetID();
                WDBSheetLine line = itemtb.GetData(tid);
                if (line != null)
                {
                    tex_path = (string)line.GetData(CEquipTableField.WeaponBigICon);
                }

                // PageID 2 always uses the fixed ghost picture, replacing any path read from the
                // table.
                if (PageID == 2)
                {
                    tex_path = mGhostTexPath;
                }

                mTex = Weapon_Tex.AysnLoadTex(tex_path, ".png");

                // mainTexture is replaced only when the load returns a texture, so a null result
                // keeps the previous picture.
                if (mTex != null)
                {
                    Weapon_Tex.material.mainTexture = mTex;
                }
            }
        }
        else
        {
            Weapon_Tex.material.mainTexture = null;
        }
    }

    public void PlayEffect()
    {
        GameObject perfab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim",typeof(GameObject));
        Transform trans = perfab.transform;
        GameObject tempobj = (GameObject)GameObject.Instantiate(perfab, trans.position, trans.rotation);

        // The effect is parented beside the weapon texture at unit scale and moved to the
        // texture's local position so it plays over the picture.
        tempobj.transform.parent = Weapon_Tex.gameObject.transform.parent;
        tempobj.transform.localScale = new Vector3(1f, 1f, 1f);
        tempobj.transform.localPosition = Weapon_Tex.transform.localPosition;
    }

    private void OnResonanceLevel()
    {
        Refresh();
    }

    private void OnRuneUpdate(int flag)
    {
        //1新镶嵌符文播放特效
        RefreshWeaponRune();
        // Flag 1 marks a newly set rune; other flags only redraw.
        if (flag == 1)
        {
            PlayEffect();
        }

    }

    private void OnDestroy()
    {
        if (mTex != null)
            mTex = null;
    }
}
