/*
 * Displays the prizes won in a battle as a grid of icons and reveals them one by one. createList
 * spawns one pooled icon per prize, hidden behind an unknown-icon placeholder, and lays the icons
 * out. startEnableEvent then runs a coroutine that reveals each icon in turn and pauses on each
 * newly obtained character to show its card and play its introduction voice until the player taps.
 * In quest results it also shows a notice when prizes went to the present box. is_end turns true
 * and the callback fires only when the coroutine ends; forcedEnable reveals every icon at once but
 * does not end it.
 */
using System.Collections;
using System.Collections.Generic;
using ellania.Battle;
using UnityEngine;
using PathologicalGames;

namespace ellania
{
    public class BattleResultItemList : MonoBehaviour
    {
        [SerializeField]
        private Transform icon_master_object_;

        [SerializeField]
        private Transform area_parent_;

        [SerializeField]
        private GameObject card_prefab_;

        [SerializeField]
        private GameObject card_root_;

        [SerializeField]
        private GameObject new_comer_;

        /// <summary>
        /// Column and row steps used by _setIconPosition; the negative y default makes rows run
        /// downward.
        /// </summary>
        [SerializeField]
        private int space_x_ = 123;

        [SerializeField]
        private int space_y_ = -120;

        /// <summary>
        /// Height that the new-card display is scaled to through CardScale with ScalePivot.Height;
        /// it is also handed to CardObject.card_size.
        /// </summary>
        [SerializeField]
        private float card_size_ = 330f;

        /// <summary>
        /// Icons in prize order; the reveal coroutine, forcedEnable, setUnknown and the layout all
        /// walk this list.
        /// </summary>
        private List<BattleResultPrizeItem> item_list_ = new List<BattleResultPrizeItem>();
        private SpawnPool spawn_pool_;
        private CardObject card_object_;
        private tk2dUIItem ui_item_;
        /// <summary>
        /// Set by _loadSuccess and cleared by the coroutine once the card is shown.
        /// </summary>
        private bool is_load_end_ = false;
        /// <summary>
        /// True between a failed card load and the RETRY button; while it is set, IsAssetBundleLoad
        /// keeps waiting.
        /// </summary>
        private bool is_load_failed_ = false;
        /// <summary>
        /// Set by _down when the new card is tapped; _setNewCard clears it before each card.
        /// </summary>
        private bool is_touch_ = false;
        private bool is_end_ = false;
        /// <summary>
        /// True while a new card is on screen; during that time forcedEnable reveals nothing.
        /// </summary>
        private bool is_new_ = false;
        /// <summary>
        /// Set once _loadPlayNewComerVoice has tried to play the voice, whether or not it found a
        /// clip.
        /// </summary>
        private bool is_load_play_voice_ = false;
        /// <summary>
        /// Cleared before the present notice opens and set by that notice's button callback.
        /// </summary>
        private bool is_present_end_;
        /// <summary>
        /// Kept so that PopupCallback can retry the same card load.
        /// </summary>
        private int character_id_;
        [SerializeField]
        private CharacterAssetBundleController chara_bundle_;
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        public delegate void Callback();
        public delegate void LoadCallback();

        /// <summary>isEnd</summary>
        public bool is_end { get { return is_end_; } }

        // =======================================================================
        // Public関数
        // =======================================================================
        public void createList(BattleResultPrizeData[] in_data_list)
        {
            // Creates a pool named QuestPrizeList with icon_master_object_ as its prefab; Spawn
            // below looks it up by that object's name.
            spawn_pool_ = PoolManager.Pools.Create("QuestPrizeList");
            spawn_pool_.CreatePrefabPool(new PrefabPool(icon_master_object_));

            IconManager l_icon_manager = GameSystem.instance.icon_manager;

            foreach (BattleResultPrizeData l_prize_data in in_data_list)
            {
                // Each icon is parented to area_parent_, moved with all its children onto that
                // parent's layer, and starts hidden.
                Transform l_temp_prefab = spawn_pool_.Spawn(icon_master_object_.name);
                l_temp_prefab.parent = area_parent_;
                ScriptHelper.SetLayerAllChildren(l_temp_prefab.gameObject.transform, area_parent_.gameObject.layer);

                BattleResultPrizeItem l_item = l_temp_prefab.GetComponent<BattleResultPrizeItem>();
                l_item.setItemEnable(false);

                // 不明アイコン処理
                BattleResultDropUnknownIcon.ItemCategory l_category = BattleResultDropUnknownIcon.ItemCategory.Item;
                // Placeholder art depends on the prize. Outside raids, character and growth prizes
                // use the Character category with the character's master rarity, and everything
                // else uses Item with rarity 0. Raids always use Item with the fixed rarity 99.
                int l_rarity = 0;

                // レイド戦の場合は専用のレアリティを設定します
                if (BattleScene.instance.rule_data.raid_ == false)
                {
                    if (l_prize_data.prize_data_.type == GameDef.PRIZE_TYPE_CHARACTER || l_prize_data.prize_data_.type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH)
                    {
                        l_category = BattleResultDropUnknownIcon.ItemCategory.Character;
                        l_rarity = GameSystem.master_storage.getCharacter(l_prize_data.card_data_.base_id).rarity;
                    }
                    else
                    {
                        l_rarity = 0;
                    }
                }
                else
                {
                    l_rarity = 99;
                }

                l_item.prize_unknown_icon.setUnknownIcon(l_category, l_rarity);
                // For battle pieces the prize id is overwritten with the piece's icon_type before
                // setItem reads it, so the icon is chosen by icon type.
                if (l_prize_data.prize_data_.type == GameDef.PRIZE_TYPE_BATTLEPIECE) {
                    // 御守りタイプ調整
                    BattlepieceBase l_battlepiece = GameSystem.master_storage.getBattlepiece(l_prize_data.prize_data_.id);
                    l_prize_data.prize_data_.id = l_battlepiece.icon_type;
                }
                l_item.prize_item_icon.setItem(l_prize_data.prize_data_);

                l_item.prize_data = l_prize_data;
                item_list_.Add(l_item);
            }

            // download is called once, after every icon has been given its item.
            l_icon_manager.download();

            _setIconPosition(item_list_);
        }

