/*
 * Restores the awakening screen from an AwakeningRestorationData scene parameter. It reverses the
 * production controller, restores the list scroll and re-selects the saved base card. If the saved
 * scene was the awakening top, it rebuilds the material pattern and fires "FINISHED". Otherwise it
 * sets the base character by the saved type, puts the widgets at point 1 and fires "Restoration".
 * With no such parameter it just finishes.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningRestorationState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			AwakeningMain awakening_main = Singleton<AwakeningMain>.instance;

			object restoration_data = GameSystem.scene_manager.getParameter();

			if(restoration_data == null) {
				// Without restoration data the state simply finishes, and the list and top screen
				// keep their current contents.
				base.Finish();
				return;
			}

			AwakeningRestorationData data = restoration_data as AwakeningRestorationData;
			if(data == null) {
				base.Finish();
				return;
			}

			awakening_main.production_ctl.reverse();

			// リストスクロール値を復元
			awakening_main.awakening_list_holder.character_list.scroll_area.Value = data.scroll_value_;

			// アイコンを作成し、情報を作成 
			ListCharacterData new_icon = createListCharacterIcon(data);
			
			// 前回進化素材が作成されている場合の復元処理
			if(data.restoration_scene_ == AwakeningMain.AwakeningSceneType.kAwakening) {

				// Only this branch clears the scene parameter; the other path leaves it set.
				awakening_main.awakening_top.material_window_group.pattern_list.allDespawn();
				// 画面上部のベースアイコンのスプライトを再作成
				// 作成したアイコンの情報よりベースアイコンを再作成
				if(new_icon != null) {
					ListCharacterData base_icon = awakening_main.awakening_list_holder.character_list.getCharacter(new_icon.card_entity.base_.card_id);
					// The lookup uses new_icon, so it runs only when a saved card was found; a -1 card_id_
					// leaves new_icon null.
					awakening_main.awakening_top.setBaseCharacter(base_icon);

					// 情報を作成
					// 材料の復元
					awakening_main.awakening_top.material_window_group.setMaterialPatternData(data.pattern_index_);
				}

				// The event is sent, the parameter is cleared and the method returns, so the
				// switch below never runs on this path.
				base.Fsm.Event("FINISHED");
				// データをリストアしたので、シーン復元データを消します。		
				GameSystem.scene_manager.clearParamater();
				return;
			}


			// シーンによって復元処理を分ける
			switch(data.type_) {
				// On this path restoration_scene_ is not kAwakening, so the choice here rests on
				// type_ instead.
				case AwakeningMain.AwakeningSceneType.kAwakening:
					awakening_main.awakening_top.setBaseCharacter(new_icon);
					break;

				case AwakeningMain.AwakeningSceneType.kCharacterList:
					// 一つも選ばれていない場合は何も処理を行わない
					if(new_icon != null) {
						awakening_main.awakening_top.setBaseCharacter(new_icon);
					}else{
					}
					break;
			}

			// These widgets are placed at point 1, the same point that AwakeningCharacterListState
			// and AwakeningTopState move them to on entry.
			awakening_main.back_button_animation.resetPoint(1);
			awakening_main.title_move.resetPoint(1);
			awakening_main.awakening_list_holder.point_move_animation.resetPoint(1);

			// 回復を行う前に遷移する画面へのフラグを建てている
			base.Fsm.Event("Restoration");
		}

		// アイコンを作成
		private ListCharacterData createListCharacterIcon(AwakeningRestorationData in_restoration_data)
		{
			AwakeningMain awakening_main = Singleton<AwakeningMain>.instance;

			// リストの作成
			ListCharacterData card_icon = null;
			
			// 選択していたカード番号があることの確認と判定
			if(in_restoration_data.card_id_ != -1L) {
				// 保持していた番号のカードを選択ベースにする
				System.Collections.Generic.List<ListCharacterData> character_list = awakening_main.awakening_list_holder.character_list.character_list;
				// The first list entry whose card_id equals the saved id is marked as the selected
				// base and returned. With no match the result stays null.
				foreach(ListCharacterData list_data in character_list) {
					if(in_restoration_data.card_id_ ==  list_data.card_entity.base_.card_id) {
						list_data.is_select_base = true;
						card_icon = list_data;
						break;
					}else {}
				}
			}else {}

			return card_icon;
		}
	}
}
