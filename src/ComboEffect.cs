/*
 * Displays a combo counter. Play(0) hides it and restores the position saved in Awake. Play(1)
 * starts the Animation component. Higher counts restart the timer directly, and AnimationEnd
 * restarts it as well. Update uses the timer to hold the number enlarged for PauseMaxTime, then
 * shrinks it back toward normal size.
 */
using UnityEngine;
using EasyMotion2D;

[RequireComponent(typeof(Animation))]
public class ComboEffect : MonoBehaviour
{
    public float					m_fTime = 0.5f;
    public float					m_fScale = 0.05f;
    public BitmapFontTextRenderer m_NumRenderer;
    public BitmapFontTextRenderer m_TextRenderer;

    /// <summary>
    /// Starts at 1 so that no pulse has begun before the first Play.
    /// </summary>
    private float					fCurrentTime = 1f;
    public float PauseMaxTime;
    private Vector3 mSavedBeginPos;
    public void Play(int comboNum)
    {
        if (comboNum == 0)
        {
            // Restores the starting position saved in Awake.
            gameObject.transform.position = mSavedBeginPos;
            gameObject.SetActive(false);
            m_NumRenderer.visible = false;
            m_TextRenderer.visible = false;
            fCurrentTime = 1;
        }
        else
        {
            gameObject.SetActive(true);
            if (comboNum == 1)
            {
                animation.Play();
            }
            else
            {
                fCurrentTime = 0;
            }
            m_NumRenderer.visible = true;
            m_NumRenderer.text = comboNum.ToString();
            m_TextRenderer.visible = true;
        }
    }
    void AnimationEnd()
    {
        fCurrentTime = 0;
    }
    void Update()
    {
        fCurrentTime += Time.deltaTime;
        if (fCurrentTime < PauseMaxTime)
        {
            m_NumRenderer.scaleFactor = 1 + m_fScale;
        }
        else if (fCurrentTime < m_fTime + PauseMaxTime)
        {
            // The scale shrinks linearly toward 1 at m_fTime + PauseMaxTime. With m_fTime 0.5,
            // PauseMaxTime 0.5 and m_fScale 0.05, it is 1.025 at t = 0.5 and nears 1 at t = 1.
            // After that the scale is no longer changed.
            float rate = 1 + (1 - (fCurrentTime / (m_fTime + PauseMaxTime))) * m_fScale;
            m_NumRenderer.scaleFactor = rate;

        }
    }

    void Awake()
    {
        mSavedBeginPos = transform.position;
    }
    /// <summary>
    /// Clears and destroys both renderer objects, nulling the references, then destroys this
    /// object.
    /// </summary>
    public void DestroyAll()
    {
        if (m_NumRenderer != null)
        {
            m_NumRenderer.Clear();
            GameObject.Destroy(m_NumRenderer.gameObject);
            m_NumRenderer = null;
        }

        if (m_TextRenderer != null)
        {
            m_TextRenderer.Clear();
            GameObject.Destroy(m_TextRenderer.gameObject);
            m_TextRenderer = null;
        }

        GameObject.Destroy(gameObject);
    }
}
