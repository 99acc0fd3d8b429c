/*
 * Banner image loader: load requests the banner bundle with loadTexture as the default success
 * callback, which then loads the png synchronously and builds the sprite through the base class.
 * An optional resize target scales the sprite to fixed world dimensions once loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania
{
	public class BannerObject : AssetbundleImageObject {
		/// <summary>
		/// Setting a size also arms resizing for every later load; nothing in this class turns it
		/// back off.
		/// </summary>
		public Vector2 resize { set { resize_ = value; resize_on_load_ = true; } }
		private Vector2 resize_ = new Vector2();
		private bool resize_on_load_;
		
		private string banner_name_ = string.Empty;
		
		private AssetBundle l_asset;
		
		public void load (string in_name)
		{
			load (in_name, loadTexture, null);
		}

		/// <summary>
		/// The request key prefixes the name with banner, so name top gives key bannertop and value
		/// top.
		/// </summary>
		public void load (string in_name, Action in_success_action, Action in_failure_action)
		{
			banner_name_ = in_name;
			
			// パラメータ化.
			var params_ = new Dictionary<string, object> { {"banner" + banner_name_, banner_name_} };
			AssetBundleManager.Load("banner", params_, in_success_action, in_failure_action);
		}
		
		public void loadTexture()
		{
			var asset_path = "Assets/Bundles/banner/" + banner_name_ + ".png";
			
			l_asset = AssetManager.LoadSync (asset_path);

			loadTexture (l_asset);
		}
		
		public override void Dispose()
		{
			// Release unloads the bundle and destroys the sprite collection before the banner
			// category is released from the manager.
			Release ();

			// マネージャー解放.
			AssetBundleManager.Unload("banner");
		}

		/// <summary>
		/// 解放.
		/// </summary>
		public void Release()
		{
			if (l_asset != null)
			{
				l_asset.Unload (true);
				l_asset = null;
			}
			
			base.Dispose();
		}
		
		protected override void OnLoaded ()
		{
			if (resize_on_load_)
			{
				// Scale is reset to one first so the bounds give the sprite's native size; a 400
				// by 100 sprite with resize 200,50 ends at scale 0.5,0.5.
				sprite_.scale = Vector3.one;
				
				var bounds = sprite_.GetBounds();
				sprite_.scale = new Vector3(resize_.x / bounds.size.x, resize_.y / bounds.size.y, 1);
			}
		}
	}
}
