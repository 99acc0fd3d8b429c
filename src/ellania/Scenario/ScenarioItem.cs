/*
 * One pooled row of the scenario list. ScenarioList spawns it, calls setItem with an ItemData and
 * drives its Slider. setItem resets every visual on each call, because pooled rows are reused for
 * different data. Locked rows get the "off" sprite and lose their tween and clickability, while
 * cleared rows show their title. In story mode a "章" or "話" counter is added from the item's
 * index. A click forwards the data through ScenarioLisnerer to ItemData.OnClick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ellania.Scenario
{
/// <summary>
/// 実際にシナリオのリストビュー内に入るスプライト
/// </summary>
public class ScenarioItem : BaseItem<ItemData>
{
	/// <summary>
	/// Row heights indexed by the int value of ItemType; ScenarioList uses the entry for the list's
	/// first item as the spacing of every row.
	/// </summary>
	[SerializeField]
	private List<int> item_height_ = new List<int>(); // ScenarioItemの高さ。

	// ScenarioItemに置いたUI

	[SerializeField]
	private tk2dSprite item_sprite_;

	[SerializeField]
	private TextMesh text_mesh_;

	[SerializeField]
	private tk2dUITweenItem tk2d_tween_;

	[SerializeField]
	private TextMesh story_number_;

	private ItemData item_data_;

	private string select_sprite_name_ = "scenario_BTN_story_common";
	private string not_select_sprite_name_ = "scenario_BTN_story_common_off";

	private Slider slider_;

	/// <summary>
	/// True means the row reacts to clicks; setItem sets it to false only for locked rows.
	/// </summary>
	private bool unselectable_ = true;

	public Slider slider{ get { return slider_; } }
	/// <summary>
	/// Reads the bound data, so it is valid only after setItem; ScenarioList sorts its rows by this
	/// value.
	/// </summary>
	public int index{ get { return item_data_.index_; } }

	/// <summary>
	/// 親から引数の番号のitemTypeの高さを取得する処理
	/// </summary>
	/// <param name="index">Index.</param>
	public int getItemHeight(int index)
	{
		return item_height_[index];
	}

	public override void setItem(ItemData in_item)
	{
		ScenarioMain l_main = Singleton<ScenarioMain>.instance;

		item_data_ = in_item;
		text_mesh_.text = string.Empty;
		story_number_.text = string.Empty;
		// The default title sits 12 units down; the information, pack and single-child section
		// branches below move it to y 0.
		text_mesh_.transform.localPosition = new Vector3 (0, -12, -1);

		if (!item_sprite_.gameObject.activeSelf)
			item_sprite_.gameObject.SetActive(true);

		story_number_.gameObject.SetActive(false);
		unselectable_ = true;
		tk2d_tween_.enabled = true;

		// シナリオの時と話数（{story_no}　{title}）で違いがないのでスプライトの変更だけで対応

		if (item_data_.item_type_ == ItemType.eScenarioType)
			// シナリオ種類
			item_sprite_.SetSprite("scenario_scenario_type_" + item_data_.index_);
		else
		{
			// Non-type rows start with the selectable sprite and switch if locked. Type rows above
			// use the sprite numbered by their index: index 2 gives scenario_scenario_type_2, one
			// of the names ScenarioMain loads in _assetLoad.
			item_sprite_.SetSprite(select_sprite_name_);
			if (!item_data_.is_clear_)
			{
				// ロック状態の物
				item_sprite_.SetSprite(not_select_sprite_name_);
				unselectable_ = false;
				tk2d_tween_.enabled = false; 
				text_mesh_.text = string.Empty;
				if (isStoryItem((int)ScenarioType.eScenario) == true)
				{
					// 本編時の章での数表示だけ対応。
					story_number_.color = Color.gray;
					if (l_main.select_scenario_type != (int)ScenarioType.ePack)
					{
						// 何番目かを表示したいのでindexに1足す
						int l_index = item_data_.index_ + 1;
						// The counter is one-based: index 0 shows "1章" for a section or "1話" for a
						// chapter. Other item types leave the text empty, but the object is still
						// shown.
						switch (item_data_.item_type_)
						{
						case ItemType.eScenarioSection:
							story_number_.text = l_index.ToString() + "章";
							break;
						case ItemType.eScenarioChapter:
							story_number_.text = l_index.ToString() + "話";
							break;
						} 
						story_number_.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// ロック解除済みのもの
				text_mesh_.text = item_data_.title_;
				if (isStoryItem ((int)ScenarioType.eScenario) == true)
				{
					// 本編時の章と話数での数表示だけ対応。
					story_number_.color = Color.white;
					story_number_.gameObject.SetActive(true);
					switch (item_data_.item_type_)
					{
					case ItemType.eScenarioSection:
						// In main-scenario mode, a cleared section with one child hides its
						// counter and centres its title, while ScenarioItemData.OnClick plays that
						// child's drama directly.
						if (item_data_.getChild().Count == 1 && l_main.select_scenario_type == (int)ScenarioType.eScenario)
						{
							story_number_.gameObject.SetActive(false);
							// 本編特別対策
							text_mesh_.transform.localPosition = new Vector3 (0, 0, -1);

						}
						else
							story_number_.text = (item_data_.index_ + 1).ToString() + "章";
						break;
					case ItemType.eScenarioChapter:
						int l_index = item_data_.index_ + 1;
						story_number_.text = l_index.ToString() + "話";
						break;
					}
				}
				else if (isStoryItem ((int)ScenarioType.eInformation))
				{
					// インフォメーション時の処理
					text_mesh_.transform.localPosition = new Vector3 (0, 0, -1);
				}
				else if (isStoryItem ((int)ScenarioType.ePack))
				{
					text_mesh_.transform.localPosition = new Vector3 (0, 0, -1);
				}
			}
		}

	}

	/// <summary>
	/// オーバーライドしても使い道がないので機能を停止
	/// </summary>
	/// <returns>The height.</returns>
	public override int getHeight()
	{
		// Row height comes from getItemHeight instead; this override only logs and returns 0.
		Debug.LogError("Disabled is Function");
		return 0;
	}

	/// <summary>
	/// クリックしたとき、イベントリスナーにitem_data_を渡して
	/// </summary>
	protected override void onClick()
	{
		// 後で処理を制御
		if (unselectable_ != true)
			return;

		// Locked rows have already returned above. The launcher panel is turned off before the
		// data reaches ItemData.OnClick through the listener.
		ScenarioMain l_main = Singleton<ScenarioMain>.instance;

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

		l_main.playSe("select");
		l_main.scenario_lisnerer.scenarioClick(item_data_);
	}

	/// <summary>
	/// シナリオかインフォメーション
	/// </summary>
	/// <returns><c>true</c>, if item was caned, <c>false</c> otherwise.</returns>
	/// <param name="in_scenario_type">In scenario type.</param>
	private bool isStoryItem(int in_scenario_type)
	{
		// True only for non-type rows while the menu's selected scenario type equals the argument;
		// for example, a chapter row in pack mode gives true for ePack and false for eScenario.
		return item_data_.item_type_ != ItemType.eScenarioType && Singleton<ScenarioMain>.instance.select_scenario_type == in_scenario_type ? true : false;
	}

	/// <summary>
	/// slider 取得用
	/// </summary>
	void Awake()
	{
		// Cached once; ScenarioList reaches it through the slider property for every slide call.
		slider_ = GetComponent<Slider>();
	}
}
}
