/*
 * The top screen of the inheriting scene. It shows the transfer ID and the password expiry, owns
 * the two password areas and the decision button, and keeps the InheritingData whose password the
 * registration state sends. States reach it through InheritingDataMain.inheriting_top.
 */
using UnityEngine;
using ellania;

namespace ellania.InheritingData
{
	public class InheritingDataTop : MonoBehaviour
	{
		[SerializeField] tk2dUIItem decision_button_ = null;
		[SerializeField] tk2dUIItem copy_button_ = null;
		[SerializeField] InheritingPasswordArea first_password_area_ = null;
		[SerializeField] InheritingPasswordArea second_password_area_ = null;
		[SerializeField] TextMesh take_over_id_text_ = null;
		[SerializeField] TextMesh password_limit_text_ = null;
		tk2dSprite decision_sprite_ = null;
		InheritingData password_data_ = new InheritingData();
		public InheritingData password_data { get { return password_data_; } }
		public InheritingPasswordArea first_password_area { get { return first_password_area_; } }
		public InheritingPasswordArea second_password_area { get { return second_password_area_; } }
		/// <summary>
		/// The transfer ID is held only in the TextMesh, so the copy button and the registration
		/// request both read back the displayed text.
		/// </summary>
		public string take_over_id_text { get { return take_over_id_text_.text; } set { take_over_id_text_.text = value; } }

		public void setButtonEnables( bool in_enable )
		{
			copy_button_.enabled = in_enable;
			// Only the first password area follows this switch; the second area is left as it is.
			first_password_area.setPasswordAreaEnable( in_enable );
		}

		public void setDecisionButtonEnable( bool in_enable )
		{
			decision_button_.enabled = in_enable;
			if( in_enable )
			{
				decision_sprite_.color = Color.white;
			}
			else
			{
				decision_sprite_.color = Color.gray;
			}
		}

		/// <summary>
		/// ログイン時に有効期限の残り時間を書く
		/// </summary>
		/// <param name="in_time_limit">時間</param>
		public void setPaswordLimit( long in_time_limit )
		{
			// Without a configured password nothing is written, and the label stays hidden as
			// Awake left it.
			if( Singleton<InheritingDataMain>.instance.password_configured_flg == false ) { return; }
			TimeLimitCalculation timer = new TimeLimitCalculation();
			string str = string.Empty;
			str = "現在設定しているパスワードは\n";
			str += timer.getLimitDateTime( in_time_limit );
			str += "まで有効です。";
			password_limit_text_.text = str;
			password_limit_text_.gameObject.SetActive( true );
		}

		public void PasswordInputCompletion( bool in_complete )
		{
			// Both areas are reset to empty plain text and disabled, so a new entry starts from
			// scratch.
			Singleton<InheritingDataMain>.instance.password_configured_flg = in_complete;
			first_password_area.setPasswordAreaData( false, string.Empty, false );
			second_password_area.setPasswordAreaData( false, string.Empty, false );
		}
	
		private void Awake()
		{
            // Cached for setDecisionButtonEnable, which recolors this sprite, so that method
            // relies on Awake having run.
            decision_sprite_ = decision_button_.GetComponent<tk2dSprite>();
			password_limit_text_.gameObject.SetActive( false );
		}
	}
}
