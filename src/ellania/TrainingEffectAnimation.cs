/*
 * Fades the training button and its effect sprite from transparent to opaque once start is called.
 * When fully opaque, it switches on the extra effect object and stops.
 */
using UnityEngine;

namespace ellania {
namespace Training {
public class TrainingEffectAnimation : MonoBehaviour
{
    private bool move_flg_;
    private float alpha_;
    private float speed_ = 0.04f;

	[SerializeField] private tk2dSprite training_button_;
	[SerializeField] private GameObject training_effect_;
	[SerializeField] private tk2dSprite training_effect_sprite_;

	public void start() {
		initialize();
		move_flg_ = true;
	}
    // ************************************************************************    
    void Update()
    {
        if (move_flg_) {

            // The step is per frame, not per second. Going from 0 to 1 at 0.04 takes about 25
            // frames regardless of frame time.
            alpha_ += speed_;
            if (alpha_ >= 1.0f) {
                alpha_ = 1.0f;
                move_flg_ = false;
				// The extra effect only appears once the fade has finished.
				training_effect_.SetActive(true);
            }
            training_button_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);
            training_effect_sprite_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);
        }   
    }
    // ************************************************************************ 
	private void initialize() {
		// Resets to transparent and reactivates both sprites, so calling start again replays the
		// fade from the beginning.
		alpha_ = 0;
		training_button_.gameObject.SetActive(true);
		training_button_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);

		training_effect_sprite_.gameObject.SetActive(true);
		training_effect_sprite_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);
    }
}

}
}
