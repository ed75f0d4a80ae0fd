/*
 * Makes an attack effect follow another object: Init stores the target and two renderers, and
 * LateUpdate, which runs after Update each frame, repositions this object and copies the drawing
 * depth.
 */
using EasyMotion2D;
using UnityEngine;

public class CityAttackEffect : CityObject
{
    private GameObject Gobject = null;
    private SpriteRenderer Render = null;
    private SpriteRenderer AttackRender = null;

    private void OnDestroy()
    {
        Gobject = null;
        Render = null;
        AttackRender = null;
    }

    public void Init(GameObject go, SpriteRenderer render1, SpriteRenderer render2)
    {
        Gobject = go;
        Render = render1;
        AttackRender = render2;
    }

    private void LateUpdate()
    {
        if (Gobject != null)
        { 
            float x = Gobject.gameObject.transform.position.x;
            float y = Gobject.gameObject.transform.position.y;
            float z = Gobject.gameObject.transform.position.z;
            // Lifts y by 220: a target at (5, 10, 0) puts the effect at (5, 230, 0).
            gameObject.transform.position = new Vector3(x, y + 220, z);
            AttackRender.depth = Render.depth;
        }
    }

}
