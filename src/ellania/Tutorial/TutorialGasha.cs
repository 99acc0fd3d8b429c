/*
 * Walks the player through one rare gasha pull, driven by clicks and by per-frame polling in
 * update. update disables the gasha list's scroll area each frame and invokes two delegate chains:
 * state_event_, with the current step's polling handler, and end_event_, with _endStep. Step 0
 * frames and lifts the rare item's single-pull button. Step 1 waits for the confirmation popup to
 * finish scaling and frames its second button. Step 2 waits for the Top sub-state machine to
 * return to Main and restarts at step 0. The event ends only when the main state machine reaches
 * End, whatever step is active.
 */
using System;
using UnityEngine;
using ellania.Gasha;

namespace ellania.Tutorial {

public class TutorialGasha : TutorialEvent {

    bool                end_        = false;
    int                 step_       = 0;
    GameObject          target_     = null;

    PlayMakerFSM        gasha_top_fsm_  = null;

    /// <summary>
    /// Per-frame handlers for the active step, added and removed by _setStep and by the handlers
    /// themselves.
    /// </summary>
    Action              state_event_    = null;
    Action              end_event_      = null;
	tk2dUIScrollableArea    ui_scroll_  = null;
   TutorialAccentFrame  accent_frame_   = null;

    public TutorialGasha(int in_param)
        : base(in_param) {
    }
    //------------------------------------------------------------------------
    public override void init() {
        setHitmaskEnable(true, true);

		ui_scroll_	= GashaMain.instance.gasha_list.scroll_area;
		ui_scroll_.enabled = false;

        end_event_  += _endStep;

        gasha_top_fsm_  = GashaMain.instance.substate_controller.getSubState(SubStateController.SubState.Top).GetComponent<PlayMakerFSM>();
		GashaMain.instance.TurnOnGashaItem(GashaDef.GashaType.Rare);
		GashaMain.instance.android_back_key.enabled = false;

		_setStep();
    }
    public override void update() {
		if (GashaMain.instance == null) {
			return;
        }
		ui_scroll_	= GashaMain.instance.gasha_list.scroll_area;
		ui_scroll_.enabled = false;

        if (state_event_ != null) {
            state_event_();
        }
        if (end_event_ != null) {
            end_event_();
        }
    }
    void    _endStep() {
		// Until the main state is End this does nothing. On End it tears down the overlay, sets
		// end_, and removes both itself and _stepEnd.
		if (GashaMain.instance.main_fsm.ActiveStateName == "End") {
			state_event_    -=  _stepEnd;
            clearAccentFrame();
            closeWindow();
            setHitmaskEnable(false, true);
            end_                =   true;
            end_event_          -=  _endStep;
        }
    }

    public override void final() {
        // Both popup buttons drop _pushPopupTarget and button 0 is enabled, because
        // _stepRareGashaYesButton disables button 0 and the event can end while that holds.
        tk2dButton popup_button  = GashaMain.instance.gasha_popup_window.button_list_[0];
        popup_button.ButtonPressedEvent -= _pushPopupTarget;
        popup_button.enabled  = true;
         popup_button  = GashaMain.instance.gasha_popup_window.button_list_[1];
         popup_button.ButtonPressedEvent -= _pushPopupTarget;
    }

    public override bool end_trigger() {
        return end_;
    }
    //------------------------------------------------------------------------
    void    _pushTarget() {
        // The pull button goes back to its own layer, its click handler is removed, and the step
        // advances to 1.
        if (target_ != null) {
            //  ガシャ・リストに移動できるように
            pop(target_);
        }
        target_.GetComponent<tk2dUIItem>().OnClick  -= _pushTarget;

        clearIcon();
        clearAccentFrame();
        closeWindow();

        step_++;
        _setStep();
    }
    void    _pushPopupTarget(tk2dButton button) {
        if (target_ != null) {
            //  ガシャ・リストに移動できるように
            pop(target_);
        }
        tk2dButton popup_button  = GashaMain.instance.gasha_popup_window.button_list_[0];
        popup_button.enabled  = true;
        popup_button.ButtonPressedEvent -= _pushPopupTarget;
         popup_button  = GashaMain.instance.gasha_popup_window.button_list_[1];
        popup_button.enabled  = true;
        popup_button.ButtonPressedEvent -= _pushPopupTarget;

        clearAccentFrame();
        closeWindow();
        setHitmaskEnable(false, false);

        step_++;
        _setStep();
    }
    /// <summary>
    /// Case 0 sets up the pull button at once and adds the frame-follow handler. Case 1 swaps that
    /// handler for the popup wait, and case 2 adds the wait for Main.
    /// </summary>
    void    _setStep() {
        switch(step_) {
        case 0:
            _stepRareGashaPullButton();
            state_event_ += _stepRareGashaPullFrameUpdate;
            break;
        case 1:
            state_event_ -= _stepRareGashaPullFrameUpdate;
            state_event_ += _stepRareGashaYesButton;
            break;
        case 2:
            state_event_ += _stepEnd;
            break;
        }
    }

