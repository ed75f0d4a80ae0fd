/*
 * Holds the roulette score and level awards; UpdateAwardStatus marks every award of a level with
 * status 2.
 */
using System.Collections.Generic;
using net_protocol;

public class RouletteManager
{
	public int MyScore = 0;
	public List<S2CRouletteLevelAwards> awardList;

	public void UpdateAwardStatus(int level)
	{
		if (awardList != null) {
			foreach (S2CRouletteLevelAwards award in awardList) {
				if (award.level == level) {
					award.status = 2;
				}
			}
		}
	}
}
