using UnityEngine;

/// <summary>
/// A button of the lose screen: what choosing it does.
/// </summary>
public class LoseOperateController : MonoBehaviour
{
    public ELoseOperateType type = ELoseOperateType.EXIT;
}
