/*
 * Comparers for sorting protocol records in descending order. Gangs go by level, with member count
 * breaking ties. Members go by online, then position, then total contribution, then combat power.
 * Each cast throws if it gets an object of another type.
 */
using System.Collections;
using UnityEngine;
using net_protocol;

public class GangCompare : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        PBGang one = (PBGang)arg0;
        PBGang two = (PBGang)arg1;

        // The arguments are swapped so that the larger value sorts first; gangs of equal level
        // fall back to member count.
        int result = two.gang_level.CompareTo(one.gang_level);

        if (result == 0)
        {
            return two.member_num.CompareTo(one.member_num);
        }
        else
        {
            return result;
        }
    }
}

public class GangMemberCompare : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        PBGangMember one = (PBGangMember)arg0;
        PBGangMember two = (PBGangMember)arg1;

        // Each key is only consulted when all earlier keys are equal, again with swapped arguments
        // for descending order.
        int result = two.online.CompareTo(one.online);
        if (result == 0)
        {
            result = two.gang_position.CompareTo(one.gang_position);

            if (result == 0)
            {
                result = two.gang_contribution_aggregate.CompareTo(one.gang_contribution_aggregate);

                if (result == 0)
                {
                    return two.combat_power.CompareTo(one.combat_power);
                }
                else
                {
                    return result;
                }
            }
            else
            {
                return result;
            }
        }
        else
        {
            return result;
        }
    }
}
