/*
 * Builds a scrollable backlog of past dialogue, drawing each line as a pooled TextMesh object.
 * Awake creates the pool and hides the object, and createLogMessage needs that pool. It despawns
 * the previous log, spawns one name line and one message line per entry, stacks them downward and
 * totals the height for the scroll area.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;


namespace ellania.Adventure
{
	public class AdventureBacklogObject : MonoBehaviour {
		
		[SerializeField]
		private Transform log_master_object_;													// ログのプレハブオブジェクト
		[SerializeField]
		private Transform parent_object_;														// ログの親オブジェクト
		[SerializeField]
		private tk2dUIScrollableArea scroll_area_;												//  UIスクロールエリア
		[SerializeField]
		private float name_spacing_ = 56.0f;													// 名前とテキストの間隔
		[SerializeField]
		private float line_spacing_ = 112.0f;													// 改行された時の間隔
		[SerializeField]
		private string pool_name_ = string.Empty;												// プールマネージャー名
		
		private SpawnPool spawn_pool_;															// スクロールプール
		
		
		private float scroll_area_length_ = 0.0f;												// スクロールエリア長さ
		
		
		/// <summary>
		/// ログメッセージ生成
		/// </summary>
		public void createLogMessage(List<AdventureBacklog> in_log_list) {
			destroyLogMessage();
			// Entries stack downward from y 0 by this running length. With the default spacings of
			// 56 and 112, entry 0 has its name at y 0 and its text at -56, entry 1 has them at
			// -168 and -224, and three entries total 504.
			scroll_area_length_ = 0.0f;
			
			foreach (AdventureBacklog data in in_log_list) {
				// 名前追加
				string name = string.Empty;
				// An entry with no name still spawns an empty name line and still adds
				// name_spacing_, so every entry takes the same height.
				if (data.name != string.Empty) {
					name = "[ " + data.name + " ]";
				}
				Transform name_object = _createLogObject(name);
				name_object.localPosition = new Vector3(-300.0f, -scroll_area_length_, 0.0f);
				scroll_area_length_ += name_spacing_;
				
				// セリフ追加
				Transform text_object = _createLogObject(data.message);
				text_object.localPosition = new Vector3(-280.0f, -scroll_area_length_, 0.0f);
				scroll_area_length_ += line_spacing_;
			}
			
			// スクロールエリアを上限に合わせて移動
			scroll_area_.ContentLength = scroll_area_length_;
			scroll_area_.Value = scroll_area_.ContentLength;
		}
		
		/// <summary>
		/// ログメッセージ削除
		/// </summary>
		public void destroyLogMessage() {
			spawn_pool_.DespawnAll();
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake() {
			spawn_pool_ = PoolManager.Pools.Create("Backlog" + pool_name_);
			spawn_pool_.transform.parent = transform;
			spawn_pool_.CreatePrefabPool(new PrefabPool(log_master_object_));
			
			// Hidden right after its pool is made, so the backlog stays out of view until
			// something activates it.
			gameObject.SetActive(false);
		}
		
		private Transform _createLogObject(string in_text) {
			Transform t = spawn_pool_.Spawn(log_master_object_.name);
	      	TextMesh text_mesh = t.GetComponent<TextMesh>();
			
			// Reparented under parent_object_, so the line moves with the scroll content rather
			// than staying under the pool.
			t.parent = parent_object_;
			text_mesh.text = in_text;
			
			return t;
		}
	}
}
