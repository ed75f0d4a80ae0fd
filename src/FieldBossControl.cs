/*
 * Sends a field boss's nonzero life value to the server, with no boss id attached.
 */
using UnityEngine;

public class FieldBossControl : MonoBehaviour
{
    public UnderAttackControl UnderAttackControl;

    private void OnLifeChanged(object obj)
    {
        int life = (int)obj;
        // Zero life is skipped, so no message goes out for it.
        if (0 != life)
        {
            //发送给服务器战斗结果
            CClientSendMessage.SendFieldBossUnderAttack((int)obj);
        }
    }
}
