/*
 * Shows level, bond and the five stats for a card and switches between two views of the stats.
 * setupStatus fills the fixed values, remembers the stat text color and calls updateStatus with
 * false; later calls come from the main scene. Both methods read the mode from the
 * CharacterInfoMain singleton, so its parameter must be set first. Awake clones each stat text so
 * one copy per stat can show the ability effect difference.
 */
using System;
using UnityEngine;

using ellania.Map;

namespace ellania.CharacterInfo
{
	/// <summary>
	/// キャラ情報ステータス一覧.
	/// </summary>
	public class CharacterInfoStatus : MonoBehaviour
	{
		[SerializeField]
		private PlayerController  player_controller_;       //!< プレイヤーコントローラー.
		[SerializeField]
		private TextMesh		friend_lv_num_;		//!< フレンドLV数値
		[SerializeField]
		private TextMesh		lv_num_;			//!< LV数値
		[SerializeField]
		private TextMesh		lv_max_num_;		//!< LV最大値.
		[SerializeField]
		private TextMesh[]		status_num_;		//!< ステータス数値.
		[SerializeField]
		private BoxCollider2D	info_button_;		//!< info表示ボタン.

		[SerializeField]
		private GameObject 	friend_lv_open_;		//!< 絆レベルが開示可能かどうか
		[SerializeField]
		private TextMesh	friend_exp_num_;		//!< 絆経験値.
		[SerializeField]
		private TextMesh	friend_exp_max_num_;	//!< 絆経験値上限.
		[SerializeField]
		private tk2dClippedSprite	friend_exp_gauge_;	//!< 絆経験値ゲージ.

		[SerializeField]
		private Color 		effect_font_color_;		//!< エフェクト入り時のステータスの色.

		[SerializeField]
		private string[]		voice_name_;			//!< タッチボイスの名前

		/// <summary>
		/// Filled by AbilityEffectUtility.getEffectStatus in the order attack, defense, recovery,
		/// guts, HP, matching normal_data.
		/// </summary>
		private	int[]		effect_status_ = new int[ 5 ];				//!< 特性効果含んだステータス値.
		private TextMesh[]	effect_num_;									//!< 特性効果の値.
		private	Color		status_font_color_;									//!< ステータスの色.

		public	PlayerController 	player_controller	{ get { return player_controller_; } }	/// プレイヤーコントローラー.

		// ステータス、ボタンなどの利用の有無を設定.
		public	void	setEnableUI( bool enabled )
		{
			player_controller_.gameObject.GetComponent<BoxCollider2D>().enabled = enabled;
			info_button_.enabled = enabled;
		}

		/// @brief ステータスのセットアップ.
		public void		setupStatus( CardData in_card_data, CharacterBase in_character )
		{
			//-- 絆レベル
			friend_lv_num_.text = in_card_data.friendship_level.ToString();

			//-- レベル
			lv_num_.text = in_card_data.level.ToString();

			// レベルMax値
			lv_max_num_.text = in_character.max_level.ToString();

			bool mode_awakening_view = Singleton<CharacterInfoMain>.instance.parameter.mode == CharacterInfoData.Mode.AwakeningView;

			// 絆経験値.
			friend_exp_num_.text = ( !mode_awakening_view ) ? in_card_data.friendship_exp.ToString() : "?";
			// In AwakeningView the bond experience values are shown as "?".
			friend_exp_max_num_.text = ( !mode_awakening_view ) ? in_card_data.friendship_next_exp.ToString() : "?";

			// ゲージの設定.
			friend_exp_gauge_.gameObject.SetActive( ( in_card_data.friendship_exp > 0 ) );
			// The gauge width is the fraction of experience, e.g. 30 of 120 gives 0.25; with no
			// experience it is hidden.
			friend_exp_gauge_.ClipRect = new Rect(
				0,
				0,
				(float)in_card_data.friendship_exp / (float)in_card_data.friendship_next_exp,
				1 );

			// 絆レベルバー.
			friend_lv_open_.SetActive( CardUtility.isFriendLvLimit( in_card_data ) );

			// ステータスの色はInfoのステータス値の個数をテキストリストから取得.
			status_font_color_ = status_num_[ 0 ].color;

			// ステータスのセット.
			updateStatus( in_card_data, false );
		}