        /// <summary>
        /// Set Unknown
        /// </summary>
        public void setUnknown()
        {
            foreach (BattleResultPrizeItem l_item in item_list_)
            {
                l_item.setItemEnable(false);
            }
        }


        /// <summary>
        /// Runs the reveal on this MonoBehaviour's coroutines; in_callback must not be null,
        /// because enableEvent calls it without a check.
        /// </summary>
        public void startEnableEvent(Callback in_callback)
        {
            StartCoroutine(enableEvent(in_callback));
        }

        /// <summary>
        /// 強制終了
        /// </summary>
        public bool forcedEnable()
        {
            // While a new card is on screen, the call reveals nothing and only reports is_end_.
            if (is_new_ == false)
            {
                foreach (BattleResultPrizeItem l_item in item_list_)
                {
                    l_item.setItemEnable(true);
                    if (_checkPrizeItemInItem(l_item.prize_data.prize_data_) == true)
                    {
                        l_item.setItemCount(l_item.prize_data.prize_data_.num);
                    }
                }
            }
            // Returns whether the reveal coroutine has finished. Revealing here does not stop that
            // coroutine, which animates only the items whose isItemEnable is still false.
            return is_end_;
        }

        /// <summary>
        /// リストの削除
        /// </summary>
        public void deleteList()
        {
            // Returns every spawned icon to the pool and empties the list, so forcedEnable and
            // setUnknown act on nothing afterwards.
            spawn_pool_.DespawnAll();
            item_list_.Clear();
        }

