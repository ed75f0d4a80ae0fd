using EasyMotion2D;

/// <summary>
/// State of one sprite effect while it plays; fCurrentTime advances towards fLength and Working
/// marks the node active.
/// </summary>
public class EffectNode
{
  public float fCurrentTime = 0.0f;
  public float fLength = 0.0f;
  public int EffectId = 0;
  public string strAnimationName = string.Empty;
  public SpriteRenderer renderer = (SpriteRenderer) null;
  public string BindAnimCompName = (string) null;
  public float fOffsetX = 0.0f;
  public float fOffsetY = 0.0f;
  public SpriteAnimation animation = (SpriteAnimation) null;
  public EffectControl CEffect = (EffectControl) null;
  public bool Working = false;
}
