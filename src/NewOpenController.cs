/*
 * Holds references to a target sprite and its name label, and has no behaviour of its own.
 */
using UnityEngine;

public class NewOpenController : MonoBehaviour {

    public UISprite mTarget;
    public UILabel mTargetName;
}
