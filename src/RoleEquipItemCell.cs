/*
 * Shows an equipped item in a role equipment cell and, when clicked, builds a tooltip of action
 * buttons for it. SetItem should run first: it stores the recommendation scene id, which sets
 * whether the cell's second child sprite is visible and later decides which go-get button the
 * tooltip offers. Each button callback gets the item and either sends an unequip message, opens
 * the equipment UI to upgrade or wash, or opens the bag or a battle.
 */
using System.Collections.Generic;
using UnityEngine;

    class RoleEquipItemCell : EquipBaseItemCell
    {
        /// <summary>
        /// -1 means no go-get action, 0 opens the bag, and a positive value is a battle id passed
        /// to the guide view; only SetItem assigns it.
        /// </summary>
        int mActionTypeId = -1;
        public RoleEquipItemCell()
        {
        }

        /// <summary>
        /// Static, so all cells share it; it keeps the last battle id opened from a go-get button.
        /// </summary>
        public static int EquipRecommendSceneId = -1;

        //下架
        void UnEquipItem(CItemProto item)
        {
            if (item == null)
            {
                return;
            }
            CClientSendMessage.SendEquipOffItem(((CItem)item).m_lItemID, CContainer.INVAILD_SLOT);
        }

        protected override void RefreshEquipInfo(int partId)
        {
        }

        //去获得
        void DoGoGet(CItemProto item)
        {
            if(mActionTypeId == -1)
            {
                return;
            }

            if(mActionTypeId == 0)
            {
                Client.DoOpenUI(null, "Bag");
            }
            else if (mActionTypeId > 0)
            {
                GuideViewController view = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                if (view != null)
                {
                    view.OpenBattle(mActionTypeId);
                    // Recorded only when the guide view exists, so a missing view leaves the
                    // earlier value.
                    EquipRecommendSceneId = mActionTypeId;
                }
            }
        }

        //强化
        void EquipUpstar(CItemProto item)
        {
            if (item == null)
            {
                return;
            }
            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Upgrade, item as CItem), "EquipUI");
        }

        void DoEquipGroupUI(CItemProto item)
        {
        }

        protected override void OnClick()
        {
            if (wk == null)
            {
                return;
            }

            // With nothing set, a click shows no tooltip.
            CustomToolTips(DoAddCustomToolTipsBtn());
        }

        //显示装备的信息
        public void SetItem(CItem item, int partId)
        {
            SetItemData(item);
            int equipRecommendSceneId = EquipRecommendManager.GetRecommendPartEquipSceneId(item, partId);
            MakeEquipInfoGameObject();
            // Inactive children are included, and index 1 needs at least two sprites.
            UnityEngine.Component[] sprite = m_EquipCellInfo.GetComponentsInChildren(typeof(UISprite), true);
            // Pink quality hides the sprite for any id; a positive id with a null item reaches the
            // final else and also hides it.
            if (equipRecommendSceneId == -1 || (item != null && item.GetQuality() == (int)qColor.qPink))
            {
                GameObjectOperator.SetGameObjectUnActive(sprite[1]);
            }
            else if (equipRecommendSceneId == 0)
            {
                GameObjectOperator.SetGameObjectActive(sprite[1]);
            }
            else if (equipRecommendSceneId > 0 && item != null)
            {
                GameObjectOperator.SetGameObjectActive(sprite[1]);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(sprite[1]);
            }
            mActionTypeId = equipRecommendSceneId;
        }

        void WashEquip(CItemProto item)
        {
            if (item == null)
            {
                return;
            }
            Client.DoOpenUI(new EquipOperator(EquipOperatorType.Wash, item as CItem), "EquipUI");
        }

        protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
        {
            List<ToolTipButton> buttons = new List<ToolTipButton>();

            if (Client.GuideMgr.ButtonOpened("EquipBtn"))
            {
                CEquipItem item = wk as CEquipItem;
                // Upgrade is offered while below max strength level; wash only once maxed and
                // open, so at most one appears.
                if (item.Const.GetMaxStrLevel() > item.Mutable.StrLevel)
                {
                    AddTipsCustomBtn(ref buttons, 300, EquipUpstar, string.Empty);
                }
                else if (EquipMainUIController.CheckWashBtnOpen())
                {
                    AddTipsCustomBtn(ref buttons, 216, WashEquip, string.Empty);
                }
            }
            AddTipsCustomBtn(ref buttons, 205, UnEquipItem, string.Empty);
            // The go-get button uses a different text id for bag and battle, and none is added
            // when the id is -1.
            if (mActionTypeId == 0)
            {
                AddTipsCustomBtn(ref buttons, 8321, DoGoGet, ToolTipButton.BackStyle.GreenLight);
            }
            else if (mActionTypeId > 0)
            {
                AddTipsCustomBtn(ref buttons, 40363, DoGoGet, ToolTipButton.BackStyle.GreenLight);
            }
            return buttons;
        }
    }
