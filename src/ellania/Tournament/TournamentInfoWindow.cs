/*
 * Fills the tournament info window with a text summary of a TournamentDetail: its name, round
 * schedule, regulations, per-round data, and notes on rules and prizes. Every newline made through
 * _break is counted in break_count_. setTournamentData uses that count to size the scroll area
 * after it writes the text.
 */
using UnityEngine;

namespace ellania.Tournament {
	public class TournamentInfoWindow : DescriptionWindow {

		[SerializeField]
		private tk2dUIScrollableArea scroll_area_;

		private int break_count_ = 0;
		/// <summary>
		/// 字下げに使う。
		/// </summary>
		private string tab_ = "    ";

		public void setTournamentData(TournamentDetail in_data) {
			string message = string.Empty;
			// The count restarts on each call, so filling the window a second time does not grow
			// the scroll length.
			break_count_ = 0;

			message += "■大会名称" + _break();
			message += tab_ + in_data.tournament_info.tournament_name + _break();
			message += _break();

			message += "■大会日程" + _break();
			foreach(TournamentRoundInfo info in in_data.tournament_round_info) {
				message += "[" + info.round_name + "]" + _break();
				message += tab_ + info.battle_start + " ～ " + info.battle_end + _break();
				// A battle limit of 0 or less is shown as unlimited; turn_limit below works the
				// same way.
				if( info.battle_limit <= 0 ) {
					message += tab_ + "<color=yellow>試合数無制限</color>" + _break();
				}
				else {
					message += tab_ + "<color=yellow>" + info.battle_limit + "</color>試合制限" + _break();
				}
				message += _break();
			}
			
			message += "■レギュレーション" + _break();
			if( in_data.regulation_list == null || in_data.regulation_list.Length <= 0 ) {
				message += tab_ + "制限なし" + _break();
			}
			else {
				foreach(TournamentRegulationInfo regulation in in_data.regulation_list) {
					message += tab_ + regulation.name + _break();
				}
			}
			message += _break();


			message += "■ラウンドデータ" + _break();
			foreach(TournamentRoundInfo info in in_data.tournament_round_info) {
				message += "[" + info.round_name + "]" + _break();
				// The advance-rank line appears only for ranks of 1 or more.
				if( 1 <= info.win_rank ) {
					message += tab_ + "ラウンド突破順位 : <color=yellow>" + info.win_rank + "</color>位" + _break();
				}
				if( info.turn_limit <= 0 ) {
					message += tab_ + "ターン制限 : <color=yellow>無制限</color>" + _break();
				}
				else {
					message += tab_ + "ターン制限 : <color=yellow>" + info.turn_limit + "</color>ターン" + _break();
				}
				message += _break();
			}

			message += "■ルール確認" + _break();
			message += tab_ + "ザクセスコロシアムイベントページ内の、" + _break();
			message += tab_ + "「ザクセスコロシアムとは」でルールを確認できます。" + _break();
			message += _break();

			message += "■賞品確認\n";
			message += "ザクセスコロシアムイベントページ内の、" + _break();
			message += tab_ + "「賞品説明」で今大会の賞品が確認できます。" + _break();
			message += _break();

			message_.text = message;
			// The scroll position goes back to the top on each new fill.
			scroll_area_.Value = 0;
			// The height is the line count times the line pitch: 30 breaks with font size 20 and
			// spacing 4 gives 31 × 24 = 744.
			scroll_area_.ContentLength = (break_count_ + 1) * (message_.fontSize + message_.lineSpacing);
		}


		private string _break() {
			++break_count_;
			return "\n";
		}
	}
}
