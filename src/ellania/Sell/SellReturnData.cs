/*
 * Holds the character list scroll position and the selected instance ids to restore; setSellData
 * appends to the list without clearing it first.
 */
using System.Collections.Generic;

namespace ellania.Sell
{

// 売却画面の前回の情報を保存しておく
public class SellReturnData
{
	// 前回の位置
	public float scroll_value;
	
	// 選択の状態
	public List<long> material_instance_id_list = new List<long>();

	public void setSellData(long[] in_data) {
		foreach(long instance_id in in_data) {
			material_instance_id_list.Add(instance_id);
		}
	}
}

}
