using UnityEngine;

/// <summary>
/// One queued action of ActionControl: stand, move, attack, skill move or skill stand (the
/// Command_* types).
/// </summary>
public class ModelCommand
{
    public int type;
    public string action;
    public Vector3 direction;
    public float xSpeed;
    public float ySpeed;
    public Point stop_point;
    public int move_type;
    public int attack_type;
    public int SkillMoveType;
    public bool CanTurnBackWhenSkillMove = true;
}
