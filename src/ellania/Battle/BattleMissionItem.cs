/*
 * Fills one mission row of the battle result from a Mission. The prize goes to the item icon and
 * the title goes to the text mesh. The crown sprite, mask, clear object and scale animation are
 * set by whether the mission was already cleared, or otherwise by the is_clear argument. isEnd
 * only forwards the scale animation's state, and scale_anim_ is fetched inside setMission, so
 * setMission must run before isEnd.
 */
using UnityEngine;

namespace ellania.Battle
{
  public class BattleMissionItem : MonoBehaviour
  {
    const string gold_crown_sprite_name_ = "map_quest_crown_gold";
    const string hole_crown_sprite_name_ = "map_quest_crown_hole";

    [SerializeField]
    ItemIcon icon_;
    [SerializeField]
    GameObject clear_object_;
    [SerializeField]
    GameObject mask_object_;
    [SerializeField]
    tk2dSprite crown_;
    [SerializeField]
    TextMesh mission_title_;

    ScaleAnimation scale_anim_;

    public void setMission( int in_mission_number, Mission in_mission, bool is_clear )
    {
      DebugUtility.OutputFields( in_mission );

      // 拡縮アニメーションスクリプト取得
      scale_anim_ = clear_object_.GetComponent<ScaleAnimation>();

      // メダルならば
      if ( in_mission.prize.type == GameDef.PRIZE_TYPE_BATTLEPIECE )
      {
        // アイコンに応じたIDを配布品に登録
        int chara_id = GameSystem.master_storage.getBattlepiece( in_mission.prize.id ).icon_type;
        // Overwrites the Mission's own prize id with the master battlepiece's icon_type, so
        // icon_.setItem receives the icon id and not the battlepiece id.
        in_mission.prize.id = chara_id;
      }

      // 報酬情報からアイテム情報を作成して登録
      icon_.setItem( in_mission.prize );

      // 達成内容
      mission_title_.text = in_mission.mission_title;

      // 達成状況の反映
      // 既にクリアしているのなら
      if ( in_mission.is_clear != 0 )
      {
        _setCrownEnable( true );
        mask_object_.SetActive( true );

        // 拡縮アニメーションを停止
        scale_anim_.enabled = false;

        // 達成になっていると難易度での王冠が見えないので、ちゃんと見えるようにする。
      }
      else
      {
        // Mission not cleared before: with is_clear true the crown turns gold, the clear object
        // shows and the animation runs; with false the crown shows the hole sprite and both stay
        // off.
        _setCrownEnable( is_clear );
        clear_object_.SetActive( is_clear );

        // 新規達成なら拡縮アニメーションを再生
        // 新規達成でなければ拡縮アニメーションは停止
        scale_anim_.enabled = is_clear;
      }
    }

    public bool isEnd()
    {
      return scale_anim_.isEnd();
    }

    void _setCrownEnable( bool in_enabled )
    {
      // スプライトを切り替えて王冠の状態を反映
      if ( in_enabled )
      {
        crown_.spriteId = crown_.GetSpriteIdByName( gold_crown_sprite_name_ );
      }
      else
      {
        crown_.spriteId = crown_.GetSpriteIdByName( hole_crown_sprite_name_ );
      }
    }
  }
}
