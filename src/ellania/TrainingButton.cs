/*
 * Sets the training button to one of three looks. It can be active with its fade-in effect
 * playing, visible but disabled with red cost text when funds are short, or hidden with only its
 * shadow showing. The effect animation component is cached in Awake, so setTrainingButton must not
 * run before Awake.
 */
using UnityEngine;

namespace ellania
{
    namespace Training
    {
        public class TrainingButton : MonoBehaviour
        {
            // インスペクタ設定
            [SerializeField] private GameObject training_button_;
            [SerializeField] private BoxCollider2D training_collider_;
			[SerializeField] private tk2dSprite training_button_shadow_;
			[SerializeField] private GameObject training_effect_;
			[SerializeField] private GameObject training_effect_sprite_;
			[SerializeField] private SpriteNumber training_text_;

			// エフェクト関係
			private TrainingEffectAnimation effect_anime_;

            public void setTrainingButton(bool in_training_flg, bool in_money_flg)
            {
                if (in_training_flg) {
					training_button_.SetActive(true);
					// The effect objects start hidden. TrainingEffectAnimation fades the sprite in
					// and only reactivates training_effect_ once the alpha reaches 1.
					training_effect_.SetActive(false);
					training_effect_sprite_.SetActive(false);

                    if (in_money_flg) {
                        training_collider_.enabled = true;
						effect_anime_.enabled = true;
						effect_anime_.start();
						training_text_.color = Color.white;
                    } else {
						// Disabling the collider blocks taps, and the red text marks the cost as
						// unaffordable.
						training_collider_.enabled = false;
						effect_anime_.enabled = false;
						training_text_.color = Color.red;
						training_button_shadow_.gameObject.SetActive(true);
					}
                } else {
					// 不可の処理
					training_button_.SetActive(false);
					training_button_shadow_.gameObject.SetActive(true);
                }
            }

			void Awake() {
				// The animation must be a component on training_button_ itself, or effect_anime_
				// stays null and setTrainingButton fails.
				effect_anime_ = training_button_.GetComponent<TrainingEffectAnimation>();
			}
        }
    }
}
