/*
 * Shared base for login bonus rows. setItem writes the count as "×" plus num and picks the name by
 * prize type, and getHeight gives the list the height set in the Inspector.
 */
using UnityEngine;

namespace ellania.Home
{
	public class LoginBonusItemBase : BaseItem<PrizeData>
	{
		[SerializeField] protected TextMesh item_name_;
		[SerializeField] protected TextMesh item_count_;

		//=========================================================================
        // アクセス関数.
        //=========================================================================
		public TextMesh getNameTextMesh { get { return item_name_; } }
		public TextMesh getCountTextMesh { get { return item_count_; } }
		override public int getHeight() { return height_; }
        public override void setItem(PrizeData in_item) {
			var item_data = in_item;
			
			item_count_.text = "×" + item_data.num;

			string title = string.Empty;
			// Growth characters get a fixed label and plain characters their master name; item and
			// CP prizes are handled next, and any other type logs an error and leaves the name
			// empty.
			if (item_data.type == GameDef.PRIZE_TYPE_CHARACTER || item_data.type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH) {
				if (item_data.type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH) {
					title = "育成用キャラクター";
				} else {
					title = GameSystem.master_storage.getCharacter(item_data.id).name;
				}
			} else if (item_data.type == GameDef.PRIZE_TYPE_ITEM) {
				title = GameSystem.master_storage.getItem(item_data.id).name;
			} else if (item_data.type == GameDef.PRIZE_TYPE_CP) {
				title = "マリアピース";
			} else {
				Debug.LogError("----- Can need login bonus setting !! -----");
			}

			item_name_.text = title;
			
			// Only z changes, to -0.1; x and y stay where the list placed the row.
			var item_pos = transform.localPosition;
			item_pos.z = -0.1f;
			transform.localPosition = item_pos;
		}

		private void _adoidanceAOTCompileError() {
			var list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PrizeData, Transform>>();
		}
		[SerializeField] private int height_;
	}
}
