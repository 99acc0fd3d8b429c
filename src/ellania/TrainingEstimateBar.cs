/*
 * Draws two progress bars from experience values on a 0..10000 scale: the current value and the
 * estimate after training.
 */
using UnityEngine;

namespace ellania {
namespace Training {
    public class TrainingEstimateBar : MonoBehaviour
{
		// インスペクタ設定
		[SerializeField] private tk2dUIProgressBar now_exp_bar_;
    [SerializeField] private tk2dUIProgressBar estimate_bar_;
        
    public void setBar(int in_before, int in_after)
    {
        // Negative input is logged and both bars are left unchanged.
        if (in_before < 0 || in_after < 0)
        {
            Debug.LogError(" Minus Number! ");
            Debug.LogError("***** Before Exp : " + in_before);
            Debug.LogError("***** After Exp : " + in_after);
            return;
        }

        // Maps the value directly, for example 2500 gives 0.25. It is not clamped here.
        now_exp_bar_.Value = in_before / 10000.0f;

			int exp_af = in_after;
            // Only the estimate is capped, so an after value of 12000 shows a full bar of 1.0.
            if (exp_af > 10000)
			{
                exp_af = 10000;
            }

			estimate_bar_.Value = (float)exp_af / 10000.0f;
        }
    }

}
}
