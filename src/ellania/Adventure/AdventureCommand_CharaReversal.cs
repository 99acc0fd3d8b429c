/*
 * Flips characters in one step: init passes the vector (-1, 1, 1) to setCharacterDirection, and
 * trigger returns true at once, so update has nothing to do.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　キャラの向きを反転させる
	/// </summary>
	public class AdventureCommand_CharaReversal : IAdventureCommand
	{
		public AdventureCommand_CharaReversal()
		{
			
		}
		
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			in_owner.charactor_field.setCharacterDirection(new Vector3(-1.0f, 1.0f, 1.0f));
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
