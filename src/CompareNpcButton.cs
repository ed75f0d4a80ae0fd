/*
 * Compares two GameHallBtn objects for non-generic sorting by the world y position of each one's
 * Target transform, so an ascending sort puts lower buttons first.
 */
using System.Collections.Generic;
using System.Collections;

public class CompareNpcButton : IComparer
{
	int IComparer.Compare(object arg0, object arg1)
	{
		// Stays 0 when the y values are equal or either is NaN, since no branch then matches.
		int resultCompare = 0;
		GameHallBtn leftBtn = (GameHallBtn)arg0;
		GameHallBtn rightBtn = (GameHallBtn)arg1;

		if (leftBtn.Target.transform.position.y == rightBtn.Target.transform.position.y)
		{
			resultCompare = 0;
		}
		else if (leftBtn.Target.transform.position.y > rightBtn.Target.transform.position.y)
		{
			resultCompare = 1;
		}
		else if (leftBtn.Target.transform.position.y < rightBtn.Target.transform.position.y)
		{
			resultCompare = -1;
		}

		return resultCompare;
	}

}
