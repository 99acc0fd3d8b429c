/*
 * Fills the affiliation window from a limit type, the player's selected limit and the list of
 * allowed limits. Type 0 shows a single no-limit line. Types 1 and 2 list each allowed limit by
 * name, with the selected one in white, then resize the window and reposition the list and the
 * title to fit the row count. Other types change nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidLimitList : MonoBehaviour
  {
    private const float WINDOW_WIDTH  = 200.00f;
    private const float WINDOW_HEIGHT = 150.00f;
    private const string NO_LIMIT_TEXT = "所属制限なし";

    [SerializeField]
    private List<TextMesh> limit_text_list_ = new List<TextMesh>();
    [SerializeField]
    private TextMesh title_ = null;
    [SerializeField]
    private int offset_ = 0;
    [SerializeField]
    private float window_height_offset_ = 13.00f;
    [SerializeField]
    private SortieLimitData sortie_limit_data_ = null;

    [SerializeField]
    private tk2dSlicedSprite window_sprite_ = null;

    // 表示　所属ボーダー
    public void setLimitList(int in_limit_type, int in_select_limit, int[] in_limit_list)
    {
      switch (in_limit_type)
      {
        // 制限なし.
      case 0:
        smallWindow();
        limit_text_list_[0].color = Color.white;
        limit_text_list_[0].gameObject.SetActive(true);
        limit_text_list_[0].text = NO_LIMIT_TEXT;
        transform.localPosition = new Vector3(
          0.00f,
          -10.00f,
          -0.10f);
        break;

        // 精霊限定.
      case 1:
        // Type 1 skips smallWindow, so the parent's position is left as it was.
        _setLimitText(in_limit_type, in_select_limit, in_limit_list);
        break;

        // クーレル限定.
      case 2:
        smallWindow();
        _setLimitText(in_limit_type, in_select_limit, in_limit_list);
        break;
      }
    }

    // 表示　所属　テキスト
    private void _setLimitText(int in_select_type, int in_select_limit, int[] in_limit_list)
    {
      List<int> list = new List<int>(in_limit_list);
      // Sorts in ascending order, then moves each entry equal to 2 to the front, so [3, 1, 2]
      // becomes [2, 1, 3].
      list.Sort((x, y) => (x == y) ? 0 : (x > y) ? 1 : -1);

      List<int> sort_list = new List<int>();
      foreach (int sort_data in list)
      {
        if (sort_data == 2)
        {
          sort_list.Insert(0, sort_data);
        }
        else
        {
          sort_list.Add(sort_data);
        }
      }

      int[] limit_list = sort_list.ToArray();

      // limit_text_list_ must hold at least as many labels as there are limits. Each value must
      // also be a valid index into the name table for in_select_type - 1.
      for (int i = 0; i < limit_list.Length; ++i)
      {
        if (limit_list[i] == in_select_limit)
        {
          limit_text_list_[i].color = Color.white;
        }

        limit_text_list_[i].gameObject.SetActive(true);

        limit_text_list_[i].text =
          sortie_limit_data_.limit_def_list_[in_select_type - 1].limit_def_list_[limit_list[i]].limit_name_;

        // Rows step down by offset_ starting at -10: with offset_ 20 they sit at -10, -30 and -50.
        limit_text_list_[i].transform.localPosition = new Vector3(
          0.00f,
          (i * -offset_) - 10.00f,
          0.00f);
      }

      // Moves this list up by half the height of the extra rows; for example, 3 rows with offset_
      // 20 give y = 20.
      transform.localPosition = new Vector3(
          transform.localPosition.x,
          ((limit_list.Length - 1)  * offset_ ) / 2f,
          transform.localPosition.z);

      // Grows the window by window_height_offset_ per limit: 3 limits with the default of 13 give
      // 150 + 39 = 189.
      window_sprite_.dimensions = new Vector2(
          WINDOW_WIDTH,
          WINDOW_HEIGHT + window_height_offset_ * in_limit_list.Length);

      title_.transform.localPosition = new Vector3(
          0.00f,
          limit_text_list_[0].transform.localPosition.y + offset_,
          -0.10f);
    }

    private void smallWindow()
    {
      window_sprite_.dimensions = new Vector2(
        WINDOW_WIDTH,
        WINDOW_HEIGHT);

      transform.parent.transform.localPosition = new Vector3(
        0.00f,
        -25.00f,
        0.00f);

      title_.transform.localPosition = new Vector3(
        0.00f,
        30.00f,
        -0.10f);
    }

    void Awake()
    {
      title_.text = "あなたの所属";
    }
  }
}
