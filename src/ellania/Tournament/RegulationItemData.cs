using UnityEngine;

namespace ellania.Tournament {
	/// <summary>
	/// レギュレーションアイテムのデータ
	/// </summary>
	public class RegulationItemData {
		/// <summary>
		/// None is the default value of a new instance; the row treats it the same as NG.
		/// </summary>
		public enum Judge {
			None,
			NG,
			OK
		}

		public RegulationDef.RegulationType	type_;			// レギュレーションの種類
		public int 							sub_id_;		// サブID
		/// <summary>
		/// Comma- or space-separated card ids, read only when type_ is NeedCard.
		/// </summary>
		public string						need_card_;		// NeedCardの文字列
		public Judge						judge_;			// 判定結果
	}
}
