/*
 * A fixed set of product slots placed in the scene. setItemList fills one slot per product in list
 * order. pushItem passes a pressed slot's product to the select_item delegate after disabling the
 * facade buttons, and setColliderEnables switches input on or off for every slot.
 */
using InAppPurchase;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Iap {
	public class IapCpList : MonoBehaviour {
        public delegate void delegateSelectItem(InAppPurchaseControl.ProductInfo in_select_item);

        [SerializeField]
        private List<IapCpItem> cp_item_list_ = null;

        [SerializeField]
        private ScaleAnimation animation_ = null;

        private List<InAppPurchaseControl.ProductInfo> prduct_list_;

        public delegateSelectItem select_item { get; set; }

        public List<InAppPurchaseControl.ProductInfo> prduct_list { get { return this.prduct_list_; } }

        public ScaleAnimation scale_animation { get { return this.animation_; } }


        public void pushItem(InAppPurchaseControl.ProductInfo in_item) {
            Singleton<IapFacade>.instance.playSe("select");

            Singleton<IapFacade>.instance.setButtonEnable(false);

            // select_item must be assigned before any slot can be pressed.
            select_item(in_item);
        }

        public void setItemList(List<InAppPurchaseControl.ProductInfo> in_list) {
            prduct_list_ = in_list;
            // Products beyond the slot count only trigger a warning and are not shown: 6 products
            // with 5 slots fill slots 0 to 4 and leave the last out.
            if (cp_item_list_.Count < prduct_list_.Count) {
                Debug.LogWarning("item count : cp_item_list_.Count=" + cp_item_list_.Count + " : in_list.Count=" + prduct_list_.Count);
            }
            // Every slot is hidden first so slots filled by a longer earlier list do not stay
            // visible.
            foreach (IapCpItem cp_item in cp_item_list_) {
                cp_item.gameObject.SetActive(false);
            }
            for (int i = 0; i < prduct_list_.Count; i++) {
                if (i < cp_item_list_.Count) {
                    cp_item_list_[i].gameObject.SetActive(true);
                    cp_item_list_[i].setItem(this, prduct_list_[i]);
                }
            }
        }

        public void setColliderEnables(bool in_enables) {
            foreach (IapCpItem cp_item in cp_item_list_) {
                // Hidden slots are switched as well as visible ones.
                cp_item.item_collider.enabled = in_enables;
            }
        }

        void Awake() {
            foreach (IapCpItem cp_item in cp_item_list_) {
                cp_item.gameObject.SetActive(false);
            }
        }
    }
}
