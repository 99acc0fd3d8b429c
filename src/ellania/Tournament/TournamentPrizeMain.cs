/*
 * Holds the prize screen's state and turns its button handlers into FSM events. Back sends Back.
 * Previous and next step current_round_ through tournament_detail_'s rounds, wrapping at both
 * ends, then send Change. tournament_detail must be set before the round buttons are used.
 */
using UnityEngine;

namespace ellania.Tournament {
	public class TournamentPrizeMain : SceneMain<TournamentPrizeMain> {
		
		[SerializeField]
		private PlayMakerFSM fsm_;
		
		[SerializeField]
		private BoxCollider2D back_button_collider2d_;
		public BoxCollider2D back_button_collider2d 
		{ get { return back_button_collider2d_; } }
		
		private int       current_round_;
		public int       current_round         { get { return current_round_;         } set { current_round_         = value; } }

		private TournamentDetail tournament_detail_;
		public TournamentDetail tournament_detail  { get { return tournament_detail_;  } set { tournament_detail_  = value; } }
		
		private void _pushBack()
		{
			fsm_.SendEvent("Back");
		}
		private void _pushProv()
		{
			current_round_ --;
			// Wraps from 0 to the last round, so with 4 rounds, 0 becomes 3.
			if( current_round_ < 0 ) {
				current_round_ = tournament_detail_.tournament_round_info.Length - 1;
			}
			fsm_.SendEvent("Change");
		}
		
		private void _pushNext()
		{
			current_round_ ++;
			// Wraps past the last index back to 0, so with 4 rounds, 3 becomes 0.
			if( tournament_detail_.tournament_round_info.Length <= current_round_ ) {
				current_round_ = 0;
			}
			fsm_.SendEvent("Change");
		}
	}
}
