/*
 * Runs the enemy turn. OnEnter starts the turn for both parties, counts the enemies able to act
 * and marks the rest as acted. OnUpdate releases enemies into the action range one step every 0.2
 * seconds, skipping those already acted, and each frame resumes the AI of every released enemy
 * that has not acted and is not running a script. An AI that returns null marks its enemy done and
 * lowers the count. The state finishes when the count reaches 0 or force_turn_end is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Battle;

namespace ellania.Battle.State
{
	/// <summary>
	/// [PlayMaker] 敵ターン状態
	/// </summary>
	[ActionCategory( "BattleMain" )]
	public class EnemyTurnState : FsmStateAction
	{
		/// <summary>
		/// [PlayMaker] ステート開始時に実行
		/// </summary>
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;

			// Resets per turn; a timer of 0 lets the first OnUpdate release an enemy at once.
			action_flag_count_ = 0;
			action_index_ = 0;
			interval_timer_ = 0.0f;

            // ターン開始の処理
            scene.player_party.OnStartOfTurn( false );
            scene.enemy_party.OnStartOfTurn( true );

			// Checked after turn-start processing, so those effects still apply when the turn is
			// cut short.
			if ( scene.force_turn_end )
			{
				Finish();
				return;
			}

			Character[] characters = scene.enemy_party.characters;

			foreach ( var character in characters )
			{
				if ( character.CanAction() )
				{
					action_flag_count_ += 1;
				}
                else
				{
					character.acted = true;
                }
			}

			// The turn-change sound plays only if at least one enemy can act.
			if ( action_flag_count_ > 0 )
			{
				scene.PlaySe( "battle_turnchange" );
			}
		}

		/// <summary>
		/// [PlayMaker] ステート実行中に実行
		/// </summary>
		public override void OnUpdate()
		{
			BattleScene scene = BattleScene.instance;

			if ( scene.force_turn_end )
			{
				Finish();
				return;
			}

			Character[] characters = scene.enemy_party.characters;

			if ( action_flag_count_ > 0 )
			{
				//----------
				// インデックス操作
				//----------
				if ( action_index_ < characters.Length )
				{
					// action_index_ counts how many leading enemies are released; a new step
					// happens once every 0.2 seconds.
					interval_timer_ -= Time.deltaTime;
					if ( interval_timer_ <= 0.0f )
					{
						interval_timer_ = 0.2f;
						// Skips enemies already marked acted: with four enemies where [1] and [2]
						// have acted, the first step goes 0→1→2→3, releasing [0] to [2] at once,
						// and [3] follows 0.2 seconds later.
						do
						{
							++action_index_;
						}
						while ( action_index_ < characters.Length && characters[action_index_].acted );
					}
				}

				// Released enemies are re-checked every frame, so an enemy acts again after each
				// script ends until its AI returns null.
				for ( int i = 0; i < action_index_; ++i )
				{
					EnemyCharacter character = characters[i] as EnemyCharacter;

					if ( !character.acted && !character.is_script_running )
					{
						EnemyCharacter.AIResult ai_result = character.ResumeAI();
						// A null AI result is the only way an enemy leaves the count; if no target
						// is found, it stays un-acted and its AI is resumed again on the next
						// frame.
						if ( ai_result != null )
						{
							// Target order is: the reserved target, then next_target if it is
							// still alive (cleared either way), then a random living player
							// character.
							Character target   = character.GetBufferTargetCharacter();
							if ( target == null && character.next_target != null )
							{
								if ( character.next_target.is_alive )
								{
									target = character.next_target;
								}
								character.next_target = null;
							}

							if ( target == null )
							{
								target = GetAttackTarget( scene );
							}

							if ( target != null )
							{
								// Only a PvP "skill" pays guts and gets the same kOnCaltavan start
								// and reset around its script as the player's skill flow.
								if ( scene.rule_data.pvp_ && string.Compare( ai_result.action_name_, "skill" ) == 0 )
								{
									character.party.guts -= character.skill_cost;

									character.OnCaltavan();
									System.Action on_end_of_script = null;
									on_end_of_script = delegate()
									{
										character.on_end_of_script -= on_end_of_script;
										character.ResetAbilityActive( AbilityData.ConditionType.kOnCaltavan );
									};
									character.on_end_of_script += on_end_of_script;
								}
								character.Action( ai_result.action_name_, target, ai_result.action_arguments_ );
							}
						}
						else
						{
							character.acted = true;
							action_flag_count_ -= 1;
						}
					}
				}
			}
			else
			{
				Finish();
			}
		}

		/// <summary>
		/// [PlayMaker] ステート終了時に実行
		/// </summary>
		public override void OnExit()
		{
		}
		
		/// <summary>
		/// 攻撃対象の取得
        /// 味方が対象に出来なければ null
		/// </summary>
		/// <param name="scene">操作対象の BattleMain の制御クラス</param>
		Character GetAttackTarget( BattleScene scene )
		{
			// Picks one entry of the living player characters by index from scene.random; with no
			// one alive it returns null.
			var targetCount = scene.player_party.GetCharacterArray ( Party.CharacterIsAlive );
			if ( targetCount.Length > 0 )
			{
				return targetCount[scene.random.Range( 0, targetCount.Length )];
			}
			return null;
		}

    	/// <summary>
        /// 現在のアクションキャラクターのアクション項目有効キャラクターカウント
        /// </summary>
    	int action_flag_count_;
        /// <summary>
        /// 現在のアクションキャラクターインデックス
        /// </summary>
    	int action_index_;
		/// <summary>
		/// インターバルタイマー(全インデックスがfalseの場合の処理)
		/// </summary>
		float interval_timer_;
	}
}
