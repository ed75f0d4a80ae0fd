/*
 * Clicking this city object opens the soul dialog when SoulControl and its dialog exist and the
 * dialog is inactive.
 */
using UnityEngine;

public class SoulNpc : CityObject
{	
	private void OnClick()
	{
		if( SoulControl.GetSoulControl() != null
			&& SoulControl.GetSoulControl().SoulDialog != null
			&& !SoulControl.GetSoulControl().SoulDialog.active )
		{
			SoulControl.GetSoulControl().SoulDialog.SetActive( true ) ;
			return ;
		}
	}
}
