/*
 * Starts the PvP BGM once and sets bgm_pvp_flag, so a later PvPMain.Init will not restart it. It
 * then requests the battle result using the stored result type and three zero arguments. On
 * success the response is stored in result_data_ before the base handling runs, so later result
 * states can read it.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultConnectionState : State.ConnectionLauncherDesableState
	{
		private PvPMain pvp_main_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;
			if( !this.pvp_main_.bgm_pvp_flag )
			{
				this.pvp_main_.StopBgm();
				this.pvp_main_.PlayBgm();
				this.pvp_main_.bgm_pvp_flag = true;
			}
			this._request( PvpBattleResultRequest.Create(
										GameSystem.instance.game_data.pvp_battle_result_type_,
										0,
										0,
										0 ) );
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			this.pvp_main_.result_data_ = in_response as PvpBattleResultResponse;

			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
