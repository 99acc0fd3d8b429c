/*
 * Chooses the entry button's look, clickability and visibility from the tournament and round
 * status. A press sends the event tied to that look. setup settles one Mode, and setMode stores it
 * and swaps the sprite. push later reads the same mode to pick from event_name_. Both arrays are
 * indexed by Mode and need five entries in enum order.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// エントリーボタンを制御する.
	/// </summary>
	public class EntryButton : MenuButtonBase
	{
		public enum Mode{
			Entry,
			ReEntry,
			Battle,
			BattleOff,//回数を消費しきったバトルボタン.
			ReMatch,
		};

		[SerializeField] string[] sprite_name_;//スプライト名.
		[SerializeField] string[] event_name_;//遷移イベント.

		private Mode mode_;

		public override void setup()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;

			// These defaults hold for any tournament status the switch does not name: a visible,
			// clickable Entry button.
			Mode		mode = Mode.Entry;
			bool		mode_collider = true;//コライダーのオンオフではなくボタンオンオフ.
			bool		visible = true;

			switch( ti.tournament_status )
			{
			case GameDef.TOURNAMENT_STATUS_NONE://非公開中.
			case GameDef.TOURNAMENT_STATUS_INFO://公開中.
			case GameDef.TOURNAMENT_STATUS_RESULT://終了.
				visible = false;
				break;
			case GameDef.TOURNAMENT_STATUS_ENTRY://エントリー受付中.
				mode = (td.is_entry == 0) ? Mode.Entry : Mode.ReEntry;
				break;
			case GameDef.TOURNAMENT_STATUS_PRE_ROUND://エントリー締め切り.
			case GameDef.TOURNAMENT_STATUS_ROUND://開催中.
				TournamentRoundInfo rd = Singleton<TournamentMain>.instance.getCurrentRoundInfo();
				mode = Mode.Battle;
				// Hidden outside the battle stage of the round.
				if( ti.round_status != GameDef.TOURNAMENT_ROUND_STATUS_BATTLE )//各ラウンドは、エントリー、開催、集計同時で存在する。
				{					
					visible = false;
				}
				else if( ( rd.battle_limit != -1 ) && 
				         ( rd.battle_limit <= Singleton<TournamentMain>.instance.round_battle_num )
				         || ( td.is_entry == 0 ) ||( rd.battle_limit == 0 ) )
				{
					mode = Mode.BattleOff;
					mode_collider = false;
				}
				else
				{
					// A nonzero unfinished flag turns an available battle into a rematch.
					if ( ti.unfinished_flag != 0 ) {
						mode = Mode.ReMatch;
					}

				}
				break;
			}

			this.gameObject.SetActive( visible );
			setMode( mode );
			setColliderEnable( mode_collider );
			// The gray tint is chosen only for a mode other than Battle or BattleOff that also has
			// the button turned off; every other case gets the normal tint.
			if( (mode != Mode.Battle) && (mode != Mode.BattleOff) && (!mode_collider) ){
				setGrayColor();
			}else{
				setNormalColor();
			}
		}

		
		public void setMode( Mode in_mode )
		{
			mode_ = in_mode;
			sprite.SetSprite( sprite_name_[ (int)in_mode ] );
		}

		override protected void push()
		{
			Singleton<TournamentMain>.instance.playSe( "select" );
			string event_name = event_name_[ (int)mode_ ];
			// An empty event name plays the sound but sends nothing.
			if( event_name.Length > 0 )
			{
				Singleton<TournamentMain>.instance.main_fsm.SendEvent( event_name );
			}
		}
	}
}
