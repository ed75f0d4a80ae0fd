/*
 * Holds inspector-set references to a card's labels, sprite and description container.
 */
using UnityEngine;

public class UISummaryEncourageCard : MonoBehaviour {
    public UILabel CostLabel;
    public UILabel FreeLabel;
    public UILabel HintLabel;
    public UISprite DiamondSprite;
    public GameObject DescriptionContainer;
}
