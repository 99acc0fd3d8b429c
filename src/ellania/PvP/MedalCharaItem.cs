/*
 * Displays one row of the character tab in the medal exchange list. setItem fills the title,
 * wrapped description, remaining count, required PvP rank and price from a MedalCharaData, and
 * sets the icon from the first prize. A click plays the select sound and sends that data to the
 * PvP event listener as "MedalExChange".
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.PvP {

public class MedalCharaItem : BaseItem<MedalCharaData>
{
	[SerializeField]
	private int height_ = 100;
	/// <summary>
	/// This is the wrap width for _getExplainText. It is used as an integer divisor, so it must be
	/// above zero.
	/// </summary>
	[SerializeField]
	private int text_return_num_ = 14;
	[SerializeField]
	private TextMesh title_text_;
	[SerializeField]
	private TextMesh explain_text_;
	[SerializeField]
	private ItemIcon icon_;
	[SerializeField]
	private TextMesh limit_num_;
	[SerializeField]
	private TextMesh battle_rank_num_;
	[SerializeField]
	private TextMesh price_num_;

	private MedalCharaData medal_data_;

	public override int getHeight ()
	{
		return height_;
	}

	public override void setItem(MedalCharaData in_item)
	{
		medal_data_ = in_item;

		title_text_.text		= medal_data_.title;
		explain_text_.text		= _getExplainText(medal_data_.sales_msg);
		limit_num_.text			= medal_data_.remain_count.ToString();
		battle_rank_num_.text	= medal_data_.pvp_rank.ToString();
		price_num_.text			= medal_data_.price.ToString();

		// Only prize_list[0] is shown, so at least one prize is required. Unlike the ability row,
		// the icon is set without a master-data lookup.
		PrizeData pd		= new PrizeData();
		pd.type				= medal_data_.prize_list[0].type;
		pd.id				= medal_data_.prize_list[0].id;
		pd.num				= medal_data_.prize_list[0].num;
		icon_.setItem(pd);
	}
	
	protected override void  onClick()
	{
		PvPMain pvp_main_ = Singleton<PvPMain>.instance;
		pvp_main_.PlaySeSelect();
		pvp_main_.event_listener.SendMessage("MedalExChange", medal_data_);
	}

	/// <summary>
	/// Strips line breaks, then cuts the text into text_return_num_-character lines. For example,
	/// 20 characters at width 14 give "14 chars\n6 chars". An empty string returns empty.
	/// </summary>
	private string _getExplainText(string in_text)
	{
		string text = in_text;
		string explain_text = string.Empty;

		if (text.IndexOf("\n") >= 0) {
			text = text.Replace("\n", string.Empty);
		}

		int line_count = text.Length / text_return_num_;
		if (text.Length % text_return_num_ != 0) {
			line_count++;
		}

		for (int i = 0; i < line_count; i++)
		{
			int start = text_return_num_ * i;
			if (i >= line_count - 1) {
				explain_text += text.Substring(start);
			}else{
				explain_text += text.Substring(start, text_return_num_);
				explain_text += "\n";
			}
		}

		return explain_text;
	}

	void _adoidanceAOTCompileError()
	{
		var x = new List<KeyValuePair<MedalCharaData, Transform>>();
	}
}

}
