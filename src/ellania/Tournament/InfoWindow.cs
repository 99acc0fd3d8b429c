/*
 * Writes the schedule line for the tournament banner from the current status. Before the first
 * round it uses the tournament's entry start or end. During the entry-closed and running stages it
 * uses the current round's battle end.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 情報ウィンドウを管理する.
	/// </summary>
	public class InfoWindow : MonoBehaviour
	{
		[SerializeField] TextMesh	text_;

		public void setup()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;
			
			string open_date = td.entry_start;
			string close_date = td.entry_end;
			switch( ti.tournament_status )
			{
			// The text keeps whatever it already held in this status, and in any status not named
			// below.
			case GameDef.TOURNAMENT_STATUS_NONE://非公開中.
				// 非表示となるので処理無し.
				break;
			case GameDef.TOURNAMENT_STATUS_INFO://公開中.
				// 初期ラウンドのエントリー開始日を表示する.
				text_.text = td.tournament_round_info[0].round_name + "　エントリー開始\n" + open_date + "から";
				break;
			case GameDef.TOURNAMENT_STATUS_ENTRY:
				// 初期ラウンドのエントリー終了日を表示する.
				text_.text = td.tournament_round_info[0].round_name + "　エントリー受付中\n" + close_date + "まで";
				break;
			case GameDef.TOURNAMENT_STATUS_PRE_ROUND:
			case GameDef.TOURNAMENT_STATUS_ROUND:
				TournamentRoundInfo rd = Singleton<TournamentMain>.instance.getCurrentRoundInfo();
				string end_time = rd.battle_end;
				// Both stages show the current round with its battle end time; only the wording
				// differs.
				if( ti.tournament_status == GameDef.TOURNAMENT_STATUS_PRE_ROUND ){
					//エントリー締め切り.
					text_.text = rd.round_name + " 開催\n" + end_time + "まで";
				}else{
					//開催中.
					text_.text = rd.round_name + " 開催中！\n" + end_time + "まで";
				}
				break;

			}
		}

		private string formatDateTime( long in_time )
		{
			// Converts a Unix time through TimeUtility and inserts year, month, day, hour and
			// minute with no zero padding.
			var date_time = TimeUtility.fromUnixTime( in_time );
			return string.Format( "{0}年{1}月{2}日{3}:{4}", date_time.Year, date_time.Month, date_time.Day, date_time.Hour, date_time.Minute );
		}
	}
}
