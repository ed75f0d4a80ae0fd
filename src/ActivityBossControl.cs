/*
 * Sends the boss's id and its new life value to the server whenever the life is nonzero.
 */
using UnityEngine;

public class ActivityBossControl : MonoBehaviour
{
    public UnderAttackControl UnderAttackControl;

    private void OnLifeChanged(object obj)
    {
        // The cast throws if obj is not a boxed int.
        int life = (int)obj;
        if (0 != life)
        {
            CClientSendMessage.SendActivityBossUnderAttack(UnderAttackControl.Data.Id, life);
        }
    }
}