        // =======================================================================
        // Private関数
        // =======================================================================
        private IEnumerator enableEvent(Callback in_callback)
        {
            // Timing: a 1 s lead-in, then for each hidden icon 0.1 s from the effect to the reveal
            // and 0.5 s after it. Three hidden item prizes take about 1 + 3 × 0.6 = 2.8 s, plus a
            // frame each.
            yield return new WaitForSeconds(1.00f);

            foreach (BattleResultPrizeItem l_item in item_list_)
            {
                if (l_item.isItemEnable == false)
                {
                    l_item.setItemEffectEnable(true);
                    yield return new WaitForSeconds(0.1f);
                    l_item.setItemEnable(true);
                    // Only gold, item, battle piece and ability prizes get a count after the
                    // reveal; character prizes show none.
                    if (_checkPrizeItemInItem(l_item.prize_data.prize_data_) == true)
                    {
                        l_item.setItemCount(l_item.prize_data.prize_data_.num);
                    }

                    yield return new WaitForSeconds(0.50f);
                }

                // キャラクターチェックを行う
                if (_checkPrizeItemInCharacter(l_item.prize_data.prize_data_) == true) {
                    // New ComerだったらDefaultのChrara表示をだす。
                    CardData l_card_data = l_item.prize_data.card_data_;
                    // Only character prizes with a nonzero is_new hold up the loop. The three
                    // waits that follow block in turn on the card load, the voice attempt and a
                    // tap.
                    if (l_card_data.is_new != 0) {
                        _setNewCard(l_card_data);
                        
                        while (true) {
                            // Polls once per frame until _loadSuccess sets is_load_end_; a failed
                            // load keeps this loop waiting through the retry popup.
                            if (is_load_end_ == true) {
                                // SEの再生
                                BattleScene.instance.PlaySe( "common_cardget_new" );
                                card_object_.CardScale(card_size_, ScalePivot.Height);

                                _setNewComerEnable(true);
                                StartCoroutine(_loadPlayNewComerVoice(l_card_data.base_id));
                                // Cleared at once so that the next new card waits for its own
                                // load.
                                is_load_end_ = false;
                                // is_new_ stays true until the tap below, which keeps forcedEnable
                                // from revealing icons in the meantime.
                                is_new_ = true;

                                break;
                            }

                            yield return null;
                        }


                        yield return null;

                        while (true)
                        {
                            if (is_load_play_voice_ == true)
                            {
                                break;
                            }

                            yield return null;
                        }

                        yield return null;

                        while (true) {
                            if (is_touch_ == true) {
                                // The tap stops the voice even if it is still playing.
                                GameSystem.instance.audio_system.StopVoice();
                                is_new_ = false;
                                break;
                            }

                            yield return null;
                        }


                        yield return null;
                    }
                }

                yield return null;
            }

            // The present box notice is checked only for quest results; raids go straight to the
            // end.
            if (BattleScene.instance.rule_data.raid_ == false)
            {
                // プレゼント対象かどうか見てあげるのです。
                QuestResultResponse l_response_data = BattleScene.instance.battle_result.response_data;
                if (l_response_data.is_present != 0)
                {
                    // 戻ってきた所の状態設定
                    is_present_end_ = false;

                    // プレゼント演出
                    List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>  l_popup_window_item_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
                    l_popup_window_item_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PresentPopupCallback));
                    GameSystem.instance.popup_window.Open("所持制限を超えたため\n受け取れなかったアイテムを\nプレゼントボックスに送りました。", l_popup_window_item_list, TextAlignment.Center);

                    // Waits until PresentPopupCallback sets is_present_end_, that is, until the
                    // popup's button is pressed.
                    while (true)
                    {
                        if (is_present_end_ == true)
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }

            // is_end_ is set before the callback, so a caller that checks is_end or forcedEnable
            // from inside the callback already sees true.
            is_end_ = true;
            in_callback(); //通知

            yield return null;
        }

        /// <summary>
        /// プレゼントポップアップのコールバック
        /// </summary>
        /// <param name="source"></param>
        private void PresentPopupCallback(tk2dButton source)
        {
            is_present_end_ = true;
        }


        /// <summary>
        /// True for character and character-growth prizes, the types that can bring a new card.
        /// </summary>
        private bool _checkPrizeItemInCharacter(PrizeData in_prize_data)
        {
            if (in_prize_data.type == GameDef.PRIZE_TYPE_CHARACTER || in_prize_data.type == GameDef.PRIZE_TYPE_CHARACTER_GROWTH)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for gold, item, battle piece and ability prizes, the types whose icon gets a count
        /// after the reveal.
        /// </summary>
        private bool _checkPrizeItemInItem(PrizeData in_prize_data)
        {
            if (in_prize_data.type == GameDef.PRIZE_TYPE_GOLD || 
                in_prize_data.type == GameDef.PRIZE_TYPE_ITEM || 
                in_prize_data.type == GameDef.PRIZE_TYPE_BATTLEPIECE ||
                in_prize_data.type == GameDef.PRIZE_TYPE_ABILITY
                )
            {
                return true;
            }

            return false;
        }

        private void _setNewCard(CardData in_card_data)
        {
            // インスタンスを作成する
            GameObject l_go = Instantiate(card_prefab_) as GameObject;

            // The card is placed at card_root_'s origin and moved, with its children, onto
            // card_root_'s layer.
            l_go.transform.parent = card_root_.transform;
            l_go.transform.localPosition = Vector3.zero;
            l_go.layer = card_root_.layer;
            ScriptHelper.SetLayerAllChildren(l_go.transform, card_root_.layer);


            card_object_ = l_go.GetComponent<CardObject>();
            card_object_.card_size = card_size_;
            character_id_ = in_card_data.base_id;
            // StartShortLoading here is paired with EndLoading in _loadSuccess.
            GameSystem.instance.loading.StartShortLoading();
            // The success action is null; completion is detected instead by IsAssetBundleLoad, and
            // a failure goes to _loadFaild.
            card_object_.load(character_id_, null, _loadFaild);

            // A 640×1136 collider plus a tk2dUIItem let a touch on that area raise OnDown, which
            // _down turns into is_touch_.
            l_go.AddComponent<BoxCollider2D>();
            BoxCollider2D l_box_col = card_object_.GetComponent<BoxCollider2D>();
            l_box_col.size = new Vector2(640f, 1136f);

            l_go.AddComponent<tk2dUIItem>();
            ui_item_ = card_object_.GetComponent<tk2dUIItem>();
            ui_item_.OnDown += _down;
            // Cleared here so that a tap from an earlier card cannot release the wait for this
            // one.
            is_touch_ = false;

            StartCoroutine(IsAssetBundleLoad(_loadSuccess));
        }

        /// <summary>
        /// AssetBundle DLが終わるまで待つ処理
        /// </summary>
        /// <returns></returns>
        private IEnumerator IsAssetBundleLoad(LoadCallback callback = null)
        {
            // Waits every frame until AssetBundleManager reports that it is idle and no load
            // failure is pending. callback must not be null, because it is called without a check.
            while (true)
            {
                if (AssetBundleManager.IsDone == true && is_load_failed_ == false)
                {
                    break;
                }
                yield return null;
            }
            callback();
        }

        /// <summary>
        /// 読み込みが成功した場合テクスチャの書き換えを行う
        /// </summary>
        private void _loadSuccess()
        {
            Debug.LogWarning("----- Load Success -----");
            // The texture is applied only after the bundle manager is idle; is_load_end_ then
            // releases the coroutine's first wait.
            card_object_.loadTexture();

            is_load_end_ = true;
            GameSystem.instance.loading.EndLoading();
        }

        /// <summary>
        /// 読み込みが失敗した場合
        /// </summary>
        private void _loadFaild()
        {
            Debug.LogWarning("----- Load Faild -----");
            // Setting the flag holds IsAssetBundleLoad until the player presses RETRY.
            is_load_failed_ = true;

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>  element_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            element_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));
            GameSystem.instance.popup_window.Open("通信エラーが発生しました。", element_list);
        }

