/*
 * A tween that moves no transform; each frame it writes an interpolated float into an
 * AchiType1Controller's current_type2.
 */
using UnityEngine;

public class FeintPostion : UITweener
{
    public float from;
    public float to;
    public AchiType1Controller achi_ctrl;
    protected override void OnUpdate( float factor )
    {
        // Linear blend between from and to: with from 0, to 4 and factor 0.25, current_type2
        // becomes 1.
        achi_ctrl.current_type2 = from * ( 1f - factor ) + to * factor;
    }

    static public FeintPostion Begin( AchiType1Controller go , float duration , float from , float to )
    {
        FeintPostion comp = UITweener.Begin< FeintPostion >( go.gameObject , duration );
        comp.from = from;
        comp.to = to;
        comp.achi_ctrl = go;
        return comp;
    }
}
