using UnityEngine;

/// <summary>
/// The attack AttackControl has asked ActionControl to play, kept until its animation begins.
/// </summary>
public class ModelAttackCommand
{
    public delegate void DHandler(float dis, string state, Vector3 vdir);
    public delegate void DHandlerVoid();

    public string Action;
    public bool AttackCheck;
    public int AttackType;
    public int AttackStatus;
    public int EndEffectId;
    public int EmitterId;
    public int Level;
    public Vector3 Dir;
    public DHandler AttackStartHandler;
    public DHandlerVoid AttackEndHandler;
    public ModelBuffer Buffer1;
    public ModelBuffer Buffer2;
    public ModelBuffer Buffer3;

    public void ClearBuffers()
    {
        Buffer1 = null;
        Buffer2 = null;
        Buffer3 = null;
    }
}
