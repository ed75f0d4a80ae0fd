/*
 * On click, requests wing data when bOpen is set, otherwise quits the wing scene.
 */
using UnityEngine;

public class WingEnterNotify: MonoBehaviour {
    public bool bOpen;
	void OnClick()
	{
		if(bOpen)
		{
			Client.NetWork.SendNetEmptyMessage (NetOpcodes_C2SEnum.C2S_WING_GET_DATA);
		}
		else
		{
			Client.WingMgr.QuitWingScene();
		}
	}
}
