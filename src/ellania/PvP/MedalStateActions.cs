/*
 * Holds the PlayMaker states of the medal shop screen. MedalMainState switches among three tabs
 * and keeps the chosen one on PvPMain so it is restored on the next entry. On an exchange request
 * it checks medals, remaining stock and PvP rank, then either fires "ExChange" or stores an error
 * text and fires "Error". MedalPopupState shows that stored text, and the slide states handle
 * entering and leaving the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP {
// メダルのメイン画面ステート
[ActionCategory("PvP")]
public class MedalMainState : FsmStateAction
{
	private PvPMain pvp_main_;
	public GameObject active_object_;
	public FadeQuad mask_;
	/// <summary>
	/// medal_tab_, medal_list_ and medal_collider_ are indexed by tab: 0 is character, 1 is ability
	/// and 2 is other.
	/// </summary>
	public tk2dSprite[] medal_tab_;
	public GameObject[] medal_list_;
	public BoxCollider2D[] medal_collider_;

	public ItemIcon popup_item_icon_;
	public TextMesh popup_item_name_;
	public TextMesh popup_item_explain;
	public TextMesh popup_item_num_;
	public TextMesh popup_item_question_;
	
	public override void OnEnter()
	{
		pvp_main_ = Singleton<PvPMain>.instance;

		mask_.FadeAlphaTo(0.5f);

		// Reopens the tab that was selected when the screen was last left.
		SetMedal(pvp_main_.medal_tab_index_);
		
		pvp_main_.android_back_key.back += Back;
		pvp_main_.event_listener.back += Back;
		pvp_main_.event_listener.medal_chara_tab += CharaTab;
		pvp_main_.event_listener.medal_ability_tab += AbilityTab;
		pvp_main_.event_listener.medal_other_tab += OtherTab;
		pvp_main_.event_listener.medal_exchange += MedalExChange;

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
	}

	public override void OnExit()
	{
		pvp_main_.android_back_key.back -= Back;
		pvp_main_.event_listener.back -= Back;
		pvp_main_.event_listener.medal_chara_tab -= CharaTab;
		pvp_main_.event_listener.medal_ability_tab -= AbilityTab;
		pvp_main_.event_listener.medal_other_tab -= OtherTab;
		pvp_main_.event_listener.medal_exchange -= MedalExChange;
	}

	private void Back()
	{
		pvp_main_.PlaySeCancel();
		base.Fsm.Event("Back");
	}
	
	/// <summary>
	/// Re-enables every tab collider, then disables the selected one, so pressing the current tab
	/// again does nothing. The ability and other handlers do the same for indexes 1 and 2.
	/// </summary>
	private void CharaTab()
	{
		int tab_index = 0;

		// コライダー調整
		for (int i = 0; i < medal_collider_.Length; i++)
		{
			medal_collider_[i].enabled = true;
		}
		medal_collider_[tab_index].enabled = false;

		pvp_main_.PlaySeSelect();

		SetMedal(tab_index);
	}

	private void AbilityTab()
	{
		int tab_index = 1;
		
		// コライダー調整
		for (int i = 0; i < medal_collider_.Length; i++)
		{
			medal_collider_[i].enabled = true;
		}
		medal_collider_[tab_index].enabled = false;
		
		pvp_main_.PlaySeSelect();
		
		SetMedal(tab_index);
	}

	private void OtherTab()
	{
		int tab_index = 2;
        
		// コライダー調整
		for (int i = 0; i < medal_collider_.Length; i++)
		{
			medal_collider_[i].enabled = true;
		}
		medal_collider_[tab_index].enabled = false;
        
		pvp_main_.PlaySeSelect();
        
		SetMedal(tab_index);
	}

	/// <summary>
	/// The index is stored before the visuals are updated, so OnEnter can restore this tab later.
	/// </summary>
	private void SetMedal(int tab)
	{
		pvp_main_.medal_tab_index_ = tab;
		SetMedalTab(tab);
		SetMedalList(tab);
	}

	/// <summary>
	/// The selected tab uses the base sprite name and the others use the "_off" variant. For
	/// example, tab 1 gives PvP_BTN_chara_off, PvP_BTN_ability and PvP_BTN_others_off. medal_tab_
	/// may hold at most three entries.
	/// </summary>
	private void SetMedalTab(int tab)
	{
		string[] tabName = new string[] {
			"PvP_BTN_chara",
			"PvP_BTN_ability",
			"PvP_BTN_others"
		};
		
		for (int i = 0; i < medal_tab_.Length; i++)
		{
			bool is_data_ok = (i == tab);
			string sprite_title = tabName[i];
			if (!is_data_ok) sprite_title += "_off";
			medal_tab_[i].spriteId = medal_tab_[i].GetSpriteIdByName(sprite_title);
		}
	}
	
	/// <summary>
	/// Only the list whose index equals tab stays active.
	/// </summary>
	private void SetMedalList(int tab)
	{
		for (int i = 0; i < medal_list_.Length; i++)
		{
			bool is_data_ok = (i == tab);
			medal_list_[i].SetActive(is_data_ok);
		}
	}

	/// <summary>
	/// All three checks run first. Only when all pass is the id stored and the confirm popup
	/// filled.
	/// </summary>
	private void MedalExChange(MedalShopLineupData data)
	{
		Debug.Log("MedalExChange " + data.medal_shop_id);

		// データが足りているかチェック
		// ゴールドメダルの所持数
		bool need_medal = this.IsNeedMedal(data);
		// 交換数が残っているか
		bool need_remain_count = this.IsNeedRemainCount(data);
		// ランクが足りているか
		bool need_pvp_rank = this.IsNeedPvpRank(data);

		string error_text = string.Empty;

		// The launcher panel is disabled in both outcomes. MedalPopupState.OnExit turns it back on
		// after an error.
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		if (need_medal && need_remain_count && need_pvp_rank)
		{
			pvp_main_.medal_shop_id_ = data.medal_shop_id;

			popup_item_icon_.setItem(data.prize_list[0]);
			popup_item_name_.text = data.title;
			popup_item_explain.text = getExplainText(data.sales_msg);
			popup_item_num_.text = data.remain_count.ToString ();
			popup_item_question_.text = "ゴールドメダル" + data.price + "個と交換しますか？";

			base.Fsm.Event("ExChange");
		}else{
			// Only the first failing check is reported, in the order medals, stock, rank. For
			// example, too few medals and no stock shows only the medal message.
			if(!need_medal)
			{
				error_text = "ゴールドメダルが足りません。";
			}else if(!need_remain_count)
			{
				error_text = "交換可能数が足りません。";
			}else if(!need_pvp_rank)
			{
				error_text = "対戦ＲＡＮＫが足りません。";
			}
			pvp_main_.medal_error_text_ = error_text;
			base.Fsm.Event("Error");
		}
	}

	// 交換するメダルが足りているかチェック
	private bool IsNeedMedal(MedalShopLineupData data)
	{
		// Equality passes: a price of 30 with 30 medals owned is enough.
		if (data.price <= pvp_main_.menu_data_.medal_num) {
			return true;
		}

		return false;
	}

	// 交換数が足りているかチェック
	private bool IsNeedRemainCount(MedalShopLineupData data)
	{
		// Stock of zero or below fails.
		if (data.remain_count > 0) {
			return true;
		}
		
		return false;
	}

	// ランクが足りているかチェック
	private bool IsNeedPvpRank(MedalShopLineupData data)
	{
		// A required rank equal to or below the player's rank passes.
		if (data.pvp_rank <= pvp_main_.menu_data_.pvp_data.rank) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Wraps like the row items but at a fixed 18 characters per line. For example, 40 characters
	/// give lines of 18, 18 and 4.
	/// </summary>
	private string getExplainText(string in_text)
	{
		int text_return_num = 18;
		string text = in_text;
		string explain_text = string.Empty;
		
		if (text.IndexOf("\n") >= 0)
		{
			text = text.Replace("\n", string.Empty);
		}

		int line_count = text.Length / text_return_num;
		if (text.Length % text_return_num != 0)
		{
			line_count++;
		}

		for (int i = 0; i < line_count; i++)
		{
			int start = text_return_num * i;
			
			if (i >= line_count - 1)
			{
				explain_text += text.Substring(start);
			}
			else
			{
				explain_text += text.Substring(start, text_return_num);
				explain_text += "\n";
			}
		}
		
		return explain_text;
	}
}

// 交換のエラーステート
[ActionCategory("PvP")]
public class MedalPopupState : FsmStateAction
{
	private PvPMain pvp_main_;
	public FadeQuad fade_;

	public override void OnEnter()
	{
		// The fade quad is moved to z -9 and faded before the popup opens.
		fade_.transform.localPosition = new Vector3(0f, 0f, -9f);
		fade_.FadeAlphaTo(0.5f, 0.5f);

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

		pvp_main_ = Singleton<PvPMain>.instance;

		// This text was stored by MedalMainState.MedalExChange just before it fired "Error".
		PopupOpen(pvp_main_.medal_error_text_);

		pvp_main_.android_back_key.back += Back;
	}

	public override void OnExit()
	{
		// フェードインじゃないと戻らない
		fade_.Fadein(0.5f);
		
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		pvp_main_.android_back_key.back -= Back;
	}

	private void PopupOpen(string in_message)
	{
		var list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
		GameSystem.instance.popup_window.Open(in_message, list);
	}

	private void _pushCallback(tk2dButton in_source)
	{
		// SE
		pvp_main_.PlaySeSelect();
		// Finishing ends the state, and OnExit then fades in and re-enables the launcher panel.
		base.Finish();
	}

	private void Back()
	{
		// SE
		pvp_main_.PlaySeSelect();

		// 閉じてポップアップ
		GameSystem.instance.popup_window.Close();
		// The back key closes the popup itself, because the popup's own button was not used.
		base.Finish();
	}
}

// メダル出現ステート
[ActionCategory("PvP")]
public class MedalSlideInState : FsmStateAction
{
	protected PvPMain pvp_main_;

	public override void OnEnter ()
	{
		pvp_main_ = Singleton<PvPMain>.instance;
		pvp_main_.back_button_trans_anime_.play();
	}

	public override void OnUpdate()
	{
		if(this.IsEnd())
		{
			base.Finish();
		}
	}

	/// <summary>
	/// This always returns true, so the state finishes on its first update.
	/// </summary>
	protected bool IsEnd()
	{
		return true;
	}
}

// メダル退場ステート
[ActionCategory("PvP")]
public class MedalSlideOutState : MedalSlideInState
{
	public GameObject active_object_;

	/// <summary>
	/// This OnEnter only caches the instance and does not play the back button animation.
	/// </summary>
	public override void OnEnter ()
	{
		pvp_main_ = Singleton<PvPMain>.instance;
	}

	public override void OnExit()
	{
		active_object_.SetActive(false);
		// Leaving the state hides the screen and deletes the medal lists.
		pvp_main_.DeleteMedalList();
	}

	public override void OnUpdate()
	{
		if(this.IsEnd())
		{
			base.Finish();
		}
	}
}

}
