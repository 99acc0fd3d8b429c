using System.Collections.Generic;
using UnityEngine;

namespace ellania.Introduction
{
	public class LogoManager : MonoBehaviour
	{
		//============================================================================
		private const string k_fade_out_update_ = "FADEOUT_SKIP_UPDATE";

		//============================================================================
		private enum FadeType
		{
			In,
			Out
		}
		//============================================================================
		private FadeType fade_type_;

		//============================================================================
		[System.Serializable]
		private class LogoItemParameter
		{
			public string logo_sprite_name_ = string.Empty;
			public Color background_color_ = new Color();
			public float enable_time_;
			public float forced_enable_time_;
			public bool cannot_skip_;
		}

		#region serialize_field
		//============================================================================
		[SerializeField] private tk2dSprite sprite_;
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private Camera main_camera_;
		[SerializeField, Range(0.1f, 10.0f)] private float fade_time_ = 1.0f;

		//============================================================================
		[SerializeField] private List<LogoItemParameter> logo_item_parameter_list_ = new List<LogoItemParameter>();
		#endregion

		LogoItemParameter logo_parameter_;
		Color32 color_black_ = new Color32(0, 0, 0, 255);
		Color32 color_transparent_ = new Color32(0, 0, 0, 0);

		bool is_skip_ = false;
		int enable_item_counter_ = 0;

		public bool isItemMax()
		{
			// The counter increases once for each logo shown, so this is true after the last entry
			// has been set.
			return enable_item_counter_ >= logo_item_parameter_list_.Count;
		}

		public void fadeIn()
		{
			GameSystem.instance.fade.SetColor(color_black_);
			is_skip_ = false;

			// The next logo is set while the screen is fully black, before the fade to transparent
			// begins.
			_setItem();

			GameSystem.instance.fade.FadeColorTo(color_transparent_, fade_time_);

			fade_type_ = FadeType.In;
		}

		public void fadeOut()
		{
			is_skip_ = false;

			GameSystem.instance.fade.SetColor(color_transparent_);
			GameSystem.instance.fade.FadeColorTo(color_black_, fade_time_);
			fade_type_ = FadeType.Out;
		}

		public void enableLogo()
		{
			is_skip_ = false;
		}

		public void setItem()
		{
			_setItem();
		}

		public bool isEnableEnd(float elapsed_time)
		{
			// A skip is ignored until the forced time has passed. After that, the logo ends at
			// enable_time_ or on a skip, whichever comes first.
			if (elapsed_time >= logo_parameter_.forced_enable_time_)
			{
				if (elapsed_time >= logo_parameter_.enable_time_ || isSkip())
					return true;
			}
			return false;
		}

		public bool isFadeEnd()
		{
			return GameSystem.instance.fade.is_fadeing;
		}

		public bool isSkip()
		{
			return is_skip_;
		}

		void OnDestroy()
		{
			Resources.UnloadUnusedAssets();
			Destroy(sprite_.gameObject);
		}

		private void _setItem()
		{
			// This throws if it is called when the counter has already reached the list count.
			logo_parameter_ = logo_item_parameter_list_[enable_item_counter_];

			sprite_.spriteId = sprite_.GetSpriteIdByName(logo_parameter_.logo_sprite_name_);
			main_camera_.backgroundColor = logo_parameter_.background_color_;

			enable_item_counter_++;
		}

		/// <summary>
		/// Skipping snaps the fade to its end colour for the current direction and sets the fade
		/// time to zero. Logos marked cannot_skip_ ignore this.
		/// </summary>
		private void _skip()
		{
			if (logo_parameter_.cannot_skip_) return;

			is_skip_ = true;

			if (fade_type_ == FadeType.In)
				GameSystem.instance.fade.SetColor(color_transparent_);
			else
				GameSystem.instance.fade.SetColor(color_black_);

			GameSystem.instance.fade.fade_time = 0.0f;
		}

		private void _goToEnableState()
		{
			fsm_.Fsm.Event(k_fade_out_update_);
		}
	}
}
