/*
 * Acts as the first ranking FSM state: it starts BGM track 0 on the TournamentRank singleton,
 * resets the list with InitRankingList and finishes at once.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 初期化の処理
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentRankingInit : HutongGames.PlayMaker.FsmStateAction
	{
		private TournamentRank rank_main_ = null;

		public override void OnEnter()
		{
			//ランキングメインを取得
			rank_main_ = Singleton<TournamentRank>.instance;

			//BGM
			rank_main_.playBgm (0);

			//念のための初期化
			rank_main_.InitRankingList();
			
			Finish();
		}
	}
}
