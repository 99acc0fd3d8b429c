using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
	/// <summary>
	/// [PlayMaker] ロード状態
	/// </summary>
	[ActionCategory( "BattleMain" )]
	public class LoadState : FsmStateAction
	{
		/// <summary>
		/// [PlayMaker] ステート開始時に実行
		/// </summary>
		public override void OnEnter()
		{
            BattleScene.instance.Load();
		}

		/// <summary>
		/// [PlayMaker] ステート実行中に実行
		/// </summary>
		public override void OnUpdate()
		{
			if ( AssetBundleManager.IsDone )
			{
				// Aborts the manager once loading is reported done, before moving on.
				AssetBundleManager.Abort();

				Finish();
			}
		}
	}
}
