/*
 * Sets the look and hit areas of the sell tabs. The selected tab shows its on sprite with its
 * collider off, so it cannot be pressed again, and the other tabs show their "_off" sprite and
 * stay pressable. While battle pieces are not open, the battle piece tab is then disabled and
 * tinted gray.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Sell
{

/// <summary>
/// 売却タブの切り替えと当たり判定の制御
/// </summary>
public class SellTabCollision : MonoBehaviour
{
	/// <summary>
	/// 指定されたタブに切り替える
	/// </summary>
	public void changeSellType(sellType in_type) {
		
		foreach(var tabdata in this.tab_list_) {
			tabdata.collider_.enabled = true;
			// For a tab whose sprite_on_name_ is "tab_a", the unselected state uses "tab_a_off"
			// and the selected state uses "tab_a".
			tabdata.tk2d_sprite_.spriteId = tabdata.tk2d_sprite_.GetSpriteIdByName(tabdata.sprite_on_name_ + "_off");
			
			if (in_type == tabdata.sell_type_) {
				tabdata.collider_.enabled = false;
				tabdata.tk2d_sprite_.spriteId = tabdata.tk2d_sprite_.GetSpriteIdByName(tabdata.sprite_on_name_);
			}
		}

		// バトルピースが一度も開けられたことがない
		if (Singleton<SellMain>.instance.battlepiece_open <= 0) {
			this.noOpenBattlePieceButton();
		}
	}

	/// <summary>
	/// まだ開けたことのないボタンは元に戻しておく
	/// </summary>
	public void noOpenBattlePieceButton() {
		foreach(var tabdata in this.tab_list_) {
			if (tabdata.sell_type_ == sellType.BattlePiece) {
				tabdata.collider_.enabled = false;
				tabdata.tk2d_sprite_.color = Color.gray;
			}
		}
	}

	#region プライベート
	
	[System.Serializable]
	class TabData {
		public sellType sell_type_;
		public SellTubButton tub_button_;
		public BoxCollider2D collider_;
		public tk2dSprite tk2d_sprite_;
		public string sprite_on_name_ = string.Empty;
	}
	
	[SerializeField]
	private List<TabData> tab_list_;
	#endregion
}

}
