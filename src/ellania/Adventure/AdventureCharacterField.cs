/*
 * Shows adventure characters by spawning pooled image objects under a common parent and loading
 * each picture from a path built from its numeric ID. Spawned objects are kept in a list keyed by
 * that ID, which lookup and deletion search. clearAll and Dispose empty the list and return the
 * pooled objects. A direction set through setCharacterDirection becomes the scale of the next
 * character created and is then reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

namespace ellania.Adventure {
	/// <summary>
	/// アドベンチャーキャラクター表示Fieldクラス
	/// </summary>
	public class AdventureCharacterField : MonoBehaviour, IDisposable {
		public Transform character_parent;												// キャラクタ位置の親オブジェクト
		[SerializeField]
		private GameObject character_master_object_;									// キャラのプレハブオブジェクト
		[SerializeField]
		private string character_field_pool_name_ = string.Empty;						// プールマネージャー名
		
		private SpawnPool spawn_pool_;													// キャラのスポーンプール
		private List<AdventureImageObject> character_object_list_ = new List<AdventureImageObject>();          // キャラのオブジェクト
		
		/// <summary>
		/// IDを指定してキャラを１つ生成
		/// </summary>
		public GameObject createCharacter(int in_character_id) {
			// 指定のIDのキャラを生成
			Transform t = spawn_pool_.Spawn(character_master_object_.name);
			t.parent = character_parent;
			t.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			// The direction given to setCharacterDirection becomes this character's scale and is
			// reset to one right after, so it affects only this one creation.
			t.localScale = character_direction_;
			
			// 表示方向をリセット
			setCharacterDirection(Vector3.one);
			
			AdventureImageObject image_object = t.GetComponent<AdventureImageObject>();
			// Pooled objects are reused, so whatever this instance held from an earlier spawn is
			// disposed before the new image loads.
			image_object.Dispose();
			
			// The ID is zero-padded to eight digits, so ID 42 loads adv00000042.pvr; the same ID
			// is passed as the key that getCharactor matches.
			string file_path = "Assets/Bundles/adv/characters/adv" + in_character_id.ToString("D8") + ".pvr";
			image_object.load(file_path, in_character_id);
			
			character_object_list_.Add(image_object);
			
			return t.gameObject;
		}
		
		/// <summary>
		/// IDを指定してキャラを１つ削除
		/// </summary>
		public void deleteCharactor(int in_character_id) {
			AdventureImageObject image_object = getCharactor(in_character_id);
			image_object.transform.localScale = Vector3.one;
			character_object_list_.Remove(image_object);
			spawn_pool_.Despawn(image_object.transform);
		}
		
		/// <summary>
		/// IDを指定してキャラを返す
		/// </summary>
		public AdventureImageObject getCharactor(int in_character_id) {
			// Linear search that returns the first match, so with duplicate IDs only the earliest
			// created is found; an unknown ID logs an error and returns null.
			foreach(AdventureImageObject character in character_object_list_) {
				if(character.key == in_character_id) {
					return character;
				}
			}
			
			Debug.LogError("character was not found.");
			
			return null;
		}
		
		/// <summary>
		/// 削除
		/// </summary>
		public void clearAll() {
			// The pool exists only after Awake, so this check lets clearing run before
			// initialization.
			if(spawn_pool_ != null) {
				spawn_pool_.DespawnAll();
			}
			
			character_object_list_.Clear();
		}
		
		/// <summary>
		/// 削除
		/// </summary>
		public void Dispose() {
			// Unlike clearAll, this also disposes each character's image before the objects go
			// back to the pool.
			foreach(AdventureImageObject character in character_object_list_) {
				character.Dispose();
			}
			
			if(spawn_pool_ != null) {
				spawn_pool_.DespawnAll();
			}
			
			character_object_list_.Clear();
		}
		
		public void setCharacterDirection(Vector3 in_direction) {
			character_direction_ = in_direction;
		}
		
		public float character_scale = 0.5f;										// キャラクタの表示サイズ
		
		private Vector3 character_direction_ = Vector3.one;							// 表示方向
		
		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake() {
			spawn_pool_ = PoolManager.Pools.Create("advenutre_character" + character_field_pool_name_);
			
			spawn_pool_.transform.parent = transform;
			spawn_pool_.CreatePrefabPool(new PrefabPool(character_master_object_.transform));
		}
	}
}
