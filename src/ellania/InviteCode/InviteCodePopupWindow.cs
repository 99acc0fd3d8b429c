/*
 * A popup with three text objects, one of which is activated per condition; destroyPopup hides all
 * three and the window itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.InviteCode
{
	public class InviteCodePopupWindow : MonoBehaviour
	{
		[SerializeField]
		TextMesh	text_invite_miss_;
		[SerializeField]
		TextMesh	text_precent_get_;
		[SerializeField]
		TextMesh	text_used_code_;
		
		/// <summary>
		/// The indices are fixed by the order of adds in Awake (0 miss, 1 percent-get, 2
		/// used-code), and the switch in createPopup depends on that order.
		/// </summary>
		private List<GameObject>	text_mesh_list_ = new List<GameObject>();
		
		public void createPopup( PopupCondition in_condition )
		{
			gameObject.SetActive( true );
			switch( in_condition )
			{
			case PopupCondition.GETNOW:
				text_mesh_list_[1].SetActive( true );
				break;
			case PopupCondition.COMPLETED:
				text_mesh_list_[2].SetActive( true );
				break;
			case PopupCondition.ERROR:
				text_mesh_list_[0].SetActive( true );
				break;
			// Unknown conditions, including NONE, fall back to index 0, the same text as ERROR.
			default:
				Debug.LogWarning( "createPopup PopupCondition NULL" );
				text_mesh_list_[0].SetActive( true );
				break;
			}
		}
		
		public void destroyPopup()
		{
			foreach( GameObject item in text_mesh_list_ )
			{
				item.SetActive( false );
			}
			gameObject.SetActive( false );
		}
		
		void Awake()
		{
			// Awake must run before createPopup; otherwise the list is empty and indexing it
			// throws.
			text_mesh_list_.Add( text_invite_miss_.gameObject );
			text_mesh_list_.Add( text_precent_get_.gameObject );
			text_mesh_list_.Add( text_used_code_.gameObject );
		}
	}
}
