/*
 * Plain data holder for one damage number's object, renderer, timers and type.
 */
using UnityEngine;
using EasyMotion2D;

public class DamageNum
{
    public GameObject obj;
    public BitmapFontTextRenderer renderer;
    public float fCurrentTime;
    public float WaitTimeAfterScale;
    public DamageEffectType EffectType;
}
