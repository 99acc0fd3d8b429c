/*
 * Shows the user's own code and the entered invite code, and keeps the decide button's state tied
 * to whether a code has been accepted.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.InviteCode
{
	public class InviteCodeTop : MonoBehaviour
	{

		[SerializeField]
		private	TextMesh		user_invite_code_mesh_;
		[SerializeField]
		private	TextMesh		other_invite_code_mesh_;

		[SerializeField]
		private	EnableButton	decide_button_;
		public EnableButton decide_button
		{
			get
			{
				return decide_button_;
			}
		}
		
		private	InviteCodeData	code_data_	= new InviteCodeData ();
		public InviteCodeData code_data
		{
			get
			{
				return code_data_;
			}
		}
		
		public	void	setUserCode( string in_code )
		{
			user_invite_code_mesh_.text = in_code;
		}

		public	void	resetInviteCode()
		{
			setInviteCode( "招待コードを入力してください", false );
		}

		/// <summary>
		/// A true flag stores the code and enables the decide button. A false flag disables the
		/// button and leaves code_data_ unchanged, so resetInviteCode shows the placeholder without
		/// overwriting the stored code.
		/// </summary>
		public	void	setInviteCode( string in_code, bool in_update_flg )
		{
			if( true == in_update_flg )
			{
				code_data_.input_code = in_code;
				decide_button.setButtonEnable( true );
			}
			else
			{
				decide_button.setButtonEnable( false );
			}
			other_invite_code_mesh_.text = in_code;
		}
	}
}
