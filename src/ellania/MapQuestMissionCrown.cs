/*
 * Switches a crown sprite between its off and on sprite names, looking each name up in the
 * sprite's collection whenever the mission clear state is set.
 */
using UnityEngine;

namespace ellania
{
	namespace Map
	{
		public class MapQuestMissionCrown : MonoBehaviour
		{
			[SerializeField]
			private tk2dSprite					crown_					= null;
			
			[SerializeField]
			private string						sprite_off_name_		= string.Empty;
			
			[SerializeField]
			private string						sprite_on_name_			= string.Empty;
			
			public void setMissionClear( bool in_is_clear )
			{
				if( in_is_clear == false )
				{
					crown_.spriteId 			= crown_.GetSpriteIdByName( sprite_off_name_ );
				}
				else
				{
					crown_.spriteId 			= crown_.GetSpriteIdByName( sprite_on_name_ );
				}
			}
			
			/// <summary>
			/// Only reports an unassigned sprite; it does not disable the component.
			/// </summary>
			private void Awake ()
			{
				if ( crown_ == null )
				{
					Debug.LogError ( "----- Can't get tk2dSprite !! -----" );
					return;
				}
			}

		}
	}
}
