/*
 * Shows the gold cost of a training and enables the button only when the cost is above zero and
 * within the player's gold. A cost of zero greys out the button with white text, and a cost the
 * player cannot afford greys it out with red text. Pressing it sends "_select" to the event
 * listener by name.
 */
using UnityEngine;

/// <summary>
/// 所持金の確認とタッチ可不可を設定.
/// </summary>
namespace ellania.BattlePiece
{
	public class BattlePieceTrainingPreparation : MonoBehaviour
	{
		#region Member Variables
		[SerializeField]
		private TextMesh gren_;
		[SerializeField]
		private string on_press_sprite_name_;
		[SerializeField]
		private string off_press_sprite_name_;

		private tk2dSprite sprite_;
		private BoxCollider2D collider_;
		#endregion

		public void setEnable( int in_gren )
		{
			gren_.text = in_gren.ToString();
			
			int user_gold = GameSystem.instance.game_data.user_data.gold_num;
			if( in_gren == 0 ){
				gren_.color = Color.white;

				collider_.enabled = false;
				sprite_.spriteId = sprite_.GetSpriteIdByName( off_press_sprite_name_ );
			} else if( user_gold < in_gren ){
				gren_.color = Color.red;

				collider_.enabled = false;
				sprite_.spriteId = sprite_.GetSpriteIdByName( off_press_sprite_name_ );
			} else {
				gren_.color = Color.white;

				collider_.enabled = true;
				sprite_.spriteId = sprite_.GetSpriteIdByName( on_press_sprite_name_ );
			}
		}

		/// <summary>
		/// sprite_ and collider_ come from this same GameObject, so it needs both components, and
		/// setEnable must not run before Awake.
		/// </summary>
		private void Awake(){
			sprite_ = gameObject.GetComponent<tk2dSprite>();
			collider_ = gameObject.GetComponent<BoxCollider2D>();
		}

		private void _push()
		{
			BattlePieceMain.instance.battle_piece_top.event_lisnener.SendMessage("_select");
		}
	}
}
