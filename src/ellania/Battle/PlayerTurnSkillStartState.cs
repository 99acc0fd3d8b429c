/*
 * Plays the guts gauge's skill-start animation and waits for it to end. The flash callback hides
 * the battle background and turns on the first caltavan_effects object, and the end callback
 * finishes the state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle
{
	[ActionCategory("BattleMain")]
	public class PlayerTurnSkillStartState : FsmStateAction
	{
		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;
			scene.player_party_information_window.guts_gauge.StartSkillStartCoroutine(OnEndSkillStartCoroutine, OnFlashSkillStartCoroutine);
		}

		//---------------------------------------------------------------------
		// Private Methods
		//---------------------------------------------------------------------
		private void OnEndSkillStartCoroutine() {
			Finish();
		}

		private void OnFlashSkillStartCoroutine() {
			BattleScene scene = BattleScene.instance;

			// バトル背景を消す
			tk2dSprite background_sprite = scene.background_sprite;
			// The background may be absent. When present, it is switched back on by
			// PlayerTurnSkillState.OnExit, or by PlayerTurnSkillSelectionState when nobody is
			// picked.
			if (background_sprite != null) {
				background_sprite.gameObject.SetActive(false);
			}
			
			// XECCESS.ラッシュ発動
			scene.caltavan_effects[0].SetActive(true);
		}
	}
}
