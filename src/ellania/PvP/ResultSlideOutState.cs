/*
 * Plays the result slide animations in reverse. Once they finish, a WIN fires "Win". Any other
 * result slides the header elements back in and fires "Lose". OnExit hides the panel that
 * ResultSlideInState showed.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultSlideOutState : ResultSlideInState
	{
		private PvPMain pvp_main_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			this.player_.reverse();
			this.enemy_.reverse();
			this.result_.reverse();
		}

		public override void OnExit()
		{
			this.active_object_.SetActive( false );
		}

		public override void OnUpdate()
		{
			if( this.IsEnd() )
			{
				if( GameSystem.instance.game_data.pvp_battle_result_type_ == GameData.PvPBatlteResultType.WIN )
				{
					this.Fsm.Event( "Win" );
				}
				else
				{
					this.pvp_main_.back_button_trans_anime_.play();
					this.pvp_main_.title_trans_anime_.play();
					this.pvp_main_.medal_trans_anime_.play();
					this.Fsm.Event( "Lose" );
				}
			}
		}
	}
}
