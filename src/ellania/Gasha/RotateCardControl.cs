/*
 * Drives the card-reveal effects of the gacha presentation from the best rarity in
 * NormalGashaDirection's result data. That rarity picks one card_effect_ entry, whose activation
 * starts a timed sound-effect sequence. It also sets the PlayMaker float "cardMoveTime" and
 * chooses the jingle, voice line and caption. Other members fade the screen to white and back. For
 * draws with more than one card they slide in the skip button, keeping its collider off until the
 * slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;


namespace ellania.Gasha
{
	public class RotateCardControl : MonoBehaviour
	{
		[System.Serializable]
		private class PlaySeInfo
		{
			public float 	 play_time_  = 0.0f;
			public string 	 se_name_ 	 = string.Empty;
		}
		[System.Serializable]
		private class PlaySeTbl
		{
			public PlaySeInfo[] info_;
		}
		
		[SerializeField]
		private AssetbundleVoiceObject assetbundle_voice_object_;

		[SerializeField]
		private AssetbundleSeObject assetbundle_se_object_;
		
		// ガチャレア度ごとの再生ボイス一覧
		// 0:普通 1:あたり 2:すごいあたり
		[SerializeField]
		private string[] voice_tbl_;

		[SerializeField]
		private string[] words_tbl_;
		
		[SerializeField] 
		private TextMesh words_;		// 再生の言葉
		
		[SerializeField]
		private GameObject[] card_effect_;
		
		[SerializeField]
		private GameObject skip_button_;
		
		[SerializeField]
		private PlaySeTbl[] play_se_tbl_;
		
		private PlayMakerFSM fsm_;
		
		private void _create_rotate_card()
		{
			int effect_id = getCardEffectId();
			card_effect_[effect_id].SetActive( true );
			// Started by name so that StopCoroutine("playSeCoroutine") in _stop_se_coroutine can
			// stop it.
			StartCoroutine( "playSeCoroutine", effect_id );
		}
		
		private void _destroy_rotate_card()
		{
			int effect_id = getCardEffectId();
			card_effect_[effect_id].SetActive( false );
		}
		
		private void _calc_card_move_time()
		{
			int effect_id = getCardEffectId();
			// The effect index times 2, so the third effect (index 2) gives 4.
			float move_time = ((float)effect_id) * 2.0f;
			
			fsm_.FsmVariables.GetFsmFloat( "cardMoveTime" ).Value = move_time;
		}
		
		private void _stop_se_coroutine()
		{
			StopCoroutine( "playSeCoroutine" );
		}
		
		private void _play_jingle()
		{
			var instance = Singleton<NormalGashaDirection>.instance;
			var gasha_result = instance.result_data;

			int rarity = gasha_result.best_rarity_;
			
			// Rarity is clamped to 3–5, giving "jingle_gasha_3" to "jingle_gasha_5".
			int jingle_lv = Mathf.Clamp( rarity, 3, 5 );
			
			assetbundle_se_object_.play( "jingle_gasha_" + jingle_lv.ToString() );
		}
		
		private void _play_se(string name)
		{
			Debug.Log("_play_se:" + name);
			
			assetbundle_se_object_.play( name );
		}
		
		private void _play_voice()
		{
			var instance = Singleton<NormalGashaDirection>.instance;
			var gasha_result = instance.result_data;

			int rarity = gasha_result.best_rarity_;
			
			// Rarity 3 or lower uses index 0, 4 uses 1, and 5 or higher uses 2; voice_tbl_ and
			// words_tbl_ share this index.
			int voice_tbl_id = Mathf.Clamp( rarity - 3, 0, 2 );
			
			assetbundle_voice_object_.play( voice_tbl_[voice_tbl_id] );
			words_.text = words_tbl_[voice_tbl_id];
		}
		
		/// <summary>
		/// play_time_ values are times from the start: entries at 0.5, 1.2 and 2.0 wait 0.5, 0.7
		/// and 0.8 before each sound. The table needs at least one entry, because the first time is
		/// read before the loop.
		/// </summary>
		private IEnumerator playSeCoroutine( int effect_id )
		{
			var l_info = play_se_tbl_[effect_id].info_;

			int tbl_index = 0;
		
			float delay_time = l_info[tbl_index].play_time_;
			
			while( tbl_index < l_info.Length )
			{
				yield return new WaitForSeconds( delay_time );
				
				_play_se( l_info[tbl_index].se_name_ );
				
				if( tbl_index + 1 < l_info.Length )
				{
					delay_time = l_info[tbl_index + 1].play_time_ - l_info[tbl_index].play_time_;
				}
				
				++tbl_index;
			}
		}
		
		private void _start_whiteout()
		{
			GameSystem.instance.fade.SetColor( new Color32( 255, 255, 255, 0 ) );
			GameSystem.instance.fade.FadeAlphaTo( 1.0f );
		}
		
		private void _start_whitein()
		{
			GameSystem.instance.fade.FadeAlphaTo( 0.0f, whiteinCallback );
		}
		
		/// <summary>
		/// Restores a transparent black fade colour once the white has faded away.
		/// </summary>
		private void whiteinCallback()
		{
			GameSystem.instance.fade.SetColor( new Color32( 0, 0, 0, 0 ) );
		}
		
		private int getCardEffectId()
		{
			var instance = Singleton<NormalGashaDirection>.instance;
			var gasha_result = instance.result_data;
			
			int rarity = gasha_result.best_rarity_;
			// Rarity is clamped into 1..card_effect_.Length before becoming an index: with three
			// effects, 5 gives 2 and 0 gives 0.
			if( rarity < 1 )
			{
				rarity = 1;
			}
			else if( rarity > card_effect_.Length )
			{
				rarity = card_effect_.Length;
			}
			
			return rarity - 1;
		}
		
		private void _movein_skip_button()
		{
			var instance = Singleton<NormalGashaDirection>.instance;
			var gasha_result = instance.result_data;
			
			// 10連ガチャ
			if( gasha_result.gasha_exec_response_.card_list.Length > 1 )
			{
				skip_button_.GetComponent<TranslationAnimation>().play();
				// The collider stays off while the button slides in; moveinSkipButtonCoroutine
				// polls the animation each frame and re-enables it at the end.
				skip_button_.GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine( moveinSkipButtonCoroutine() );
			}
		}

		private IEnumerator moveinSkipButtonCoroutine()
		{
			var l_anim = skip_button_.GetComponent<TranslationAnimation>();
			while( !l_anim.isEnd() )
			{
				yield return null;
			}

			skip_button_.GetComponent<BoxCollider2D>().enabled = true;
		}
		
		#region MonoBehaviour methods.
		private void Awake()
		{
			fsm_ = gameObject.GetComponent<PlayMakerFSM>();
		}
		#endregion
	}
}
