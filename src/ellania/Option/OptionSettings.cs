/*
 * Holds six on/off switches for the info panels and an OptionData snapshot to compare them with.
 * setStartPortableData and setOptionUpate push values into the switches. calcDiff reports whether
 * any switch differs from the snapshot, and setOptionDataUpdate copies the switch states back into
 * it. setStartPortableData sets only the switches, so calcDiff is meaningful only after the caller
 * has assigned the matching data through option_data.
 */
using UnityEngine;

namespace ellania.Option
{
	public class OptionSettings : MonoBehaviour
	{
		//! @~english
		//! Display/non-display switch
		//! @~japanese
		//! 表示・非表示のスイッチ
		//
		[SerializeField]
		private SwitchSetting switch_ap_;
		
		[SerializeField]
		private SwitchSetting switch_help_;
		
		[SerializeField]
		private SwitchSetting switch_spirit_;
		
		[SerializeField]
		private SwitchSetting switch_manage_;
		
		[SerializeField]
		private SwitchSetting switch_boss_;
		
		[SerializeField]
		private SwitchSetting switch_tournament_;
		
		//! @~english
		//! Save data
		//! @~japanese
		//! セーブデータ
		//
		private OptionData option_data_ = new OptionData();
		
		/// <summary>
		/// The setter stores the caller's object itself, so setOptionDataUpdate later writes into
		/// that same object.
		/// </summary>
		public OptionData option_data
		{
			get{ return option_data_;}
			set{option_data_ = value;}
		}
		
		//! @~english
		//! Data save on the top screen
		//! @~japanese
		//! トップ画面のデータを保存
		//
		public void setStartPortableData( OptionData in_option_data )
		{
			// option_data_ is not updated here, so calcDiff still compares against whatever
			// option_data holds.
			switch_ap_.setButtonMode( in_option_data.info_ap );
			switch_help_.setButtonMode( in_option_data.info_help );
			switch_spirit_.setButtonMode( in_option_data.info_spirit );
			switch_manage_.setButtonMode( in_option_data.info_manage );
			switch_boss_.setButtonMode( in_option_data.info_boss );
			switch_tournament_.setButtonMode( in_option_data.info_tournament );
		}
		
		//! @~english
		//! The data is different from the original return to save true or false
		//! @~japanese
		//! データが元と違うかを判定しtrue、falseを返して保存
		//
		public bool calcDiff()
		{
			// Returns at the first mismatch. For example, info_boss set to true with its switch
			// off returns true at the boss check, and false comes only when all six match.
			if ( option_data_.info_ap != switch_ap_.swith_flag )
			{
				return true;
			}
			
			if ( option_data_.info_help != switch_help_.swith_flag )
			{
				return true;
			}
			
			if ( option_data_.info_spirit != switch_spirit_.swith_flag )
			{
				return true;
			}
			
			if ( option_data_.info_manage != switch_manage_.swith_flag )
			{
				return true;
			}
			
			if ( option_data_.info_boss != switch_boss_.swith_flag )
			{
				return true;
			}
			
			if ( option_data_.info_tournament != switch_tournament_.swith_flag )
			{
				return true;
			}
				
			return false;
		}
		
		//! @~english
		//! The data has been updated outside
		//! @~japanese
		//! データが外部に更新された時に
		//
		public void setOptionDataUpdate()
		{
			// Commits the switch states into the snapshot, so calcDiff returns false until a
			// switch changes again.
			option_data_.info_ap = switch_ap_.swith_flag;
			option_data_.info_help = switch_help_.swith_flag;
			option_data_.info_spirit = switch_spirit_.swith_flag;
			option_data_.info_manage = switch_manage_.swith_flag;
			option_data_.info_boss = switch_boss_.swith_flag;
			option_data_.info_tournament = switch_tournament_.swith_flag;
		}
		
		//! @~english
		//! Update the setting screen
		//! @~japanese
		//! 設定画面を更新して
		//
		public void setOptionUpate()
		{
			// Reverts the switches to the snapshot, undoing unsaved toggles.
			switch_ap_.setButtonMode( option_data_.info_ap );
			switch_help_.setButtonMode( option_data_.info_help );
			switch_spirit_.setButtonMode( option_data_.info_spirit );
			switch_manage_.setButtonMode( option_data_.info_manage );
			switch_boss_.setButtonMode( option_data_.info_boss );
			switch_tournament_.setButtonMode( option_data_.info_tournament );
		}
		
		//! @~english
		//! Enbale switching the switch
		//! @~japanese
		//! スイッチの切り替えをEnbaleにする
		//
		public void setButtonEnable( bool in_enable )
		{
			// All six switches are toggled together.
			switch_ap_.setButtonEnable( in_enable );
			switch_help_.setButtonEnable( in_enable );
			switch_spirit_.setButtonEnable( in_enable );
			switch_manage_.setButtonEnable( in_enable );
			switch_boss_.setButtonEnable( in_enable );
			switch_tournament_.setButtonEnable( in_enable );
		}
	}
}
