/*
 * Stops the background music through the global audio system and finishes at once.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_StopBgm : IAdventureCommand
	{
		public AdventureCommand_StopBgm ()
		{
			
		}
		
		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			GameSystem.instance.audio_system.StopBgm ();
		}
		
		public void update()
		{
		}

		public bool trigger()
		{
			// Always true, so the script advances on the first update after init.
			return true;
		}
		
		public void final()
		{
		}
	} // AdventureCommand_StopBgm

} // ellania.Adventure
