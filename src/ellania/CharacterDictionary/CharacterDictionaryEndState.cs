/*
 * On entering its state, switches to the scene name that CharacterDictionaryMain recorded when a
 * launcher or header button was pushed, with no scene parameter.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu")]
	public class CharacterDictionaryEndState : FsmStateAction
	{
		public override void OnEnter()
		{
			GameSystem.scene_manager.setScene(Singleton<CharacterDictionaryMain>.instance.next_scene_name, null);
		}
	}
}
