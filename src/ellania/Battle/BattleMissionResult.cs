/*
 * Runs the mission part of the battle result. Awake fills each mission row from the stored battle
 * information. It also collects the prize of every mission whose is_clear is 0 and which passes
 * MissionUtility.Check now, starts the icon download and hands those prizes to the result window.
 * The caller waits for the row animations and the popup through callbacks, then calls
 * playNewComer. That shows each character prize as a card, one at a time: it loads the card,
 * scales it, shows new_comer_ and waits for a tap that hides it. A load failure opens a retry
 * popup that reloads the same character.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle
{
	public class BattleMissionResult : BattleResultBase
	{
		public delegate void LoadCallback();
		
		/// <summary>
		/// Holds the character being loaded, so PopupCallback can retry with the same id.
		/// </summary>
		private int character_id_ = 0;
		[SerializeField]
		private float card_size_ = 330;
		
		[SerializeField]
		private BattleMissionItem[] mission_item_ = null;

		[SerializeField]
		private BattleResultMissionResult mission_result_ = null;

		[SerializeField]
		private GameObject card_prefab_;
		[SerializeField]
		private GameObject card_root_;
		[SerializeField]
		private GameObject new_comer_;
		
		private CardObject card_object_ = null;
		private tk2dUIItem ui_item_;
		/// <summary>
		/// is_load_end_ is set by _loadSuccess and cleared by _enableEvent once the card is shown.
		/// is_load_failed_ holds IsAssetBundleLoad in its wait until a retry clears it.
		/// </summary>
		private bool is_load_end_ = false;
		private bool is_load_failed_ = false;
		
		/// <summary>
		/// Set by a tap on the current card and cleared by _setNewCard before the next card is
		/// shown.
		/// </summary>
		private bool is_down_ = false;
		private System.Collections.Generic.List<PrizeData> prize_data_list_ = new System.Collections.Generic.List<PrizeData>();
		public void checkMissionClearAnimEnd(BattleResultBase.Callback in_callback)
		{
			StartCoroutine( _checkClearAnimEnd(in_callback));
		}

		private IEnumerator _checkClearAnimEnd(BattleResultBase.Callback in_callback)
		{
			while (true)
			{
				if(_isClearAnimEnd()) {break;}
				
				yield return null;
			}
			
			in_callback();
		}

		public void playNewComer(BattleResultBase.Callback in_callback)
		{
			// Without a character prize, this path calls the callback straight away.
			if( ! _isCheckNewComer()){
				in_callback();
				return;
			}
			
			StartCoroutine( _enableEvent(in_callback));
		}
		public void playMissionResult(BattleResultBase.Callback in_callback)
		{
			mission_result_.playPopupWindow();

			StartCoroutine( _checkEnd(in_callback));
		}
		private IEnumerator _checkEnd(BattleResultBase.Callback in_callback)
		{
			while(true)
			{
				if( mission_result_.isEnd()) {
					break;
				}
				yield return null;
			}

			in_callback();
		}
		private IEnumerator _enableEvent(BattleResultBase.Callback in_callback)
		{
			foreach(PrizeData prize in prize_data_list_)
			{
				// Entries are skipped unless their type passes _isPrizeCharacter, the same test
				// _isCheckNewComer uses to decide whether this runs at all.
				if( ! _isPrizeCharacter(prize.type) ){ continue; }
				
				_setNewCard( prize.id );

				while(true)
				{
					if(is_load_end_)
					{
						card_object_.CardScale(card_size_, ScalePivot.Height);
						_setNewComerEnable(true);
						is_load_end_ = false;
						break;
					}
				
					yield return null;
				}


				// One frame passes between showing the card and watching for its tap.
				yield return null;

				while(true)
				{
					if(is_down_)
					{
						break;
					}
					yield return null;
				}
			}

			in_callback();
		}

		private void Awake()
		{
			_setItem();
		}
		
		private void _setItem()
		{
			BattleScene battle = BattleScene.instance;
			BattleInformation battle_info = GameSystem.instance.game_data.battle_infomation_;
			if(battle_info != null)
			{
				Mission[] mission_data = battle_info.mission;
				// Rows are indexed by mission, so mission_item_ must have at least as many entries
				// as there are missions.
				for(int i = 0;i < mission_data.Length;i ++)
				{
					mission_item_[i].setMission(i, mission_data[i], MissionUtility.Check(mission_data[i], battle_info.party, battle.player_data) );
					
					_setPrizeData(mission_data[i], MissionUtility.Check(mission_data[i], battle_info.party, battle.player_data));
				}
			}
			
			//  報酬アイコンをダウンロードする
			IconManager icon_manager = GameSystem.instance.icon_manager;
			icon_manager.download();

			mission_result_.setItem(prize_data_list_);
		}
		
		private void _setPrizeData(Mission in_mission, bool in_is_clear){
			// A prize is added only when the mission's is_clear is 0 and the check passes now;
			// with any other is_clear value nothing is added.
			if( in_mission.is_clear == 0 ){
				if( in_is_clear ){
					prize_data_list_.Add( in_mission.prize);
				}
			}
		}
	
	private void _setNewCard(int in_character_id)
	{
			GameObject obj = Instantiate(card_prefab_) as GameObject;
			obj.transform.parent = card_root_.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.layer = card_root_.layer;
			ScriptHelper.SetLayerAllChildren( obj.transform, card_root_.layer);
			card_object_ = obj.GetComponent<CardObject>();
			card_object_.card_size = card_size_;
			character_id_ = in_character_id;

			GameSystem.instance.loading.StartShortLoading();
			// Only a failure callback is given here; success is detected by the IsAssetBundleLoad
			// coroutine started at the end of this method.
			card_object_.load(character_id_, null, _loadFaild);


		card_object_.gameObject.AddComponent<BoxCollider2D>();
		BoxCollider2D collider = card_object_.GetComponent<BoxCollider2D>();
		// The collider sets the area in which a tap on the card is detected.
		collider.size = new Vector2(640, 1136);

		card_object_.gameObject.AddComponent<tk2dUIItem>();
		
		ui_item_ = card_object_.GetComponent<tk2dUIItem>();
		ui_item_.OnDown += _down;
		
		is_down_ = false;

		StartCoroutine(IsAssetBundleLoad(_loadSuccess));
	}

	
	private IEnumerator IsAssetBundleLoad(LoadCallback callback = null)
	{
		while(true)
		{
			// Waits until the bundle manager is idle and no failure is pending. After a failure it
			// keeps waiting until the retry clears is_load_failed_.
			if(AssetBundleManager.IsDone && !is_load_failed_){ break; }
			yield return null;
		}
		
		if(callback != null) callback();

	}
	 
	 private void _loadSuccess()
	 {
		 Debug.LogWarning("----- Load Success -----");
		card_object_.loadTexture();
		is_load_end_ = true;
			 
		GameSystem.instance.loading.EndLoading();
	 }
	 
	 private void _loadFaild()
	 {
		 Debug.LogWarning("----- Load Faild -----");
		 is_load_failed_ = true;
		 
		System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		button_list.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));
		
		GameSystem.instance.popup_window.Open("通信エラーが発生しました。",button_list );
	 }
	 
	private void PopupCallback(tk2dButton source)
	{
		is_load_failed_ = false;
		card_object_.load(character_id_, null, _loadFaild);
	}
	 
	private void _setNewComerEnable(bool in_enabled)
	{
		 new_comer_.SetActive(in_enabled);
	}


	private void _down()
	{
		// The handler is removed and the reference cleared, so only one tap counts per card;
		// scaling to 0 hides it.
		ui_item_.OnDown -= _down;
		ui_item_ = null;
		
		card_object_.CardScale(0.0f, ScalePivot.Height);

		_setNewComerEnable(false);

		is_down_ = true;
	}
	


		private bool _isClearAnimEnd()
		{
			foreach(BattleMissionItem mission in mission_item_)
			{
				if(!mission.isEnd()) {return false;}
			}
			
			return true;
		}
		private bool _isCheckNewComer()
		{

			foreach( PrizeData prize in prize_data_list_){
				if( ! _isPrizeCharacter( prize.type) ) {
					continue;
				}
				
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Type values 1 and 2 are the only ones treated as character prizes.
		/// </summary>
		private bool _isPrizeCharacter( int in_type)
		{
			if( in_type == 1 ||
				in_type == 2
			)
			{
				return true;
			}

			return false;
		}
	}
}
