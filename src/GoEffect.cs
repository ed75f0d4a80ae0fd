/*
 * Shows a bitmap-font effect near the top of the 2D camera view while its animation plays, and
 * hides it once the animation ends.
 */
using UnityEngine;
using EasyMotion2D;

public class GoEffect : MonoBehaviour
{
    public BitmapFontTextRenderer BitmapRenderer;
    public Camera2D Camera;
    public Animation Anim;
    public bool Working = false;

    public void Play()
    {
        gameObject.SetActive(true);
        BitmapRenderer.visible = true;
        Anim.Play();
        Working = true;
        Vector3 position = transform.position;
        // Places it 70 units below the camera's y plus half its screenHeight, keeping x and z.
        position.y = Camera.transform.position.y + Camera.screenHeight / 2 - 70;
        transform.position = position;
    }

    public void Stop()
    {
        gameObject.SetActive(false);
        BitmapRenderer.visible = false;
        Anim.Stop();
        Working = false;
    }

    private void Update()
    {
        // Hides the object but leaves Working true; only Stop clears it.
        if (!Anim.isPlaying)
        {
            BitmapRenderer.visible = false;
            gameObject.SetActive(false);
        }

    }
}
