/*
 * Plain fields naming a particle effect, its bone, layer and colour gradient.
 */
using UnityEngine;

public class EquipGroupParticle
{
    public string ParticleEffect;
    public string ParticleBone;
    public int ParticleLayer;
    public string ParticleColorGradient;
}
