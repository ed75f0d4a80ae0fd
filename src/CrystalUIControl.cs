/*
 * Switches the crystal panel between its crystal view, which also shows the bag page, and its
 * hardening view, and fills or hides the help tips box with text looked up from CDataMgr.
 */
using UnityEngine;

public class CrystalUIControl : MonoBehaviour
    {
        public GameObject crystal;

        public GameObject hardening;

        public GameObject bagPageControl;

        public GameObject helpTips;
        public UILabel helpTipsLbl;
        public UILabel helpTitleLbl;
        void OnViewCrystal()
        {
            crystal.SetActive(true);
            bagPageControl.SetActive(true);
            hardening.SetActive(false);
        }

        /// <summary>
        /// Only crystal and hardening are swapped here, so bagPageControl keeps whatever state the
        /// crystal view left it in.
        /// </summary>
        void OnViewHardening()
        {
            crystal.SetActive(false);
            hardening.SetActive(true);
        }

        void OnClickTips()
        {
            helpTips.gameObject.SetActive(false);
        }

        void OnTipsLbl()
        {
            // The two help texts are joined with a newline, so they show as two lines in the one
            // label.
            helpTipsLbl.text = CDataMgr.GetText(EClientText.E_CT_10608) + "\n" + CDataMgr.GetText(10620);
            helpTitleLbl.text = CDataMgr.GetText(EClientText.E_CT_7103);
        }
    }
