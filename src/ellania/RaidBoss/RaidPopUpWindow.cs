/*
 * Shows a raid popup with a message and a chosen set of buttons, and animates it open and closed.
 * Open resets the window, picks the layout for the popup type, and attaches each caller handler
 * plus its own close handler to the matching button. It can also fade in a mask, and it starts the
 * scale animation. Update then steps through the OPENING, OPEN, CLOSEING and CLOSE states.
 * Pressing any bound button calls Close, which reverses the animation and detaches the handlers;
 * the window object is hidden once the animation ends. The lowercase close method instead hides
 * the type-specific panels and the boss info at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.RaidBoss
{
  public class RaidPopUpWindow : MonoBehaviour
  {
    public enum PopUpWindowType
    {
      /// <summary>レイドボス 発見情報.</summary>
      eRaidBossInfomation = 0,
      /// <summary>レイドボス 救援.</summary>
      eRaidResult,
      /// <summary>報酬獲得通知.</summary>
      eRewardNotice,
    }

    /// <summary>
    /// The numeric value of each button type is used as an index into button_data_list_, so that
    /// list must be in the same order.
    /// </summary>
    public enum ButtonType
    {
      OK,
      YES,
      NO,
      RETRY,
      CLOSE,
      ONESPIRIT,
      THREESPIRIT
    }

    /// <summary>
    /// CLOSE is both the starting state and the state reached after the close animation.
    /// </summary>
    private enum State : int
    {
      OPENING,
      OPEN,
      CLOSEING,
      CLOSE,
    }

    [Serializable]
    public class PopupButtonDataList
    {
      public tk2dButton button_ = null;
      public tk2dSprite sprite_ = null;
    }

    [Serializable]
    private class PopupWindowGroup
    {
      /// <summary>
      /// Links a popup type to the panel that holds its window size and title position.
      /// </summary>
      public PopUpWindowType popup_window_type_;
      public PopupWindowParameter popup_window_parameter_;
    }

    public GameObject window_object { get { return window_object_; } }
    /// <summary>
    /// True once the scale animation has finished, whether it was playing forward or in reverse.
    /// </summary>
    public bool is_end { get { return scale_animation_.isEnd(); } }
    public List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> callback_list { get { return callback_list_; } }

    [SerializeField]
    private List<PopupWindowGroup> popup_window_group_list_ = new List<PopupWindowGroup>();
    public List<PopupButtonDataList> button_data_list_ = null;
    /// <summary>
    /// setWindow fills this with the caller's list, and Close walks it to detach the handlers.
    /// </summary>
    protected List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> callback_list_ = new List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>>();

    State state_ = State.CLOSE;

    [SerializeField]
    private tk2dSlicedSprite window_sprite_ = null;
    [SerializeField]
    private Transform button_group_ = null;
    [SerializeField]
    private Transform window_title_ = null;
    [SerializeField]
    private TextMesh message_text_ = null;
    [SerializeField]
    private GameObject window_object_ = null;
    [SerializeField]
    private ScaleAnimation scale_animation_ = null;
    [SerializeField]
    private PopUpWindowType popup_window_type_ = PopUpWindowType.eRaidBossInfomation;
    /// <summary>
    /// Indexed by the popup type's numeric value; each entry's button_position_list is indexed by
    /// the button's place in the callback list.
    /// </summary>
    [SerializeField]
    private List<PopUpButtonPosition> popup_button_position_list_;

    [SerializeField]
    private RaidBossItem raid_boss_information_object_ = null;

    //================================================================================
    // フェードの処理追加
    //================================================================================
    [SerializeField]
    private FadeQuad fade_ = null;
    [SerializeField]
    private BoxCollider2D hit_mask_ = null;

    /// <summary>
    /// Number of lines per height step in getAddHeight; a value of 0 makes getAddHeight return 0.
    /// </summary>
    [SerializeField]
    private int unit_line_num_ = 3;

    //--------------------------------------------------------------------------------
    // ポップアップを開きます.
    //--------------------------------------------------------------------------------
    public void Open(PopUpWindowType popup_window_type, string message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list, bool in_fade_enable = true)
    {
      window_object_.SetActive(true);
      popup_window_type_ = popup_window_type;

      // Runs before setWindow, so every button starts hidden and only the requested ones are
      // shown.
      _initialize();
      setWindow(message, list);

      // The fade and the input mask are used only when a FadeQuad is assigned and fading is
      // requested.
      if (fade_ != null && in_fade_enable == true)
      {
        fade_.FadeAlphaTo(Constants.kPopupFadeAlpha);
        hit_mask_.enabled = true;
      }

      state_ = State.OPENING;
      scale_animation_.play();
    }

    //--------------------------------------------------------------------------------
    // ポップアップ枠のサイズを設定します.
    //--------------------------------------------------------------------------------
    public void setWindowSize(Vector2 in_size)
    {
      window_sprite_.dimensions = in_size;
    }

    //--------------------------------------------------------------------------------
    // ボタンの位置を設定します.
    //--------------------------------------------------------------------------------
    public void setButtonPosition(Vector2 in_position)
    {
      // Adds to the current position, so repeated calls build on each other.
      button_group_.localPosition = new Vector2(
        button_group_.localPosition.x + in_position.x,
        button_group_.localPosition.y + in_position.y);
    }

    //--------------------------------------------------------------------------------
    // レイドボス情報.
    //--------------------------------------------------------------------------------
    public void RaidBossInfomation(RaidBossData raid_boss_data, Vector3 position)
    {
      raid_boss_information_object_.gameObject.SetActive(true);
      raid_boss_information_object_.transform.localPosition = position;
      raid_boss_information_object_.setItem(raid_boss_data);
    }

    //--------------------------------------------------------------------------------
    // ポップアップを閉じます.
    //--------------------------------------------------------------------------------
    public void Close()
    {
      state_ = State.CLOSEING;
      scale_animation_.reverse();

      hit_mask_.enabled = false;
      if (fade_ != null)
      {
        fade_.FadeAlphaTo(0.00f);
      }

      // Each entry removes both its own handler and pushCallback, undoing what setWindow added.
      // Because _initialize replaces callback_list_, handlers from an earlier Open are removed
      // only if Close runs before the next Open.
      foreach (KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate> set in callback_list_)
      {
        button_data_list_[(int)set.Key].button_.ButtonPressedEvent -= pushCallback;
        button_data_list_[(int)set.Key].button_.ButtonPressedEvent -= set.Value;
      }
    }

    //--------------------------------------------------------------------------------
    // クールタイムポップアップを閉じます.
    //--------------------------------------------------------------------------------
    public void close()
    {
      // Unlike Close, this plays no animation, leaves state_ and window_object_ unchanged, and
      // detaches no button handlers.
      hit_mask_.enabled = false;
      if (fade_ != null)
      {
        fade_.FadeAlphaTo(0.00f);
      }

      foreach (PopupWindowGroup popup_window_group in popup_window_group_list_)
      {
        popup_window_group.popup_window_parameter_.gameObject.SetActive(false);
      }
      if (raid_boss_information_object_.gameObject.activeSelf)
      {
        raid_boss_information_object_.gameObject.SetActive(false);
      }
    }

    //=========================================================================
    // ボタン　コールバック.
    //=========================================================================
    protected void pushCallback(tk2dButton button)
    {
      // A press outside the OPEN state is logged as an error but still closes the window.
      if (state_ != State.OPEN)
      {
        Debug.LogError("call PopupWindow._pushCallback.");
      }
      Close();
    }


    //=========================================================================
    // ウィンドウ設定.
    //=========================================================================
    protected void setWindow(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback)
    {
      callback_list_ = in_callback;
      message_text_.text = in_message;

      // Only the first group whose type matches is shown, and that group sets the window size and
      // the title position.
      foreach (PopupWindowGroup popup_window_group in popup_window_group_list_)
      {
        if (popup_window_group.popup_window_type_ == popup_window_type_)
        {
          PopupWindowParameter popup_window_parameter = popup_window_group.popup_window_parameter_;
          popup_window_parameter.gameObject.SetActive(true);

          window_sprite_.dimensions = popup_window_parameter.popup_window_size;

          window_title_.localPosition = popup_window_parameter.popup_window_title_position;
          break;
        }
      }

      tk2dSlicedSprite sprite = window_object_.GetComponent<tk2dSlicedSprite>();
      Vector2 sprite_size = sprite.dimensions;
      sprite.dimensions = new Vector2(sprite_size.x, sprite_size.y);

      float top_point = 0.00f;
      // Buttons are placed from the bottom edge, which is half the sliced sprite's height below
      // its centre.
      top_point = -(sprite_size.y / 2.00f);

      int cnt = 0;
      foreach (KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate> set in callback_list_)
      {
        PopupButtonDataList popup_button_data_list = button_data_list_[(int)set.Key];
        popup_button_data_list.button_.gameObject.SetActive(true);
        popup_button_data_list.button_.ButtonPressedEvent += set.Value;
        popup_button_data_list.button_.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(pushCallback);

        // The n-th entry in the callback list takes the n-th position in this popup type's layout.
        Vector3 button_position = popup_button_position_list_[(int)popup_window_type_].button_position_list[cnt];

        tk2dSprite popup_button_sprite = popup_button_data_list.sprite_;
        // Example: a height of 300 gives top_point -150, so a button sprite 60 tall with a layout
        // y of 20 lands at -150 + 60 - 15 + 20 = -85, with z at -1.
        popup_button_data_list.button_.transform.localPosition = new Vector3(
          button_position.x,
          top_point + popup_button_sprite.GetBounds().size.y - 15.00f + button_position.y,
          -1.00f);

        ++cnt;
      }
    }

    //--------------------------------------------------------------------------------
    // テキストの行数で、加算が得られる高さ.
    //--------------------------------------------------------------------------------
    protected virtual float getAddHeight(string in_message)
    {
      float one_line_height = TextUtility.getTextLineHeight(message_text_);
      float message_text_height = getTextHeight(in_message);

      // Counts lines by dividing the measured text height by the height of one line, dropping any
      // fraction.
      int line_num = (int)(message_text_height / one_line_height);
      if (line_num == 0 || unit_line_num_ == 0)
      {
        return 0.00f;
      }

      // Adds one block of unit_line_num_ lines for each full block after the first. With 3 lines
      // per block and 20 units per line, 1 to 3 lines add 0, 4 to 6 lines add 60, and 7 lines add
      // 120.
      float add_height = ((line_num - 1) / unit_line_num_) * (one_line_height * unit_line_num_);
      return add_height;
    }

    //=========================================================================
    private void _initialize()
    {
      state_ = State.CLOSE;
      callback_list_ = new List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>>();
      message_text_.text = string.Empty;

      base.gameObject.SetActive(true);

      // Zero scale is the starting point for the opening scale animation.
      window_object_.transform.localScale = Vector3.zero;

      foreach (PopupButtonDataList set in button_data_list_)
      {
        set.button_.gameObject.SetActive(false);
      }
    }

    void Update()
    {
      switch (state_)
      {
      case State.OPENING:
        _stepOpening();
        break;
      case State.OPEN:
        _stepOpen();
        break;
      case State.CLOSEING:
        _stepCloseing();
        break;
      }
    }

    private void _stepOpening()
    {
      // Waits for the forward scale animation to finish before moving to OPEN, the only state in
      // which button presses are expected.
      if (scale_animation_.isEnd())
      {
        state_ = State.OPEN;
      }
    }

    private void _stepOpen()
    {

    }

    private void _stepCloseing()
    {
      if (scale_animation_.isEnd())
      {
        state_ = State.CLOSE;
        // Hiding window_object_ here is the signal that RaidPopUpStateBase waits for.
        window_object_.SetActive(false);
      }
    }

    private string _getButtonName(ButtonType in_type)
    {
      // Maps a button type to a name. RETRY, ONESPIRIT and THREESPIRIT log a warning and fall back
      // to the OK name.
      switch (in_type)
      {
      case ButtonType.OK:    return "popup_button";
      case ButtonType.YES:   return "botton_yes";
      case ButtonType.NO:    return "botton_no";
      case ButtonType.CLOSE: return "popup_button_close";
      }

      Debug.LogWarning("non - correspondence ButtonType.");
      return "popup_button";
    }

    //--------------------------------------------------------------------------------
    // テキストの行数を取得.
    //--------------------------------------------------------------------------------
    private float getTextHeight(string in_message)
    {
      // Measures the message by laying it out in a copy placed at x -2000, reading the copy's
      // renderer height and then destroying the copy. If the copy has no BoxText, the height is 0.
      GameObject text_object = (GameObject)Instantiate(message_text_.gameObject);
      text_object.transform.localPosition = new Vector3(-2000.00f, 0, 0);

      BoxText message_text = text_object.GetComponent<BoxText>();
      float text_height = 0.00f;

      if (message_text != null)
      {
        TextUtility.setBoxText(message_text.text_mesh, in_message, message_text.box_width);
        text_height = message_text.renderer.bounds.size.y;
      }

      Destroy(text_object);
      return text_height;
    }
  }
}
