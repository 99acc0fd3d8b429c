/*
 * Shows the popup and turns the ID-hit object on for every state except ERROR, where it is hidden.
 * destroyPopup only deactivates the object.
 */
using UnityEngine;

namespace ellania.Friend
{
	public class SearchPopUpInfo : MonoBehaviour
	{
		[SerializeField]
		private GameObject id_hit_;

		public void createPopup( PopState in_condition )
		{
			gameObject.SetActive( true );

			switch( in_condition )
			{
			case PopState.INPUT:
				id_hit_.SetActive( true );
				break;

			case PopState.ERROR:
				id_hit_.SetActive( false );
				break;

			default:
				id_hit_.SetActive( true );
				break;
			}
		}

		public void destroyPopup()
		{
			gameObject.SetActive( false );
		}
	}
}
