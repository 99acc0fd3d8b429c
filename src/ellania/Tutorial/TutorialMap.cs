/*
 * Runs the map-screen tutorial as a step machine. init locks the launcher panel, the raid icon and
 * every place point, then _setMainStep walks main_step_ through place, quest, friend and sortie
 * selection and finally _stepEnd. Each stage opens a message window and an accent frame. It then
 * either binds _pushButton to a tappable item or adds a handler to state_event_, which update
 * polls each frame until a map sub-FSM reaches the needed state. _pushButton unbinds itself, pops
 * target_, clears the window and frame and advances main_step_, chaining the stages; param_ is
 * both the place id to highlight and the variant, where 1 adds explanation windows that 2 skips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ellania.Map;
using ellania.Battle;

namespace ellania.Tutorial
{
/**
 * @class 	TutorialMap
 * @brief	マップ画面のチュートリアル進行
 */
public class TutorialMap : TutorialEvent
{
		/// <summary>
		/// Index dispatched by _setMainStep. _pushButton increments it before dispatching, so steps
		/// often park it one below the stage the next tap should run, e.g. -1 so that a tap
		/// re-enters place selection at 0.
		/// </summary>
		private int main_step_;
		/// <summary>
		/// Position inside the current main step; each _step method advances it and resets it to 0
		/// once its last sub-step has run.
		/// </summary>
		private int sub_step_;
		private bool end_;
		/// <summary>
		/// Object handed to push by the current step; _pushButton pops it whenever it is non-null.
		/// </summary>
		private GameObject target_;
		/// <summary>
		/// Item whose OnClick currently holds _pushButton, kept so _pushButton can unbind it.
		/// </summary>
		private tk2dUIItem hit_item_;
		/// <summary>
		/// Multicast set of per-frame handlers; each removes itself once the condition it waits for
		/// holds.
		/// </summary>
		private Action state_event_;
		/// <summary>
		/// Counts place-selection messages for param_ 1; _getMessage reads and increments it, and
		/// _placeStep1 switches to the real place tap once it passes 1.
		/// </summary>
		private int place_select_step_;
		List<int> quest_id_list_ = new List<int>() {210102,210103};

	public TutorialMap(int in_param) : base(in_param) {}

	//!@brief 初期化
	public override void init()
	{
		setHitmaskEnable(true, false);

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		this.quest_id_list_.Add(210102);
		this.quest_id_list_.Add(210103);
		MapMain.instance.raid_icon_controler.GetComponent<BoxCollider2D>().enabled =false;
		// Every place point is disabled here; _placeRelease later enables only the one whose id
		// equals param_.
		List<PlacePoint> sortie_place_list = MapMain.instance.field.place_point_list;
		foreach(PlacePoint place_ui in sortie_place_list)
		{
			place_ui.gameObject.GetComponent<tk2dUIItem>().enabled =false;
		}

		_setMainStep();
	}

	//!@brief 更新
	public override void update()
	{
			// C# delegates are immutable, so handlers added or removed during this call only
			// change the list used on the next frame; a handler subscribed by a running step first
			// runs on the following update.
			if(this.state_event_ != null)
			{
					state_event_();
			}
	}

	//!@brief 終了
	public override void final()
	{
		setHitmaskEnable(false, false);
		TutorialController.addSequence();
		closeWindow();
		clearAccentFrame();
	}

	//!@brief 終了判定
	public override bool end_trigger()
	{
		return end_;
	}

	/**
	 * @brief	ボタンを押したときの処理
	 */
	private void _pushButton()
	{
		playPageturnSE();
		// Unbinding before advancing matters because the next step may bind _pushButton to the
		// same item again; left bound, one tap would run two steps.
		hit_item_.OnClick -= _pushButton;
		if(target_ != null) pop(target_);
		closeWindow();
		clearAccentFrame();
		main_step_++;
		_setMainStep();
	}

	//!@brief メインの進行
	private void _setMainStep()
	{
		switch(this.main_step_)
		{
		case 0:
			_stepPlaceSelect();
			break;
		case 1:
			_stepQuestSelect();
			break;
		case 2:
			_stepFriendSelect();
			break;
		case 3:
			_stepSortieSelect();
			break;
		case 4:
			this._stepEnd();
			break;
		}
	}

