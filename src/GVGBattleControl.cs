/*
 * Forwards each Unity lifecycle message to GangBattleControl so its setup and teardown still run.
 */
using UnityEngine;

public class GVGBattleControl : GangBattleControl
{
	void Awake()
	{
		base.Awake();
	}

	void OnDestroy()
	{
		base.OnDestroy();
	}

	void Start()
	{
		base.Start();
	}

	void LateUpdate()
	{
		base.LateUpdate();
	}
}
