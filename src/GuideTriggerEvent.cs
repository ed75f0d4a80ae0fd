/*
 * Holds guide trigger data that sorts by priority.
 */
using System;
using UnityEngine;
using net_protocol;

public class GuideTriggerEvent : IComparable
{
    public GuideTrigger type;
    public int priority;

    public int guidehintid;
    public string param1;
    public string param2;

    public GuideTriggerEvent ()
	{
	}

    /// <summary>
    /// The order is reversed, so higher priority sorts first.
    /// </summary>
    int IComparable.CompareTo(System.Object obj)
    {
        GuideTriggerEvent theOther = obj as GuideTriggerEvent;
        if (priority > theOther.priority)
            return -1;
        if (priority < theOther.priority)
            return 1;
        return 0;
    }
}