		// 特性効果を含んだステータスにセットアップを行う.
		public void		updateStatus( CardData in_card_data, bool is_view_effect_status )
		{
			// 特性効果を含んだ値に置き換える.
			AbilityEffectUtility.getEffectStatus( in_card_data, effect_status_ );

			bool mode_awakening_view = ( Singleton<CharacterInfoMain>.instance.parameter.mode == CharacterInfoData.Mode.AwakeningView );

			// キャラクターの透明化.
			tk2dSprite sprite = player_controller_.sprite;
			if( sprite != null )
			{
				// The character sprite fades to 0.3 alpha while the base stats and differences are
				// shown.
				sprite.color = ( !is_view_effect_status ) ? new Color( 1.0f, 1.0f, 1.0f, 1.0f ) : new Color( 1.0f, 1.0f, 1.0f, 0.3f );
			}

			// 単体ステータス値.
			int[] normal_data = new int[ 5 ] { in_card_data.atk, in_card_data.def, in_card_data.rec, in_card_data.guts, in_card_data.hp };
			// With false, the numbers already include ability effects, and any value that differs
			// from the base gets the effect color.
			if( !is_view_effect_status )
			{
				// ステータスを特性効果込みの値にする.
				for( int i = 0; i < effect_status_.Length; ++i )
				{
					if( normal_data[ i ] == effect_status_[ i ] )
					{
						status_num_[ i ].color = status_font_color_;
					}
					else
					{
						status_num_[ i ].color = effect_font_color_;
					}
					status_num_[ i ].text = !mode_awakening_view ? effect_status_[ i ].ToString() : "????";
					effect_num_[ i ].gameObject.SetActive( false );
				}
			}
			else
			{
				// ステータスを通常版にする.
				for( int i = 0; i < effect_status_.Length; ++i )
				{
					status_num_[ i ].color = status_font_color_;
					status_num_[ i ].text = !mode_awakening_view ? normal_data[ i ].ToString() : "????";

					effect_num_[ i ].color = effect_font_color_;
					// Example: base attack 100 and effect 120 show "(+20)"; effect 90 shows
					// "(-10)"; AwakeningView shows "(+????)".
					if( mode_awakening_view || ( ( effect_status_[ i ] - normal_data[ i ] ) >= 0 ) )
					{
						effect_num_[ i ].text = !mode_awakening_view ? "(+" + ( effect_status_[ i ] - normal_data[ i ] ) + ")" : "(+????)";
					}
					else
					{
						effect_num_[ i ].text = "(" + ( effect_status_[ i ] - normal_data[ i ] ) + ")";
					}
					Vector3 position = status_num_[ i ].transform.localPosition;
					// The difference label is placed just right of the stat number, using the
					// number's rendered width.
					effect_num_[ i ].transform.localPosition = new Vector3(
						position.x + status_num_[ i ].renderer.bounds.size.x,
						position.y,
						position.z );

					effect_num_[ i ].gameObject.SetActive( true );
				}
			}
		}

		// キャラクターを押した時の処理.
		private void	_pushCharacter()
		{
			// Range excludes the upper bound, so any voice name index can be picked.
			int rand = UnityEngine.Random.Range( 0, voice_name_.Length );

			// 既に再生中のボイスを止めて、再生する.
			GameSystem.instance.audio_system.StopVoice();
			player_controller_.playVoice( "Voice/" + voice_name_[ rand ] );
		}

		private void	Awake()
		{
			// ステータスの偽クローンを作成する.
			effect_num_ = new TextMesh[ status_num_.Length ];
			for( int i = 0; i < status_num_.Length; ++i )
			{
				// Each clone gets the same parent as its original, and its TextMesh is stored at
				// the same index.
				GameObject clone = UnityEngine.Object.Instantiate( status_num_[ i ].gameObject ) as GameObject;
				clone.transform.parent = status_num_[ i ].transform.parent;
				effect_num_[ i ] = clone.GetComponent<TextMesh>();
			}
		}
	}
}
