/*
 * Loads the icon sprite atlas on demand and hands it to waiting icons. Callbacks added before the
 * atlas exists are queued. download loads the "icon" bundle, load then fetches the prefab through
 * the proxy, and _setCollectionData stores its sprite collection and then runs and clears the
 * queue. Once the atlas is loaded, new callbacks run at once, and Dispose drops the atlas and
 * unloads the bundle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	public class IconManager : System.IDisposable
	{
		[SerializeField] private string url_ = "Assets/Bundles/icon/Icon Data/Icon.prefab" ;
		
		private AssetProxy proxy_;
		private List<System.Action<tk2dSpriteCollectionData>> update_callback_list_ = new List<System.Action<tk2dSpriteCollectionData>>();
		private tk2dSpriteCollectionData icon_data_ = null ;

		public tk2dSpriteCollectionData icon_data { get { return icon_data_ ; } }
		public AssetProxy proxy { set { proxy_ = value ; } }

		/// <summary>
		/// Runs the callback at once when the atlas is loaded; otherwise queues it for
		/// _setCollectionData.
		/// </summary>
		public void addUpdateCallback( System.Action<tk2dSpriteCollectionData> in_callback ) {
			if ( icon_data_ != null ) {
				in_callback( icon_data_ );
			} else {
				update_callback_list_.Add( in_callback );
			}
		}

		public void download() {
			download( error ) ;
		}

		public void download( System.Action in_error ) {
			if ( icon_data_ != null ) {
				load();
			} else {
				Debug.Log( "AssetBundleManager.Load()." ) ;
				AssetBundleManager.Load( "icon" , null , load , in_error );
			}
		}

		public void load() {
			Debug.Log("load ok.");
			if ( icon_data_ != null ) {
				_setCollectionData();
			} else {
				proxy_.dlgt += this._setCollectionData ; 
				Debug.Log( "AssetManager.Load()." ) ;
				AssetManager.Load( url_ , proxy_ );
			}
		}

		public void error() {
			Debug.Log("load error.");
		}

		public void Dispose() {
			icon_data_ = null ;
			proxy_.dlgt -= this._setCollectionData ;
			AssetBundleManager.Unload( "icon" );
		}

		/// <summary>
		/// Unsubscribes first so the proxy does not call back again, then reads the sprite
		/// collection from the loaded prefab.
		/// </summary>
		private void _setCollectionData( Object in_object , AssetProxy in_proxy ) {
			Debug.Log( "ok." + in_object.name ) ;
			proxy_.dlgt -= this._setCollectionData ;
			GameObject asset = in_object as GameObject ;
			Debug.Log( "name:" + asset.name );

			icon_data_ = asset.GetComponent<tk2dSpriteCollectionData>() ;
			_setCollectionData();
			
		}

		private void _setCollectionData() {
			foreach (var item in update_callback_list_) {
				item( icon_data_ );
			}
			update_callback_list_.Clear();
		}
	}
}
