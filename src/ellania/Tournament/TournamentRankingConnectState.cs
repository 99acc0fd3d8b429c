/*
 * Requests the ranking page that TournamentRank shows and turns the response into list rows.
 * OnEnter falls back to SetDummyData when there is no detail or local_debug_flag is set, sends
 * NOENTRY when the player is not entered, and otherwise requests MAX_RANKING_VIEW entries starting
 * at current_view_rank. On success it builds one PlayerRankingData per entry, creates the list,
 * then updates the arrows and the shown rank range before finishing.
 */
using UnityEngine;

namespace ellania.Tournament
{
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentRankingConnectState : State.ConnectionLauncherDesableState
	{

		private TournamentRank rank_main_ = null;

		public override void OnEnter()
		{
			//ランキングメインを取得
			rank_main_ = Singleton<TournamentRank>.instance;

			//エントリーしているかどうかでダミーデータを変える
			//あんまりカリカリ見ない時はローカルのダミーを強制的に使う
			TournamentDetail detail = rank_main_.tournament_detail;
			// Once dummy data is used, local_debug_flag stays set, so later entries take this
			// branch again. If the dummy detail is entered, the state finishes without sending a
			// request.
			if (detail == null || rank_main_.local_debug_flag)
			{
				rank_main_.SetDummyData();
				detail = rank_main_.tournament_detail;
				rank_main_.local_debug_flag = true;

				if (detail.is_entry != 0)
				{
					Finish();
					return;
				}
			}

			if (detail.is_entry == 0)
			{
				//エントリーしていない場合はプレイヤーリストの情報を取得しない（未エントリー状態のステートに行く）
				Fsm.Event("NOENTRY");
			} else 
			{
				Debug.Log("tournament_id " + detail.tournament_info.tournament_id);
				Debug.Log("round_no " + detail.tournament_info.round_no);
				Debug.Log("current_view_rank " + rank_main_.current_view_rank);
				Debug.Log("MAX_RANKING_VIEW " + TournamentRank.MAX_RANKING_VIEW);

				//プレイヤーリストを取得
				_request((TournamentRankRequest.Create(detail.tournament_info.tournament_id,
				                                       detail.tournament_info.round_no,
				                                     rank_main_.current_view_rank,
				                                     TournamentRank.MAX_RANKING_VIEW)));
			}
		}
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			rank_main_.ranking_response = in_response as TournamentRankResponse;;

			//プレイヤーランキングに入れる情報
			var playerDetailList = new System.Collections.Generic.List<PlayerRankingData>();
			for(int i=0, e=rank_main_.ranking_response.tournament_rank_list.Length; i<e; ++i)
			{
				TournamentRankData data	= rank_main_.ranking_response.tournament_rank_list[i];
				PlayerRankingData detail= new PlayerRankingData();
				detail.rank = data.rank_order;
				detail.card_id = data.user_data.card.base_id;
				detail.name = data.user_data.name;
				detail.win_point = data.record.win_point;
				if (data.record.win_num + data.record.lose_num == 0)
				{
					//勝敗結果がなければ勝率0％
					detail.win_per = 0;
				} else
				{
					// Integer percentage of wins over wins plus losses, rounded down: 7 wins and 3
					// losses give 70, and 2 wins and 1 loss give 66. The check above returns 0
					// when both counts are zero, avoiding a divide by zero.
					detail.win_per = data.record.win_num * 100 / (data.record.win_num + data.record.lose_num);
				}
				detail.lives = data.record.alive_num;
				detail.turn = data.record.turn_num;
				playerDetailList.Add(detail);
			}

			//取得した情報を信じて、下のリストを作る
			rank_main_.CreatePlayerRankingList(playerDetailList);

			//ランキングの範囲と順位を表示
			rank_main_.setArrowEnabled();
			// The end is inclusive: starting at 51 with a view size of 50 shows 51 to 100.
			rank_main_.setViewRankText(rank_main_.current_view_rank,
			                         rank_main_.current_view_rank + TournamentRank.MAX_RANKING_VIEW - 1);

			Finish();


		}

		/// <summary>
		/// Leaves failure handling entirely to the base state.
		/// </summary>
		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}

	}
}
