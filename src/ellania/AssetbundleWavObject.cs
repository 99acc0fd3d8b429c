/*
 * Base for audio loaders keyed by a category name that each subclass sets in Awake. The load
 * overloads pack file names into a parameter dictionary for AssetBundleManager, subclass play
 * methods fill l_asset, and Dispose unloads that bundle and releases the category from the
 * manager; OnDestroy also runs Dispose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania
{
	/// <summary>
	/// アセットバンドルWAVオブジェクト.
	/// </summary>
	public class AssetbundleWavObject : MonoBehaviour {
		protected AssetBundle l_asset { get { return l_asset_; } set { l_asset_ = value; } }
		
		private AssetBundle l_asset_;
		
		/// <summary>
		/// カテゴリ名.
		/// </summary>
		protected string category_name { get { return category_name_; } set { category_name_ = value; } }
		
		/// <summary>
		/// カテゴリ名.
		/// </summary>
		private string category_name_;
		
		/// <summary>
		/// 読み込み.
		/// </summary>
		/// <param name='in_file_name'>
		/// In_file_name.
		/// </param>
		public virtual void load (string in_file_name)
		{
			load (in_file_name, null, null);
		}

		/// <summary>
		/// For a single file the dictionary key is the category name itself, for example category
		/// se and file click give { se: click }.
		/// </summary>
		public virtual void load (string in_file_name, Action in_success_action, Action in_failure_action)
		{
			// パラメータ化.
			var params_ = new Dictionary<string, object> { { category_name_, in_file_name } };
			
			AssetBundleManager.Load(category_name_, params_, in_success_action, in_failure_action);
		}
		
		/// <summary>
		/// 複数読み込み.
		/// </summary>
		/// <param name='in_file_name'>
		/// In_file_name.
		/// </param>
		public virtual void load(string[] in_file_name)
		{
			load (in_file_name, null, null);
		}
		
		/// <summary>
		/// 複数読み込み.
		/// </summary>
		/// <param name='in_file_name'>
		/// In_file_name.
		/// </param>
		public virtual void load(string[] in_file_name, Action in_success_action, Action in_failure_action)
		{
			// パラメータ化.
			var params_ = new Dictionary<string, object>();
			
			// Keys are numbered by position, so category se with two names gives keys se0 and se1,
			// and a repeated name still gets its own key.
			for (int i = 0; i < in_file_name.Length; i++)
			{
				params_.Add (category_name_ + i, in_file_name[i]);
			}
			
			AssetBundleManager.Load(category_name_, params_, in_success_action, in_failure_action);
		}
		
		/// <summary>
		/// 廃棄.
		/// </summary>
		public virtual void Dispose(){
			if (l_asset_ != null)
			{
				// Unload(true) also destroys objects taken from the bundle, so a clip already
				// handed to the audio system goes with it.
				l_asset_.Unload (true);
				l_asset_ = null;
			}
			
			// マネージャー解放.
			AssetBundleManager.Unload (category_name_);
		}

		/// <summary>
		/// Dispose runs on destruction even if it was called before; a second run finds l_asset_
		/// null and only repeats the manager unload.
		/// </summary>
		protected virtual void OnDestroy ()
		{
			Dispose ();
		}
	}
}
