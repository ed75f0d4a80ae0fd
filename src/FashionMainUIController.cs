/*
 * Runs a tabbed fashion screen: enabling subscribes to the client's fashion update event, tags
 * each radio tab with its index, opens page 0 and shows owned/total combat. Tab clicks swap the
 * visible page and copy its index into a static field, and disabling unsubscribes and resets state
 * to -1.
 */
using UnityEngine;

    public class FashionMainUIController : MonoBehaviour
    {
        public GameObject[] UIPages;
        public UIRadioButton[] UIChangeTaps;
        public UILabel AllCombatLbl;
        /// <summary>
        /// -1 means no page is open, so the first OnRadioBtnClick(0) always switches.
        /// </summary>
        int currentOpenPage = -1;

        public static int CurSelectType = -1;

        void OnEnable()
        {
            Singleton<Client>.Instance.FashionUpdateEve += FashionUpdateEve;
            SetTopTaps();
            AllCombatLbl.text = CDataMgr.GetText(46220) + ColorOperation.MakeGreenColor(
                        FashionData.GetAllCombatWeHave() + "/" + FashionData.GetAllCombat());
        }

        void FashionUpdateEve(long roleId, int fashionId)
        {
            AllCombatLbl.text = CDataMgr.GetText(46220) + ColorOperation.MakeGreenColor(
                        FashionData.GetAllCombatWeHave() + "/" + FashionData.GetAllCombat());
        }

        private void SetTopTaps()
        {
            for (int i = 0; i < UIChangeTaps.Length; i++)
            {
                // OnRadioBtnClick casts this back to int, so it must stay an int matching the page
                // index.
                UIChangeTaps[i].user_data = i;
            }

            var layout = UIChangeTaps[0].transform.parent.GetComponent<UILineFlowLayout>();
            if (layout != null)
            {
                layout.mRefreshCount += 2;
            }
            OnRadioBtnClick(0);
            CurSelectType = currentOpenPage;
        }

        void OnDisable()
        {
            Singleton<Client>.Instance.FashionUpdateEve -= FashionUpdateEve;
            CurSelectType = -1;
            FashionData.TotalCombat = -1;
        }

        void OnRadioBtnClick(object obj)
        {
            int index = (int)obj;
            if (currentOpenPage != index)
            {
                // Skips hiding when nothing is open yet (-1).
                if (currentOpenPage < UIPages.Length && currentOpenPage >= 0)
                    UIPages[currentOpenPage].SetActive(false);
                currentOpenPage = index;
                CurSelectType = currentOpenPage;
                // An index past UIPages still becomes current but only logs, leaving no page
                // visible.
                if (index < UIPages.Length)
                    UIPages[index].SetActive(true);
                else
                    LKDebug.Log("RadioBtn out of index");
            }
        }
    }
