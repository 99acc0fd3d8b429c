/*
 * Plays the current list's animation in reverse when the tab changes and polls every frame until
 * it ends. It then commits next_sell_type as the new sell_type and finishes.
 */
using HutongGames.PlayMaker;

namespace ellania.Sell
{

// リスト切り替え時の遷移
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellMoveOutState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		sell_main_ = Singleton<SellMain>.instance;

		switch (sell_main_.sell_type) {
			case sellType.Character :
				this.sell_main_.sell_list_holder.reverseAnim();
				break;
			case sellType.Ability :
				this.sell_main_.ability_list.anim.reverse();
				break;
			case sellType.BattlePiece :
				this.sell_main_.battle_piece_list.anim.reverse();
				break;
		}
	}
	
	public override void OnUpdate() {
		if (this.isMoveEnd()) {
			// sell_type may change only after the end check, because isMoveEnd picks the animation
			// to watch from it.
			sell_main_.sell_type = sell_main_.next_sell_type;
			this.Finish();
		}
	}
	#endregion
	
	#region プライベートメソッド
	
	// アニメーションが終了したかどうか。
	private bool isMoveEnd() {
		// A type with no matching case leaves this true, so the state finishes on its first
		// update.
		bool is_end = true;
		
		switch (this.sell_main_.sell_type) {
			case sellType.Character :
				is_end = this.sell_main_.sell_list_holder.isAnimEnd();
				break;
			case sellType.Ability :
				is_end = this.sell_main_.ability_list.anim.isEnd();
				break;
			case sellType.BattlePiece :
				is_end = this.sell_main_.battle_piece_list.anim.isEnd();
				break;
		}
		
		return is_end;
	}
	#endregion
	#region プライベート
	SellMain sell_main_;
	#endregion
}

}
