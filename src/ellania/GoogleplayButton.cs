/*
 * Android-only sign-in toggle. The button mirrors SocialPlatformManager's authentication state by
 * swapping its tk2d sprite, and pressing it signs out when signed in or starts authentication
 * otherwise.
 */
using UnityEngine;
using ellania;

namespace ellania
{
	public class GoogleplayButton : MonoBehaviour
	{
		private tk2dSprite button_image_;
		private bool is_auth_;

		void Awake ()
		{

			//Androidのみ表示
			if (Application.platform != RuntimePlatform.Android) {
				Destroy (gameObject); 
				// Returning here skips the sprite lookup on platforms where the object is being
				// removed.
				return;
			}

			button_image_ = GetComponent<tk2dSprite> ();

			_updateButton (SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated);
		}

		// Update is called once per frame
		void Update ()
		{
			// This check runs every frame, but the sprite is reassigned only when the cached state
			// differs.
			if (is_auth_ == SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated) {
				return;
			}
		       
			_updateButton (SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated);
		}

		private void _push ()
		{
			if (is_auth_) {
				SingletonBase<SocialPlatformManager>.Instance.SignOut ();
			} else {
				SingletonBase<SocialPlatformManager>.Instance.Auth ();
			}
		}

		/// <summary>
		/// ボタン表示を更新
		/// </summary>
		private void _updateButton (bool in_auth)
		{
			is_auth_ = in_auth;

			//ログイン中ボタンが
			if (is_auth_) {
				button_image_.spriteId = button_image_.GetSpriteIdByName ("GooglePlayGames_logout");
			} else {
				button_image_.spriteId = button_image_.GetSpriteIdByName ("GooglePlayGames");
			}

		}
	}
}
