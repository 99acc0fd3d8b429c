/*
 * Confirmation popup shown before training. It fills in the gold cost, a before/after experience
 * bar and a rare-material warning, and wires each button to both its own handler and the popup's
 * shared push callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania {
namespace Training {
public class TrainingConfirmationPopup : PopupWindow
{
	// インスペクタ設定
	[SerializeField] private TextMesh gren_text_;
	[SerializeField] private TextMesh exp_text_;
	[SerializeField] private GameObject warning_object_;
	[SerializeField] private TrainingEstimateBar exp_bar_;
        
	public void open(int in_gren, TrainingReadyData in_exp, bool in_rare, 
	                 string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> list) {

        Open(in_message, list);
		// The bar takes values on a 0..10000 scale, as computed in TrainingConnectReadyState.
		exp_bar_.setBar(in_exp.exp_before_, in_exp.exp_after_);

		// The check reads TrainingTop's ready data rather than the in_exp argument. It is full
		// when exp_before_ has reached 10000, for example when next_exp was 0 or less.
		if (checkUseless()) {
			exp_text_.text = "これ以上レベルアップしません。";
		} else {
			exp_text_.text = "EXP+" + in_exp.get_experience;
		}

		gren_text_.text = in_gren.ToString();
		warning_object_.SetActive(in_rare);
	}

    protected override void setWindow(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback)
{
        callback_list_ = in_callback;
	int i = 0;        
	foreach (KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate> data in callback_list_)
	{
            // Buttons are filled in list order, so button_list_ must hold at least as many buttons
            // as there are callbacks.
            button_list_[i].gameObject.SetActive(true);
            button_list_[i].ButtonPressedEvent += data.Value;
            // Handlers are added with +=, so each button runs its own handler first and then
            // pushCallback.
            button_list_[i].ButtonPressedEvent += pushCallback;
            i++;
		}
    }

	private bool checkUseless() {
		bool useless = false;
		TrainingTop top = Singleton<TrainingMain>.instance.training_top;
		if (top.training_ready_data.exp_before_ >= 10000) {
			useless = true;
		}
		return useless;
	}

}
}
}
