/*
 * Enables this object's collider and sets the pressed colour of its child sprites only while at
 * least one ghost item is equipped. It re-checks on enable and whenever the client raises
 * EquipGhost. The handler ignores both event arguments and reads the current equip list instead.
 */
using UnityEngine;

public class GhostUIButtonDisable : MonoBehaviour {

    public Color ActiveColor;
    public GameObject SpriteParent;
    UISprite2color[] Sprites;

    void Awake() {
        Singleton<Client>.Instance.EquipGhost += DisableButton;
    }

    void OnDestroy() {
        Singleton<Client>.Instance.EquipGhost -= DisableButton;
    }

    void OnEnable() {

        // Passing true includes inactive children, so sprites that are hidden at this point still
        // get recoloured.
        Sprites = SpriteParent.GetComponentsInChildren<UISprite2color>(true);
        DisableButton(0, false);
    }

    public void DisableButton(long itemId, bool IsEquipOn) {

        bool IsActive = false;

        if (Client.GhostMar.CurEquipItemsID.Count > 0) {
            IsActive = true;
        }

        this.collider.enabled = IsActive;
        ChangeSprite(IsActive);
    }

    void ChangeSprite(bool IsActive) {

        for (int i = 0; i < Sprites.Length; i++) {
            
            if (IsActive) {
                Sprites[i].DownColor = ActiveColor;
            } else {
                Sprites[i].DownColor = Color.gray;
            }

            Sprites[i].MarkAsChanged();
        }
    }
}
