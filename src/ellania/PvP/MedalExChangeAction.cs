/*
 * Holds three PlayMaker states of the medal exchange flow. The confirm state shows the popup,
 * waits for Back or Go, and fires that event only after the mask fade and scale animation finish.
 * The connection state sends the exchange for pvp_main_.medal_shop_id_ and refreshes the medal
 * count. The result state shows a message whose OK button fires "Back".
 */
using HutongGames.PlayMaker;
using UnityEngine;
using ellania.State;

namespace ellania.PvP {

// メダル交換確認ステート
[ActionCategory("PvP")]
public class MedalExChangeConfirmState : FsmStateAction
{
	private PvPMain pvp_main_;
	public GameObject active_object_;
	public ScaleAnimation scale_anime_;
	private bool end_;
	private string next_state_ = string.Empty;

	public override void OnEnter()
	{
		pvp_main_ = Singleton<PvPMain>.instance;

		active_object_.SetActive(true);
		pvp_main_.popup_mask_.FadeAlphaTo(0.5f);

		scale_anime_.play();
		// end_ is reset on each entry so that a choice made in an earlier visit cannot end this
		// one at once.
		end_ = false;

		// Handlers are attached here and removed in OnExit, so Back and Go react only while this
		// state is active.
		pvp_main_.android_back_key.back += Back;
		pvp_main_.event_listener.back += Back;
		pvp_main_.event_listener.go += Go;
	}

	public override void OnExit()
	{
		active_object_.SetActive(false);
		
		pvp_main_.android_back_key.back -= Back;
		pvp_main_.event_listener.back -= Back;
		pvp_main_.event_listener.go -= Go;
		
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
	}

	public override void OnUpdate()
	{
		// Polled every frame. The event waits for both closing animations, so the popup visibly
		// closes before the transition.
		if (this.IsEnd())
		{
			base.Fsm.Event(next_state_);
		}
	}

	private bool IsEnd()
	{
		if (pvp_main_.popup_mask_.is_fadeing)
		{
			return false;
		}

		if (!scale_anime_.isEnd())
		{
			return false;
		}

		return end_;
	}

	private void Back()
	{
		pvp_main_.PlaySeCancel();
		pvp_main_.popup_mask_.FadeAlphaTo(0f);
		scale_anime_.reverse();
		end_ = true;
		next_state_ = "Back";
	}

	/// <summary>
	/// Go also reverses the back button animation, which MedalExChangeState.OnExit plays again
	/// after the result popup.
	/// </summary>
	private void Go()
	{
		pvp_main_.back_button_trans_anime_.reverse();
		pvp_main_.popup_mask_.FadeAlphaTo(0f);
		scale_anime_.reverse();
		end_ = true;
		next_state_ = "Go";
	}
}

[ActionCategory("PvP")]
// メダル交換通信
public class MedalExChangeConnectionState : ConnectionLauncherDesableState
{
	private PvPMain pvp_main_;
	public GameObject active_object_;
	private float time_;

	public override void OnEnter()
	{
		pvp_main_ = Singleton<PvPMain>.instance;

		// medal_shop_id_ was stored by MedalMainState.MedalExChange before it fired "ExChange".
		_request(MedalChangeExecRequest.Create(pvp_main_.medal_shop_id_));
	}

	protected override void _requestSuccess(ServerWebResponse in_response)
	{
		MedalChangeExecResponse response = in_response as MedalChangeExecResponse;

		pvp_main_.medal_coin_num_.text = response.medal_num.ToString();

		base._requestSuccess(in_response);
	}

	protected override void _requestFailure(ServerWebResponse in_response)
	{
		base._requestFailure(in_response);
		// On failure the panel is hidden after the base failure handling has run.
		active_object_.SetActive(false);
	}
}

[ActionCategory("PvP")]
// メダル交換
public class MedalExChangeState : FsmStateAction
{
	private PvPMain pvp_main_;

	public override void OnEnter()
	{
		pvp_main_ = Singleton<PvPMain>.instance;

		PopupOpen();
	}

	public override void OnExit()
	{
		pvp_main_.back_button_trans_anime_.play();
	}

	private void PopupOpen()
	{
		string msg = "　　　　　　　交換しました！" +
					"\n\nアイテムはプレゼントボックスへ送られます。";
		var list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		list.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
		GameSystem.instance.popup_window.Open(msg, list);
	}
	private void _pushCallback(tk2dButton in_source)
	{
		pvp_main_.PlaySeSelect();
		// The OK button plays the select sound and leaves through the "Back" event.
		base.Fsm.Event("Back");
	}
}

}
