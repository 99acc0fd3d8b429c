/*
 * Loads the player's option flags from the server before the option screen is used. OnEnter fades
 * out almost instantly, raises guard_collider and sends an OptionGetRequest for the account. On
 * success each returned entry is copied into option_setting, setOptionUpate is called and the base
 * class handles the response. On failure guard_collider is lowered first.
 */
using UnityEngine;
using OptionType = ellania.Option.OptionMain.OptionType;

namespace ellania.Option
{
	/**
	 *	オプション情報取得ステート
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class OptionStartState : ellania.State.ConnectionLauncherDesableState
	{
		/**
		 * コンストラク
		 */
		public OptionStartState() {}

		public override void OnEnter()
		{
			Singleton<OptionMain>.instance.fade_quad.Fadeout(0.01f);

			Singleton<OptionMain>.instance.guard_collider.SetActive(true);

			_request( OptionGetRequest.Create( ServerComm.GetAccountID() ) );

		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			// A null response fires "Error" and skips the base success handling.
			if( in_response == null )
			{
				Fsm.Event("Error");
				return;
			}

			OptionGetResponse option_response = in_response as OptionGetResponse;

			// guard_collider stays active on success; OptionMainState.OnEnter is where it is
			// deactivated.
			_setOptionData( option_response.param_array );

			Singleton<OptionMain>.instance.option_setting.setOptionUpate();

			base._requestSuccess( in_response );
		}

		protected override void _requestFailure( ServerWebResponse in_response )
		{
			Singleton<OptionMain>.instance.guard_collider.SetActive(false);

			base._requestFailure( in_response );
		}


		//	取得したデータを入れる
		private void _setOptionData( global::OptionData[] in_option_data_array )
		{
			var option_main =  Singleton<OptionMain>.instance;

			// Volume entries are matched but ignored, so only the six flags come from the server.
			// A val of 0 becomes false and any other value true, so 2 gives true. An unknown type
			// is logged as a warning and skipped.
			foreach( var option_data in in_option_data_array ){

				switch( option_data.type )
				{
					case (int)OptionType.kBGM:
					break;

					case (int)OptionType.kSE:
					break;

					case (int)OptionType.kVOICE:
					break;

					case (int)OptionType.kACTIVE_PASS:

						option_main.option_setting.option_data.info_ap = ( option_data.val == 0 ? false : true );
						break;

					case (int)OptionType.kHELP:

						option_main.option_setting.option_data.info_help = ( option_data.val == 0 ? false : true );
						break;

					case (int)OptionType.kPERSONAL_SPIRIT:

						option_main.option_setting.option_data.info_spirit = ( option_data.val == 0 ? false : true );
						break;

					case (int)OptionType.kSQUAD_MANAGEMENT:

						option_main.option_setting.option_data.info_manage = ( option_data.val == 0 ? false : true );
						break;

					case (int)OptionType.kBOSS_RANKING:

						option_main.option_setting.option_data.info_boss = ( option_data.val == 0 ? false : true );
						break;

					case (int)OptionType.kTOURNAMENT:

						option_main.option_setting.option_data.info_tournament = ( option_data.val == 0 ? false : true );
						break;

					default:

						Debug.LogWarning("OptionType is UnKonw : " + option_data.type);
						break;


				}
			}

		}

	}
}
