/*
 * Serializable pair of a description string and a UI GameObject.
 */
using UnityEngine;

[System.Serializable]
public class IndirectUIOpen
{
    public string description;
    public GameObject ui;
}
