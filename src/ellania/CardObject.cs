/*
 * Card image loader keyed by character id. load sets the class icon from master data and requests
 * the card bundle, loadTexture then loads the card png for that id and builds the sprite, and
 * OnLoaded scales this object so the texture's width or height matches a requested size or a fixed
 * full-screen size. Dispose shrinks the card, unloads its bundle and releases the card category.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania
{
	// カード用.
	public class CardObject : AssetbundleImageObject
	{
		public float card_size { get { return _card_size; } set { _card_size = value; } }
		public ScalePivot pivot { get { return _pivot; } set { _pivot = value; } }
		public bool full_screen { get { return _full_screen; } set { _full_screen = value; } }
		public bool resize_on_load { get { return _resize_on_load; } set { _resize_on_load = value; } }
		public bool is_load { get { return is_load_; } }

		[SerializeField]
		private tk2dSprite class_icon_;
		[SerializeField]
		private float _card_size;
		[SerializeField]
		private ScalePivot _pivot;
		[SerializeField]
		private bool _full_screen;
		[SerializeField]
		private bool _resize_on_load = true;
		private int character_id_;
		private bool is_load_;
		private AssetBundle l_asset;
		
		public void CardScale(float in_size, ScalePivot in_scale_type)
		{
			// The pivot is stored even when no sprite is loaded yet; in that case, or with a pivot
			// other than Width or Height, the scale is left unchanged.
			_pivot = in_scale_type;
			
			// Texture読み込み済みかチェック
			if( sprite_.CurrentSprite != null ){
				if (in_scale_type == ScalePivot.Width)
				{
					_Scale(sprite_.CurrentSprite.GetBounds().size.x, in_size);
				}
				else if (in_scale_type == ScalePivot.Height)
				{
					_Scale(sprite_.CurrentSprite.GetBounds().size.y, in_size);
				}
			}
		}

		public void FullScreen()
		{
			if (_pivot == ScalePivot.Width)
			{
				// These fixed sizes are what this class treats as full screen: 640 across for
				// Width and 1136 tall for Height; any other pivot changes nothing.
				CardScale(640, _pivot);
			}
			else if (_pivot == ScalePivot.Height)
			{
				CardScale(1136, _pivot);
			}
		}
		
		public void FullScreen(ScalePivot in_scale_type)
		{
			if (in_scale_type == ScalePivot.Width)
			{
				CardScale(640, in_scale_type);
			}
			else if (in_scale_type == ScalePivot.Height)
			{
				CardScale(1136, in_scale_type);
			}
		}

		public void load(int in_character_id)
		{
			load (in_character_id, loadTexture, null);
		}

		public void load(int in_character_id, Action in_success_action, Action in_failure_action)
		{
			is_load_ = false;
			// D8 zero-pads the id, so 123 becomes 00000123 in the request and card00000123.png in
			// the asset path.
			character_id_ = in_character_id;

			_setClassIcon(character_id_);

			// パラメータ化.
			var params_ = new Dictionary<string, object> { { "card", character_id_.ToString ("D8") } };
			AssetBundleManager.Load("card", params_, in_success_action, in_failure_action);
		}
		
		public void loadTexture()
		{
			var asset_path = "Assets/Bundles/card/card" + character_id_.ToString ("D8") + ".png";
			
			l_asset = AssetManager.LoadSync (asset_path);
			loadTexture (l_asset);
		}
		
		/// <summary>
		/// A requested size of 0 makes the ratio in _Scale infinite, so a loaded card is shrunk to
		/// localScale 0,0,0 before its sprite collection is destroyed.
		/// </summary>
		public override void Dispose()
		{
			// 大きさをリセット
			CardScale (0, _pivot);

			Release (true);

			AssetBundleManager.Unload ("card");
		}

		public void Release(bool unloadAllLoadedObjects)
		{
			if (l_asset != null)
			{
				// The caller decides whether objects already taken from the bundle are unloaded
				// too; Dispose passes true.
				l_asset.Unload (unloadAllLoadedObjects);
				l_asset = null;
			}

			base.Dispose();
		}

		protected override void OnLoaded ()
		{
			// is_load_ turns true only here, after the sprite exists, and back to false at the
			// start of each load.
			is_load_ = true;
			
			// スケールを考慮しない場合はここで処理を終了
			if (!_resize_on_load)
			{
				return;
			}
			
			if (_full_screen)
			{
				FullScreen(_pivot);
			}
			else
			{
				CardScale(_card_size, _pivot);
			}
		}

		private void _setClassIcon(int in_character_id)
		{
			// job_type is cast to CharacterStyle to choose the icon sprite; this runs before the
			// card bundle request starts.
			var character = GameSystem.master_storage.getCharacter(in_character_id);
			CardUtility.setCardStyleIconSprite(class_icon_, (CharacterStyle)character.job_type);
		}
		
		/// <summary>
		/// Scale is the inverse ratio applied to all three axes: a 320-wide texture asked to fill
		/// 640 gives ratio 0.5 and localScale 2,2,2.
		/// </summary>
		private void _Scale(float in_card_size, float in_window_size)
		{
			var scale = in_card_size / in_window_size;
			Debug.Log("Order size:" + in_window_size + "  Texture size:" + in_card_size );
			transform.localScale = Vector3.one / scale;
		}
	}
}
