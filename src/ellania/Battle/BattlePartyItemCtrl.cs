/*
 * Builds and drives the party section of the battle result. SetItem spawns six BattlePartyItem
 * slots, SetPlayCountUp fills a slot with before and after card and friend data and queues its
 * index in play_list_, and PlayCountUp starts every queued slot's count-up. SetPlayCountUp also
 * records characters whose friendship level rose and whose master quest ids match a quest in the
 * result response. After every slot reports back, ChkCountEnd plays one friendship scene per
 * record: it spawns the character from the pool made in Awake, loads it, animates it in, shows the
 * message, animates it out and disposes it. Call order: ResetPlayCountUp, SetPlayCountUp per slot,
 * Init, PlayCountUp.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle
{
  public class BattlePartyItemCtrl : MonoBehaviour
  {
    [SerializeField]
    GameObject party_;

    [SerializeField]
    GameObject prefab_;

    [SerializeField]
    GameObject character_prefab_;

    [SerializeField]
    GameObject character_root_;

    [SerializeField]
    BattleFriendLevelResult friend_level_;

    [SerializeField]
    private TranslationAnimation in_anim_;

    /// <summary>
    /// One entry is added per matching quest, so a character whose quest_id_1 and quest_id_2 both
    /// appear in the response gets two entries and two scenes; ResetPlayCountUp does not clear this
    /// list.
    /// </summary>
    List<FriendshipParameter> friendship_param_list_ = new List<FriendshipParameter>();

    /// <summary>
    /// Indices into item_list_ of the slots given data; Init and PlayCountUp touch only these, and
    /// ChkCountEnd waits until end_count_ reaches this list's Count.
    /// </summary>
    List<int> play_list_ = new List<int>();

    /// <summary>
    /// Ids at or beyond Count are ignored by SetFriend, SetItemActive, SetGuestActive and
    /// SetPlayCountUp.
    /// </summary>
    [SerializeField]
    List<BattlePartyItem> item_list_ = new List<BattlePartyItem>();
    /// <summary>
    /// Raised once per finished slot by ItemCountEnd and zeroed by ResetPlayCountUp.
    /// </summary>
    int end_count_;

    SpawnPool spawn_pool_;

    // キャラ生成用
    CharacterObject character_obj_;
    int character_id_;
    /// <summary>
    /// Set false when a character load starts and true in LoadSuccess; ChkCountEnd waits on it
    /// before playing the scene.
    /// </summary>
    bool is_load_end_ = false;
    /// <summary>
    /// While true, IsAssetBundleLoad keeps waiting even once bundles are done, which holds the
    /// scene until the retry popup reloads.
    /// </summary>
    bool is_load_failed_ = false;

    public void SetFriend(int id)
    {
      if (id < this.item_list_.Count)
      {
        BattlePartyItem item = this.item_list_[id];
        item.SetFriend();
      }
    }
    public void SetItemActive(int id, bool enable)
    {
      if (id < this.item_list_.Count)
      {
        BattlePartyItem item = this.item_list_[id];
        item.gameObject.SetActive(enable);
      }
    }
    public void SetGuestActive(int id)
    {
      if (id < this.item_list_.Count)
      {
        BattlePartyItem item = this.item_list_[id];
        item.SetParamWindowEnable(false);
      }
    }
    public void SetItem()
    {
      // Two columns (x 100 and -220) by three rows 170 units apart, so even indices sit at x 100
      // and odd ones at x -220.
      List<Vector3> pos_list = new List<Vector3>()
      {
        new Vector3( 100, -30, 0),
        new Vector3(-220, -30, 0),

        new Vector3( 100, -200, 0),
        new Vector3(-220, -200, 0),

        new Vector3( 100, -370, 0),
        new Vector3(-220, -370, 0),
      };

      // Each call appends six more slots, so indices follow pos_list only when the serialized
      // item_list_ starts empty.
      for (int i = 0; i < pos_list.Count; i++)
      {
        // オブジェクト生成.
        GameObject ins_obj = Instantiate(this.prefab_) as GameObject;
        ins_obj.transform.parent = this.party_.transform;
        // Set after parenting so the position is taken in party_'s local space.
        ins_obj.transform.localPosition = pos_list[i];
        this.item_list_.Add(ins_obj.GetComponent<BattlePartyItem>());
      }
    }

    public void ResetPlayCountUp()
    {
      this.play_list_.Clear();
      this.end_count_ = 0;
    }

    public void SetPlayCountUp(int id, CardData after_card_data, CardData before_card_data, FriendData friend_data)
    {
      if (id < this.item_list_.Count)
      {
        BattlePartyItem item = this.item_list_[id];

        // Friend data has no before or after split, so it fills only the before values, with next
        // set to 0; when before_card_data is also given, its block below runs later and overwrites
        // these.
        if (friend_data != null)
        {
          // 前引き継ぎ情報設定
          // バトル中に絆レベルのUPはないため、前後を同じ情報を設定する
          CharacterBase card = GameSystem.master_storage.getCharacter(friend_data.card.base_id);
          {
            item.character_max_level = card.max_level;
            item.character_before_next = 0;
            item.character_before_level = friend_data.card.level;
            item.friend_before_next = 0;
            item.friend_before_level = friend_data.card.friendship_level;
          }
        }

        if (after_card_data != null)
        {
          CharacterBase card = GameSystem.master_storage.getCharacter(after_card_data.base_id);

          item.character_id = card.base_id;
          item.character_max_level = card.max_level;
          item.character_after_exp = after_card_data.exp;
          item.character_after_next = after_card_data.next_exp;
          item.character_after_level = after_card_data.level;
          item.friend_after_exp = after_card_data.friendship_exp;
          item.friend_after_next = after_card_data.friendship_next_exp;
          item.friend_after_level = after_card_data.friendship_level;
          // Open flags come from CardUtility.isFriendLvLimit on each card, computed for the after
          // card and the before card separately.
          item.friend_after_open = CardUtility.isFriendLvLimit(after_card_data);
        }

        if (before_card_data != null)
        {
          item.character_before_exp = before_card_data.exp;
          item.character_before_next = before_card_data.next_exp;
          item.character_before_level = before_card_data.level;
          item.friend_before_exp = before_card_data.friendship_exp;
          item.friend_before_next = before_card_data.friendship_next_exp;
          item.friend_before_level = before_card_data.friendship_level;
          item.friend_before_open = CardUtility.isFriendLvLimit(before_card_data);
        }

        //・クリアボーナス
        QuestResultResponse l_response = BattleScene.instance.battle_result.response_data;
        // Friendship scenes are gathered only outside raid rules, and only when the response lists
        // opened quests and both card snapshots exist.
        if (!BattleScene.instance.rule_data.raid_ && l_response.open_character_quest_list != null && after_card_data != null && before_card_data != null)
        {
          // Requires a strict rise, for example friendship level 2 before and 3 after; an equal
          // level adds nothing.
          if (after_card_data.friendship_level > before_card_data.friendship_level)
          {
            //・前提条件：絆レベルが変わっているキャラクターが居る
            //・結果表示情報に新規クエストが存在するかＯＥＳ内の全クエストと突合
            OpenQuestShowInfo[] l_tmp_open_quest_list = new OpenQuestShowInfo[l_response.open_character_quest_list.Length];
            for (int l_loop_count = 0; l_loop_count < l_tmp_open_quest_list.Length; l_loop_count++)
            {
              l_tmp_open_quest_list[l_loop_count] = l_response.open_character_quest_list[l_loop_count];
            }

            if ( l_tmp_open_quest_list.Length > 0 )
            {
              foreach ( OpenQuestShowInfo l_after_loop in l_tmp_open_quest_list )
              {
                //クエスト情報とキャラクター情報を突合
                CharacterBase l_card = GameSystem.master_storage.getCharacter( after_card_data.base_id );
                // A quest matches when it equals either of the character's master quest ids.
                if ( l_card.quest_id_1 == l_after_loop.quest_id || l_card.quest_id_2 == l_after_loop.quest_id )
                {
                  FriendshipParameter l_friend_param = new FriendshipParameter();
                  CharacterBase l_master_character = GameSystem.master_storage.getCharacter( after_card_data.base_id );
                  l_friend_param.character_id_ = l_master_character.base_id;
                  l_friend_param.before_friendship_level_ = before_card_data.friendship_level;
                  l_friend_param.after_friendship_level_ = after_card_data.friendship_level;
                  //成立した場合は絆ボーナス用リストに追加
                  this.friendship_param_list_.Add(l_friend_param);
                }

              }//foreach

            }//if

          }//if

        }//if

        // The slot is queued even when all three data arguments are null, so it still takes part
        // in Init and the count-up.
        this.play_list_.Add(id);
      }
    }
    /// <summary>
    /// Resets only the queued slots; slots never given data keep whatever values they had.
    /// </summary>
    public void Init()
    {
      foreach (var id in this.play_list_)
      {
        BattlePartyItem item = this.item_list_[id];
        item.Init();
      }
    }
    private class FriendshipParameter
    {
      public int character_id_;
      public int before_friendship_level_;
      public int after_friendship_level_;
    }

    public delegate void Callback();
    /// <summary>
    /// With an empty play_list_, ChkCountEnd passes its first wait at once, since 0 &gt;= 0.
    /// </summary>
    public void PlayCountUp(Callback callback = null, BattleResultBase in_base = null)
    {
      foreach (var id in this.play_list_)
      {
        BattlePartyItem item = this.item_list_[id];
        item.PlayCountUp(ItemCountEnd, in_base, id);
      }

      StartCoroutine(ChkCountEnd(callback));
    }

    /// <summary>
    /// Waits for all slot count-ups, then plays each friendship scene in turn and blocks on each
    /// step's end flag. The "adv" asset bundle is unloaded only if at least one scene played, and
    /// the optional callback runs last.
    /// </summary>
    IEnumerator ChkCountEnd(Callback callback = null)
    {
      while (true)
      {
        if (this.end_count_ >= this.play_list_.Count)
        {
          break;
        }
        yield return null;
      }
      //絆レベルアップ演出分岐
      yield return null;
      int l_counter = 0;

      // Marks that at least one scene played, which is the only case in which the "adv" bundle is
      // unloaded at the end.
      bool is_asset_load = false;
      while (true)
      {
        //条件：絆レベルがアップして解放されるクエストが存在した場合
        if (this.friendship_param_list_ == null || l_counter >= this.friendship_param_list_.Count)
        {
          break;
        }
        //演出再生
        //asset bundle読み込み

        is_asset_load = true;
        // Starts the spawn and load; the loop below blocks until LoadSuccess sets is_load_end_.
        CreateCharacterImage(this.friendship_param_list_[l_counter].character_id_);
        while (true)
        {
          if (this.is_load_end_)
          {
            break;
          }
          yield return null;
        }
        //クロスフェードスタート
        this.in_anim_.base_position = new Vector3(640.0f, 0.0f);
        this.in_anim_.play();
        yield return null;
        while (true)
        {
          if (this.in_anim_.isEnd())
          {
            break;
          }
          yield return null;
        }
        //セリフ挿入
        this.friend_level_.setBeforeFriendLevelNumber(this.friendship_param_list_[l_counter].before_friendship_level_);
        this.friend_level_.setAfterFriendLvNumber(this.friendship_param_list_[l_counter].after_friendship_level_);
        this.friend_level_.PlayMessage(this.friendship_param_list_[l_counter].character_id_, this.friendship_param_list_[l_counter].after_friendship_level_);
        // The counter moves on once the message starts, so the next pass takes the next entry
        // whatever happens during the wait.
        l_counter += 1;

        while (true)
        {
          if (this.friend_level_.IsEnd())
          {
            break;
          }
          yield return null;
        }
        yield return null;
        //クロスフェードして終了
        this.in_anim_.base_position = new Vector3(0.0f, 0.0f);
        this.in_anim_.play();
        while (true)
        {
          if (this.in_anim_.isEnd())
          {
            break;
          }
          yield return null;
        }
        yield return null;
        // Releases this scene's character so the next pass spawns and loads a fresh one.
        Dispose();
      }//while


      yield return null;
      //asset bundle開放
      if (is_asset_load)
      {
        AssetBundleManager.Unload("adv");
      }
      if (callback != null)
      {
        callback();
      }
      yield return null;
    }

    /// <summary>
    /// The index is unused; only the number of finished slots matters to ChkCountEnd.
    /// </summary>
    void ItemCountEnd(int index)
    {
      this.end_count_++;
    }

    // キャラ画像生成処理.
    void CreateCharacterImage(int in_character_id)
    {
      // キャラクター情報覚える.
      this.character_id_ = in_character_id;
      // Cleared before spawning so ChkCountEnd cannot pass on the previous character's finished
      // load.
      this.is_load_end_ = false;

      // 生成.
      Transform character = this.spawn_pool_.Spawn(this.character_prefab_.name);
      // The pooled instance is moved under character_root_ at its origin before CharacterObject
      // loads into it.
      character.parent = this.character_root_.transform;
      character.localPosition = new Vector3(0, 0, 0);
      this.character_obj_ = character.GetComponent<CharacterObject>();

      // 読み込み.
      GameSystem.instance.loading.StartShortLoading();
      // The short loading screen started just before this call is ended only in LoadSuccess, so it
      // stays up through any failure and retry.
      this.character_obj_.load(this.character_id_, null, LoadFaild);

      // ロード終了チェック.
      StartCoroutine(IsAssetBundleLoad(LoadSuccess));
    }

    public delegate void LoadCallback();
    /// <summary>
    /// Polls each frame until AssetBundleManager reports done with no failure pending, then invokes
    /// the callback.
    /// </summary>
    IEnumerator IsAssetBundleLoad(LoadCallback callback = null)
    {
      while (true)
      {
        if (AssetBundleManager.IsDone && !this.is_load_failed_)
        {
          break;
        }
        yield return null;
      }

      callback();
    }

    /// <summary>
    /// Applies the texture, then releases ChkCountEnd's wait and hides the loading screen.
    /// </summary>
    void LoadSuccess()
    {
      Debug.LogWarning("----- Load Success -----");

      // テクスチャ設定.
      this.character_obj_.loadTexture();

      this.is_load_end_ = true;
      GameSystem.instance.loading.EndLoading();
    }

    /// <summary>
    /// Sets the failure flag to hold IsAssetBundleLoad, then opens an error popup whose only button
    /// is RETRY.
    /// </summary>
    void LoadFaild()
    {
      Debug.LogWarning("----- Load Faild -----");
      this.is_load_failed_ = true;

      List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
      buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));

      GameSystem.instance.popup_window.Open("通信エラーが発生しました。", buttons);
    }

    /// <summary>
    /// Clears the flag and reloads the same character with the same failure handler, so a further
    /// failure opens the popup again.
    /// </summary>
    private void PopupCallback(tk2dButton source)
    {
      this.is_load_failed_ = false;
      this.character_obj_.load(this.character_id_, null, LoadFaild);
    }

    /// <summary>
    /// Deactivates and disposes the current character and clears the reference, so character_obj_
    /// is null between scenes.
    /// </summary>
    private void Dispose()
    {
      this.character_obj_.gameObject.SetActive(false);
      this.character_obj_.Dispose();
      this.character_obj_ = null;
    }

    /// <summary>
    /// Creates a pool named "ResultCharacter" under this object with a prefab pool for
    /// character_prefab_, which CreateCharacterImage spawns by that prefab's name.
    /// </summary>
    private void Awake()
    {
      spawn_pool_ = PoolManager.Pools.Create("ResultCharacter");

      spawn_pool_.transform.parent = this.transform;
      spawn_pool_.CreatePrefabPool(new PrefabPool(character_prefab_.transform));
    }
  }
}
