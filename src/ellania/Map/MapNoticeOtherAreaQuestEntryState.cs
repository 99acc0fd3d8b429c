/*
 * PlayMaker action that, when the result events include NextMap, dims the scene, moves the apuri
 * sprite to point 1, and then announces a quest in another area with a popup. OnUpdate has two
 * phases, chosen by is_popup_end_. Once the move ends with no popup open, it freezes the sprite on
 * an idle frame and opens the popup. After OK or the back key, the sprite turns and moves back to
 * point 0; when that ends it is hidden and the action finishes.
 */
namespace ellania.Map
{
    using System.Collections.Generic;
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapNoticeOtherAreaQuestEntryState : HutongGames.PlayMaker.FsmStateAction
	{
		MapMain map_main_;
		tk2dSpriteAnimator sprite_anim_;
		private bool is_popup_end_ = false;

		public MapNoticeOtherAreaQuestEntryState(){}
		
		public override void OnEnter()
		{
			map_main_ = Singleton<MapMain>.instance;
			// Reset on each entry so a previous run cannot skip the popup phase.
			is_popup_end_ = false;

			if (!isMainQuestOccurredAtOtherArea()) 
			{
				Finish();
				return;
			}

			Singleton<MapMain>. instance.scene_fade.FadeAlphaTo (Constants.kPopupFadeAlpha);
			Singleton<MapMain>. instance.is_notice_fade_active = true;

			Debug.LogWarning (" Next Quest Map Area ID : " + map_main_.field.next_map_area_id);

			map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.SetActive(true);
			// Cached so the animation can be stopped while the popup is open and played again for
			// the move back.
			sprite_anim_ = map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.GetComponent<tk2dSpriteAnimator>();
			map_main_.map_point_move_animation_manager.apuri_move_animation.setPoint (1);
		}
		
		public override void OnUpdate()
		{
			// Both the move animation and any popup must be done before either phase proceeds.
			if (!Singleton<MapMain>.instance.map_popup_window_custom.gameObject.activeSelf && 
			    map_main_.map_point_move_animation_manager.apuri_move_animation.isEnd()) 
			{
				if (is_popup_end_) 
				{
					map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.SetActive(false);
					Finish ();
				}
				else
				{
					sprite_anim_.Stop();
					// ポータルに隠れるためのスプライト
					var portal_apuri = map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.GetComponent<tk2dSprite> ();
					portal_apuri.spriteId = portal_apuri.GetSpriteIdByName ("home_apuri_idle_02");
				
					_openWindow ();
				}
			}
		}

		/// <summary>他エリアクエスト解放時の表示をするWindow作成.</summary>
		private void _openWindow()
		{
			map_main_.android_back_key.back += this._back;

			string l_head_text    = "新たな場所でクエストが発生したよ！";
			var l_list = new List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> >();
			l_list.Add (new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> (PopupWindow.ButtonType.OK, this._pushOkCallBack));
			
			// The text goes in the message slot, with an empty header.
			Singleton<MapMain>.instance.map_popup_window_custom.openPopupWindow(MapPopupWindowCustom.WindowType.NextQuestToOtherArea
				, string.Empty, l_head_text, l_list);

		}

		/// <summary>OKボタンのCallBack.</summary>
		private void _pushOkCallBack(tk2dButton in_source)
		{
			map_main_.android_back_key.back -= this._back;
			map_main_.playSe("select");

			this._leaveApuri ();
			// Set after the move back starts, so the next frame where that move and the popup are
			// both finished takes the first branch.
			is_popup_end_ = true;
		}

		/// <summary>端末の戻るキーで呼び出し.</summary>
		private void _back()
		{
			this._pushOkCallBack(null);
			Singleton<MapMain>.instance.map_popup_window_custom.Close();
		}

		/// <summary>エリア遷移時のアプリの動き.</summary>
		private void _leaveApuri()
		{
			sprite_anim_.Play();
			var l_rotation = map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.transform.localRotation;
			// Euler angles (0, 180, 0) turn the sprite to face the other way for the move back.
			l_rotation.eulerAngles = new Vector3(0,180);
			map_main_.map_point_move_animation_manager.apuri_move_animation.gameObject.transform.localRotation = l_rotation;
			map_main_.map_point_move_animation_manager.apuri_move_animation.setPoint (0);
		}

		private bool isMainQuestOccurredAtOtherArea()
		{
			if (Singleton<MapMain>.instance.result_event_data_list != null) 
			{
				foreach (ResultEventData data in Singleton<MapMain>.instance.result_event_data_list) 
				{
					if (data.type == (int)AreaMap.EventType.NextMap) 
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
