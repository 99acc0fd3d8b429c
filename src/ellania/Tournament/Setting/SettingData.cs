/*
 * Scene parameter that keeps the setting screen's state while another scene is visited: the
 * selected member, scroll position, limits, the tournament and party data, and a stashed
 * next-scene request. pushNextScene saves the scene manager's pending next scene, and popNextScene
 * restores it.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	public class SettingData
	{
		public string prev_scene;											// 前回シーン
		public string next_scene_name_ = string.Empty;						// 次シーン
		public bool go_character_;											// キャラ情報へ飛んだか
		public int current_member_index_;									// 現在選択中のメンバー
		public float scroll_value_;											// スクロール位置
		public int limit_type_;												// 現在選択中の制限
		public int limit_select_;									
		public object next_scene_parameter_;								// 次シーンのパラメータ
		public TournamentDetail tournament_detail_;							// クエスト情報
		public TournamentPartyData tournament_party_data_;					// 保存用データ
		public int cost_max_;												// ルールタイプのcost最大

		public SettingData()
		{
			prev_scene = Application.loadedLevelName;
		}

		public void pushNextScene()
		{
			next_scene_name_ = GameSystem.scene_manager.next_scene.name_;
			next_scene_parameter_ = GameSystem.scene_manager.next_scene.parameter_;
		}

		public void popNextScene ()
		{
			// An empty name means nothing is stashed, and restoring clears the stash so it is
			// applied only once.
			if( next_scene_name_.Length > 0 ){
				GameSystem.scene_manager.setNextScene( next_scene_name_, next_scene_parameter_ );
				next_scene_name_ = string.Empty;
				next_scene_parameter_ = null;
			}
		}
	}
}
