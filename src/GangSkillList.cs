using UnityEngine;

/// <summary>
/// Empty Unity component; Start and Update hold no logic, so attaching it changes nothing.
/// </summary>
public class GangSkillList : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
