/*
 * Layout for the handover popup that also holds the entered handover ID, password and agreement
 * flag. Setting the ID or the password refreshes its text mesh, and the password is shown masked.
 */
using UnityEngine;
using System.Text;

namespace ellania.Title
{
	public class HandoverCheck : PopupWindowParameter
	{
		[SerializeField]
		private TextMesh handover_id_text_mesh_;
		[SerializeField]
		private TextMesh password_text_mesh_;

		/// <summary>
		/// agree has no display and is read by HandoverConnection.
		/// </summary>
		private bool agree_ = false;
		private string handover_id_ = string.Empty;
		private string password_ = string.Empty;

		public string handover_id {
			get {
				return handover_id_;
			}
			set {
				handover_id_ = value;
				_setHandoverID(handover_id_);
			}
		}

		public string password {
			get{
				return password_;
			}
			set{
				password_ = value;
				_setPassword(password_);
			}
		}

		public bool agree {
			get {
				return agree_;
			}
			set {
				agree_ = value;
			}
		}

		private void _setHandoverID( string in_handover_id ){
			handover_id_text_mesh_.text = in_handover_id;
		}

		private void _setPassword( string in_password ){

			// One asterisk is shown per character, so "abcd" shows as "****"; the value must be
			// non-null.
			StringBuilder passwd_builder = new StringBuilder();
			for( int i=0 ; i < in_password.Length ; ++i ){
				passwd_builder.Append("*");
			}

			password_text_mesh_.text = passwd_builder.ToString();
		}

	}
}
