/*
 * Login bonus row that adds an item icon and a description line to the base name and count.
 * setItem first chooses the description and the text anchors, then fills the icon, then lets the
 * base write the name and count text. The base leaves the anchors chosen here untouched.
 */
using UnityEngine;

namespace ellania.Home
{
	public class LoginBonusItem : LoginBonusItemBase
	{
		[SerializeField] private ItemIcon item_;
		[SerializeField] private TextMesh item_sentence_;

		//=========================================================================
        // アクセス関数.
        //=========================================================================
        public override void setItem(PrizeData in_item) {
			var item_data = in_item;
			
			string item_sentence_data = string.Empty;
			// Only item prizes take a description from master data; other prize types get an empty
			// sentence and middle-anchored name and count text.
			if (item_data.type == GameDef.PRIZE_TYPE_ITEM) {
				item_sentence_data = GameSystem.master_storage.getItem(item_data.id).text;

				getNameTextMesh.anchor = TextAnchor.LowerCenter;
				getCountTextMesh.anchor = TextAnchor.LowerRight;
			} else {
				getNameTextMesh.anchor = TextAnchor.MiddleCenter;
				getCountTextMesh.anchor = TextAnchor.MiddleRight;
			}
			item_sentence_.text = item_sentence_data;

			item_.setItem(item_data);
        	base.setItem(item_data);
		}

		private bool isPrizeTypeCharacterCard(int in_type) {
			return in_type == GameDef.PRIZE_TYPE_CHARACTER || in_type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH;
		}
	}
}