        /// <summary>
        /// ポップアップからのコールバック
        /// </summary>
        /// <param name="source"></param>
        private void PopupCallback(tk2dButton source)
        {
            // The flag is cleared before reloading, so a second failure sets it again through
            // _loadFaild.
            is_load_failed_ = false;
            card_object_.load(character_id_, null, _loadFaild);
        }

        private IEnumerator _loadPlayNewComerVoice(int in_character_id)
        {
            // Looks up the character's sd_chara_id, loads that bundle and waits until the manager
            // is idle before reading the voice from it.
            CharacterBase l_character = GameSystem.master_storage.getCharacter(in_character_id);
            
            List<int> l_chara_data = new List<int>();
            l_chara_data.Add(l_character.sd_chara_id);
            chara_bundle_.loadAssetBundles(l_chara_data, null, null);

            while (true)
            {
                if (AssetBundleManager.IsDone == true)
                {
                    break;
                }
                yield return null;
            }

            // A missing bundle or clip skips playback, but is_load_play_voice_ is still set, so
            // enableEvent's voice wait ends either way.
            AssetBundleInterface l_asset_bundle = chara_bundle_.getAssetBundle(l_character.sd_chara_id);
            if (l_asset_bundle != null) {
                string l_path = BattleScene.instance.settings.introduction_voice_;

                AudioClip l_clip = null;
                l_clip = l_asset_bundle.Load(l_path, typeof(AudioClip)) as AudioClip;
                if (l_clip != null) {
                    GameSystem.instance.audio_system.PlayVoice(l_clip);
                }
            }

            is_load_play_voice_ = true;
            yield return null;
        }

        
        /// <summary>
        /// NewComerVoice再生
        /// </summary>
        private void _playNewComerVoice(int in_character_id) {
            AudioClip l_clip = null;
            string l_path = BattleScene.instance.settings.introduction_voice_;

            // キャラクターソースIDのロード完了前に終了してたらSEなしで終了する。
            Character l_chara = new Character();
            if (l_chara == null) {
                return;
            }
            l_clip = l_chara.LoadAsset(l_path, typeof(AudioClip)) as AudioClip;
            if (l_clip == null) {
                return;
            }

            GameSystem.instance.audio_system.PlayVoice(l_clip);
        }

        private void _setNewComerEnable(bool in_enabled) {
            new_comer_.SetActive(in_enabled);

        }

        private void _setIconPosition(List<BattleResultPrizeItem> in_item_list)
        {
            int l_count = 0;

            foreach (BattleResultPrizeItem l_item in in_item_list)
            {
                // Five icons per row. Index 7 gives column 7 % 5 = 2 and row 7 / 5 = 1, so with
                // the defaults it sits at (246, -120). l_count / 5 is already integer division, so
                // Floor does not change the result.
                l_item.gameObject.transform.localPosition = new Vector3(space_x_ * (l_count % 5), space_y_ * Mathf.Floor(l_count / 5), 0);
                l_count++;
            }
        }

        private void _down()
        {
            // Unsubscribed first so that only the first tap counts. The card is then hidden by
            // scaling it to 0, and the new-comer banner is turned off before is_touch_ releases
            // the coroutine.
            ui_item_.OnDown -= _down;
            ui_item_ = null;
            card_object_.CardScale(0, ScalePivot.Height);
            _setNewComerEnable(false);
            is_touch_ = true;
        }
    }
}		
