/*
 * Plays the select sound, then sends the configured event name to the tournament main state
 * machine.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// イベント画面へのメニューボタン.
	/// </summary>
	public class EventMenuButton : MenuButtonBase
	{
		[SerializeField] string	event_name_;
		
		override protected void push()
		{
			Singleton<TournamentMain>.instance.playSe( "select" );
			Singleton<TournamentMain>.instance.main_fsm.SendEvent( event_name_ );
		}
	}
}
