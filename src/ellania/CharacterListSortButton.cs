/*
 * Shows the label of the current sort type; the index must follow the order of sort_list_ in
 * CharacterListHolder.
 */
using UnityEngine;

namespace ellania
{
	public class CharacterListSortButton : MonoBehaviour
	{
		[SerializeField] private TextMesh sort_text_ = null ;

		private string[] sort_string_ = new string[] {
			"入手順" ,
			"クラス" ,
			"レベル" ,
			"HP" ,
			"攻撃力" ,
			"防御力" ,
			"回復力" ,
			"コスト" ,
			"レアリティ"
		} ;

		public void setSortText( int in_sort_type ) {
			sort_text_.text = sort_string_[in_sort_type] ;
		}
	}
}
