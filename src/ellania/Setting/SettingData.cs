/*
 * A parameter object carried across scene changes. It remembers the previous scene, the list
 * position and the raid limit. pushNextScene copies the scene manager's pending destination into
 * fields, and popNextScene hands it back once and clears it, so a second pop does nothing until
 * another push.
 */
using UnityEngine;

namespace ellania.Setting
{
	public class SettingData
	{
		// 画面遷移で前のシーンを保存.
		public string prev_scene;
		// キャラ画面に行ったか.
		public bool go_character_ = false;
		// パーティのメンバー位置.
		public int current_member_index_ = 0;
		// スクロール値.
		public float scroll_value_ = 0.0f;
		// レイドリミット.
		public int limit_type_ = 0;
		// レイドリミットセレクト.
		public int limit_select_ = 0;
		
		// 所持クエスト用に保存する遷移先シーン名
		public string next_scene_name_ = string.Empty;
		// 所持クエスト用に保存するパラメータ
		public object next_scene_parameter_ = null;

		public SettingData()
		{
			// Records the scene that is loaded when the object is built.
			prev_scene = Application.loadedLevelName;
		}
		/// <summary>
		/// 次のシーンを受け取ったら、スタックに積んでセットしなおす
		/// </summary>
		public void pushNextScene()
		{
			next_scene_name_ = GameSystem.scene_manager.next_scene.name_;
			next_scene_parameter_ = GameSystem.scene_manager.next_scene.parameter_;
		}
		/// <summary>
		///シーンを受け取りたいタイミングで呼ぶことが可能、まとめて呼べる保証はないです
		/// </summary>
		public void popNextScene()
		{
			// An empty name means nothing is stored.
			if (next_scene_name_.Length > 0) {
				GameSystem.scene_manager.setNextScene( next_scene_name_, next_scene_parameter_ );
				next_scene_name_ = string.Empty;
				next_scene_parameter_ = null;
			}
		}
	}
}
