/*
 * Wraps a battle piece's server data with two view flags, whether it is selected and whether it is
 * equipped, each held in a plain get/set property.
 */
namespace ellania {

	/// <summary>
	/// バトルピースの汎用データ
	/// </summary>
	public class BattlePieceCustomData {

		public BattlepieceData base_;			//!< ピースデータ

		private bool is_select_;				//!< 現在選択中

		private bool is_equip_;					//!< 装備中
	
		public bool is_select
		{
			get
			{
				return is_select_;
			}
			set
			{
				is_select_ = value;
			}
		}

		public bool is_equip
		{
			get
			{
				return is_equip_;
			}
			set
			{
				is_equip_ = value;
			}
		}
	}
}
