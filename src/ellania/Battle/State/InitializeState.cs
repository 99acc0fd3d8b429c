/*
 * Initializes the battle scene, shows the initializing objects, and finishes on a later update
 * once no screen fade is running.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	/// <summary>
	/// [PlayMaker] 初期化状態
	/// </summary>
	[ActionCategory( "BattleMain" )]
	public class InitializeState : FsmStateAction
	{
		/// <summary>
		/// [PlayMaker] ステート開始時に実行
		/// </summary>
		public override void OnEnter()
		{
			BattleScene scene = BattleScene.instance;

			scene.Initialize();

            scene.SetInitializingObjectActive( true );

            // Because wait_ starts false, the first OnUpdate can never finish; the fade check
            // begins from the second update.
            wait_ = false;
		}

		/// <summary>
		/// [PlayMaker] ステート実行中に実行
		/// </summary>
		public override void OnUpdate()
		{
            GameSystem game_system = GameSystem.instance;
            if ( wait_ && !game_system.fade.is_fadeing )
            {
    			Finish();
            }
            wait_ = true;
		}

        /// <summary>
        /// フェード終了待ち
        /// </summary>
        private bool wait_;
	}
}
