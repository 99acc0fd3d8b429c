using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	/// <summary>
	/// 戦闘装備ページの行き来の管理用.
	/// </summary>
	public class BattlePiecePageUndo
	{
		#region Member Variables
		List<string> page_name_list_ = new List<string>();
		#endregion

		#region Public Method
		public void setPageName( string in_name )
		{
			// A repeated name at the top is skipped, so re-entering the same page does not stack.
			if( page_name_list_.Count >= 1 && page_name_list_[page_name_list_.Count-1] == in_name ){
				return;
			}
			page_name_list_.Add( in_name );
		}

		/// <summary>
		/// Returns the page before the current one and removes both, since the caller pushes it
		/// again on arrival. With fewer than two entries it logs a warning and returns an empty name.
		/// </summary>
		public string getUndoPageName()
		{
			if( page_name_list_.Count <= 1 ){
				Debug.LogWarning("No Undo Page");
				return string.Empty;
			}
			string ret_name = page_name_list_[page_name_list_.Count-2];
			page_name_list_.RemoveAt( page_name_list_.Count-2 );
			page_name_list_.RemoveAt( page_name_list_.Count-1 );
			return ret_name;
		}

		public void reset()
		{
			page_name_list_.Clear();
		}
		#endregion
	}
}
