/*
 * Holds inspector-set labels and sprites for one equipment display; no logic.
 */
using UnityEngine;

public class EquipInfo : MonoBehaviour 
{
    public UILabel m_LevelLbl;

    public UILabel m_UseLbl;

    public UISprite m_EquipSprite;

    public UISprite m_UpSprite;


}
