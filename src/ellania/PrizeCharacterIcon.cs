/*
 * Character icon for a prize. setCharacter looks up the master record, fills frame, job, rarity
 * and cost at once, and registers loadCallback with the icon manager. That callback later sets the
 * portrait from the sprite collection it is passed and marks loading done.
 */
using UnityEngine;

namespace ellania
{
	public class PrizeCharacterIcon : BaseIcon
	{
		private bool 						is_load_end 			{ get{ return is_load_end_; } }
		[SerializeField]
		private tk2dSprite					job_					= null;
		[SerializeField]
		private NumberSpriteManager			rarity_					= null;
		[SerializeField]
		private NumberSpriteManager			cost_					= null;
		private CharacterBase				character_				= null;
		private bool						is_load_end_			= false;
		
		public void setCharacter( int in_base_id )
		{
			is_load_end_		= false;
			character_			= GameSystem.master_storage.getCharacter( in_base_id );
			
			// The portrait is set later by loadCallback; the other parts below are set right away.
			GameSystem.instance.icon_manager.addUpdateCallback( loadCallback );
			
			_setFrame();
			_setJob();
			_setRarity();
			_setCost();
		}
		
		public void loadCallback( tk2dSpriteCollectionData in_data )
		{
			if( main_ == null )
			{
				// Covers a callback that arrives before Awake has cached the main sprite.
				_init ();
			}
			
			main_.SetSprite( in_data, 0 );
			_setCharacter( character_.base_id );
			
			is_load_end_		= true;
		}
		
		private void Awake()
		{
			_init();
		}
		
		private void _init()
		{
			if( main_ == null )
			{
				main_ = main_object_.GetComponent<tk2dSprite>();
			}
		}
		
		private void _setCharacter( int in_character_id )
		{
			// D8 zero-pads, so base id 1234 picks sprite icon00001234 in the loaded collection.
			main_.spriteId = main_.GetSpriteIdByName( "icon" + in_character_id.ToString( "D8" ) );
		}
		
		private void _setFrame()
		{
			int rarity = character_.rarity;
			string spriteStr = string.Empty;
			// Rarity 1 or 2 uses frame 1, 3 uses frame 2, and 4 or more uses frame 3; for example
			// rarity 5 gives character_dictoinary_base3.
			if( rarity <= 2 )
			{
				spriteStr = "1";
			}
			else if( rarity >= 4 )
			{
				spriteStr = "3";
			}
			else
			{
				spriteStr = "2";
			}
			frame_.spriteId = frame_.GetSpriteIdByName( "character_dictoinary_base" + spriteStr );
		}
		
		private void _setJob()
		{
			job_.spriteId = job_.GetSpriteIdByName( "character_style_" + _getJobName( character_.job_type ) );
		}
		
		private void _setRarity()
		{
			rarity_.SetNumberSprite( character_.rarity );
		}
		
		private void _setCost()
		{
			cost_.SetNumberSprite( character_.cost );
		}
		
		private string _getJobName( int in_job_id )
		{
			string ret = string.Empty;
			switch( in_job_id )
			{
				case 0:
				{
					ret = "fencer";
					break;
				}
				
				case 1:
				{
					ret = "defender";
					break;
				}
				
				case 2:
				{
					ret = "grappler";
					break;
				}
				
				case 3:
				{
					ret = "healer";
					break;
				}
				
				// Unknown job ids fall back to the fencer sprite.
				default:
				{
					ret = "fencer";
					break;
				}
			}
			
			return ret;
		}
	}
}
