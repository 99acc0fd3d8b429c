/*
 * Enables the ranking button only for an entered player while the tournament is running and the
 * current round allows battles. Pressing it moves to the configured scene with the current
 * tournament detail.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// ランキング画面へのメニューボタン.
	/// </summary>
	public class RankingMenuButton : MenuButtonBase
	{
		[SerializeField] string	scene_name_;
		
		override public void setup()
		{
			bool enable = false;
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;
			
			if( (td.is_entry != 0) && (ti.tournament_status == GameDef.TOURNAMENT_STATUS_ROUND) )// エントリーしており、大会開催中のみ.
			{
				TournamentRoundInfo rd = Singleton<TournamentMain>.instance.getCurrentRoundInfo();
				// A missing current round, or a battle limit of 0, keeps the button off.
				if( ( rd != null) && ( rd.battle_limit != 0 ) ){
					enable = true; // 戦闘出来る回数がないのは、フリータイムかフリータイム前のエントリーなしのとき.
				}
			}
			
			// Turning the button off both disables the collider and grays the sprite; turning it
			// on restores the collider and white.
			setColliderEnable( enable );
			
			if( !enable ){
				setGrayColor();
			}else{
				setNormalColor();
			}
		}
		
		override protected void push()
		{
			Singleton<TournamentMain>.instance.playSe( "select" );
			Singleton<TournamentMain>.instance.setNextScene( scene_name_, Singleton<TournamentMain>.instance.tournament_detail );
		}
	}
}
