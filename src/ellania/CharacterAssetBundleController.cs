/*
 * Keeps one asset bundle handle per character id. loadAssetBundles starts the manager, adds
 * loaders only for ids not yet held and then starts loading or downloading; refreshAssetBundle
 * disposes every held id absent from a given list; createCharacter instantiates a held bundle's
 * prefab under a parent and plays idle. The dictionary is created in Awake, so calls before it
 * throw, and OnDestroy disposes the remaining handles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania
{
	/// <summary>
	/// キャラクター用アセットバンドルを管理する.
	/// </summary>
	public class CharacterAssetBundleController : MonoBehaviour 
	{
		public Dictionary<int, AssetBundleInterface> asset_bundles{get{return asset_bundles_;}}
		
		/// <summary>
		/// アセットバンドル.
		/// </summary>
		private Dictionary<int, AssetBundleInterface> asset_bundles_;
		
		public void refreshAssetBundle(List<int> in_used_list)
		{
			// Keys are collected first and removed in a second loop because a Dictionary cannot be
			// changed while it is being enumerated.
			List<int> delete_list = new List<int>();

			// 引数以外はリスト消去.
			foreach (KeyValuePair<int, AssetBundleInterface> kvp in asset_bundles_) 
			{
				// 削除するか判定.
				bool should_delete = true;
				// Linear search of the keep list for each key; with held ids 1, 2 and 3 and a list
				// holding 2, ids 1 and 3 are disposed and removed.
				foreach(int id in in_used_list)
				{
					if(id == kvp.Key)
					{
						should_delete = false;
						break;
					}
				}

				if (should_delete)
				{
					delete_list.Add(kvp.Key);
				}
			}
			
			foreach(int id in delete_list)
			{
				asset_bundles_[id].Dispose();
				asset_bundles_.Remove(id);
			}
			// Unused assets are purged once after all removals, and not at all when nothing was
			// removed.
			if(delete_list.Count > 0)
			{
				Resources.UnloadUnusedAssets();
			}
		}
		
		public void removeAssetBundle(int in_id)
		{
			// getAssetBundle logs an error for an unknown id, so removing an id that is not held
			// logs but changes nothing.
			AssetBundleInterface assetbundle = getAssetBundle(in_id);
			if(assetbundle != null)
			{
				Debug.Log("removeAssetBundle: id="+in_id);
				assetbundle.Dispose();
				asset_bundles_.Remove(in_id);
				Resources.UnloadUnusedAssets();
			}
		}
		
		/// <summary>
		/// 複数アセットバンドル生成.
		/// </summary>
		/// <param name='in_used_list'>
		/// In_used_list.
		/// </param>
		public void loadAssetBundles (List<int> in_used_list)
		{
			loadAssetBundles (in_used_list, null, null);
		}

		/// <summary>
		/// 複数アセットバンドル生成.
		/// </summary>
		/// <param name='in_used_list'>
		/// In_used_list.
		/// </param>
		public void loadAssetBundles (List<int> in_used_list, System.Action in_success_action, System.Action in_failure_action)
		{
			// マネージャー起動.
			AssetBundleManager.Load(null, null, in_success_action, in_failure_action);
			
			// 所持していない配列を精査し、アセットバンドルロード.
			foreach (int id in in_used_list) {
				bool is_held = false;
				
				foreach (KeyValuePair<int, AssetBundleInterface> kvp in asset_bundles_) {
					if (id == kvp.Key) {
						is_held = true;
						break;
					}
				}
				
				// Ids already held are skipped; an id listed twice that is not yet held is added
				// twice, and Dictionary.Add throws on the second.
				if (!is_held) {
					loadAssetBundle (id);
				}
			}
			
			// Loading or downloading starts only after every new loader has been registered.
			AssetBundleManager.LoadStorageOrDownloadStart ();
		}

		/// <summary>
		/// アセットバンドル生成.
		/// </summary>
		public void loadAssetBundle (int in_id)
		{
			// アセットバンドル情報.
			asset_bundles_.Add (in_id, AssetBundleLoader2.Load ("battle/characters/" + in_id.ToString ("D8")));
		}

		public AssetBundleInterface getAssetBundle(int in_id)
		{
			// Linear scan over the dictionary: returns the handle for a held id, otherwise logs an
			// error and returns null.
			foreach( KeyValuePair<int, AssetBundleInterface> kvp in asset_bundles_ )
			{
				if( kvp.Key == in_id )
				{
					return kvp.Value;
				}
			}

			// Returns null for an unknown id.
			Debug.LogError("asset bundle list none id : " + in_id);
			
			return null;
		}
		
		/// <summary>
		/// キャラクター生成.
		/// </summary>
		/// <param name='in_id'>
		/// In_id.
		/// </param>
		public GameObject createCharacter (int in_id, Transform in_parent)
		{
			AssetBundleInterface loader = getAssetBundle (in_id);
			if (loader == null)
			{
				return null;
			}
			UnityEngine.Object o = loader.Load ("prefab");
			if (o == null) 
			{
				Debug.LogError ("character prefab not found.");
				return null;
			}
			
			var obj = ScriptHelper.InstantiatePrefab (o) as GameObject;
			
			obj.name = obj.name;
			
			var trans = obj.transform;
			// Position zero and scale one are set after parenting, so the character sits at the
			// parent's origin at the parent's scale.
			trans.parent = in_parent;
			
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			
			var anim = ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator> (obj.transform);
			// When no animator is found, the instantiated object stays under the parent but the
			// caller receives null.
			if (anim == null) {
				Debug.LogError ("tk2dSpriteAnimator not found.");
				return null;
			}
			anim.enabled = true;
			anim.Play ("idle");
			
			return obj;
		}
		
		/// <summary>
		/// 初期化処理.
		/// </summary>
		private void Awake()
		{
			// Creating the dictionary in Awake makes it available before Start or any later call.
			asset_bundles_ = new Dictionary<int, AssetBundleInterface>();
		}
		
		/// <summary>
		/// 終了処理.
		/// </summary>
		private void OnDestroy() 
		{
			// Handles are disposed but not removed from the dictionary, since the component is
			// being destroyed.
			foreach (KeyValuePair<int, AssetBundleInterface> kvp in asset_bundles_) 
			{
				kvp.Value.Dispose();
			}
		}
	}
}
