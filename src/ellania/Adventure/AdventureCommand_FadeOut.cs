/*
 * Starts a screen fade-out on the global GameSystem fade in init and holds the script until
 * is_fadeing turns false; the owner and both parameters are unused.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// フェードアウト
	/// </summary>
	public class AdventureCommand_FadeOut : IAdventureCommand
	{
		public AdventureCommand_FadeOut()
		{

		}
		
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			GameSystem.instance.fade.Fadeout();
		}
		
		public void update()
		{

		}
		
		public bool trigger()
		{
			return !GameSystem.instance.fade.is_fadeing;
		}
		
		public void final()
		{

		}
	}

}
