using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Present
{

/// <summary>
/// Reveals each newly won character from PresentMain.card_data_list in turn: loads card and voice,
/// waits for a tap, shows the new-quest popup if any, then releases assets. Sets isFinish() when
/// the whole list is done.
/// </summary>
public class PresentNewCharacterControl : MonoBehaviour
{
	private const string cardget_new_se_ = "common_cardget_new";

	/// <summary>
	/// The card_prefab_.
	/// </summary>
	[SerializeField]
	private GameObject card_prefab_;

	/// <summary>
	/// The card_root_.
	/// </summary>
	[SerializeField]
	private GameObject card_root_;

	/// <summary>
	/// The new_comer_.
	/// </summary>
	[SerializeField]
	private GameObject new_comer_;

	/// <summary>
	/// The size of the card_.
	/// </summary>
	[SerializeField]
	private float card_size_ = 330.0f;

	/// <summary>
	/// The card_object.
	/// </summary>
	private CardObject card_object_;

	/// <summary>
	/// The card_base.
	/// </summary>
	private GameObject card_base_;

	/// <summary>
	/// The card_data.
	/// </summary>
	private CardData card_data_;

	/// <summary>
	/// The UI item.
	/// </summary>
	private tk2dUIItem ui_item_;

	/// <summary>
	/// The caltavan_story.
	/// </summary>
	private CaltavanStoryData caltavan_story_data_;

	private AssetBundleInterface asset_bundle_;

	/// <summary>
	/// The is_load_end.
	/// </summary>
	private bool is_load_end_;

	/// <summary>
	/// The is_touch.
	/// </summary>
	private bool is_touch_;

	/// <summary>
	/// The is_finish.
	/// </summary>
	private bool is_finish_;

	/// <summary>
	/// Starts the enable event.
	/// </summary>
	public void startEnableEvent(){
		// Both flags are reset before the coroutine starts so a previous run's true values cannot
		// end this run early.
		is_finish_ = false;
		is_load_end_ = false;
		StartCoroutine (enableEvent ());
	}

	/// <summary>
	/// Gets a value indicating whether this instance is the finish.
	/// </summary>
	/// <returns><c>true</c> if this instance is the finish; otherwise, <c>false</c>.</returns>
	public bool isFinish(){
		return is_finish_;
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy(){
		_dispose ();
	}

	/// <summary>
	/// Enables the event.
	/// </summary>
	/// <returns>The event.</returns>
	private IEnumerator enableEvent(){

		// Waits one second before the first card is shown.
		yield return new WaitForSeconds (1.0f);

		List<CardData> l_card_data_list = Singleton<PresentMain>.instance.card_data_list;
		// With an empty or null list the coroutine stops here, so is_finish_ stays false and the
		// list is not cleared.
		if (l_card_data_list == null || l_card_data_list.Count == 0) {
			Debug.LogError ("----- Card Data is None -----");
			yield break;
		}

		foreach (CardData data in l_card_data_list) {
			card_data_ = data;

			// Cards with is_new == 0 are skipped without loading anything.
			if(card_data_.is_new == 0){
				continue;
			}

			// Only a non-null caltavan_story overwrites the field; it is set back to null after
			// each card so it cannot carry over to the next one.
			if(card_data_.caltavan_story != null){
				caltavan_story_data_ = card_data_.caltavan_story;
			}

			yield return null;

			_loadAssetBundle ();

			yield return null;

			while (true) {
				// Both the asset bundle manager (voice) and the card load callback must be done
				// before the card is shown.
				if (AssetBundleManager.IsDone && is_load_end_) {

					_playVoice ();

					card_object_.CardScale (card_size_, ScalePivot.Height);
					_setCardEnable (true);
					_setNewComerEnable (true);
					// The card only becomes tappable after it is visible, so a tap cannot come in
					// while it is still loading.
					_setActiveTouchCard ();

					// SE
					Singleton<PresentMain>.instance.playSe(cardget_new_se_);

					// Cleared so the next card's wait needs a fresh success callback.
					is_load_end_ = false;
					break;
				}

				yield return null;
			}

			yield return null;

			while (true) {
				if (is_touch_) {
					break;
				}

				yield return null;
			}

			// When a quest notice exists, the card stays on screen until the popup is closed;
			// _down skips _disableCard in this case.
			if (caltavan_story_data_ != null) {
				_openCaltavanStoryWindow (caltavan_story_data_.quest_info);

				yield return null;

				while (true) {
					if (!GameSystem.instance.popup_window.gameObject.activeSelf) {
						break;
					}

					yield return null;
				}

				yield return null;
			}

			caltavan_story_data_ = null;

			// Card and voice assets are released per card, before the next one is loaded.
			_dispose ();

			if (GameSystem.instance.audio_system.IsPlayingVoice ()) {
				GameSystem.instance.audio_system.StopVoice ();
			}

			yield return null;
		}

		yield return null;

		// Clears and nulls the shared list, so later checks see no pending characters.
		_disposeCard ();

		is_finish_ = true;
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	private void _loadAssetBundle(){
		// Voice loading runs first because it aborts any pending AssetBundleManager load.
		_loadCharacterVoice (card_data_.base_id);
		_setNewCard (card_data_);
	}

	/// <summary>
	/// Dispose this instance.
	/// </summary>
	private void _dispose(){
		_cardAssetDispose ();
		_voiceAssetDispose ();
	}

	/// <summary>
	/// Sets the new card.
	/// </summary>
	/// <param name="in_card_data">In card data.</param>
	private void _setNewCard(CardData in_card_data){
		// The card object is created once and reused for every card that follows.
		if (card_base_ == null) {
			card_base_ = Instantiate (card_prefab_) as GameObject;
			card_base_.transform.parent = card_root_.transform;
			card_base_.transform.localPosition = Vector3.zero;
			card_base_.layer = card_root_.layer;
			ScriptHelper.SetLayerAllChildren(card_base_.transform, card_root_.layer);
		}

		// Hidden until _loadCardSuccess and the wait loop show it.
		_setCardEnable (false);

		card_object_ = card_base_.GetComponent<CardObject> ();
		card_object_.card_size = card_size_;
		card_object_.load (in_card_data.base_id, _loadCardSuccess, _loadCardFaild);

		if(card_base_.GetComponent<tk2dUIItem> () == false){
			card_base_.AddComponent<tk2dUIItem> ();
		}

		if (ui_item_ == null) {
			ui_item_ = card_base_.GetComponent<tk2dUIItem> ();
		}

		ui_item_.enabled = false;
		// The handler is added on every load; _down and _retryAssetBundleLoad remove it so it is
		// not registered twice.
		ui_item_.OnDown += _down;

		if(card_base_.GetComponent<BoxCollider2D> () == false){
			card_base_.AddComponent<BoxCollider2D> ();
		}

		// A zero-size collider blocks taps until _setActiveTouchCard enlarges it.
		_setColliderSize (Vector2.zero);

		is_touch_ = false;
	}

	/// <summary>
	/// Loads the card success.
	/// </summary>
	private void _loadCardSuccess(){
		Debug.LogWarning ("----- Load Card Success -----");

		card_object_.loadTexture ();

		// This flag, together with AssetBundleManager.IsDone, ends the wait loop in enableEvent.
		is_load_end_ = true;
	}

	/// <summary>
	/// Loads the card faild.
	/// </summary>
	private void _loadCardFaild(){
		Debug.LogWarning ("----- Load Card Faild -----");

		_openLoadErrorWindow ();
	}

	/// <summary>
	/// Cards the asset dispose.
	/// </summary>
	private void _cardAssetDispose(){
		if (card_object_ != null) {
			card_object_.Dispose ();
			card_object_ = null;
		}
	}

	/// <summary>
	/// Sets the new comer enable.
	/// </summary>
	/// <param name="in_enabled">If set to <c>true</c> in_enabled.</param>
	private void _setNewComerEnable(bool in_enabled){
		new_comer_.SetActive (in_enabled);
	}

	/// <summary>
	/// Sets the card enable.
	/// </summary>
	/// <param name="in_enabled">If set to <c>true</c> in_enabled.</param>
	private void _setCardEnable(bool in_enabled){
		card_base_.GetComponent<MeshRenderer> ().enabled = in_enabled;
	}

	/// <summary>
	/// Disables the card.
	/// </summary>
	private void _disableCard(){
		card_object_.CardScale (0f, ScalePivot.Height);
		_setNewComerEnable (false);
	}

	/// <summary>
	/// Sets the active touch card.
	/// </summary>
	private void _setActiveTouchCard(){
		ui_item_.enabled = true;
		// The collider is given a 640 x 1136 size so a tap is caught over that area.
		_setColliderSize (new Vector2 (640, 1136));
	}

	/// <summary>
	/// Sets the size of the collider.
	/// </summary>
	/// <param name="in_size">In size.</param>
	private void _setColliderSize(Vector2 in_size){
		BoxCollider2D l_box_collider;
		l_box_collider = card_base_.GetComponent<BoxCollider2D> ();

		l_box_collider.size = in_size;
	}

	/// <summary>
	/// Disposes the card.
	/// </summary>
	private void _disposeCard(){
		// This is a shared list, so other states lose it too.
		Singleton<PresentMain>.instance.card_data_list.Clear ();
		Singleton<PresentMain>.instance.card_data_list = null;
	}

	/// <summary>
	/// Raises the down event.
	/// </summary>
	private void _down(){
		// The handler is removed and the item reference dropped so one card takes only one tap;
		// _setNewCard fetches the item again.
		ui_item_.OnDown -= _down;
		ui_item_ = null;

		if (caltavan_story_data_ == null) {
			_disableCard ();
		}

		is_touch_ = true;
	}

	/// <summary>
	/// Loads the character voice.
	/// </summary>
	/// <param name="in_character_id">In character identifier.</param>
	private void _loadCharacterVoice(int in_character_id){
		// Stops any pending AssetBundleManager load before queuing this character's bundle.
		AssetBundleManager.Abort ();

		CharacterBase l_chara_data;
		l_chara_data = GameSystem.master_storage.getCharacter (in_character_id);

		// The ID is padded to 8 digits, e.g. 1234 becomes battle/characters/00001234.
		string l_file_path = "battle/characters/" + l_chara_data.base_id.ToString("D8");

		asset_bundle_ = AssetBundleLoader2.Load (l_file_path);
		AssetBundleManager.Load (null, null, null, _loadVoiceFaild);
		AssetBundleManager.LoadStorageOrDownloadStart ();
	}

	/// <summary>
	/// Loads the voice faild.
	/// </summary>
	private void _loadVoiceFaild(){
		Debug.LogWarning ("----- Load Voice Faild -----");

		_openLoadErrorWindow ();
	}

	/// <summary>
	/// Voices the asset dispose.
	/// </summary>
	private void _voiceAssetDispose(){
		if (asset_bundle_ != null) {
			asset_bundle_.Dispose ();
			asset_bundle_ = null;
		}
	}

	/// <summary>
	/// Plaies the voice.
	/// </summary>
	private void _playVoice(){
		// A missing bundle or clip plays nothing and is not an error.
		if (asset_bundle_ != null) {
			AudioClip voice;
			voice = asset_bundle_.Load ("Voice/Introduction", typeof(AudioClip)) as AudioClip;

			if (voice != null) {
				GameSystem.instance.audio_system.PlayVoice (voice);
			}
		}
	}

	/// <summary>
	/// Opens the load error window.
	/// </summary>
	private void _openLoadErrorWindow(){
		Singleton<PresentMain>.instance.android_back_key.back += _backKeyLoadError;

		// popup
		string content;
		content = "通信エラーが発生しました";

		string additional;
		additional = "電波状況を確認の上、再度お試しください。";

		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons;
		buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> ();
		buttons.Add (new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushLoadErrorOkCallback));

		GameSystem.instance.popup_window.Open (content, new Color(1f,0.8f,0.45f), additional, buttons);
	}

	/// <summary>
	/// Raises the push load error ok callback event.
	/// </summary>
	/// <param name="in_source">In source.</param>
	private void _pushLoadErrorOkCallback(tk2dButton in_source){
		// se
		Singleton<PresentMain>.instance.playSe ("select");

		_retryAssetBundleLoad ();
	}

	/// <summary>
	/// Backs the key load error.
	/// </summary>
	private void _backKeyLoadError(){
		// se
		Singleton<PresentMain>.instance.playSe ("cancel");

		_retryAssetBundleLoad ();
		GameSystem.instance.popup_window.Close ();
	}

	/// <summary>
	/// Retries the asset bundle load.
	/// </summary>
	private void _retryAssetBundleLoad(){
		// Unsubscribes first so a later error popup does not add a second back-key handler.
		Singleton<PresentMain>.instance.android_back_key.back -= _backKeyLoadError;

		// Both card and voice are released and reloaded, even when only one of them failed.
		ui_item_.OnDown -= _down;
		_dispose ();
		_loadAssetBundle ();
	}

	/// <summary>
	/// Opens the caltavan story window.
	/// </summary>
	/// <param name="in_quest_show_info">In quest show info.</param>
	private void _openCaltavanStoryWindow(QuestShowInfo in_quest_show_info){
		// Removed again in both _pushOkCallback and _backKeyCaltavanStory.
		Singleton<PresentMain>.instance.android_back_key.back += _backKeyCaltavanStory;

		string content;
		content = "ザクセスストーリー発生！\n\n";
		content += "「" + in_quest_show_info.area_name + "」の\n";
		content += "「" + in_quest_show_info.place_name + "」にて\n";
		content += "新たなクエストが発生しました！";

		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons;
		buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> ();
		buttons.Add (new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushOkCallback));

		GameSystem.instance.popup_window.Open (content, buttons);
	}

	/// <summary>
	/// Raises the push ok callback event.
	/// </summary>
	/// <param name="in_source">In source.</param>
	private void _pushOkCallback(tk2dButton in_source){
		Singleton<PresentMain>.instance.android_back_key.back -= _backKeyCaltavanStory;

		// se
		Singleton<PresentMain>.instance.playSe ("select");

		_disableCard ();
	}

	/// <summary>
	/// Backs the key caltavan story.
	/// </summary>
	private void _backKeyCaltavanStory(){
		Singleton<PresentMain>.instance.android_back_key.back -= _backKeyCaltavanStory;

		// se
		Singleton<PresentMain>.instance.playSe ("cancel");

		GameSystem.instance.popup_window.Close ();
		_disableCard ();
	}
}
}
