using InAppPurchase;
using UnityEngine;

namespace ellania.Iap {
	/// <summary>
	/// One product slot in the list. Its item and owner are set by IapCpList.
	/// </summary>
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

        void _push() {
            owner_.pushItem(item_);
        }

        void _setIcon(int in_icon_No) {
            // Sprite names end in a single digit, so an icon number of 3 gives
            // "mariapiece_BTN_select03".
            this.icon_.spriteId = this.icon_.GetSpriteIdByName("mariapiece_BTN_select0" + in_icon_No.ToString("D1"));
        }
    }
}
