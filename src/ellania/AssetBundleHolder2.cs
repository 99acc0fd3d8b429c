/*
 * Gives access to the assets inside one downloaded pack, identified by its DownloadData. Asset
 * names are resolved relative to root_path_, which is the pack's path plus file plus a slash.
 * Lookup scans ABD.PackDictionary for entries whose pack is this pack, or a cached snapshot of
 * them after CacheDownloadData. Loads go through the pack's loaded asset bundle.
 * RegisterDownloadCallback hooks the pack's download delegate and calls the registered callbacks
 * once with this holder; Dispose unhooks and unloads the pack.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ellania
{
	public class AssetBundleHolder2 : IDisposable, AssetBundleInterface
	{
		/*==========================================================================================*/
		DownloadData data_ = null;
		bool download_data_cached_ = false;
		DownloadData[] download_data_cache_ = null;

		Action<AssetBundleInterface> callback_ = null;
		/*==========================================================================================*/
		string root_path_ = string.Empty;
		public AssetBundleHolder2( DownloadData data )
		{
			data_ = data;

			// Example: path "Assets/Bundles/" and file "ui" give "Assets/Bundles/ui/". An asset
			// name "icon" then matches an entry whose path plus file is "Assets/Bundles/ui/icon".
			root_path_ = data_.path + data_.file + "/";
		}

		public string root_path
		{
			get 
			{
				return root_path_;
			}
			set
			{
				root_path_ = value;
			}
		}

		public void Dispose()
		{
			if( data_ != null )
			{
				data_.dlgt -= DownloadCallback;
				// data_ is set to null afterwards, so a second Dispose skips the unload.
				global::AssetBundleData.Unload( data_, false );
				data_ = null;
			}

			callback_ = null;
		}
		
		/*==========================================================================================*/
		public AssetBundleHolder2 Clone()
		{
			// Raises the shared pack's refcount before creating a second holder over the same
			// DownloadData.
			data_.refcount++;
			return new AssetBundleHolder2 ( data_ );
		}
		
		/*==========================================================================================*/
		public void CacheDownloadData()
		{
			List<DownloadData> lt = new List<DownloadData>();

			foreach( PackData pack_data in ABD.PackDictionary.Values )
			{
				foreach( DownloadData download_data in pack_data.data_list )
				{
					// Compared by reference, so only entries belonging to this exact pack are
					// kept.
					if( download_data.pack == data_ )
					{
						lt.Add( download_data );
					}
				}
			}

			// The cache is a snapshot; once it is set, lookups do not see entries added to
			// PackDictionary later.
			download_data_cache_ = lt.ToArray();
			download_data_cached_ = true;
		}
		
		/*==========================================================================================*/
		public void RegisterDownloadCallback( Action<AssetBundleInterface> callback )
		{
			if( callback != null )
			{
				// Callbacks accumulate and are all called together on the next download event,
				// then cleared. A null callback registers nothing.
				callback_ += callback;
				data_.dlgt += DownloadCallback;
			}
		}
		/*==========================================================================================*/
		public UnityEngine.Object mainAsset
		{
			get{ return data_.asset.mainAsset; }
		}
		
		/*==========================================================================================*/
		public bool Contains( string name )
		{
			return ( GetDownloadDataInPackData( name ) != null );
		}
		
		/*==========================================================================================*/
		public UnityEngine.Object Load( string name, System.Type type )
		{
			return Load( name );
		}
		
		/*==========================================================================================*/
		public UnityEngine.Object Load( string name )
		{
			UnityEngine.Object asset = null;
			
			DownloadData download_data = GetDownloadDataInPackData( name );

			if( download_data != null )
			{
				// The extension is appended here but not in the lookup, so names are given without
				// it.
				string path = download_data.path + download_data.file + download_data.ext;
				asset = data_.asset.Load( path );
			}
			else
			{
				Debug.Log( name + " not found in " + data_.path + data_.file + "." );
			}
			
			return asset;
		}
		
		/*==========================================================================================*/
		public UnityEngine.Object[] LoadAll()
		{
			return data_.asset.LoadAll();
		}
		
		/*==========================================================================================*/
		public UnityEngine.Object[] LoadAll( System.Type type )
		{
			return data_.asset.LoadAll( type );
		}
		
		/*==========================================================================================*/
		public AssetBundleRequest LoadAsync( string name, System.Type type )
		{
			// Asynchronous loading is not offered here; callers get null and an error is logged.
			Debug.LogError( "AssetBundleHolder2.LoadAsync() error: Not supported." );
			return null;
		}
		
		/*==========================================================================================*/
		private DownloadData GetDownloadDataInPackData( string name )
		{
			if( download_data_cached_ )
			{
				for( int i=0; i<download_data_cache_.Length; ++i )
				{
					DownloadData download_data = download_data_cache_[i];
					
					// Whole-string match, so a name must include any subfolders below root_path_.
					if( string.Compare( download_data.path + download_data.file, root_path_ + name ) == 0 )
					{
						return download_data;
					}
				}
			}
			else
			{
				// Without the cache, every lookup walks all packs and all their entries.
				foreach( PackData pack_data in ABD.PackDictionary.Values )
				{
					foreach( DownloadData download_data in pack_data.data_list )
					{
						if( download_data.pack == data_ )
						{
							if( string.Compare( download_data.path + download_data.file, root_path_ + name ) == 0 )
							{
								return download_data;
							}
						}
					}
				}
			}

			return null;
		}

		/*==========================================================================================*/
		private void DownloadCallback( DownloadData download_data )
		{
			// Unhooks itself and clears callback_ before calling, so each batch of registered
			// callbacks runs only once.
			download_data.dlgt -= DownloadCallback;
			
			Action<AssetBundleInterface> callback = callback_;
			callback_ = null;
			
			if( callback != null )
			{
				callback( this );
			}
		}
	}
}
