/*
 * Displays one leaderboard row: SetData writes the rank number, name and damage as text, and Show
 * and Hide switch the row's own GameObject on or off.
 */
using UnityEngine;

public class GangBossRankItem : MonoBehaviour
{
    public UILabel rankIndex;
    public UILabel rankName;
    public UILabel rankDamage;

    public void SetData(int index, string name, int damage)
    {
        rankIndex.text = string.Format("{0}", index);
        rankName.text = name;
        rankDamage.text = string.Format("{0}", damage);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
