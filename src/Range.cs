/*
 * Holds two integer bounds, left and right, set by the constructor.
 */
using System;
using UnityEngine;
using net_protocol;

public class Range
{
    public int left;
    public int right;
    public Range(int _left, int _right)
    {
        left = _left;
        right = _right;
    }
}
