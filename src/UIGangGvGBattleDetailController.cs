/*
 * Shows the friend and enemy battle detail labels and hides each label whose text is exactly
 * string.Empty; a null text does not equal string.Empty, so its label stays active.
 */
using UnityEngine;

public class UIGangGvGBattleDetailController : MonoBehaviour
{
    public UILabel mFriendBattleDetail;
    public UILabel mEnemyBattleDetail;

    public void RefreshBattleDetail(string friendLbl, string enemyLbl)
    {
        if (friendLbl == string.Empty)
        {
            mFriendBattleDetail.gameObject.SetActive(false);
        }
        else
        {
            mFriendBattleDetail.gameObject.SetActive(true);
            mFriendBattleDetail.text = friendLbl;
        }

        if (enemyLbl == string.Empty)
        {
            mEnemyBattleDetail.gameObject.SetActive(false);
        }
        else
        {
            mEnemyBattleDetail.gameObject.SetActive(true);
            mEnemyBattleDetail.text = enemyLbl;
        }
    }
}
