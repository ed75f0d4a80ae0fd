/*
 * Replaces whatever the sprite animation holds with a single clip and plays it. It then
 * recalculates the animation data and updates the render depth within the level's move range.
 */
using UnityEngine;
using EasyMotion2D;
public class PvsShowHeroController : MonoBehaviour
{

    public SpriteAnimation AnimComp;
    public GameObject UIHeadContainer;
    public UILabel NameLabel;
    public UILabel RankLabel;
    public UILabel ServerAreaLabel;

    public void PlayAnim(SpriteAnimationClip clip)
    {
        AnimComp.StopAll();
        AnimComp.Clear();
        AnimComp.AddClip(clip, clip.name);
        AnimComp.Play(clip.name);
        AnimComp.CalculateData();
        DepthRangeDefine.UpdateMovableObjectDepth(AnimComp.spriteRenderer, LevelMgr.gMoveRange);
    }
}
