/*
 * One volume slider for BGM, SE or voice on a 0 to 10 scale. Update polls the scrollbar every 0.1
 * s and turns its 0 to 1 value into a step. When the step changes, it updates the label, has the
 * SoundSetting apply volumes and, for SE or voice, plays a sample. Releasing the cursor snaps the
 * bar to the nearest tenth.
 */
using UnityEngine;

namespace ellania.Option
{
	/**
	 *	ボリューム調整
	 */
	public class VolumeSetting : MonoBehaviour
	{
		/**
		 * BGM ・ SE ・ ボイス
		 */
		public enum SoundType
		{
			kBGM = 0 ,
			kSE ,
			kVOICE ,
		}

		[SerializeField]
		private tk2dUIScrollbar scrollbar_;		//	スクロールバー
		[SerializeField]
		private TextMesh value_text_;			//	値表記

		[SerializeField]
		private SoundSetting sound_set_;		//	サウンドセッター

		[SerializeField]
		private SoundType sound_type_;			// BGM・SE・ボイズ

		[SerializeField]
		private tk2dUIItem volume_cursor_;

		[SerializeField]
		private BoxCollider2D collider_;

		private int now_volume_ = 0;			//	現在のボリューム

		private float time_ = 0.0f;
		private float roop_time_ = 0.1f;

		//	値取得
		public int getVolume()
		{
			return now_volume_;
		}

		//	ボリューム値を外部から指定 デフォルトではSEがなるが、appからの更新だと出ない
		public void setVolumeNumber( int in_volume , bool in_sound_flg = true )
		{
			// A volume of 7 puts the bar at 0.7. For 1 to 9, integer division leaves now_volume_
			// at 0, which differs from the step Update will read, so Update applies the volume and
			// plays the sample. With in_sound_flg false, now_volume_ already matches the step and
			// the volume is applied here, so nothing plays.
			scrollbar_.Value = ( (float)in_volume / 10.0f );

			//	0%の場合はそのまま
			if( in_volume >= 10  )
			{
				now_volume_ = in_volume;
			}
			else
			{
				now_volume_ = in_volume / 10;
			}

			value_text_.text = in_volume.ToString();

			//	SEを発生させない
			if( !in_sound_flg  )
			{
				now_volume_ = in_volume;
				value_text_.text = in_volume.ToString() ;
				sound_set_.setAudioVolume();
			}
		}

		public void setButtonEnable( bool in_enable )
		{
			collider_.enabled = in_enable;
		}

		/**
		 * スクロールでカーソルが離れた時の処理
		 */
		private void _upVolumeCursor( tk2dUIItem in_ui_item )
		{
			// 10で割った出した値を整数に切り捨て、数値計算しやすいように10倍してから小数点へ戻す
			scrollbar_.Value = Mathf.Round( scrollbar_.Value * 10.0f ) * 0.1f;
		}

		/**
		 * 起動時に処理
		 */
		private void Awake()
		{
			// Releasing the cursor snaps the bar, so 0.36 becomes Round(3.6) × 0.1 = 0.4.
			// OnDestroy removes this handler.
			volume_cursor_.OnUpUIItem += _upVolumeCursor;
		}

		/**
		 * 数値調整
		 */
		private void Update()
		{
			time_ += Time.deltaTime;

			//	指定幀になったら音を鳴らす処理をする
			if( time_ >= roop_time_ )
			{
				time_ = 0.0f;

				// A value of 0.36 rounds to step 4. A value of 0.04 rounds to 0 but is raised to 1
				// because the bar is not at zero.
				int now = 1;

				// 新しくスクロールバーが操作されたら
				{
					//	ボリュームを変化
					//	10で割った出した値を整数に切り捨て
					now = (int)Mathf.Round( scrollbar_.Value * 10.0f );

					//	SEの差が少ない為1パーセントに満たない場合、1%文字表記に変更
					if( scrollbar_.Value != 0.0f && now == 0 ) now = 1;
				}

				//	前回から更新があった場合
				if( now_volume_ != now )
				{
					now_volume_ = now;

					//	文字表記にも反映
					value_text_.text = now.ToString();

					// BGM only has its volume applied. For voice, the playing voice is stopped and
					// the announcement plays only if the voice bundle is downloaded.
					sound_set_.setAudioVolume();

					//	SEとボイスはオーディオの方だけ
					if( sound_type_ == SoundType.kSE )
					{
						sound_set_.playSe();
					}
					else if( sound_type_ == SoundType.kVOICE )
					{
						GameSystem.instance.audio_system.StopVoice();

						// DL済みの場合は離す
						if( sound_set_.is_download )
						{
							sound_set_.voice_bundle.play("systemvoice_announce_option");
						}
					}
				}
			}

		}

		/**
		 * 破棄時にイベント削除
		 */
		private void OnDestroy()
		{
			volume_cursor_.OnUpUIItem -= _upVolumeCursor;
		}
	}
}
