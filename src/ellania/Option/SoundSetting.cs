using UnityEngine;

namespace ellania.Option
{
	public class SoundSetting : MonoBehaviour
	{
		//! @~english
		//! bgm volume
		//! @~japanese
		//! bgm音量設定
		//
		[SerializeField]
		private VolumeSetting volume_bgm_;
		
		//! @~english
		//! SE volume
		//! @~japanese
		//! SE音量設定
		//
		[SerializeField]
		private VolumeSetting volume_se_;
		
		//! @~english
		//! voice volume
		//! @~japanese
		//! ボイス音量設定
		//
		[SerializeField]
		private VolumeSetting volume_voice_;
		
		//! @~english
		//! SE for confirmation
		//! @~japanese
		//! 確認用SE
		//
		[SerializeField]
		private AudioClip se_clip_;
		
		//! @~english
		//! Audiobundle for voice test
		//! @~japanese
		//! ボイス確認用Audiobundle
		//
		[SerializeField]
		private AssetbundleVoiceObject voice_bundle_;
		
		//! @~english
		//! Audiobundle for voice test
		//! @~japanese
		//! ボイス確認用Audiobundle
		//
		public AssetbundleVoiceObject voice_bundle
		{
			get { return voice_bundle_; }
		}
		
		//! @~english
		//! Store the number when the start option
		//! @~japanese
		//! オプション起動時の数値を保存
		//
		private int start_volume_bgm_;
		private int start_volume_se_;
		private int start_volume_voice_;
		
		//! @~english
		//! Save data
		//! @~japanese
		//! セーブデータ
		//
		private OptionData option_data_ = new OptionData();
		public OptionData option_data
		{
			get{ return option_data_;}
			set{option_data_ = value;}
		}
		
		private bool is_download_;
		
		public bool is_download
		{
			get { return is_download_; }
		}
		
		/// <summary>
		/// Compares with the volumes read at Start, not the current sliders, so call
		/// setOptionDataUpdate first.
		/// </summary>
		public bool calcDiff()
		{
			if ( start_volume_bgm_ != option_data_.volume_bgm )
			{
				return true;
			}
			
			if ( start_volume_se_ != option_data_.volume_se )
			{
				return true;
			}
			
			if ( start_volume_voice_ != option_data_.volume_voice )
			{
				return true;
			}
			
			return false;
		}
		
		public void setOptionDataUpdate()
		{
			option_data_.volume_bgm		= volume_bgm_.getVolume();
			option_data_.volume_se		= volume_se_.getVolume();
			option_data_.volume_voice	= volume_voice_.getVolume();
			
			// The keys must match getAudioVolume exactly, spelling included, or saved volumes read
			// back as a different key.
			PlayerPrefs.SetInt( "valume_bgm", option_data_.volume_bgm );
			PlayerPrefs.SetInt( "volume_se", option_data_.volume_se );
			PlayerPrefs.SetInt( "volume_voice", option_data_.volume_voice );
		}
		
		//! @~english
		//! Read and save the sound
		//! @~japanese
		//! サウンドの読み込みと保存
		//
		public void getAudioVolume()
		{
			// PlayerPrefs.GetInt returns 0 for a key never saved.
			option_data.volume_bgm = PlayerPrefs.GetInt( "valume_bgm" );
			option_data.volume_se = PlayerPrefs.GetInt( "volume_se" );
			option_data.volume_voice = PlayerPrefs.GetInt( "volume_voice" );
		}
		
		//! @~english
		//! sound setting for a particular number
		//! @~japanese
		//! 特定の数値に対するサウンド設定
		//! @param in_sound : audio flag
		//
		public void setOption( bool in_sound )
		{
			volume_bgm_.setVolumeNumber( option_data_.volume_bgm , in_sound );
			volume_se_.setVolumeNumber( option_data_.volume_se , in_sound );
			volume_voice_.setVolumeNumber( option_data_.volume_voice , in_sound );
		}
		
		//! @~english
		//! Reflect change to the sound of the game sound system
		//! @~japanese
		//! サウンドの変更をゲームサウンドシステムのサウンドに反映させる
		//
		public void setAudioVolume()
		{
			// For example, a volume of 7 becomes 0.7.
			GameSystem.instance.audio_system.bgm_volume = volume_bgm_.getVolume() / 10.0f;
			GameSystem.instance.audio_system.se_volume = volume_se_.getVolume()/10.0f;
			GameSystem.instance.audio_system.voice_volume = volume_voice_.getVolume()/10.0f;
		}
		
		//! @~english
		//! Play the SE
		//! @~japanese
		//! SEを鳴らす
		//
		public void playSe()
		{
			if ( se_clip_ != null )
				GameSystem.instance.audio_system.PlaySe( se_clip_ );
		}
		
		//! @~english
		//! Enable the switch to use as a button
		//! @~japanese
		//! ボタンとして使うスイッチをEnableにする
		//
		public void setButtonEnable( bool in_enable )
		{
			volume_bgm_.setButtonEnable( in_enable );
			volume_se_.setButtonEnable( in_enable );
			volume_voice_.setButtonEnable( in_enable );
		}
		
		private void Start()
		{
			// Order matters: read the saved values, show them, then record the start values for
			// calcDiff.
			getAudioVolume();
			setOption( false );
			_getStartNumber();
			// Sliders stay locked until the voice bundle either loads or fails.
			setButtonEnable( false );
			voice_bundle_.load( "systemvoice_announce_option", _success ,_failure );
		}
		
		private void OnDestroy()
		{
			voice_bundle_.Dispose();
		}
		
		private void _success()
		{
			setButtonEnable(true);
			is_download_ = true;
		}
		
		private void _failure()
		{
			// Failure still unlocks the sliders. is_download stays false, so no voice sample is
			// available.
			setButtonEnable( true );
			is_download_ = false;
		}
		//! @~english
		//! Get sound setting of the start of the number
		//! @~japanese
		//! 起動時の音の設定の数値を取得
		//
		private void _getStartNumber()
		{
			start_volume_bgm_ = option_data.volume_bgm;
			start_volume_se_ = option_data.volume_se;
			start_volume_voice_ = option_data.volume_voice;
		}
	}
}
