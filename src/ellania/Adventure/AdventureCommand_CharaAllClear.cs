/*
 * Calls clearAll on the owner's character field in init and finishes straight away, since trigger
 * always returns true; both parameters go unused.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_CharaAllClear : IAdventureCommand
	{
		public AdventureCommand_CharaAllClear()
		{
			
		}
		
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			in_owner.charactor_field.clearAll();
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
	}

}
