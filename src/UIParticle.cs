using UnityEngine;

/// <summary>
/// A particle effect shown among the UI widgets, drawn at depth; Play starts every particle system
/// under it again.
/// </summary>
public class UIParticle : MonoBehaviour
{
    public int depth = 0;

    public void Play()
    {
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.Play();
        }
    }
}
