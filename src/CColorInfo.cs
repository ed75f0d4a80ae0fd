/*
 * Plain holder pairing a name string with a Unity Color.
 */
using UnityEngine;
public class CColorInfo
{

    public CColorInfo(string _name, Color _color)
    {
        name = _name;
        color = _color;
    }
    public string name;
    public Color color;
}
