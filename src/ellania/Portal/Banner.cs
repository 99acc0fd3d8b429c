/*
 * Portal banner button. setBanner stores the data and, when an image path is set, requests the
 * image through www_manager. The callback decodes the bytes into a texture on this object's
 * material. _push switches scene by the banner type unless a fade is running.
 */
using UnityEngine;

namespace ellania.Portal
{
	public class Banner : MonoBehaviour
	{
		private BannerData banner_data_;
		private EnableButton button_;
		
		/// <summary>
		/// Size of the new Texture2D. Unity's LoadImage resizes the texture to the decoded image.
		/// </summary>
		[SerializeField] private int banner_width_ = 100;
		[SerializeField] private int banner_height_ = 50;


		//========================================================
		#region properties
		
		public EnableButton button { get { return button_; } }
		public int width { get { return banner_width_; } }
		
		#endregion
		//========================================================
		#region public method
		
		public void setBanner(BannerData in_data)
		{
			banner_data_ = in_data;

			// With no image path no request is made and the material keeps its current texture.
			if(banner_data_.image_path_ != null)
			{
				GameSystem.instance.www_manager.Request(banner_data_.image_path_, _callbackBanner);
			}
		}
		
		#endregion
		//========================================================
		#region private method
		
		private void Awake()
		{
			button_ = gameObject.GetComponent<EnableButton>();
		}
		
		private void _push()
		{
			// Clicks during a fade are ignored.
			if(GameSystem.instance.fade.is_fadeing == false)
			{
				Debug.Log("next scene:" + banner_data_.type_);
				GameSystem.scene_manager.setScene(banner_data_.type_, null);
			}
		}
		
		private void _callbackBanner(WWW in_www)
		{
			Texture2D texture = _createTexture2D(in_www.bytes, banner_width_, banner_height_);
			// A failed decode returns null, and null is still assigned to the material.
			gameObject.renderer.material.mainTexture = texture;
		}
		
		private Texture2D _createTexture2D(byte[] in_data, int in_width, int in_height)
		{
			Texture2D create_texture = new Texture2D(in_width, in_height);
			// LoadImage returns false when the bytes don't decode as an image.
			if(create_texture.LoadImage(in_data) == true)
				return create_texture;
			Debug.LogError("create error.");
			return null;
		}
		
		#endregion
		//========================================================
	}
}
