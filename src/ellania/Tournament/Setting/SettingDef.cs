/*
 * Shared constants: the setting screen's tab identifiers and a connect limit.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	public class SettingDef {
		public enum TabID{
			Setting = 0,			// 設定画面
			Order,					// 順番
			Caltavan,				// 引き継ぎ
			AI,						// AI
			Max,
		}
		public const int kConnectLimitMax = 300;
	}
}
