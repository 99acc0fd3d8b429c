/*
 * PlayMaker action for the dictionary's connection-error state; its entry does nothing, so the FSM
 * leaves only through its own transitions.
 */
using UnityEngine;

using HutongGames.PlayMaker;

using ellania.Portal;
using ellania.State;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu/CharacterDictionary")]
	public class CharacterDictionaryConnectionErrorState : FsmStateAction
	{
		public override void OnEnter()
		{
		}
	}
}
