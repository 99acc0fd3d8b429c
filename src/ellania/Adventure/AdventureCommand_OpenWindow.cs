/*
 * Starts the message window's opening animation and holds the script until the window reports that
 * the animation has ended.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_OpenWindow : IAdventureCommand
	{
	    private AdventureSystemMain owner_;
	
		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			owner_ = in_owner;
			owner_.message_window.inAnimation ();
		}

		public void update()
		{

		}
		
		public bool trigger()
		{
			// True once the window's animation reports it has ended.
			return owner_.message_window.isAnimation;
		}
		
		public void final()
		{
			owner_ = null;
		}
	} // AdventureCommand_OpenWindow

} // ellania.Adventure
