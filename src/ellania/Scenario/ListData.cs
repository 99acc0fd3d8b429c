using UnityEngine;
using System.Collections.Generic;

namespace ellania.Scenario
{
	/**
	 * 局表示データ
	 */
	public class ListData
	{
		//	current_data_.index to list_
		public int index_;									//	何番目の配置か

		//	next_data_.parent to current_data_
		public ListData parent_;													//	上のかいそうにいるデータ

		//	current_data_.child to next_data_.index
		public List<ItemData> child_list_ = new List<ItemData>();		//	下の階層にいるデータ


		/**
		 * コンストラクタ
		 */
		public ListData(){}

		/**
		 * データをコピー
		 */
		public List<ItemData> getChild()
		{
			// Returns a shallow copy, so callers can change the list without touching child_list_,
			// but the items are shared.
			List<ItemData> child_list = new List<ItemData>( child_list_ );
			return child_list;
		}

	}

}