	//!@brief 終了
	private void _stepEnd()
	{
		setHitmaskEnable(false,true);
		closeWindow();
		clearArrow();

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		GameObject sortie_object =  GameObject.Find("PartySortieButton");
		// Moves the sortie button back to (180, -130, -5) from the (180, -3130, -10) set in
		// _sortieStep1, and puts it and its children on the Scroll layer before end_ is set.
		sortie_object.transform.localPosition = new Vector3(180.0f,-130.0f,-5.0f);
		sortie_object.layer = LayerMask.NameToLayer("Scroll");
		sortie_object.transform.SetLayerAllChildren();
		end_ = true;
	}

	//!@brief 場所選択開始
	private void _stepPlaceSelect()
	{
			// Trace for param_ 1: the first two calls take _placeStep1's else branch, which leaves
			// sub_step_ and main_step_ at -1, so the increment below gives sub_step_ 0 and each
			// hitmask tap returns here at main_step_ 0. On the third call place_select_step_ is 2,
			// sub_step_ ends at 0 and main_step_ stays 0, so tapping the place point moves on to
			// 1.
			switch(this.sub_step_)
			{
			case 0:
					_placeStep1();
					break;
			}
			++this.sub_step_;
			if(this.sub_step_ <1)
			{
				this.main_step_ = -1;
			}else
			{
				this.sub_step_ = 0;
			}
	}

	//!@brief クエスト選択開始
	private void _stepQuestSelect()
	{

	        // Sub-steps 0 and 1 park main_step_ at 0 so the next tap re-enters this stage; after
	        // sub-step 2, sub_step_ returns to 0 and main_step_ stays 1, so the quest tap leads to
	        // friend selection.
	        switch(this.sub_step_)
	        {
	        case 0:
					setHitmaskEnable(true, false);
	                this.state_event_ += this._questStep2;
	                break;
	        case 1:
	                _questStep3();
	                break;
	        case 2:
	                this.state_event_ += this._questStep4;
	                break;
	        }
	        ++this.sub_step_;
	        if(this.sub_step_ < 3)
	        {
	                this.main_step_ = 0;
	        }else
	        {
	                this.sub_step_ = 0;
	        }
	}

	//!@brief 友達選択開始
	private void _stepFriendSelect()
	{
		switch(this.sub_step_)
		{
		case 0:
			this.state_event_ += _friendStep2;
			break;
		}
		++this.sub_step_;
		if(this.sub_step_ <1)
		{
			this.main_step_ = 1;
		}else
		{
			this.sub_step_ = 0;
		}
	}

	//!@brief 出撃準備選択開始
	private void _stepSortieSelect()
	{

		// Sub-step 1 returns early, so sub_step_ stays 1 and main_step_ stays 3 while _sortieStep2
		// polls.
		switch(this.sub_step_)
		{
		case 0:
			this.state_event_ += this._sortieStep1;
			break;
		case 1:
			this.state_event_ += this._sortieStep2;
			return;
		}
		++this.sub_step_;
		// After sub-step 0, main_step_ is parked at 2, so the sortie button tap, through
		// _pushButton, comes back here with sub_step_ 1.
		if(this.sub_step_ < 2)
		{
			this.main_step_ = 2;
		}else
		{
			this.sub_step_ = 0;
		}
	}
	//=============================================================
	//場所選択
	//=============================================================
	//!@brief 場所選択
	private void _placeStep1()
	{
		// param_ 2 skips both hitmask messages and goes straight to tapping the place point.
		if(param_ == 2) place_select_step_ = 2;
		if(place_select_step_ > 1)
		{
			this.clearAccentFrame();
			// In this branch the advancing tap comes from the place point bound in _placeRelease,
			// not from the hitmask.
			this._placeRelease();
			sub_step_ = 0;
			setHitmaskEnable(false, false);
			this._placePopupWindow();
		}else
		{
			hit_item_ = getHitmaskUIItem();
			hit_item_.OnClick += _pushButton;
			this._placePopupWindow();
			// With both at -1, _stepPlaceSelect's increment yields sub_step_ 0 and the next tap's
			// increment yields main_step_ 0, so this method runs again.
			this.sub_step_ = -1;
			this.main_step_ = -1;	//退避
		}


	}

