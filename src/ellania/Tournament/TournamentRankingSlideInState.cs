/*
 * Ranking slide-in state. On entry it activates the two assigned objects and sets the round title
 * from the current round's name; round_no is 1-based. It then plays the slide animation held by
 * TournamentRank, and OnUpdate finishes once IsEnd returns true.
 */
using UnityEngine;

namespace ellania.Tournament
{
	[HutongGames.PlayMaker.ActionCategory("Tournament")]	
	public class TournamentRankingSlideInState : HutongGames.PlayMaker.FsmStateAction
	{
		private TournamentRank rank_main_ = null;

		public GameObject active_object_middle_;
		public GameObject active_object_upper_;
		public override void OnEnter()
		{

			//ランキングメインを取得
			rank_main_ = Singleton<TournamentRank>.instance;

			//ランキング詳細を取得
			var tournament_detail = rank_main_.tournament_detail;

			//アクティブにする
			active_object_middle_.SetActive(true);
			active_object_upper_.SetActive(true);

			//ラウンド名等のタイトルを出力
			rank_main_.setRoundTitleText(tournament_detail.tournament_round_info[tournament_detail.tournament_info.round_no - 1].round_name);

			//スライドのアニメーションを再生
			rank_main_.slide_object_.play();
		}
		
		public override void OnUpdate()
		{
			if (IsEnd())
			{
				Finish();
			}
		}

		private bool IsEnd()
		{

			return true;
		}

	}
}
