using System.Collections.Generic;
using net_protocol;

/// <summary>
/// The role's magic rings: the list the server sends when the ring panel opens, kept up to date by
/// the ring handlers, and the ring the panel has selected.
/// </summary>
public class MagicRingMgr
{
    public List<PBRing> ring_list = new List<PBRing>();

    /// <summary>
    /// The ring slot the panel shows; sent with every ring request.
    /// </summary>
    public int ringType = 0;

    /// <summary>
    /// 1-based position of the selected ring in SelectRingList, which is also its ring id.
    /// </summary>
    public int mCurSelectRingIndex = 1;
    public string mCurSelectRingPath = string.Empty;

    /// <summary>
    /// Whether spending diamonds on an upgrade asks first.
    /// </summary>
    public bool showDiamondUpTipsDialog = true;

    public MagicRingMgr()
    {
        Singleton<Client>.Instance.EnterMagicRingPanel += OnEnterMagicRingPanel;
    }

    private void OnEnterMagicRingPanel(S2CRingInfo data)
    {
        ring_list = data.ring_list != null ? new List<PBRing>(data.ring_list) : new List<PBRing>();
    }

    /// <summary>
    /// The rings of the shown slot, by ring id.
    /// </summary>
    public List<PBRing> SelectRingList()
    {
        List<PBRing> rings = new List<PBRing>();
        foreach (PBRing ring in ring_list)
        {
            if (ring.slot == ringType)
            {
                rings.Add(ring);
            }
        }
        rings.Sort((a, b) => a.id.CompareTo(b.id));
        return rings;
    }

    /// <summary>
    /// The text in the colour of the ring (the Ring table's Color column); plain when the ring has
    /// no colour.
    /// </summary>
    public string GetCorrespondByType(int ringIndex, string text)
    {
        string color = CDataMgr.Ring != null ? CDataMgr.Ring.GetData<string>(ringIndex, WDB_Ring.Color) : null;
        return string.IsNullOrEmpty(color) ? text : ColorOperation.MakeColorStr(color, text);
    }

    /// <summary>
    /// Item id of the elite fragment that ring upgrades use (the Ring_config table's first row).
    /// </summary>
    public int GetElitFrageID()
    {
        return CDataMgr.Ring_config != null ? CDataMgr.Ring_config.GetData<int>(1, WDB_Ring_Config.ItemID) : 0;
    }
}
