/*
 * Two server actions for training, both built on ConnectionLauncherDesableState. The first asks
 * the server to simulate the compose and turns the experience before and after into 0..10000 bar
 * values stored in TrainingTop's ready data. The second runs the real compose, updates gold and
 * the local card, and fills the result data read by TrainingNextSceneState. Both show the guard
 * collider while a request is in flight, and on failure hide it and defer to the base class.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania
{
    namespace Training
    {
		// ==============================================================================
		// ステートクラス
		// ==============================================================================

		// 育成訓練確認画面アクション (合成予測)
		[ActionCategory("Party")]
        public class TrainingConnectReadyState : ConnectionLauncherDesableState
        {
            private GameObject guard_;
            private TrainingTop top_;

			// ==========================================================================

			// コンストラクタ
			public TrainingConnectReadyState() {
            }

            // 読み込み開始
            public override void OnEnter()
            {
                // The guard collider blocks input until the response arrives.
                guard_ = Singleton<TrainingMain>.instance.guard_collider;
                guard_.SetActive(true);
                
                top_ = Singleton<TrainingMain>.instance.training_top;

                int count = top_.training_data.material_instance_id_list.Count;
                // The material id list is copied into a plain long array to pass into the request.
                long[] id = new long[count];
                for (int i = 0; i < count; ++i) {
                    id[i] = top_.training_data.material_instance_id_list[i];
                }

                _request(CardComposeSimulateRequest.Create(
                    top_.training_data.base_instance_id,
                    id
                    ));
            }

            // 読み込み成功コールバック
            protected override void _requestSuccess(ServerWebResponse in_response)
            {
                CardComposeSimulateResponse res = in_response as CardComposeSimulateResponse;
                top_.training_ready_data.get_experience = res.add_exp;

                int exp = res.before_data.exp;
                int next_exp = res.before_data.next_exp;
                if (next_exp > 0) {
                    // Converts progress to a 0..10000 scale. For example, exp 300 with next_exp
                    // 1200 gives 0.25 × 10000 = 2500.
                    top_.training_ready_data.exp_before_ = Mathf.FloorToInt(((float)exp / (float)next_exp) * 10000.0f);
                } else {
                    // A next_exp of 0 or less counts as a full bar. TrainingConfirmationPopup then
                    // shows that no more level-ups are possible.
                    top_.training_ready_data.exp_before_ = 10000;
                }

				if (top_.training_ready_data.exp_before_ < 0) {
					// A negative result is replaced with after_data's raw exp value.
					top_.training_ready_data.exp_before_ = res.after_data.exp;
				}

				if (res.before_data.level < res.after_data.level) {
                    // If the level rises, the estimate bar is shown full instead of as progress
                    // within the new level.
                    top_.training_ready_data.exp_after_ = 10000;
                } else {
                    exp = res.after_data.exp;
                    next_exp = res.after_data.next_exp;
                    if (next_exp > 0) {
                        top_.training_ready_data.exp_after_ = Mathf.FloorToInt(((float)exp / (float)next_exp) * 10000.0f);
                    } else {
                        top_.training_ready_data.exp_after_ = 10000;
                    }
                }
                // The guard is hidden before Finish so the confirmation popup can take input.
                guard_.SetActive(false);

                base.Finish();
            }

			// 読み込み失敗コールバック
			protected override void _requestFailure(ServerWebResponse in_response) {
                guard_.SetActive(false);
                base._requestFailure(in_response);
			}
        }

        // 育成訓練確認画面アクション (合成)
        [ActionCategory("Party")]
        public class TrainingConnectState : ConnectionLauncherDesableState
        {
            private GameObject guard_;

			// ==========================================================================

			// コンストラクタ
			public TrainingConnectState() {
            }

            // 読み込み開始
            public override void OnEnter()
            {
                guard_ = Singleton<TrainingMain>.instance.guard_collider;
                guard_.SetActive(true);

                TrainingTop top = Singleton<TrainingMain>.instance.training_top;

                int count = top.training_data.material_instance_id_list.Count;
                long[] id = new long[count];
                for ( int i = 0; i < count; ++i ) {
                    id[i] = top.training_data.material_instance_id_list[i];
                }
                
                _request(CardComposeRequest.Create(
                    top.training_data.base_instance_id,
                    id
                    ));
            }

            // 読み込み成功コールバック
            protected override void _requestSuccess(ServerWebResponse in_response)
            {
                TrainingTop top = Singleton<TrainingMain>.instance.training_top;

                CardComposeResponse res = in_response as CardComposeResponse;
                // The gold returned by the server replaces the local gold value and is pushed to
                // the header display.
                GameSystem.instance.game_data.user_data.gold_num = res.money;
                GameSystem.portal_manager._header_ctrl.SetMoney(GameSystem.instance.game_data.user_data.gold_num);

                // The card found under the base instance id gets all of after_data's fields,
                // including base_id and card_id.
                CardData card = GameSystem.instance.game_data.getCard(top.training_data.base_instance_id);
                card.base_id = res.after_data.base_id;
                card.card_id = res.after_data.card_id;
                card.level = res.after_data.level;
                card.exp = res.after_data.exp;
                card.next_exp = res.after_data.next_exp;
                card.hp = res.after_data.hp;
                card.atk = res.after_data.atk;
                card.def = res.after_data.def;
                card.rec = res.after_data.rec;
                card.guts = res.after_data.guts;
                card.is_new = res.after_data.is_new;

                // The material count is taken from the local selection, not from the response.
                top.training_result_data.material_count = top.training_data.material_instance_id_list.Count;
                top.training_result_data.result = res.result;
                top.training_result_data.before_data = res.before_data;
                top.training_result_data.after_data = res.after_data;
                top.training_result_data.open_character_quest = res.open_character_quest;
                
                // Unlike the failure path, the guard is left active here.
                base.Finish();
            }

			// 読み込み失敗コールバック
			protected override void _requestFailure(ServerWebResponse in_response) {
                guard_.SetActive(false);
                base._requestFailure(in_response);
			}
        }
    }
}
