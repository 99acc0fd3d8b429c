/*
 * Holds the friend ID typed into the search box and shows it in a text mesh. setSearchID keeps the
 * parsed int, the displayed text and the shared input string in step.
 */
using UnityEngine;

namespace ellania.Friend
{
	public class SearchIDTop : MonoBehaviour
	{
		[SerializeField]
		private TextMesh search_id_text_ = null;
		//=====================================================================
		//public member function :

		public SearchInputID input_id
		{
			get
			{
				return input_id_;
			}
		}
		public TextMesh search_id_text
		{
			get
			{
				return search_id_text_;
			}
		}

		public int search_id
		{
			get
			{
				return search_id_;
			}
		}

		/// <summary>
		/// A non-number shows the last valid ID, or a blank if none was set. -1 shows a blank
		/// without storing it. Any other number is stored. For example, "abc" after 123 shows
		/// "123", and "0045" shows and stores 45.
		/// </summary>
		public void setSearchID( string in_search_id_ )
		{
			int number = 0;
			string msg = string.Empty;

			if( !int.TryParse( in_search_id_, out number ) )
			{
				if( search_id_ != -1 )
				{
					msg = search_id_.ToString();
				}
				else
				{
					msg = string.Empty;
				}
			}
			else if( number == -1 )
			{
				msg = string.Empty;
			}
			else
			{
				msg = number.ToString ();
				search_id_ = number;
			}

			search_id_text_.text = msg;
			input_id_.input_search_id_ = msg;
		}
		//=====================================================================
		//member variable :
		private int search_id_ = -1;

		/// <summary>
		/// It gets the same text as the display, so it mirrors search_id_text_.
		/// </summary>
		private SearchInputID input_id_ = new SearchInputID (); // IDの入力文字列のため一時保存
	}
}
