/*
 * Turns on the win or lose effects for both sides according to the stored result type. Any value
 * other than WIN is shown as a player loss. Go finishes the state, and OnExit removes that
 * subscription.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultMainState : HutongGames.PlayMaker.FsmStateAction
	{
		private PvPMain pvp_main_;

		public GameObject player_win_effect_;
		public GameObject player_lose_effect_;
		public GameObject enemy_win_effect_;
		public GameObject enemy_lose_effect_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			if( GameSystem.instance.game_data.pvp_battle_result_type_ == GameData.PvPBatlteResultType.WIN )
			{
				this.player_win_effect_.SetActive( true );
				this.enemy_lose_effect_.SetActive( true );
			}
			else
			{
				this.player_lose_effect_.SetActive( true );
				this.enemy_win_effect_.SetActive( true );
			}

			this.pvp_main_.event_listener.go += this.Go;
		}

		public override void OnExit()
		{
			this.pvp_main_.event_listener.go -= this.Go;
		}

		private void Go()
		{
			this.Finish();
		}
	}
}
