/*
 * Builds the on-screen present items from PresentMain.present_data_list and shows the count
 * against a fixed 200, so 37 presents read "37 / 200".
 */
using UnityEngine;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentListCreateState : HutongGames.PlayMaker.FsmStateAction {
	public TextMesh present_count_text_;

	public override void OnEnter ()
	{
		var l_present_main = Singleton<ellania.Present.PresentMain>.instance;

		// プレゼント一覧の生成
		var l_present_data_list = l_present_main.present_data_list;
		l_present_main.present_list.createItemList (l_present_data_list);
		present_count_text_.text = l_present_data_list.Count + " / " + 200;

		Finish ();
	}
}
}
