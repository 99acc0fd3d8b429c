namespace ellania.Option
{
	//! @~english
	//! class with sound and show / hide settings
	//! @~japanese
	//! サウンド＆表示・非表示設定をまとめたクラス
	//
	public class OptionData
	{
		//! sound
		public int volume_bgm = 10;
		public int volume_se = 10;
		public int volume_voice = 10;
		
		//! left switch
		public bool info_ap = true;
		public bool info_help = true;
		public bool info_spirit = true;
		public bool info_manage = true;
		public bool info_boss = true;
		public bool info_tournament = true;
	}
}
