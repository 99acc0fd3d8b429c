/*
 * Disables battle input, shows the lose display and plays the lose jingle, then waits time_
 * seconds before routing. A raid finishes the state; a boss-cache battle sets its score to 0 and
 * moves to the next scene; a non-PvP battle goes to Map; a PvP battle stores the result data,
 * records LOSE and goes to "PvP". Only the raid branch calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	/// <summary>
	/// [PlayMaker] 敗北状態
	/// </summary>
	[ActionCategory( "BattleMain" )]
	public class LoseState : FsmStateAction
	{
		/// <summary>
		/// 待機時間
		/// </summary>
		public float time_ = 5.0f;

		/// <summary>
		/// [PlayMaker] ステート開始時に実行
		/// </summary>
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;

			scene.SetAutoButtonEnabled( false );
			scene.SetBoostButtonEnabled( false );

            Debug.Log( "Lose" );

			scene.SetPlayerTargetCharacterButtonEvent( false );
			scene.SetSkillWindowLongTapEvent( false );

			scene.lose_object.gameObject.SetActive( true );

			scene.PlaySe( "jingle_lose" );

			// The timer restarts on every entry into the state.
			timer_ = 0.0f;
		}

		/// <summary>
		/// [PlayMaker] ステート実行中に実行
		/// </summary>
		public override void OnUpdate()
		{
			// The timer stops growing once it passes time_, so the routing runs only once: with
			// time_ 5 and 0.016-second frames, on about the 313th update.
			if ( timer_ < time_ )
			{
				timer_ += Time.deltaTime;
				if ( timer_ >= time_ )
				{
    				var scene_manager = GameSystem.scene_manager;
					// Despite its name, this variable holds GameSystem, not the battle scene.
					var scene = GameSystem.instance;
                    if ( BattleScene.instance.rule_data.raid_ )
					{
                        Finish();
                    }
					else if (GameSystem.instance.game_data.boss_cache_data_ != null
						&& GameSystem.instance.game_data.boss_cache_data_.battle)
					{
						GameSystem.instance.game_data.boss_cache_data_.score = 0;
						scene_manager.nextScene();
					}
					else if ( !scene.game_data.pvp_battle_flag_ )
					{
						scene_manager.setScene( "Map", null );
					}
					else
					{
						BattleScene.instance.SetPvPResultData();

						scene.game_data.pvp_battle_result_type_ = GameData.PvPBatlteResultType.LOSE;
						scene_manager.setScene( "PvP", null );
					}
				}
			}
		}

		/// <summary>
		/// 経過時間
		/// </summary>
		float timer_;
	}
}
