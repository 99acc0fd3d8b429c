/*
 * Turns a loaded asset bundle's main texture into a runtime tk2d sprite collection, parents it
 * under this object and shows its first sprite on the serialized sprite. Subclasses react in
 * OnLoaded, for example to resize, and override Dispose to release their own bundles before
 * calling this one.
 */
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// アセットバンドル画像オブジェクト.
	/// </summary>
	public class AssetbundleImageObject : MonoBehaviour, System.IDisposable {
		
		/// <summary>
		/// コレクションデータ.
		/// </summary>
		protected tk2dSpriteCollectionData collection_data_;
		
		/// <summary>
		/// 表示.
		/// </summary>
		[SerializeField]
		protected tk2dSprite sprite_;

		/// <summary>
		/// 廃棄.
		/// </summary>
		public virtual void Dispose()
		{
			// Destroying the generated collection's GameObject frees the runtime sprite data;
			// nulling the field makes a repeated Dispose do nothing.
			if (collection_data_ != null)
			{
				Destroy (collection_data_.gameObject);
				collection_data_ = null;
			}
		}

		/// <summary>
		/// テクスチャ読み込み後の処理.
		/// </summary>
		protected virtual void OnLoaded()
		{
		}
		
		/// <summary>
		/// テクスチャ読み込み.
		/// この処理のみならAssetManagerを利用した際も使用できる.
		/// </summary>
		/// <param name='in_asset'>
		/// In_asset.
		/// </param>
		public void loadTexture (AssetBundle in_asset)
		{
			Debug.Log ("load texture.");
			
			// The main asset is read as a Texture2D, at one pixel per world unit; the region below
			// skips a one-pixel border on each edge, so a 256 by 256 texture gives a 254 by 254
			// sprite anchored at its centre, 128,128.
			var texture = in_asset.mainAsset as Texture2D;
			
			// スプライトの作成.
			collection_data_ = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture,
			                                                                  tk2dSpriteCollectionSize.PixelsPerMeter(1),
			                                                                  new Rect(1f, 1f, texture.width - 2f, texture.height - 2f),
			                                                                  new Vector2(texture.width * 0.5f, texture.height * 0.5f)
			                                                                  );
			
			// 親設定.
			collection_data_.transform.parent = transform;
			// Zeroing the local position keeps the generated collection at this object's origin.
			collection_data_.transform.localPosition = Vector3.zero;
			
			// 表示設定.
			sprite_.SetSprite(collection_data_, 0);
			
			// ロード後のメソッド.
			OnLoaded ();

		}
	}
}
