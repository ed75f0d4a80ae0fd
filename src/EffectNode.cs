/*
 * Holds the state of one playing effect as public fields with no behaviour: timing, identifiers,
 * renderer, animation, offsets, controller and a working flag.
 */
using EasyMotion2D;

public class EffectNode
{
  public float fCurrentTime = 0.0f;
  public float fLength = 0.0f;
  public int EffectId = 0;
  public string strAnimationName = string.Empty;
  public SpriteRenderer renderer = null;
  public string BindAnimCompName = null;
  public float fOffsetX = 0.0f;
  public float fOffsetY = 0.0f;
  public SpriteAnimation animation = null;
  public EffectControl CEffect = null;
  public bool Working = false;
}
