/*
 * Holds the step methods of the animation gasha, most of which are not called from within this
 * class. They set up the player character, silhouette and enemy, load and play movies, run the
 * apuri cut-in and rate effects, play jingles and fades, cross-fade backgrounds and write back the
 * result data. Several of them report to the PlayMaker FSM on the same object with SendEvent
 * ("Ok", "Win"/"Lose", "Yes"/"No", "Skip"). The battle result is read through the
 * AnimGashaDirection singleton. is_played_new_ switches the animated enemy from the silhouette to
 * the real character, and is_playing_movie_ is polled by AnimGashaDirecWaitMovieState. The FSM
 * actions at the end open popups, build the result list and wait for the movie.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using ellania.Map;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Gasha
{ 
	public class AnimationGasha : MonoBehaviour
	{
		/// <summary>
		/// Matches the int given to _load_rand_movie, which casts it. Any other value logs an error
		/// and gives a null name.
		/// </summary>
		enum MovieType
		{
			Start = 1,
			AfterWin = 2,
			Win = 3,
		}

		[SerializeField]
		private MovieObject movie_;

		[SerializeField]
		private PlayerController mychar_;

		[SerializeField]
		private PlayerController enemy_;

		[SerializeField]
		private PlayerController silhouette_;

		[SerializeField] 
		private CardObject card_object_;

		[SerializeField]
		private GameObject high_rate_effect_;

		[SerializeField]
		private GameObject low_rate_effect_;

		[SerializeField]
		private AnimGashaApuri apuri_;

		[SerializeField]
		private ListCharacterIcon chara_icon_;

		[SerializeField]
		private TextMesh chara_name_;

		[SerializeField]
		private ScaleAnimation result_win_anim_;

		[SerializeField]
		private ScaleAnimation result_lose_anim_;

		[SerializeField]
		private FadeQuad fade_quad_;

		[SerializeField]
		private BoxCollider2D tap_collider_;

		[SerializeField]
		private GameObject[] background_object_;

		[SerializeField]
		private GashaResultControl result_control_;

		[SerializeField]
		private AssetbundleSeObject assetbundle_se_object_;

		[SerializeField]
		private string[] movies_01_;

		[SerializeField]
		private string[] movies_02_;

		[SerializeField]
		private string[] movies_03_;


		/// <summary>
		/// Two background slots used in turn, so a new background can fade in over the old one
		/// before the old one is destroyed.
		/// </summary>
		private tk2dSprite[] bg_sprite_ = new tk2dSprite[2];
		private tk2dSpriteCollectionData[] bg_sprite_collection_data_ = new tk2dSpriteCollectionData[2];
		private bool is_playing_movie_;
		/// <summary>
		/// Latched by _check_new when a new character is revealed. After that, the enemy is
		/// animated instead of the silhouette and _setup_enemy does nothing.
		/// </summary>
		private bool is_played_new_;
		private bool is_playing_apuri_;

		private PlayMakerFSM fsm_;

		public bool is_playing_movie
		{
			get
			{
				return is_playing_movie_;
			}
		}
 
		void Awake()
		{
			fsm_ = gameObject.GetComponent<PlayMakerFSM>();
		}

		void Start()
		{
		}

		private void OnDestroy()
		{
			unloadMovie();
			if (card_object_.is_load) {
				card_object_.Dispose();
			}
		}

		private void _setup_mychar()
		{
			mychar_.setCharacter(GameSystem.instance.game_data.party_leader_character_id_);
			silhouette_.gameObject.SetActive(true);
			silhouette_.setCharacter(3000600);
			StartCoroutine(_setupSilhouette());
		}

		private IEnumerator _setupSilhouette()
		{
			// The sprite may not exist yet right after setCharacter, so this polls each frame
			// before tinting it black and starting its alpha animation.
			while (silhouette_.sprite == null) {
				yield return null;
			}
			silhouette_.sprite.color = Color.black;
			silhouette_.gameObject.GetComponent<tk2dSpriteAlphaAnimation>().sprite = silhouette_.sprite;
			silhouette_.gameObject.GetComponent<tk2dSpriteAlphaAnimation>().enabled = true;
			silhouette_.gameObject.GetComponent<tk2dSpriteAlphaAnimation>().play();
		}

		private void _setup_enemy()
		{
			if (is_played_new_) {
				return;
			}
			enemy_.dispose(true);

			BattleGachaResult battle_gacha_result = getBattleGachaResult();
			// Only a positive chara_base_id is loaded. The enemy is activated just for
			// setCharacter and hidden again until _addEnemyColor reveals it.
			if (battle_gacha_result.chara_base_id > 0) {
				enemy_.gameObject.SetActive(true);
				enemy_.setCharacter(battle_gacha_result.chara_base_id);
				enemy_.gameObject.SetActive(false);
			}
		}

		private void _setup_enemy_color()
		{
		}

		private void _add_enemy_color(float fade_time)
		{
			StartCoroutine(_addEnemyColor(fade_time));
		}

		private IEnumerator _addEnemyColor(float fade_time)
		{
			// The silhouette's alpha animation runs in reverse while the enemy starts fully
			// transparent and fades in. The silhouette is deactivated only after the enemy's
			// animation reports its end, checked about every 0.033 s.
			silhouette_.gameObject.GetComponent<tk2dSpriteAlphaAnimation>().reverse();
			enemy_.sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			enemy_.gameObject.SetActive(true);
			tk2dSpriteAlphaAnimation enemy_anim = enemy_.gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
			enemy_anim.sprite = enemy_.sprite;
			enemy_anim.enabled = true;
			enemy_anim.play();
			do {
				yield return new WaitForSeconds(0.033f);
			} while (!enemy_anim.isEnd());
			silhouette_.gameObject.SetActive(false);
		}

		private void _animation_play(string name)
		{
			_play_mychar(name);
			_play_enemy(name);
		}

		private void _play_mychar(string name)
		{
			playCharaAnim(mychar_.animator, name, 0.0f);
		}

		private void _play_mychar_slow(string name)
		{
			playCharaAnim(mychar_.animator, name, 15.0f);
		}

		private void _play_enemy(string name)
		{
			playCharaAnim(getCurrentEnemy().animator, name, 0.0f);
		}

		private void _fadeout_enemy()
		{
			getCurrentEnemy().gameObject.GetComponent<tk2dSpriteAlphaAnimation>().reverse();
		}

		/// <summary>
		/// Until _check_new reveals a character, the silhouette is the object animated as the
		/// enemy.
		/// </summary>
		private PlayerController getCurrentEnemy()
		{
			if (is_played_new_) {
				return enemy_;
			}
			return silhouette_;
		}

		private void playCharaAnim(tk2dSpriteAnimator animator, string name, float fps)
		{
			// A clip name the animator lacks falls back to "idle". fps is passed through: 0 from
			// the normal calls and 15 from _play_mychar_slow.
			if (animator.GetClipByName(name) == null) {
				name = "idle"; 
			}
			animator.Play(animator.GetClipByName(name), 0.0f, fps);
			Debug.Log("motion=" + name + " ClipFps=" + animator.ClipFps);
			animator.playAutomatically = false;
		}

		private void _load_rand_movie(int movie_type)
		{
			string movie_name = getRandMovie((MovieType)movie_type);
			_load_movie(movie_name);
		}

		private string getRandMovie(MovieType movie_type)
		{
			string[] movies = null;
			switch (movie_type) {
			case MovieType.Start: {
				movies = movies_01_;
				break;
			}
			case MovieType.AfterWin: {
				movies = movies_02_;
				break;
			}
			case MovieType.Win: {
				movies = movies_03_;
				break;
			}
			default: {
				Debug.LogError("movie_type error=" + movie_type);
				return null;
			}
			}

			int index = Random.Range(0, movies.Length);
			return movies[index];
		}
		
		private void _load_movie(string name)
		{
			Debug.Log("_load_movie");
			StartCoroutine(_playMovie(name));
		}

		private void _fadein_bgm()
		{
			GameSystem.instance.audio_system.FadeInBgm(0.1f);
		}

		/// <summary>
		/// Waits frame by frame until AssetBundleManager reports done, then sends "Ok" to the FSM.
		/// It then plays the movie and waits for its end before stopMovie tears it down.
		/// </summary>
		private IEnumerator _playMovie(string in_movie_name)
		{
			movie_.gameObject.SetActive(true);

			var l_args = new Dictionary<string, object>();
			l_args.Add ("movie_gasha_sample", in_movie_name);
			AssetBundleManager.Load ("movie", l_args, null, null);
			do {
				yield return 0;
			} while(!AssetBundleManager.IsDone);
			fsm_.SendEvent("Ok");

			movie_.play(in_movie_name);
			// Set only after loading. AnimGashaDirecWaitMovieState finishes whenever this is
			// false.
			is_playing_movie_ = true;
			do {
				yield return 0;
			} while(!movie_.is_end);

			stopMovie();
		}

		private void stopMovie()
		{
			// The flag makes a repeated call do nothing. The first call hides and disposes the
			// movie and fades the BGM back in.
			if (is_playing_movie_) {
				is_playing_movie_ = false;
				movie_.gameObject.SetActive(false);
				movie_.Dispose();
				GameSystem.instance.audio_system.FadeInBgm(0.1f);
			}
		}
		
		private void unloadMovie()
		{
			AssetBundleManager.Unload("movie");
		}

		private void _enable_rate_effect(bool in_enable)
		{
			BattleGachaResult battle_gacha_result = getBattleGachaResult();
			if (is_playing_apuri_) {
				// With the cut-in playing, a win or a rate at or above apuri_'s second threshold
				// selects the high effect. For example, a raw 5500 against second_rate_min 50
				// gives 55 and shows the high effect. Without the cut-in, the low effect is used.
				if (battle_gacha_result.win_rate / 100 >= apuri_.second_rate_min || battle_gacha_result.is_win != 0) {
					high_rate_effect_.SetActive(in_enable);
				} else {
					low_rate_effect_.SetActive(in_enable);
				}
			} else {
				low_rate_effect_.SetActive(in_enable);
			}
		}

		/// <summary>
		/// is_playing_apuri_ is set to true here, so _stop_apuri and _enable_rate_effect know
		/// the mascot is playing.
		/// </summary>
		private void _play_apuri()
		{
			apuri_.play();
			is_playing_apuri_ = true;
		}
		
		private void _stop_apuri()
		{
			// Stops apuri_ only if _play_apuri started it; apuri_.stop then lets its message slide
			// out.
			if (is_playing_apuri_) {
				apuri_.stop();
				is_playing_apuri_ = false;
			}
		}

		private BattleGachaResult getBattleGachaResult()
		{
			GashaResultData result_data = Singleton<AnimGashaDirection>.instance.result_data;
			BattleGachaResult battle_gacha_result = result_data.gasha_exec_response_.battle_gacha_result;
			return battle_gacha_result;
		}

		private void _check_win()
		{
			BattleGachaResult battle_gacha_result = getBattleGachaResult();
			// Only is_win equal to 1 sends "Win"; every other value sends "Lose".
			fsm_.SendEvent(battle_gacha_result.is_win == 1 ? "Win" : "Lose");
		}

		private void _check_new()
		{
			BattleGachaResult battle_gacha_result = getBattleGachaResult();
			string event_name = "No";
			// "Yes" is sent at most once in this object's life, because is_played_new_ latches.
			// The character's icon and name are set up before the event goes out.
			if (battle_gacha_result.chara_base_id > 0 && !is_played_new_) {
				event_name = "Yes";
				is_played_new_ = true;
				_setupCharaIcon(battle_gacha_result.chara_base_id);
			}
			fsm_.SendEvent(event_name);
		}

		private void _enable_skip(bool in_enable)
		{
			bool skip = in_enable;

			// Skipping needs more than one card in the direction's list. With zero or one card,
			// the tap collider stays off.
			if (skip && Singleton<AnimGashaDirection>.instance.card_list.Count <= 1) {
				skip = false;
			}
			
			tap_collider_.enabled = skip;
		}

		private void _start_result_win()
		{
			result_win_anim_.transform.localScale = Vector3.zero;
			result_win_anim_.play();
			assetbundle_se_object_.play("jingle_win");
		}
		
		private void _start_result_lose()
		{
			result_lose_anim_.transform.localScale = Vector3.zero;
			result_lose_anim_.play();
			assetbundle_se_object_.play("jingle_lose");
		}

		private void _start_fadeout_half()
		{
			fade_quad_.FadeAlphaTo(0.5f);
		}

		private void _start_fadein_half()
		{
			// When the half fade back to transparent ends, fadeinHalfCallback deactivates
			// fade_quad_.
			fade_quad_.FadeAlphaTo(0.0f, fadeinHalfCallback);
		}

		private void fadeinHalfCallback()
		{
			fade_quad_.gameObject.SetActive(false);
		}

		private void _start_whiteout()
		{
			// The global fade's colour becomes white at zero alpha before fading in.
			// fadeinCallback restores black once _start_fadein completes.
			GameSystem.instance.fade.SetColor(new Color32(255, 255, 255, 0));
			GameSystem.instance.fade.FadeAlphaTo(1.0f);
		}

		private void _start_fadeout()
		{
			GameSystem.instance.fade.FadeAlphaTo(1.0f);
		}

		private void _start_fadein()
		{
			GameSystem.instance.fade.FadeAlphaTo(0.0f, fadeinCallback);
		}

		private void fadeinCallback()
		{
			GameSystem.instance.fade.SetColor(new Color32(0, 0, 0, 0));
		}

		private void _update_result_data()
		{
			// Copies the direction's list into a fresh array that replaces the response's card
			// list. The best rarity from GashaUtility then picks the result background and is
			// stored in the result data.
			GachaPrize[] card_list = new GachaPrize[Singleton<AnimGashaDirection>.instance.card_list.Count];
			int index = 0;
			foreach (GachaPrize prize in Singleton<AnimGashaDirection>.instance.card_list) {
				card_list[index] = prize;
				Debug.Log("index=" + index + "base_id=" + prize.base_id);
				index++;
			}
			Singleton<AnimGashaDirection>.instance.result_data.gasha_exec_response_.card_list = card_list;
			int best_rarity = GashaUtility.getResultBestRarity();
			result_control_.setupResultBG(best_rarity);
			Singleton<AnimGashaDirection>.instance.result_data.best_rarity_ = best_rarity;
		}

		private void _setupCharaIcon(int base_id)
		{
			// A level 1 card holding only the base id drives the name text and the icon.
			CardData card_data = new CardData();
			card_data.base_id = base_id;
			card_data.level = 1;
			CardEntity card_entity = new CardEntity(card_data);
			_setCharacter(card_entity);
		}

		private void _setCharacter(CardEntity in_card_entity)
		{
			chara_name_.text = in_card_entity.chara_.name;

            chara_icon_.setCharacter(in_card_entity);
            IconManager icon_manager = GameSystem.instance.icon_manager;
            // The icon's load callback is registered before download() is called.
            icon_manager.addUpdateCallback(chara_icon_.loadCallback);
            icon_manager.download();
		}

		private void _can_continue()
		{
			GashaResultData result_data = Singleton<AnimGashaDirection>.instance.result_data;
			UserData user_data = GameSystem.instance.game_data.user_data;

			// "Yes" when cp_num covers the pack's g1_point. For example, 300 cp against 300 points
			// continues, and 299 does not.
			fsm_.SendEvent((user_data.cp_num >= result_data.gasha_pack_.g1_point) ? "Yes" : "No");
		}

		private void _load_bg(int in_play_count)
		{
			// The background id cycles 0, 1, 2 and the slot alternates 0, 1. For example, play
			// count 4 loads background 1 into slot 0, and only count 0 appears without a
			// cross-fade.
			int back_id = in_play_count % 3;
			int slot_index = in_play_count % 2;
			LoadBackgroundAssetBundle(back_id, slot_index, in_play_count == 0);
		}

		private void LoadBackgroundAssetBundle(int id, int slot_index, bool is_first)
		{
			GameSystem game_system = GameSystem.instance;
			AssetBundleLoader asset_bundle_loader = game_system.asset_bundle_loader;
			asset_bundle_loader.Load(WWWManager.GetStreamingAssetsPath("AssetBundles/Battle/Background/battle_background_" + id), 0,
				(AssetBundleHolder holder) =>
				{
					SetupBackgroundAssetBundle(holder, slot_index, is_first);
				});
		}
		private void SetupBackgroundAssetBundle(AssetBundleInterface asset_bundle, int slot_index, bool is_first)
		{
			Transform bg_trasform = background_object_[slot_index].transform;

			Texture2D bg_texture = asset_bundle.Load("background") as Texture2D;
			
			// Makes a sprite collection from the whole texture at 1 pixel per meter, anchored at
			// the texture's centre.
			tk2dSpriteCollectionData sprite_collection =
				tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(bg_texture, 
				                                                        tk2dSpriteCollectionSize.PixelsPerMeter(1.0f), 
				                                                        new Rect(0.0f, 0.0f, bg_texture.width, bg_texture.height), 
				                                                        new Vector2(bg_texture.width * 0.5f, bg_texture.height * 0.5f));
			
			Transform background_collection_trasform = sprite_collection.transform;
			background_collection_trasform.parent = bg_trasform;
			background_collection_trasform.localPosition = Vector3.zero;
			
			var game_object = new GameObject("Sprite");
			var background_sprite_trasform = game_object.transform;
			background_sprite_trasform.parent = bg_trasform;
			// Placed slightly in front at z -0.1 so it covers the old background while fading in;
			// _crossFadeBG moves it back to z 0 afterwards.
			background_sprite_trasform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
			
			var sprite = tk2dSprite.AddComponent(game_object, sprite_collection, 0);
			
			// Backgrounds after the first start transparent and are revealed by _crossFadeBG. The
			// first one shows at once.
			if (!is_first) {
				sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
			
			bg_sprite_collection_data_[slot_index] = sprite_collection;
			bg_sprite_[slot_index] = sprite;
			bg_sprite_[slot_index].gameObject.SetActive(true);

			if (!is_first) {
				StartCoroutine(_crossFadeBG(slot_index));
			}
		}

		private IEnumerator _crossFadeBG(int slot_index)
		{
			// The other slot holds the previous background.
			int old_slot_index = (slot_index == 0) ? 1 : 0;
			tk2dSprite old_sprite = bg_sprite_[old_slot_index];
			tk2dSprite new_sprite = bg_sprite_[slot_index];

			float alpha = 0.0f;
			// Alpha rises by 0.1 about every 1/60 s until it reaches 1, fading the old sprite out
			// as the new one fades in.
			do {
				alpha += 0.1f;
				if (alpha > 1.0f) {
					alpha = 1.0f;
					old_sprite.gameObject.SetActive(false);
				}
				old_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - alpha);
				new_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);

				yield return new WaitForSeconds(1.0f / 60.0f);

			} while(alpha < 1.0f);

			new_sprite.transform.localPosition = Vector3.zero;
			// The old slot's sprite component and generated collection are destroyed and cleared,
			// so the slot can take the next background.
			Object.Destroy(bg_sprite_[old_slot_index]);
			bg_sprite_[old_slot_index] = null;
			Object.Destroy(bg_sprite_collection_data_[old_slot_index]);
			bg_sprite_collection_data_[old_slot_index] = null;
		}

		private void _touch_screen()
		{
			// Plays the select sound and sends "Skip" to the FSM.
			Singleton<AnimGashaDirection>.instance.playSe("select");
			fsm_.SendEvent("Skip");
		}
	}
	
    /// <summary>
    /// PlayMaker action that shows an OK-only popup with the text for popup_type_. OK or the
    /// Android back key plays the select sound and finishes the action. The back handler is
    /// attached only between OnEnter and OnExit.
    /// </summary>
    [HutongGames.PlayMaker.ActionCategory("Gasha")]
    public class AnimGashaDirecOkPopupState : HutongGames.PlayMaker.FsmStateAction
    {
		public AnimGashaDirecPopup.Type popup_type_;
        
        public override void OnEnter()
        {
			string message = Singleton<AnimGashaDirection>.instance.popup.getMessage(popup_type_);
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> set_up_data 
				= new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			set_up_data.Add(
				new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback)
				);
			GameSystem.instance.popup_window.Open(message, set_up_data);
			Singleton<AnimGashaDirection>.instance.android_back_key.back += _pushAndroidBack;
        }

		public override void OnExit()
		{
			Singleton<AnimGashaDirection>.instance.android_back_key.back -= _pushAndroidBack;
		}
		
		private void _okCallback(tk2dButton in_source)
		{
			Finish();
			Singleton<AnimGashaDirection>.instance.playSe("select");
		}

		private void _pushAndroidBack()
		{
			// The back key closes the popup itself and then takes the OK path with no button.
			GameSystem.instance.popup_window.Close();
			_okCallback(null);
		}
    }
	
    /// <summary>
    /// Builds the result list, starts its animation and finishes in the same OnEnter.
    /// </summary>
    [HutongGames.PlayMaker.ActionCategory("Gasha")]
    public class AnimGashaDirecResultStartState : HutongGames.PlayMaker.FsmStateAction
    {
		public AnimGashaDirecResultListHolder result_list_holder_;
        
        public override void OnEnter()
        {
			result_list_holder_.createList();
			result_list_holder_.playAnim();
			Finish();
        }
    }
	
    /// <summary>
    /// Finishes on the first update in which AnimationGasha reports no movie playing.
    /// </summary>
    [HutongGames.PlayMaker.ActionCategory("Gasha")]
    public class AnimGashaDirecWaitMovieState : HutongGames.PlayMaker.FsmStateAction
    {
        public override void OnUpdate()
        {
			if (!Singleton<AnimGashaDirection>.instance.animation_gasha.is_playing_movie) {
				Finish();
			}
        }
    }
	
    /// <summary>
    /// Yes/No popup that forwards the choice to the FSM as the "Yes" or "No" event. The Android
    /// back key closes it and acts as No.
    /// </summary>
    [HutongGames.PlayMaker.ActionCategory("Gasha")]
    public class AnimGashaDirecYesNoPopupState : HutongGames.PlayMaker.FsmStateAction
    {
		public AnimGashaDirecPopup.Type popup_type_;
		
        public override void OnEnter()
        {
			string message = Singleton<AnimGashaDirection>.instance.popup.getMessage(popup_type_);
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> set_up_data 
				= new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			set_up_data.Add(
				new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback)
				);
			set_up_data.Add(
				new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback)
				);

			GameSystem.instance.popup_window.Open(message, set_up_data);
			Singleton<AnimGashaDirection>.instance.android_back_key.back += _pushAndroidBack;
        }

		public override void OnExit()
		{
			// Removing the handler here keeps repeated visits to this state from stacking
			// subscriptions.
			Singleton<AnimGashaDirection>.instance.android_back_key.back -= _pushAndroidBack;
		}

		private void _yesCallback(tk2dButton in_source)
		{
			Fsm.Event("Yes");
			Singleton<AnimGashaDirection>.instance.playSe("dicide");
		}

		private void _noCallback(tk2dButton in_source)
		{
			Fsm.Event("No");
			Singleton<AnimGashaDirection>.instance.playSe("cancel");
		}

		private void _pushAndroidBack()
		{
			GameSystem.instance.popup_window.Close();
			_noCallback(null);
		}
    }
}
