/*
 * Supplies the orange bag controller type to the shared bag loader.
 */
using UnityEngine;

class OrangeBagLoader :BaseBagLoader
{
	protected override System.Type GetBagControllerComponentType()
	{
		return typeof(OrangeBagController);
	}
}
