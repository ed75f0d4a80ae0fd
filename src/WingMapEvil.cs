/*
 * Shows one hell stage on the wing map and reports clicks on it. SetData stores the click callback
 * and draws the stage through RefresfData, which can be called again alone to redraw with new
 * stage data; OnClick passes the current stage to the stored callback.
 */
using UnityEngine;

public class WingMapEvil : MonoBehaviour
{
    public delegate void OnMapEvilHandle(St_WingMapBatt batt);
    private OnMapEvilHandle MapEvilHandle;

    public UITexture Sprite;

    private St_WingMapBatt mCurEvil = null;
    public St_WingMapBatt CurEvil { get { return mCurEvil; } }

    public void SetData(St_WingMapBatt batt, OnMapEvilHandle handle)
    {
        MapEvilHandle = handle;
        
        RefresfData(batt);
    }

    public void RefresfData(St_WingMapBatt batt)
    {
        mCurEvil = batt;

        // A new material is built on every refresh, and the texture is loaded by the stage's
        // SpName from the WingTex folder.
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        Material material = new Material(shader);
        Sprite.material = material;
        Sprite.material.mainTexture = Sprite.AysnLoadTex("Textures/UITexture/WingTex/" + mCurEvil.SpName, ".png");
        Sprite.depth = 10;
        Sprite.transform.localScale = batt.Scale;


        // Hidden stages drop their collider so clicks do not reach them; other states
        // turn it back on.
        if (mCurEvil.State == WingMapBattState.Hide)
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void OnClick()
    {
        if (MapEvilHandle != null)
        {
            MapEvilHandle(mCurEvil);
        }
    }
}
