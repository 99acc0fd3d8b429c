/*
 * One password entry field. It toggles its tk2d UI item, swaps the background sprite and tint
 * between the on and off names, and keeps the entered text apart from what is displayed. In pass
 * mode, "abc" displays as "***" while password_text returns "abc".
 */
using UnityEngine;
using System.Text;

namespace ellania.InheritingData
{
	public class InheritingPasswordArea : MonoBehaviour
	{
		[SerializeField] tk2dUIItem password_area_ = null;
		[SerializeField] TextMesh password_text_ = null;
		[SerializeField] string area_on_sprite_name_ = string.Empty;
		[SerializeField] string area_off_sprite_name_ = string.Empty;
		tk2dSprite password_back_sprite_ = null;
		string text_data_ = string.Empty;
		public string password_text { get { return text_data_; } }

		public void setPasswordAreaData( bool in_enable, string in_text, bool in_passmode = false )
		{
			setPasswordAreaEnable( in_enable );
			if( in_passmode )
			{
				StringBuilder builder = new StringBuilder();
				for( int i = 0; i < in_text.Length; i++ )
				{
					builder.Append( "*" );
				}
				password_text_.text = builder.ToString();
				text_data_ = in_text;
			}
			else
			{
				// Outside pass mode the text is shown as given and the stored value is cleared, so
				// password_text reads empty.
				password_text_.text = in_text;
				text_data_ = string.Empty;
			}
		}

		public void setPasswordAreaEnable( bool in_enable )
		{
			password_area_.enabled = in_enable;
			// Fetches the sprite here when it is still null, so this works even if called before
			// Awake.
			if( password_back_sprite_ == null ) { password_back_sprite_ = password_area_.gameObject.GetComponent<tk2dSprite>(); }
			if( in_enable ) 
			{
				password_back_sprite_.spriteId = password_back_sprite_.GetSpriteIdByName( area_on_sprite_name_ );
				password_back_sprite_.color = Color.white;
			}
			else
			{
				password_back_sprite_.spriteId = password_back_sprite_.GetSpriteIdByName( area_off_sprite_name_ );
				password_back_sprite_.color = Color.gray;
			}
		}

		private void Awake()
		{
			password_back_sprite_ = password_area_.gameObject.GetComponent<tk2dSprite>();
		}

	}
}
