/*
 * Opens the tutorial popup window chosen by param_ and finishes once the player closes it; update
 * polls isClose each frame and end_trigger reports the result.
 */
using UnityEngine;

namespace ellania.Tutorial
{
/**
 * @class 	TutorialPopup
 * @brief	ポップアップを起動するチュートリアルイベント
 */
public class TutorialPopup : TutorialEvent
{
		private bool end_;
		private TutorialPopupWindow tutorial_popup_window_;

	public TutorialPopup(int in_param) : base(in_param) {}

	//!@brief 初期化
	public override void init ()
	{
			base.init ();
			this.setHitmaskEnable(true,true);
			GameObject obj = TutorialController.getPopupWindowObject();
			obj.SetActive(true);
			this.tutorial_popup_window_ = obj.GetComponent<TutorialPopupWindow>();
			// param_ is cast straight to PopType to choose which popup opens.
			this.tutorial_popup_window_.open((TutorialPopupWindow.PopType)this.param_);
	}

	//!@brief 更新
	public override void update ()
	{
			if(this.tutorial_popup_window_.isClose())
			{
					// end_ is never reset, so once set the event stays finished.
					this.end_ = true;
			}
	}

	//!@brief 終了判定
	public override bool end_trigger ()
	{
			return this.end_;
	}

	//!@brief 終了
	public override void final()
	{
		setHitmaskEnable(false, true);
	}
}
}
