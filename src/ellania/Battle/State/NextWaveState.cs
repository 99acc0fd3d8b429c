using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Battle;

namespace ellania.Battle.State
{
	/// <summary>
	/// [PlayMaker] 次ウェーブ状態
	/// </summary>
	[ActionCategory( "BattleMain" )]
	public class NextWaveState : FsmStateAction
	{
		/// <summary>
		/// 警告ボス演出のフェード演出をかける際に使用するフェード演出の時間
		/// </summary>
		public float fade_time_ = 0.5f;

        /// <summary>
        /// 警告ボス演出と敵の登場の間の時間
        /// </summary>
        public float enemy_appearance_time_ = 1.0f;

		/// <summary>
		/// [PlayMaker] ステート開始時に実行
		/// </summary>
		public override void OnEnter()
		{
			// Runs NextWave, sets the default player target when auto targeting is on, then hands
			// off to a coroutine. On a boss wave the coroutine plays the warning jingle and fades
			// in the warning object. It then slides the enemy party in from 640 units to the right
			// over enemy_appearance_time_, fades the warning out, runs the scene's wave block
			// coroutine and finishes.
			BattleScene scene = BattleScene.instance;

			// The enemy party is hidden before NextWave so the new enemies do not appear before
			// their entrance.
			scene.enemy_party.gameObject.SetActive( false );

			scene.NextWave();

			if ( scene.auto_target )
			{
				// Runs after NextWave so the default target comes from the new wave's enemies.
				scene.SetPlayerTargetCharacter( scene.GetDefaultPlayerTargetCharacter() );
			}

			// The coroutine runs on the BattleScene component, and Finish is called only at its
			// end.
			scene.StartCoroutine( StateCortouine() );
		}
		/// <summary>
		/// ステートのコルーチン
		/// </summary>
		System.Collections.IEnumerator StateCortouine()
		{
			var scene = BattleScene.instance;

            var is_boss_wave = scene.IsBossWave();
		    ColorFade show_object = null;
		    if ( is_boss_wave )
		    {
		        show_object = scene.warning_object;

        		scene.PlayJingleSe( "battle_wave_boss" );
		    }

			if ( show_object != null )
			{
				show_object.gameObject.SetActive( true );
				show_object.Initialize();
				// Alpha is set to 0 before the fade-in so the warning starts fully transparent.
				show_object.color = new Color( 1, 1, 1, 0 );
				show_object.Fadein( fade_time_ );

				yield return show_object.Wait();
			}

			scene.enemy_party.gameObject.SetActive( true );

            Transform enemy_party_transform = scene.enemy_party.transform;
            // The party's current position is the end point, and the start is 640 to the right: an
            // end of (100, 0, 0) starts at (740, 0, 0).
            Vector3   enemy_party_to        = enemy_party_transform.localPosition;
            Vector3   enemy_party_from      = enemy_party_to + new Vector3 ( 640.0f, 0.0f, 0.0f );

            enemy_party_transform.localPosition = enemy_party_from;
			TimeUpdater enemy_timer = TimeUpdater.AddComponent( scene.enemy_party.gameObject, enemy_appearance_time_ )
                .OnUpdate(
                delegate ( float time )
                {
                    enemy_party_transform.localPosition = Vector3.Lerp( enemy_party_from, enemy_party_to, time );
                }
            ) ;

            yield return enemy_timer.Wait();

			if ( show_object != null )
			{
			    show_object.Fadeout( fade_time_ );
			    yield return show_object.Wait();

			    // The warning object is hidden only after its fade-out has finished.
			    show_object.gameObject.SetActive( false );
			}

			// Finish is called only after the wave block coroutine returns.
			yield return scene.StartWaveBlockCoroutine();

			Finish();
		}
	}
}
