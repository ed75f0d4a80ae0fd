/*
 * Replaces the avatar's animation with the clip for a given level, played as "stand".
 */
using UnityEngine;
using EasyMotion2D;
public class AngelAvatar : MonoBehaviour
{
    public SpriteAnimationClip[] Level_clip;
    public SpriteAnimation target_animation;

    SpriteAnimationClip m_RenderClip;

    public void SetLevel(int level)
    {
        target_animation.Clear();
        // The level must be a valid index into Level_clip, or this throws.
        m_RenderClip = SpriteAnimationClip.Duplicate(Level_clip[level], true);
        target_animation.AddClip(m_RenderClip, "stand");
        target_animation.Play("stand");
    }
}
