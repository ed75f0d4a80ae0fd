/*
 * Cell for the exchange's add-for-sale slot, built on EquipBaseItemCell. A click while wk is null
 * opens a common back bag driven by ExchangeMySellBagController. Otherwise the click shows a
 * tooltip with a change button, which reopens that bag, and a cancel button. The bag is created
 * once and kept in UpStarUIBag. SetItem shows BackAddIcon only while the item is null.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

    public class ExchangeAddSellItemCell : EquipBaseItemCell
    {

        public GameObject UpStarUIBag;

        public GameObject BackAddIcon;

        private static string BaseBagePrefabPath = "HeroCommon/CommonBackCloseBag";

        private static Vector3 BagPos = new Vector3(-158, 118.6f, -10);

        protected override void OnClick()
        {
            if (wk == null)
            {
                InitBag();
                return;
            }
            
            CustomToolTips(DoAddCustomToolTipsBtn());
        }

        public override void SetItem(CItem item)
        {
            base.SetItem(item);
            if (item == null)
            {
                GameObjectOperator.SetGameObjectActive(BackAddIcon);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(BackAddIcon);
            }
        }

        /// <summary>
        /// The chosen proto is ignored; the change button only opens the bag.
        /// </summary>
        private void ChangeItem(CItemProto item)
        {
            InitBag();
        }

        protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
        {
            List<ToolTipButton> buttonArray = new List<ToolTipButton>();
            AddTipsCustomBtn(ref buttonArray, 40318, new ToolTipButtonCallback(ChangeItem), string.Empty);
            AddTipsCancleBtn(ref buttonArray);
            return buttonArray;
        }

        /// <summary>
        /// Returning early while UpStarUIBag exists keeps repeated clicks from stacking a second
        /// bag. The new bag is parented to this cell and placed at BagPos.
        /// </summary>
        private void InitBag()
        {
            if (UpStarUIBag != null)
            {
                return;
            }
            UpStarUIBag = GameObjectOperator.MakeCommonBackBag(base.gameObject, typeof(ExchangeMySellBagController));
            UpStarUIBag.transform.localPosition = BagPos;

        }
    } 
