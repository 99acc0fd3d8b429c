using UnityEngine;

namespace ellania
{
	/// <summary>
	/// クエストセレクトシーン用画像オブジェクト.
	/// </summary>
	public class AdventureImageObject : AssetbundleImageObject
	{
		public static class LoadType { public const int Bundle = 0; }	// the key of load() for an image found by path only (backgrounds)

		public int key { get { return key_; } }
		
		public tk2dSprite sprite { get { return sprite_; } }
		
		private int key_;
		
		private AssetBundle l_asset;
		
		/// <summary>
		/// パスとキー値から読み込み.
		/// </summary>
		/// <param name='in_path'>
		/// In_path.
		/// </param>
		/// <param name='in_key'>
		/// In_key.
		/// </param>
		public void load (string in_path, int in_key)
		{
			key_ = in_key;

			// Loads synchronously; when the bundle is null the texture is not built and only the
			// key is stored.
			l_asset = AssetManager.LoadSync (in_path);

			if (l_asset != null) {
				loadTexture (l_asset);
			}
		}
		
		public override void Dispose()
		{
			if (l_asset != null)
			{
				// Only drops the reference; the bundle itself is not unloaded here.
				l_asset = null;
			}

			base.Dispose();
		}
	}
}