    void    _stepRareGashaPullButton() {
        setHitmaskEnable(true, true);
		ui_scroll_.enabled = false;

        GashaAreaList gasha_area_list    = GameObject.Find("scroll_list").GetComponent<GashaAreaList>();
        // Takes the first item of type Rare. Its pull button is looked up under button_group_one
        // when that group is active, or else under a deeper path in button_group_any.
        foreach (GameObject item_object in gasha_area_list.gasha_item_list) {
            GashaItem gasha_item    = item_object.GetComponent<GashaItem>();
            if (gasha_item.gasha_type == GashaDef.GashaType.Rare) {
                if (gasha_item.button_group_one.gameObject.activeSelf) {
                    target_ = gasha_item.button_group_one.gameObject.transform.FindChild("gasha_one_button").gameObject;
                } else
                if (gasha_item.button_group_any.gameObject.activeSelf) {
                    target_ = gasha_item.button_group_any.gameObject.transform.FindChild("gasha_one_button_root/gasha_one_button").gameObject;
                }
                // z is set to -10 before push, so push records that world z and then lowers local
                // z by a further 0.1.
                target_.transform.localPosition = new Vector3(target_.transform.localPosition.x, target_.transform.localPosition.y, -10.0f);
                push(target_);

                target_.GetComponent<tk2dUIItem>().OnClick += _pushTarget;
                break;
            }
        }

        Vector3 button_pos  = new Vector3(target_.transform.position.x, target_.transform.position.y, -10.1f);
        Vector2 frame_scale = new Vector2(270.0f, 120.0f);
        _activeAccentFrame(button_pos, frame_scale);
        addMariaIcon(155.0f, 185.0f);

        openWindow(0.0f, 160.0f, "RareGashaPull", false);
    }
    void    _stepRareGashaPullFrameUpdate() {
        // Runs each frame in step 0, so the frame follows the button's world position while the
        // list moves it.
        if (accent_frame_ == null || target_ == null) {
            return;
        }
        accent_frame_.setAccentFramePosition(target_.transform.position);
    }
    void    _stepRareGashaYesButton() {
        ScaleAnimation popup_animation  = GashaMain.instance.gasha_popup_window.transform.FindChild("window").GetComponent<ScaleAnimation>();
        // Polls until the popup's ScaleAnimation has finished. The handler then removes itself, so
        // the buttons are framed and hooked once, and button 0 is disabled so that only button 1
        // advances.
        if (popup_animation.isEnd() == false) {
            return;
        }
        state_event_    -= _stepRareGashaYesButton;

        tk2dButton popup_button  = GashaMain.instance.gasha_popup_window.button_list_[0];
        popup_button.enabled    = false;
         popup_button  = GashaMain.instance.gasha_popup_window.button_list_[1];
        Vector3  button_pos  =  popup_button.gameObject.transform.position;
        Vector3  accent_pos  = new Vector3(button_pos.x, button_pos.y, -10.0f);
        Vector2  frame_scale = new Vector2(230.0f, 100.0f);
        popup_button.ButtonPressedEvent   += _pushPopupTarget;

        _activeAccentFrame(accent_pos, frame_scale);

        openWindow(0.0f, 225.0f, "RareGashaPullOk", false);
    }
    void    _stepEnd() {
		// When the Top machine is back in Main, the walk restarts at step 0 and frames the pull
		// button again; _endStep ends the event instead once End is reached.
		if (gasha_top_fsm_.ActiveStateName == "Main") {
            state_event_    -=  _stepEnd;
            step_           =   0;
            _setStep();
        }
    }
    /// <summary>
    /// The frame's z is dropped, and its TutorialAccentFrame is kept in accent_frame_ so the step 0
    /// handler can move it each frame.
    /// </summary>
    void    _activeAccentFrame(Vector3  in_postion, Vector2 in_scale) {
        GameObject  ins_frame_object  = TutorialController.getAccentFrameObject();
        TutorialAccentFrame  ins_accent_frame  = ins_frame_object.GetComponent<TutorialAccentFrame>();

        Vector2 frame_position  = new Vector2(in_postion.x, in_postion.y);
        ins_accent_frame.addAccentFrame(frame_position.x, frame_position.y, in_scale.x, in_scale.y, 1.0f);

        ins_frame_object.SetActive(true);

        accent_frame_  = ins_accent_frame;
    }
}
}