	//!@brief ボタンを押すことを解除させる
	private void _placeRelease()
	{
		//enable切り替え
		List<PlacePoint> sortie_place_list = GameObject.Find("Field").GetComponent<Field>().place_point_list;
		foreach(PlacePoint place_ui in sortie_place_list)
		{
			// Only the matching place is framed and bound to _pushButton; every other place keeps
			// its tk2dUIItem disabled.
			if(place_ui.place_data.place_id == this.param_)
			{
				this.target_ = place_ui.gameObject;
				this.hit_item_ = place_ui.gameObject.GetComponent<tk2dUIItem>();
				this.hit_item_.OnClick += this._pushButton;
				//アクセントフレーム
				Vector3 pos =  this.target_.transform.position;
				this._activeAccentFrame(pos, new Vector2(200.0f, 100.0f));
				GameObject obj = TutorialController.getAccentFrameObject().transform.FindChild("frame(Clone)").gameObject;
				obj.layer = LayerMask.NameToLayer("Scene");
				obj.transform.SetLayerAllChildren();
				// Places the frame child 10 units above the frame's world y, with z 1, written as
				// a local position.
				obj.transform.localPosition = new Vector3(obj.transform.position.x, obj.transform.position.y + 10.0f, 1.0f);
				place_ui.gameObject.GetComponent<tk2dUIItem>().enabled =true;
			}else
			{
				place_ui.gameObject.GetComponent<tk2dUIItem>().enabled =false;
			}

		}

	}

