/*
 * Switches the angel screen from the main view to the bless panel. A click sets fusion mode, shows
 * the fusion controls and hides the lock and refresh buttons. On start, each one-shot flag that is
 * set on the angel manager opens a given bless page. Each flag is cleared as it is read, so its
 * page jump happens once.
 */
using UnityEngine;

public class AngelMainFusionBtn : MonoBehaviour {

		public AngelMainUI MainUI;

		public GameObject BlessUI;
		public GameObject BlessLeftObj;
		public GameObject FusionAllBtn;
		public GameObject LockBtn;
		public GameObject RefreshBtn;
		public GameObject FussionLeftObj;
	
		void OnClick()
		{
				// When AngelMgr is null, only a log line is written and the panel switch below
				// still runs.
				if (Client.AngelMgr != null)
					Client.AngelMgr.AngelType = AngelType.FusionEnum;
				else
				Debug.Log ("AngelMgr == null");
				// Effects spawned by the main view are destroyed before that view is deactivated.
				MainUI.DestroyEffects ();
				BlessUI.SetActive (true);
				MainUI.gameObject.SetActive (false);
				BlessLeftObj.SetActive (false);
				FusionAllBtn.SetActive (false);
				FussionLeftObj.SetActive (true);
				LockBtn.SetActive (false);
				RefreshBtn.SetActive (false);
		}

		void Start()
		{
				// The three checks are independent, so each flag that is set leads to its own
				// TurnPage call, in the order 2, 1, 3.
				if (Client.AngelMgr.IsOpenGodBag) {
						Client.AngelMgr.IsOpenGodBag = false;
						MainUI.DestroyEffects ();
						BlessUI.SetActive (true);
						MainUI.gameObject.SetActive (false);
						BlessUI.GetComponent<AngelBlessUI> ().TurnPage (2);
				}

				if (Client.AngelMgr.OpenMercenary) {
						Client.AngelMgr.OpenMercenary = false;
						MainUI.DestroyEffects ();
						BlessUI.SetActive (true);
						MainUI.gameObject.SetActive (false);
						BlessUI.GetComponent<AngelBlessUI> ().TurnPage (1);
				}
				if (Client.AngelMgr.IsOpenFairyBag) {
						Client.AngelMgr.IsOpenFairyBag = false;
						MainUI.DestroyEffects ();
						BlessUI.SetActive (true);
						MainUI.gameObject.SetActive (false);
						BlessUI.GetComponent<AngelBlessUI> ().TurnPage (3);
				}
		}

}
