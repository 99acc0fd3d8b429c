/*
 * Resolves a bundle path under Assets/Bundles/ to its DownloadData and starts loading it from
 * storage or by download. It returns an AssetBundleHolder2 with its entry list cached and the
 * optional callback registered. When no data exists for the path, it logs an error and returns
 * null.
 */
using UnityEngine;

using System;

namespace ellania
{
	public static class AssetBundleLoader2
	{
		// アセットディレクトリからのパス.
		const string kRootPath = "Bundles/";

		/*==========================================================================================*/
		public static AssetBundleInterface Load( string path )
		{
			return Load( path, string.Empty );
		}

		/*==========================================================================================*/
		public static AssetBundleInterface Load( string path, string extension )
		{
			return Load( path, extension, null );
		}

		/*==========================================================================================*/
		public static AssetBundleInterface Load( string path, Action<AssetBundleInterface> callback )
		{
			return Load( path, string.Empty, callback );
		}

		/*==========================================================================================*/
		public static AssetBundleInterface Load( string path, string extension, Action<AssetBundleInterface> callback )
		{
			// 名前からパスを取得.
			string full_path = "Assets/" + kRootPath + path + extension;

			AssetBundleHolder2 holder = null;

			// データを取得.
			DownloadData data = ABD.GetDataFullPath( full_path );
			// Example: path "ui/main" with extension ".unity3d" is looked up as
			// "Assets/Bundles/ui/main.unity3d".
			if( data != null )
			{
				// バンドルを取得.
				AssetBundleManager.LoadStorageOrDownload( data );

				holder = new AssetBundleHolder2( data );

				// キャッシュ.
				holder.CacheDownloadData();
				
				// コールバックを登録.
				holder.RegisterDownloadCallback( callback );
			}
			else
			{
				Debug.LogError( full_path + " is not exists." );
			}

			return holder;
		}
	}
}
