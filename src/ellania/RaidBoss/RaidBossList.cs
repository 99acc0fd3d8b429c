using System.Collections.Generic;
using UnityEngine;

namespace ellania.RaidBoss
{
	/// <summary>
	/// Scrolling list of the raid bosses. ui_item_list holds the touch items of the rows, which
	/// RaidBossMain collects after building the list so that popups can switch them off.
	/// </summary>
	public class RaidBossList : BaseList<RaidBossData>
	{
		private List<tk2dUIItem> ui_item_list_ = new List<tk2dUIItem>();

		public tk2dUIScrollableArea scrollable_area
		{
			get { return scroll_area; }
		}

		public List<tk2dUIItem> ui_item_list
		{
			get { return ui_item_list_; }
		}

		public void setActiveUiItemList(bool in_active)
		{
			foreach (tk2dUIItem ui_item in ui_item_list_)
			{
				ui_item.enabled = in_active;
			}
		}
	}
}
