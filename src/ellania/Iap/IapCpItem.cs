/*
 * Shows one purchasable product in a list slot. setItem copies the bought amount, price and bonus
 * amount into the slot's widgets and picks an icon by the product's position in the owning
 * IapCpList, and _push hands the stored product back to that list.
 */
using InAppPurchase;
using UnityEngine;

namespace ellania.Iap {
	public class IapCpItem : MonoBehaviour {
        [SerializeField]
        private tk2dSprite icon_ = null;

        [SerializeField]
        private SpriteNumber peace_num_ = null;

        [SerializeField]
        private TextMesh peace_money_ = null;

        [SerializeField]
        private TextMesh bonus_num_ = null;

        [SerializeField]
        private GameObject event_obj_ = null;

        [SerializeField]
        private BoxCollider2D collider_ = null;

        public BoxCollider2D item_collider{ get { return this.collider_; } }

        //リスト元
        private IapCpList owner_;

        private InAppPurchaseControl.ProductInfo item_;

        public void setItem(IapCpList in_owner, InAppPurchaseControl.ProductInfo in_item) {
            owner_ = in_owner;
            item_ = in_item;
            // 購入ＣＰ、値段、フリーＣＰ(ボーナス)。アイコンはリスト内の並び順
            peace_num_.number = in_item.addCpBuy;
            peace_money_.text = in_item.price;
            bonus_num_.text = in_item.addCpFree.ToString();
            // The event marker shows only when the bonus amount is positive.
            event_obj_.SetActive(in_item.addCpFree > 0);
            _setIcon(in_owner.prduct_list.IndexOf(in_item));
        }

        void _push() {
            owner_.pushItem(item_);
        }

        void _setIcon(int in_icon_No) {
            // The sprite name ends with the index formatted D1: index 3 gives a name ending
            // "select03", while index 12 ends "select012".
            this.icon_.spriteId = this.icon_.GetSpriteIdByName("mariapiece_BTN_select0" + in_icon_No.ToString("D1"));
        }
    }
}
