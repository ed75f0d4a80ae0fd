/*
 * Holds a tarot card's cell object, group, item id and exchanged flag. SetActive stores the flag
 * and tints the logo dark grey when exchanged and full colour otherwise.
 */
using UnityEngine;

public class Tarot
{
    private static Color disable_color = new Color(0.25f, 0.25f, 0.25f, 1f);
    private static Color normal_color = new Color(1, 1, 1, 1);

    public GameObject CellGo;
    public int Group;
    public int ItemId;
    /// <summary>
    /// Starts true, so a card counts as exchanged until it is set otherwise.
    /// </summary>
    public bool bExchange = true;

    public void SetActive(bool bchanged)
    {
        bExchange = bchanged;

        TaLuoCellController cell = CellGo.GetComponent<TaLuoCellController>();
        if (cell != null)
        {
            if (bExchange)
            {
                cell.ItemLogo.color = disable_color;
            }
            else
            {
                cell.ItemLogo.color = normal_color;
            }
        }
    }
}
