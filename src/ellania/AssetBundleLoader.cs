/*
 * Loads asset bundles through a WWWManager and keeps them by path. A Load for a bundle already in
 * data_list_ calls back at once. A Load for a path that is already being requested adds its
 * callback to the pending entry. Otherwise a pending entry is created and one request is sent.
 * When the request completes, LoadCallback stores the bundle, calls every queued callback with a
 * holder, and removes the pending entry.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

namespace ellania
{
	public class AssetBundleLoader
	{
		/*==========================================================================================*/
		public delegate void CallbackDelgate( AssetBundleHolder holder );
		
		private class CallbackData
		{
			public string path_;
			public CallbackDelgate callback_;
			public LinkedListNode<CallbackData> node_;

		}
		
		/*==========================================================================================*/
		public AssetBundleLoader( WWWManager www_manager )
		{
			www_manager_ = www_manager;
		}
		
		/*==========================================================================================*/
		public void Load( string path, int version, CallbackDelgate callback )
		{			
			// This overload passes a crc of 0.
			Load( path, version, 0, callback );
		}
		
		/*==========================================================================================*/
		public void Load( string path, int version, uint crc, CallbackDelgate callback )
		{
			AssetBundleData assetbundle_data = GetAssetBundleData( path );
			if( assetbundle_data != null )
			{
				if( callback != null )
				{
					// The holder is disposed as soon as the callback returns, so it is valid only
					// during the call.
					using( AssetBundleHolder assetbundle_holder = new AssetBundleHolder( assetbundle_data ) )
					{
						callback( assetbundle_holder );
					}
				}
			}
			else
			{
				CallbackData callback_data = GetCallbackData( path );
				if( callback_data != null )
				{
					if( callback != null )
					{
						// Joins the request already in flight instead of starting another; a null
						// callback adds nothing.
						callback_data.callback_ += callback;
					}
				}
				else
				{
					callback_data = new CallbackData();

					// 指定されたパスの情報を記録しておきます.
					callback_data.path_ = path;
					// コールバック.
					callback_data.callback_ = callback;
					// 連結リストの要素を作成します
					callback_data.node_ = new LinkedListNode<CallbackData>( callback_data );
					// リストに加えます.
					callback_list_.AddLast( callback_data.node_ );
					
					// リクエスト.
					www_manager_.RequestAssetBundle( path, version, crc, GenerateWWWCallback(callback_data) );
				}
			}
		}

		/*==========================================================================================*/
		AssetBundleData GetAssetBundleData( string path )
		{
			foreach( AssetBundleData assetbundle_data in data_list_ )
			{
				if( string.Compare( assetbundle_data.path, path ) == 0 )
				{
					return assetbundle_data;
				}
			}

			return null;
		}

		/*==========================================================================================*/
		CallbackData GetCallbackData( string path )
		{
			foreach( CallbackData callback_data in callback_list_ )
			{
				if( string.Compare( callback_data.path_, path ) == 0 )
				{
					return callback_data;
				}
			}
			
			return null;
		}


		/*==========================================================================================*/
		void LoadCallback( WWW www, CallbackData callback_data )
		{
			AssetBundleData assetbundle_data = null;
			// On error the pending entry is removed from callback_list_, so a later Load call for
			// that path requests it again.
			if( string.IsNullOrEmpty( www.error ) )
			{
				assetbundle_data = new AssetBundleData( www.url, www.assetBundle );
			}
			
			if( assetbundle_data != null )
			{
				data_list_.AddLast( assetbundle_data.node );
				// This reference keeps the bundle alive through the callbacks, and the Release
				// below drops it.
				assetbundle_data.AddReference();
				
				if( callback_data.callback_ != null )
				{
					using( AssetBundleHolder holder = new AssetBundleHolder( assetbundle_data ) )
					{
						callback_data.callback_( holder );
					}
				}
			
				// The entry is removed through its own node, so no search by path is needed.
				callback_data.node_.List.Remove( callback_data.node_ );
				
				assetbundle_data.Release();
			}
			else
			{
				Debug.Log( "AssetBundleLoader load error.\npath="+ www.url );
				callback_data.node_.List.Remove( callback_data.node_ );
			}
		}
		
		/*==========================================================================================*/
		Action<WWW> GenerateWWWCallback( CallbackData callback_data )
		{
			// Captures callback_data so the WWW result reaches the entry it was requested for.
			return (www) =>
			{
				LoadCallback( www, callback_data );
			};
		}
		
		/*==========================================================================================*/
		WWWManager www_manager_;
		LinkedList<AssetBundleData> data_list_ = new LinkedList<AssetBundleData>();
		LinkedList<CallbackData> callback_list_ = new LinkedList<CallbackData>();
	}
}
