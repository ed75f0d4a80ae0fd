/*
 * Builds and starts the flag animation from sixteen numbered sprite frames.
 */
using UnityEngine;
using System;

public class MapFlagAnimation : MonoBehaviour {
    public BoultAnimation m_FlagAni;
    public UISprite leftWing;
    public UISprite rightWing;
    public UISprite point;
    public UITexture m_MonsterTex;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < 16; ++i)
        {
            // d2 pads the index, so frames DMDG_00 to DMDG_15 are added in order.
            m_FlagAni.SetSpriteName(String.Format("DMDG_{0:d2}", i));
        }
        m_FlagAni.Play();
	}
}
