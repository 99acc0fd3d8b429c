/*
 * Plays the select sound and asks TournamentMain to move to the configured scene, passing the
 * current tournament detail along.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 報酬画面へのメニューボタン.
	/// </summary>
	public class PrizeMenuButton : MenuButtonBase
	{
		[SerializeField] string	scene_name_;

		override protected void push()
		{
			Singleton<TournamentMain>.instance.playSe( "select" );
			Singleton<TournamentMain>.instance.setNextScene( scene_name_, Singleton<TournamentMain>.instance.tournament_detail );
		}
	}
}
