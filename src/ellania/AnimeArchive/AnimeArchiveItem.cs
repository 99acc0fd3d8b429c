/*
 * One row of the anime archive list. AnimeArchiveItemList spawns it from a pool, sets anime_data,
 * and then calls the setters to show the board, thumbnail, title, outline and title banner. Each
 * setter does nothing when its serialized part is not assigned. _push copies anime_data to
 * AnimeArchiveMain.select_data and sends Movie to the main FSM, which starts playback of that
 * entry.
 */
using UnityEngine;

namespace ellania.AnimeArchive {
  public class AnimeArchiveItem : MonoBehaviour {
    /// <summary>
    /// Used as an index into the board sprite names in setSpriteBoard, so the enum order must match
    /// that array: On is 0 and Off is 1.
    /// </summary>
    public enum BoardType {
      On,
      Off
    }

    private Transform  story_transform_   = null;
    private Vector3    story_base_position_;
    private float      text_size_ = 22.0f;

    [SerializeField]
    private TextMesh   title_text_  = null;

    [SerializeField]
    private TextMesh   story_text_   = null;

    [SerializeField]
    private tk2dSprite board_ = null;

    [SerializeField]
    private tk2dSprite title_ = null;

    [SerializeField]
    private tk2dSprite button_ = null;

    [SerializeField]
    private Collider2D button_collider_ = null;

    [SerializeField]
    private MeshRenderer new_ = null;

    [SerializeField]
    private tk2dSprite image_ = null;

    /// <summary>
    /// Row height in pixels. The list multiplies it by the entry count to get the scroll length,
    /// and moves each row down by this amount.
    /// </summary>
    [SerializeField]
    private int height_ = 240;

    [SerializeField]
    private int width_ = 640;

    public int getHeight() {
      return height_;
    }

    public int getWidth() {
      return width_;
    }

    public AnimeData anime_data {
      get;
      set;
    }

    /// <summary>
    /// Off also grays the button and disables its collider, so an unpublished entry cannot be
    /// pressed.
    /// </summary>
    public void setSpriteBoard(BoardType type) {
      string[] anime_event_banner_list = { "anime_list", "anime_list_off" };

      if (board_ != null) {
        board_.spriteId = board_.GetSpriteIdByName(anime_event_banner_list[(int)type]);
      }

      if (button_ != null) {
        if (type == BoardType.On) {
          button_.color = Color.white;
        } else {
          button_.color = Color.gray;
        }
      }

      if (button_collider_ != null) {
        if (type == BoardType.On) {
          button_collider_.enabled = true;
        } else {
          button_collider_.enabled = false;
        }
      }
    }

    /// <summary>
    /// When title_ is set, type must be 0 to 4. Any other value throws IndexOutOfRangeException
    /// from the array lookup.
    /// </summary>
    public void setSpriteTitle(int type) {
      string[] legion_type_banner_list = { "anime_list_red", "anime_list_blue", "anime_list_green", "anime_list_white", "anime_list_black" };

      if (title_ != null) {
        title_.spriteId = title_.GetSpriteIdByName(legion_type_banner_list[(int)type]);
      }
    }

    public void setSpriteImage(string in_image_name) {
      if (image_ != null) {
        // Removes the .png extension so that a file name such as "ep01.png" finds the sprite named
        // "ep01".
        in_image_name = in_image_name.Replace(".png", string.Empty);
        image_.spriteId = image_.GetSpriteIdByName(in_image_name);
      }
    }

    public void setTitleMessage(string message) {
      if (title_text_ != null) {
        title_text_.text = message;
      }
    }

    public void setStoryMessage(string message) {
      if (story_text_ != null) {
        story_text_.text = message;
      }
    }

    public void setNewIcon(bool in_enabled){
      if (new_ != null) {
        new_.enabled = in_enabled;
      }
    }

    void Awake() {
      // 初期設定
      story_transform_      = story_text_.gameObject.transform;
      story_base_position_  = story_transform_.localPosition;
      story_base_position_.y -= text_size_;
    }
    void _push() {
      AnimeArchiveMain.instance.select_data = anime_data;
      AnimeArchiveMain.instance.main_fsm.SendEvent("Movie");
    }
  }
}
