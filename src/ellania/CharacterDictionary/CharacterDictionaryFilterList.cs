using UnityEngine;

namespace ellania.CharacterDictionary
{
	/// <summary>
	/// Filter row. A click sends filtert_num_ to the album listener.
	/// </summary>
	public class CharacterDictionaryFilterItem : BaseItem<int>
	{
		private int filtert_num_;
		[SerializeField]
		private int height_ = 100;
		public override int getHeight()
		{
			return height_;
		}
		public override void setItem(int in_item)
		{
		}
		protected override void onClick()
		{
			Debug.Log("CharacterDictionaryFilterItem::onClick().");
			// SendMessage finds "_Filter" by name, so renaming that method breaks this without a
			// compile error.
			Singleton<CharacterDictionaryMain>.instance.event_lisnener.SendMessage("_Filter", this.filtert_num_);
		}
	}
	public class CharacterDictionaryFilterList : BaseList<int>
	{
	}
}
