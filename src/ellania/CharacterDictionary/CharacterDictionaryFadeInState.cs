/*
 * Starts the shared fade-in on entry, then polls every update until it ends. Only then does it
 * reveal the slide object, move the list animation to point 0 and finish, so the FSM stays here
 * for the whole fade.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu/CharacterDictionary")]
	public class CharacterDictionaryFadeInState : FsmStateAction
	{
		private FadeQuad fade_;
		public override void OnEnter()
		{
			this.fade_ = GameSystem.instance.fade;
			this.fade_.Fadein();
		}
		public override void OnUpdate()
		{
			if (!this.fade_.is_fadeing)
			{
				Singleton<CharacterDictionaryMain>.instance.onSlideObject();
				Singleton<CharacterDictionaryMain>.instance.dictionary_list_move.setPoint(0);
				base.Finish();
			}
		}
	}
}
