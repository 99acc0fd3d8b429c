/*
 * Shows one party member's result card, made of a character-level panel and a friend-level panel.
 * Their before and after values are pushed in through write-only properties. PlayCountUp starts
 * both panels' count-ups, and each panel reports back through its own end handler, which sets a
 * flag. A coroutine then polls every frame until both flags are set and calls the caller's
 * callback with this item's index. Init must run before the count-up so both panels start from
 * their reset state.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle
{
  public class BattlePartyItem : MonoBehaviour
  {
    /// <summary>
    /// Set only by the panels' end callbacks and cleared at the start of each PlayCountUp, so
    /// completion from an earlier run is not counted.
    /// </summary>
    private bool is_character_count_ = false;
    private bool is_friend_count_ = false;

    [SerializeField]
    private GameObject param_window_;

    [SerializeField]
    private GameObject guest_icon_;

    [SerializeField]
    private BattleResultFriendLevel friend_level_;

    [SerializeField]
    private BattleResultCharacterLevel character_level_;

    /// <summary>
    /// Setters only forward to the level panels and nothing is kept here, so values must be set
    /// before the panel's Init or PlayCountUp reads them.
    /// </summary>
    public int character_id { set { this.character_level_.character_id = value; } }
    public int character_max_level { set { this.character_level_.max_level = value; } }
    public int character_after_exp { set { this.character_level_.after_exp = value; } }
    public int character_after_next { set { this.character_level_.after_next = value; } }
    public int character_after_level { set { this.character_level_.after_level = value; } }
    public int character_before_exp { set { this.character_level_.before_exp = value; } }
    public int character_before_next { set { this.character_level_.before_next = value; } }
    public int character_before_level { set { this.character_level_.before_level = value; } }

    public int friend_after_exp { set { this.friend_level_.after_exp = value; } }
    public int friend_after_next { set { this.friend_level_.after_next = value; } }
    public int friend_after_level { set { this.friend_level_.after_level = value; } }
    public bool friend_after_open { set { this.friend_level_.after_open = value; } }
    public int friend_before_exp { set { this.friend_level_.before_exp = value; } }
    public int friend_before_next { set { this.friend_level_.before_next = value; } }
    public int friend_before_level { set { this.friend_level_.before_level = value; } }
    public bool friend_before_open { set { this.friend_level_.before_open = value; } }

    public void Init()
    {
      this.friend_level_.Init();
      this.character_level_.Init();
    }
    public void SetFriend()
    {
      this.guest_icon_.SetActive(true);
    }
    public void SetParamWindowEnable( bool in_enable )
    {
      this.param_window_.SetActive( in_enable );
    }
    public delegate void Callback(int index);
    public void PlayCountUp( Callback callback, BattleResultBase in_base, int index )
    {
      this.is_character_count_ = false;
      this.is_friend_count_ = false;

      this.friend_level_.PlayCountUp(FriendCountEnd, in_base);
      this.character_level_.PlayCountUp(CharacterCountEnd, in_base);

      // The coroutine runs on this MonoBehaviour, so deactivating the item's GameObject stops the
      // wait and the callback never fires.
      StartCoroutine(ChkCountEnd(callback, index));
    }

    IEnumerator ChkCountEnd(Callback callback, int index)
    {
      while (true)
      {
        // Both panels must report; if only the character count ends, the loop keeps yielding one
        // frame at a time.
        if (this.is_character_count_ && this.is_friend_count_)
        {
          break;
        }

        yield return null;
      }
      // Passes back the index given to PlayCountUp so the controller can tell which slot finished.
      callback(index);

      yield return null;
    }

    void FriendCountEnd()
    {
      this.is_friend_count_ = true;
    }
    void CharacterCountEnd()
    {
      this.is_character_count_ = true;
    }
  }
}
