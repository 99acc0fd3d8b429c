/*
 * When the button is pushed, copies a labelled line followed by the transfer ID shown on the top
 * screen to the clipboard through ClipBoard.ExportString.
 */
using UnityEngine;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎID コピーボタン
	/// </summary>
	public class InheritingIDCopyButton : MonoBehaviour
	{
		ClipBoard clip_board_ = new ClipBoard();

		private void _push()
		{
			clip_board_.ExportString( _setText() );
		}

		private string _setText()
		{
			string str = string.Empty;
			str = "ザクセスヘブン引き継ぎID : \n";
			str = str + Singleton<InheritingDataMain>.instance.inheriting_top.take_over_id_text;
			return str;
		}
	}
}
