/*
 * Splits a string into a list on commas or on semicolons; empty fields are kept, so "a,,b" gives
 * three items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StringParser{

    public static List<string> ParseCommaSymbol(string str)
    {
        string[] array = str.Split(',');
        return new List<string>(array);
    }

    public static List<string> ParseSemicolonSymbol(string str)
    {
        string[] array = str.Split(';');
        return new List<string>(array);
    }
}
