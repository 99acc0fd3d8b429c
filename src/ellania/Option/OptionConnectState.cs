/*
 * Sends the current option values to the server. OnEnter serializes the three volumes from
 * option_set and six on/off flags from option_setting into one string. It then raises
 * guard_collider, refreshes option_set and issues an OptionSetRequest for the account. Both the
 * success and the failure override lower guard_collider again before passing the response to the
 * base class.
 */
using UnityEngine;
using OptionType = ellania.Option.OptionMain.OptionType;

namespace ellania.Option
{
	/**
	 *	オプション情報更新ステート
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class OptionConnectState : ellania.State.ConnectionLauncherDesableState
	{
		/**
		 *  コンストラクタ
		 */
		public OptionConnectState() { }

		/**
		 *	開始
		 */
		public override void OnEnter()
		{
			string param_value = _convertOptionData();

			Singleton<OptionMain>.instance.guard_collider.SetActive(true);

			Singleton<OptionMain>.instance.option_set.setOptionDataUpdate();

			_request( OptionSetRequest.Create( ServerComm.GetAccountID() , param_value ) );

		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			Singleton<OptionMain>.instance.guard_collider.SetActive(false);

			base._requestSuccess( in_response );
		}

		protected override void _requestFailure( ServerWebResponse in_response )
		{
			Singleton<OptionMain>.instance.guard_collider.SetActive(false);

			base._requestFailure( in_response );
		}


		/// <summary>
		/// Builds entries of the form "type,value", where type is the OptionType as an integer,
		/// joined by colons. The order is BGM, SE and voice volumes as their ToString() text, then
		/// the six flags as 1 for true and 0 for false.
		/// </summary>
		private string _convertOptionData()
		{
			var option_main = Singleton<OptionMain>.instance;

			// Starting from null works because C# string concatenation treats null as empty, so
			// the first += yields only the first entry.
			string current_param_value = null;

			current_param_value += ((int)OptionType.kBGM).ToString() + "," + option_main.option_set.option_data.volume_bgm.ToString() + ":";
			current_param_value += ((int)OptionType.kSE).ToString() + "," + option_main.option_set.option_data.volume_se.ToString() + ":";
			current_param_value += ((int)OptionType.kVOICE).ToString() + "," + option_main.option_set.option_data.volume_voice.ToString() + ":";

			int input_ap = (option_main.option_setting.option_data.info_ap ? 1 : 0);
			current_param_value += ((int)OptionType.kACTIVE_PASS).ToString() + "," + input_ap.ToString() + ":";

			int input_help = (option_main.option_setting.option_data.info_help ? 1 : 0);
			current_param_value += ((int)OptionType.kHELP).ToString() + "," + input_help.ToString() + ":";
			int input_spirit = (option_main.option_setting.option_data.info_spirit ? 1 : 0);
			current_param_value += ((int)OptionType.kPERSONAL_SPIRIT).ToString() + "," + input_spirit.ToString() + ":";
			int input_manage = (option_main.option_setting.option_data.info_manage ? 1 : 0);
			current_param_value += ((int)OptionType.kSQUAD_MANAGEMENT).ToString() + "," + input_manage.ToString() + ":";
			int input_boss = (option_main.option_setting.option_data.info_boss ? 1 : 0);
			current_param_value += ((int)OptionType.kBOSS_RANKING).ToString() + "," + input_boss.ToString() + ":";
			int input_tournament = (option_main.option_setting.option_data.info_tournament ? 1 : 0);
			// The last entry gets no colon, so the string never ends with a separator.
			current_param_value += ((int)OptionType.kTOURNAMENT).ToString() + "," + input_tournament.ToString();

			return current_param_value;
		}


	}
}
