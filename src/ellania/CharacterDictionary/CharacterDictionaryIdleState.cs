/*
 * Ties the dictionary's input handling to the idle state. Entering runs initialization, which
 * enables the Android back key and turns off the hit mask, and leaving runs release, which undoes
 * both.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu")]
	public class CharacterDictionaryIdleState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<CharacterDictionaryMain>.instance.initialization();
		}
		public override void OnExit()
		{
			Singleton<CharacterDictionaryMain>.instance.release();
		}
	}
}