	//!@brief ウィンドウOPEN
	private void _placePopupWindow()
	{
		string key = this._getMessage(this.param_);		//メッセージ定義

		bool pointer  = true;
		// These two keys are the ones shown when the player must tap the place point itself, and
		// they get no pointer.
		if(key == "SelectPlace3" || key == "SelectGround")
		{
			pointer = false;
		}
		this.openWindow(0.0f, 290.0f, key, pointer);		//ウィンドウOPEN

	}
	//===============================================================
	//クエスト選択チュートリアル
	//===============================================================
	//!@brief アクセントフレームの前
	private void _questStep1()
	{
					if(MapMain.instance.main_fsm.Fsm.GetSubFsm("QuestSelect").ActiveStateName != "Main") return;
					this.state_event_ -= this._questStep1;
					if(param_ == 1)
					{
						hit_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
						hit_item_.OnClick += _pushButton;
						this.openWindow(0.0f, 0.0f, "DescriptionQuest", true);		//ウィンドウOPEN
					}else
					{
					this._stepQuestSelect();
					}
	}
	//!@brief アクセントフレームの付き
	private void _questStep2()
	{
		// Waits until the QuestSelect sub-FSM is in Main; for any param_ other than 1 it moves
		// straight to the next quest sub-step.
		if(MapMain.instance.main_fsm.Fsm.GetSubFsm("QuestSelect").ActiveStateName != "Main") return;
				this.state_event_ -= this._questStep2;
		if(this.param_ == 1)
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
			hit_item_.OnClick += _pushButton;
												//アクセントフレーム
			Vector3 pos = new Vector3(-216.0f, 235.0f, -2.0f);
			this._activeAccentFrame(pos, new Vector2(170.0f, 70.0f));
			this.openWindow(0.0f, 0.0f, "DescriptionAp", true);		//ウィンドウOPEN
		}else
		{
			// With param_ 2, sub_step_ is 1 here: _questStep3 bumps it to 2 and recurses to
			// subscribe _questStep4, and the unwinding leaves main_step_ 0 and sub_step_ 1, which
			// _questStep4 later resets.
			this._stepQuestSelect();
		}
	}
	//!@brief APのクエスト
	private void _questStep3()
	{
		if(this.param_ == 1)
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
			hit_item_.OnClick += _pushButton;

			//ポータル
			this.target_ = GameSystem.portal_manager.gameObject;
			// Pushed here and popped by _pushButton on the next tap.
			this.push(this.target_);
			//チュートリアルのアクセントフレーム
			Vector3 pos = new Vector3(-210.0f, 486.0f, -10.0f);
			Vector2 size = new Vector2(240.0f, 70.0f);
			this._activeAccentFrame(pos, size);
			// Overrides the frame clone's local position with pos after _activeAccentFrame has
			// placed it.
			GameObject.Find("frame(Clone)").transform.localPosition = pos;
			this.openWindow(0.0f, 0.0f, "DescriptionApInfo", true);		//ウィンドウOPEN
		}else
		{
				this.sub_step_++;				//旧クエストが無いときの処理
				this._stepQuestSelect();
		}

	}
	//!@brief クエスト選択
	private void _questStep4()
	{
		QuestList quest_list = MapMain.instance.quest_list;
		// Scrolling is disabled and entry 0 of item_object_list becomes the target, so the list
		// needs at least one item.
		tk2dUIScrollableArea ready_item = GameObject.Find("QuestList").transform.FindChild("List").GetComponent<tk2dUIScrollableArea>();
		ready_item.enabled = false;
		// Runs once: it removes itself at once, with no state check.
		this.state_event_ -= this._questStep4;
			this.target_ = quest_list.item_object_list[0].Value.gameObject;
			this.target_.layer = LayerMask.NameToLayer("GameSystem");
			this.target_.transform.SetLayerAllChildren();
			push(this.target_);
			this.target_.transform.localPosition = new Vector3(0.0f, -3100.0f, -10.0f);
			hit_item_ = this.target_.GetComponent<tk2dUIItem>();
			// Tapping the quest entry itself advances to friend selection.
			hit_item_.OnClick += this._pushButton;
			//チュートリアルのアクセントフレーム
			this._activeAccentFrame(new Vector3(0.0f, 277.0f, -10.0f), new Vector2(650.0f, 200.0f));
			if(param_ == 1)this.openWindow(0.0f, 0.0f, "SelectQuest",false);		//ウィンドウOPEN
			else this.openWindow(0.0f, 0.0f, "SelectQuest2",false);		//ウィンドウOPEN

			// param_ 2 arrives with main_step_ 0 and sub_step_ 1 left by the recursion from
			// _questStep2; setting 1 and 0 makes the quest tap go to main step 2.
			if(param_ == 2)//キャラクター選択が無いときの進行
			{
				this.main_step_=1;
				this.sub_step_=0;
			}
	}
	//===========================
	//フレンド選択
	//===========================
	//!@brief フレンド選択チュートリアルの初め
	private void _friendStep1()
	{
		this.clearAccentFrame();
		state_event_ -=this._friendStep1;
		if(param_ == 1)
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
			hit_item_.OnClick += this._pushButton;
			this.openWindow(0.0f, 0.0f, "DescriptionFriend", true);		//ウィンドウOPEN
		}else
		{
			this._stepFriendSelect();
		}

	}
	//!@brief フレンド選択
	private void _friendStep2()
	{
			// If the player is back on the quest list, the quest-pick sub-step (main 1, sub 2)
			// runs again, and _questStep4 highlights the first quest anew.
			if(MapMain.instance.main_fsm.Fsm.GetSubFsm("QuestSelect").ActiveStateName == "Main")
			{
				main_step_ =1;
				sub_step_ = 2;
				this.state_event_ -=this._friendStep2;
				this._stepQuestSelect();
				return;
			}
			else if(MapMain.instance.main_fsm.Fsm.GetSubFsm("FriendSelect").ActiveStateName != "Main")
			{
				return;
			}
			this.state_event_ -=this._friendStep2;
			GameObject friend_object = GameObject.Find("FriendList");
			FriendList friend_list = friend_object.GetComponent<FriendList>();
			tk2dUIScrollableArea ready_item = friend_object.transform.FindChild("List").GetComponent<tk2dUIScrollableArea>();
			ready_item.enabled = false;
			this.target_ = friend_list.item_object_list[0].Value.gameObject;
			// The first friend's CharacterIcon collider is disabled, while the entry's own
			// tk2dUIItem gets _pushButton.
			BoxCollider2D bc = this.target_.transform.FindChild("CharacterIcon").GetComponent<BoxCollider2D>();
			bc.enabled = false;
			this.target_.layer = LayerMask.NameToLayer("GameSystem");
			this.target_.transform.SetLayerAllChildren();
			push(this.target_);
			this.target_.transform.localPosition = new Vector3(0.0f, -3100.0f, -10.0f);
			hit_item_ = this.target_.GetComponent<tk2dUIItem>();
			hit_item_.OnClick += this._pushButton;
			//チュートリアルのアクセントフレーム
			this._activeAccentFrame(new Vector3(-5.0f, 280.0f, -2.0f), new Vector2(630.0f, 160.0f));
			if(param_==1) this.openWindow(0.0f, 0.0f, "DescriptionFriend", false);		//ウィンドウOPEN
			else if(param_==2)this.openWindow(0.0f, 0.0f, "SelectFriend",false);
	}
	//===========================
	//出撃準備
	//===========================
	//!@brief 出撃準備選択チュートリアルの初め
	private void _sortieStep1()
	{
		// Same fallback as _friendStep2: a return to the quest list restarts from the quest pick.
		if(MapMain.instance.main_fsm.Fsm.GetSubFsm("QuestSelect").ActiveStateName == "Main")
		{
			this.main_step_ = 1;
			this.sub_step_ = 2;
			this.state_event_ -=this._sortieStep1;
			this._stepQuestSelect();

			return;
		}else if(MapMain.instance.main_fsm.Fsm.GetSubFsm("PartySelect").ActiveStateName != "Main")
		{
			return;
		}
		this.state_event_	-= this._sortieStep1;
		GameObject party_object = GameObject.Find("PartySortieButton");
		this.push(party_object);
		party_object.transform.localPosition = new Vector3(180.0f,-3130.0f,-10.0f);
		hit_item_ = party_object.GetComponent<tk2dUIItem>();
		// Removing and re-adding _pushSortie puts the tutorial's _pushButton ahead of it on the
		// same tap, and leaves _pushSortie bound once.
		Action push_sortie = MapMain.instance._pushSortie;
		hit_item_.OnClick -= push_sortie;
		hit_item_.OnClick += this._pushButton;
		hit_item_.OnClick += push_sortie;
		//チュートリアルのアクセントフレーム
		addAccentCircle(178.0f, -326.0f, 100.0f, 100.0f);
		if(param_ == 1) this.openWindow(0.0f, -40.0f, "Sortie", false);		//ウィンドウOPEN
		else this.openWindow(0.0f, -40.0f, "Sortie2", false);		//ウィンドウOPEN
	}
	//!@brief 出撃準備選択解除
	private void _sortieStep2()
	{
		// On ConnectionWait, sub_step_ is reset so _stepSortieSelect re-subscribes _sortieStep1
		// and parks main_step_ at 2, showing the sortie prompt again; when the main FSM reaches
		// End, main_step_ 4 runs _stepEnd directly.
		if(MapMain.instance.main_fsm.Fsm.GetSubFsm("PartySelect").ActiveStateName == "ConnectionWait")
		{
			this.sub_step_ = 0;
			this._stepSortieSelect();
			this.state_event_ -= this._sortieStep2;
		}else if(MapMain.instance.main_fsm.ActiveStateName == "End")
		{
			state_event_ -= this._sortieStep2;
			this.main_step_		= 4;//退避
			_setMainStep();
		}
	}
	//!@brief アクセントフレームの表示コモン処理
	private void _activeAccentFrame(Vector3 in_postion, Vector2 in_scale)
	{
		//チュートリアルのアクセントフレーム
		GameObject frame = TutorialController.getAccentFrameObject();
		TutorialAccentFrame scr = frame.GetComponent<TutorialAccentFrame>();
		// Only x and y of in_postion reach addAccentFrame; the z value is dropped.
		Vector2 pos = new Vector2(in_postion.x, in_postion.y);
		scr.addAccentFrame(pos.x, pos.y, in_scale.x, in_scale.y, 1.0f);
		frame.SetActive(true);
	}
	//!@brief 場所UIリストの調整
	private void _checkPlacePoint()
	{
		if(MapMain.instance.main_fsm.ActiveStateName != "Main") return;
		List<PlacePoint> sortie_place_list = MapMain.instance.field.place_point_list;
		foreach(PlacePoint place_ui in sortie_place_list)
		{
			if(place_ui.place_data.place_id != this.param_) continue;
			place_ui.gameObject.transform.localPosition = new Vector3(-411.0f, -108.0f, -1.0f);
			break;
		}
	}
	//!@brief メッセージを定義
	private string _getMessage(int in_param)
	{
		// For param_ 1 it returns the key for the current place_select_step_ and then increments
		// it: 0, 1 and 2 give SelectPlace, SelectPlace2 and SelectPlace3. param_ 2 gives
		// SelectGround without incrementing; any other value, or a count past 2, leaves
		// string.Empty.
		string return_param = string.Empty;
		switch(in_param)
		{
		case 1:
			switch(this.place_select_step_)
			{
			case 0:
				return_param = "SelectPlace";
				break;
			case 1:
				return_param = "SelectPlace2";
				break;
			case 2:
				return_param = "SelectPlace3";
				break;
			}
			this.place_select_step_++;
			break;
		case 2:
			return_param = "SelectGround";
			break;
		}
		return return_param;
	}
}
}
