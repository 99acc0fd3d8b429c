/*
 * PlayMaker action for the dictionary popup state; its entry does nothing.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu/CharacterDictionary")]
	public class CharacterDictionaryPopup : FsmStateAction
	{
		public override void OnEnter()
		{
		}
	}
}
