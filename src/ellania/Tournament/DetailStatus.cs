/*
 * Fills the status panel of the tournament detail window from TournamentMain's current detail,
 * round info and user record. setup clears the three text fields, then picks the non-entrant or
 * entrant path. The entrant path chooses its message from the round status, whether the round is
 * final, whether the battle limit is reached and whether the player qualified. Only the branches
 * that show a rank also call setupResult, which adds the win, loss and draw record and an item
 * icon.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウの「ステータス」表示を管理する.
	/// </summary>
	public class DetailStatus : MonoBehaviour
	{
		[SerializeField] TextMesh	text_;
		[SerializeField] TextMesh	round_text_;
		[SerializeField] TextMesh	result_text_;
		[SerializeField] Transform	icon_root_;
		[SerializeField] GameObject	icon_prefab_;

		public void setup()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			bool is_entry = ( td.is_entry != 0 );

			// All three fields are blanked so any branch that writes none of them leaves an empty
			// panel.
			text_.text = string.Empty;
			round_text_.text = string.Empty;
			result_text_.text = string.Empty;

			if( !is_entry ){
				setupNotEntry();
			}else{
				setupEntry();
			}
		}

		private void setupNotEntry()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;

			string notEntryString = "未登録のため\n大会に参加できません。";
			// Only the in-progress status writes text here, so a non-entrant sees a blank panel in
			// every other status.
			switch( ti.tournament_status )
			{
			case GameDef.TOURNAMENT_STATUS_ROUND://開催中.
				TournamentRoundInfo rd = Singleton<TournamentMain>.instance.getCurrentRoundInfo();
				// Once the round has reached its result stage, the message also points to the
				// ranking page for that round.
				if( ti.round_status == GameDef.TOURNAMENT_ROUND_STATUS_RESULT ){
					text_.text = string.Format("{0}\n\n{1}のランキングは\nランキングページで確認できます。", notEntryString, rd.round_name);
				}else{
					text_.text = notEntryString;
				}
				break;
			}
		}
		
		private void setupEntry()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;
			TournamentRoundInfo rd = Singleton<TournamentMain>.instance.getCurrentRoundInfo();
			TournamentUserRecord ur = Singleton<TournamentMain>.instance.tournament_user_record;

			// Round statuses other than CALC, BATTLE and RESULT leave every field empty.
			switch( ti.round_status )
			{
			case GameDef.TOURNAMENT_ROUND_STATUS_CALC:
				//ラウンド名
				if( !Singleton<TournamentMain>.instance.isFinalRound() ){
					round_text_.text = string.Format( "{0}参加中", rd.round_name );
				}else{
					text_.text = string.Format( "結果発表待ち" );
				}
				break;
			case GameDef.TOURNAMENT_ROUND_STATUS_BATTLE://開催中.
				// Once the round's battle limit is used up, the round line reports that all
				// required battles are done, still with the rank.
				if( !Singleton<TournamentMain>.instance.isBattleLimit() ){
					round_text_.text = string.Format( "{0}参加中\n{1}位", rd.round_name, ur.rank_order );
				}else{
					round_text_.text = string.Format( "規定バトル数を\nすべて消化しました\n{0}位", ur.rank_order );
				}
				setupResult();
				break;
			case GameDef.TOURNAMENT_ROUND_STATUS_RESULT://終了.
				// A player who did not qualify gets only an explanatory message and no record or
				// icon. A qualified player gets the rank line plus the result section.
				if( !Singleton<TournamentMain>.instance.isQualify() ){
					if( !Singleton<TournamentMain>.instance.isFinalRound() ){
						text_.text = string.Format( "規定順位に達していないため、\n次のラウンドに参加できません。\n{0}のランキングは\nランキングページで確認できます。", rd.round_name );
					}else{
						text_.text = string.Format( "大会は終了いたしました。\n{0}のランキングは\nランキングページで確認できます。", rd.round_name );
					}
				}else{
					if( !Singleton<TournamentMain>.instance.isFinalRound() ){
						round_text_.text = string.Format( "規定順位に達したため、\n次のラウンドに参加できます。\n{0}位", ur.rank_order );
					}else{
						round_text_.text = string.Format( "最終順位確定\n{0}位", ur.rank_order );
					}
					setupResult();
				}
				break;
			
			}

		}

		private void setupResult()
		{
			TournamentUserRecord ur = Singleton<TournamentMain>.instance.tournament_user_record;
			// The format takes five arguments: win, loss and draw counts, a reward name and a
			// reward count.
			result_text_.text = string.Format("戦績\n{0}勝　{1}負　{2}分\n現時点での報酬\n{3}　×{4}", 
			                                  ur.win_num, ur.lose_num, ur.draw_num, "スタミンX",5 );
			createItemIcon( 1 );
		}
		
		
		private void createItemIcon( int in_item_id )
		{
		 	// Each call adds a new icon at the origin of icon_root_, and nothing here removes
		 	// earlier ones.
		 	GameObject icon_prefab_object = Instantiate( icon_prefab_ ) as GameObject;
			icon_prefab_object.transform.parent = icon_root_;
			icon_prefab_object.transform.localPosition = Vector3.zero;
			ItemIcon icon = icon_prefab_object.GetComponent<ItemIcon>();
			icon.setItem( GameDef.PRIZE_TYPE_ITEM, in_item_id );
		}
	}
}
