/*
 * Shows the player's strongest-finals entry state as a sprite, plus a rank text while a session is
 * running. setEntryStatus stores the status first, and visibility, sprite choice and position all
 * read that stored value afterwards. Awake caches the status sprite's local position. Each call
 * rebuilds the position from that cache, so the InSession offset is applied once instead of piling
 * up over repeated calls. The sprite itself comes from the base class field status_sprite_.
 */
namespace ellania.Portal
{
	using UnityEngine;

	/// <summary>
	/// 強者決定戦参加状況表示クラス
	/// </summary>
	public class StrongestFinalsPlayerEntryStatus : StrongestFinalsStatusBase
	{
#region user const 定数定義
		private const string	strongest_not_entry_	= "strongest_entry_info00";	///< 強者決定戦:未参加
		private const string	strongest_final_round_	= "strongest_entry_info01";	///< 強者決定戦:決勝ステージ中
		private const string	strongest_entry_done_	= "strongest_entry_info02";	///< 強者決定戦:出場済み
		private const string	strongest_entry_end_	= "strongest_entry_info03";	///< 強者決定戦:出場不可
		private const string	strongest_qualifying_round_	= "strongest_entry_info04";	///< 強者決定戦:予選中
#endregion user const 定数定義

#region enum 列挙型他定義
		/// <summary>
		/// 強者決定戦参加状況
		/// </summary>
		public enum EntryStatus
		{
			None,		///< 未定義状態
			NotEntry,	///< 未参加
			InSession,	///< 現在進行中
			EntryDone,	///< 参加済み
			EntryEnd,	///< 開催可能状態でエントリー不可期間中
		}
#endregion enum 列挙型他定義

#region [SerializeField]変数
		[SerializeField]
		private TextMesh			ranking_						= null;	///< 順位表示

		/// <summary>
		/// Added to the cached base y only for InSession. Every other status puts the sprite back
		/// at the base position.
		/// </summary>
		[SerializeField]
		private float				add_in_session_status_pos_y_	= 0.0f;	///< 進行中時のステータス表示座標補正値
#endregion [SerializeField]変数

#region 変数
		private EntryStatus			status_;								///< 参加状況

		/// ステータス表示座標値基準値
		private Vector3				base_status_pos_	= Vector3.zero;
#endregion 変数

#region 関数
		/// <summary>
		/// 参加状況セット
		/// </summary>
		/// <param name="in_status">セットするステータス</param>
		/// <param name="in_tournament_home_info">ステータスセットに利用する大会情報</param>
		public void setEntryStatus(EntryStatus in_status, TournamentHomeInfo in_tournament_home_info)
		{
			var sprite_name		= string.Empty;	// 変更スプライト名は空で初期化

			// Must be stored before _setTournamentRankStatusEnable runs, because that method reads
			// status_ to decide whether the rank text is shown.
			this.status_		= in_status;

			// Everything is shown first; only None hides it again. The rank text is shown only
			// when the status is InSession, and hidden otherwise.
			this._setTournamentRankStatusEnable(true);
			switch (this.status_)
			{
				// 非表示状態
				case EntryStatus.None:
				{
					// 強者決定戦:非表示状態へ強制移行し、スプライト変更は行わない
					this._setTournamentRankStatusEnable(false);
					// sprite_name stays empty here, so the sprite id is left as it was. The hidden
					// sprite is still moved back to the base position below.
					break;
				}

				// 参加状況が未参加時
				case EntryStatus.NotEntry:
				{
					sprite_name		= StrongestFinalsPlayerEntryStatus.strongest_not_entry_;
					break;
				}

				// 現在進行中
				case EntryStatus.InSession:
				{
					var myRanking	= in_tournament_home_info.ranking;
					this._setRank(myRanking);

					// ユーザーの現在ステージが1回戦なら予選中、2回戦以上なら決勝中
					sprite_name		= this._setRoundStatus(in_tournament_home_info.tournament_info.round_no, in_tournament_home_info.round_max);
					break;
				}

				// 出場済み
				case EntryStatus.EntryDone:
				{
					sprite_name		= StrongestFinalsPlayerEntryStatus.strongest_entry_done_;
					break;
				}

				// 出場不可
				case EntryStatus.EntryEnd:
				{
					sprite_name		= StrongestFinalsPlayerEntryStatus.strongest_entry_end_;
					break;
				}
			}

			// Runs for every status, None included, so the position always matches the status just
			// stored.
			this._setStatusPosition();

			// 変更スプライト名が空文字で無い場合、スプライト名の割り当て
			if (string.IsNullOrEmpty(sprite_name) == false)
			{
				// The sprite's collection is expected to hold every entry_info name above, since
				// the id is looked up by name on each call.
				this.status_sprite_.spriteId	= this.status_sprite_.GetSpriteIdByName(sprite_name);
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake()
		{
			// Cached once at start-up. _setStatusPosition always offsets from this value, so it
			// must hold the layout position before setEntryStatus is first called.
			this.base_status_pos_	= this.status_sprite_.transform.localPosition;
		}
#endregion 関数

#region 関数(非公開)
		/// <summary>
		/// ランクセット
		/// </summary>
		/// <param name="in_rank">ユーザーの順位</param>
		private void _setRank(int in_rank)
		{
			// Only positive ranks are printed as a number; for example 12 becomes "12位". Zero or a
			// negative value shows the dash form instead.
			if (in_rank > 0)
			{
				this.ranking_.text	= string.Empty + in_rank + "位";
			}
			else
			{
				this.ranking_.text	= " - 位";
			}
		}

		/// <summary>
		/// 内包オブジェクト非表示切替
		/// </summary>
		/// <param name="in_enabled">非表示切替、true = 表示状態</param>
		private void _setTournamentRankStatusEnable(bool in_enabled)
		{
			this.status_sprite_.gameObject.SetActive(in_enabled);

			// The rank text follows in_enabled only for InSession. For any other status it is
			// hidden even when in_enabled is true.
			switch (this.status_)
			{
				case EntryStatus.InSession:
				{
					this.ranking_.gameObject.SetActive(in_enabled);
					break;
				}
				default:
				{
					this.ranking_.gameObject.SetActive(false);
					break;
				}
			}
		}

		/// <summary>
		/// ステータス座標セット
		/// </summary>
		private void _setStatusPosition()
		{
			Vector3 status_pos	= this.base_status_pos_;

			switch (this.status_)
			{
				case EntryStatus.InSession:
				{
					status_pos.y	+= this.add_in_session_status_pos_y_;	// 開催中はy座標を補正して、文字を上に表記させて、ランキングを見やすくする

					break;
				}
			}
			this.status_sprite_.transform.localPosition	= status_pos;
		}

		/// <summary>
		/// ラウンドスプライトセット
		/// </summary>
		/// <param name="in_round_num">現在のラウンド番号</param>
		/// <param name="in_round_max_num">ラウンド最大値</param>
		/// <returns>設定するスプライト名</returns>
		private string _setRoundStatus(int in_round_num, int in_round_max_num)
		{
			// "0"が進出していない状態のためこの場合も"決勝中"判定にする
			if(in_round_num == 0 || in_round_num >= in_round_max_num)
			{
				// Example with round_max 3: rounds 1 and 2 give the qualifying sprite, and round 3
				// or above gives the final-round sprite. Round 0 is also treated as final round.
				return StrongestFinalsPlayerEntryStatus.strongest_final_round_;
			}
			else
			{
				return StrongestFinalsPlayerEntryStatus.strongest_qualifying_round_;
			}
		}
#endregion 関数(非公開)
	}
}
