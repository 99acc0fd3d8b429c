/*
 * Routes to "JumpQuest" when map_chara_quest_data is set; otherwise it finishes normally.
 */
namespace ellania.Map {
	/// <summary>
	/// マップに飛ばしてクエスト 入室チェック.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapJumpQuestCheckState : HutongGames.PlayMaker.FsmStateAction {
		public MapJumpQuestCheckState() {
		}
		
		public override void OnEnter()
		{
			MapMain map_main = MapMain.instance;
			if (map_main.map_chara_quest_data != null) {
				Fsm.Event("JumpQuest");
			} else {
				Finish();
			}
		}
	}
}
