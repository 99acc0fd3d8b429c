/*
 * Scene controller for the gacha presentation, reached by the other classes through
 * Singleton<NormalGashaDirection>.instance. Awake exits the portal manager and keeps the scene
 * parameter as GashaResultData, and Start chooses the BGM.
 */
using UnityEngine;

namespace ellania.Gasha
{
	public class NormalGashaDirection : SceneMain<NormalGashaDirection>
	{
		[SerializeField]
		private NormalGashaDirecPopup popup_;
		
		[SerializeField]
		private AndroidBackKey android_back_key_;
		
		private GashaResultData result_data_;
		
		public GashaResultData result_data { get { return result_data_; } }
		public NormalGashaDirecPopup popup { get { return popup_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		
		private void Awake()
		{
			GameSystem.portal_manager.Exit();
			
			var parameter = GameSystem.scene_manager.getParameter() as GashaResultData;
			result_data_ = parameter;
		}
		
		// Use this for initialization
		private void Start()
		{
			// On a first showing the current BGM is stopped and track 0 starts; a replay
			// (is_played_) plays track 1 without the stop.
			if( !result_data_.is_played_ )
			{
				stopBgm();
				playBgm( 0 );
			}
			else
			{
				playBgm( 1 );
			}
		}
			
		private void _touch_screen()
		{
		}
		
		private void _back()
		{
		}
		
		private void _push_skip()
		{
			playSe( "select" );
		}
		
		private void OnDestroy()
		{
		}
	}
}
