/*
 * Runs the experience count-up on the result panel and lets the Go button either skip it or move
 * on. Once the count-up has ended, a rank change calls Finish to go to the next state. With no
 * rank change, it hides the panel, slides the back button, title and medal display back in and
 * fires "Go". OnExit removes the Go subscription.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultAchievementCountUpState : HutongGames.PlayMaker.FsmStateAction
	{
		private PvPMain pvp_main_;
		public GameObject active_object_;
		public BattleResult battle_result_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			this.battle_result_.PlayCountUp( null );

			this.pvp_main_.event_listener.go += this.Go;
		}

		public override void OnExit()
		{
			this.pvp_main_.event_listener.go -= this.Go;
		}

		private void Go()
		{
			// A tap during the count-up only skips it, so a second tap is needed to leave this
			// state.
			if( this.battle_result_.IsEnd() )
			{
				if( this.pvp_main_.result_data_.before.rank != this.pvp_main_.result_data_.after.rank )
				{
					this.Finish();
				}
				else
				{
					this.active_object_.SetActive( false );
					this.pvp_main_.back_button_trans_anime_.play();
					this.pvp_main_.title_trans_anime_.play();
					this.pvp_main_.medal_trans_anime_.play();
					Fsm.Event( "Go" );
				}
			}
			else
			{
				this.battle_result_.Skip();
			}
		}
	}
}
