/*
 * Per-popup layout component: each subclass sits on one popup variant and exposes its
 * inspector-set window size, its title and button positions, and its title and message text
 * meshes. TitlePopupWindowCustom pairs each WindowType with one of these components and
 * deactivates all of them before showing the chosen one.
 */
using UnityEngine;
using ellania.Tutorial;

namespace ellania
{
	public class PopupWindowParameter : MonoBehaviour
	{
		[SerializeField]
		private TextMesh title_text_box_;
		[SerializeField]
		private TextMesh message_text_box_;
		[SerializeField]
		private Vector2 popup_window_size_;
		[SerializeField]
		private Vector3 popup_window_title_position_;
		[SerializeField]
		private Vector3 popup_button_position_;

		//[Interface]
		//public setTitle()
		//public setMessage()

		public Vector2 popup_window_size {
			get {
				return popup_window_size_;
			}
			set {
				popup_window_size_ = value;
			}
		}

		public Vector3 popup_window_title_position {
			get {
				return popup_window_title_position_;
			}
			set{
				popup_window_title_position_ = value;
			}

		}

		public Vector3 popup_button_position {
			get {
				return popup_button_position_;
			}
			set{
				popup_button_position_ = value;
			}
		}

		/// <summary>
		/// Unlike the text setters, this property reads and moves the message mesh's transform
		/// without a null check, so message_text_box_ must be assigned.
		/// </summary>
		public Vector3 message_position{
			get {
				return message_text_box_.gameObject.transform.localPosition;
			}
			set{
				message_text_box_.gameObject.transform.localPosition = value;
			}
		}

		public void setTitle( string in_title ){
			if( title_text_box_ == null ){ return; }
			
			title_text_box_.text = in_title;
		}
		
		public void setMessage( string in_message ){
			if( message_text_box_ == null ){ return; }
			
			message_text_box_.text = in_message;
		}

	}
}
