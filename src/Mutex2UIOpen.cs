/// <summary>
/// 仅包含两个可开启界面
/// </summary>

using UnityEngine;

/// <summary>
/// Serializable so both GameObject fields can be assigned in the Inspector.
/// </summary>
[System.Serializable]
public class Mutex2UIOpen
{
    public GameObject M_A;
    public GameObject M_B;
}
