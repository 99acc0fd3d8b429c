/*
 * Starts background music from a bundle path built from the first parameter, and lets the script
 * move on without waiting.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_PlayBgm : IAdventureCommand
	{

		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			// For example, "town" loads "Assets/Bundles/bgm/town.mp3"; playback starts in the
			// controller's load callback.
			in_owner.adventure_ctrl.playBundleBgm("Assets/Bundles/bgm/" + in_param1 + ".mp3");
		}
		
		public void update()
		{
		}

		public bool trigger()
		{
			return true;
		}
		
		public void final()
		{
		}
	} // AdventureCommand_PlayBgm

} // ellania.Adventure
