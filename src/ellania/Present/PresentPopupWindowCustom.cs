/*
 * Opens the present popup in the layout configured for a window type. popup_list_ pairs each
 * WindowType with a PopupWindowParameter set up in the inspector. Opening first deactivates every
 * group's parameter object, then applies the first group whose type matches and opens the window
 * with the caller's button bindings. For the Result type, the size, button and title positions are
 * first taken from ReceptionPresentResult using PresentMain's current category count.
 */
namespace ellania.Present
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// プレゼントポップアップウィンドウ汎用処理
	/// </summary>
	public class PresentPopupWindowCustom : PopupWindowCustomBase
	{
#region enum 列挙型
		/// <summary>
		/// ウィンドウタイプ
		/// </summary>
		public enum WindowType
		{
			None,		///< 未定義状態
			Result,		///< 受け取り結果報告用
		}
#endregion enum 列挙型

#region [SerializeField]変数
		[SerializeField]
		private	List<PopupWindowGroup>	popup_list_		= new List<PopupWindowGroup>();
#endregion [SerializeField]変数

#region class 作業用クラス
		/// <summary>
		/// ポップアップウィンドウ関連のグループ
		/// </summary>
		[System.Serializable]
		private class PopupWindowGroup
		{
			public WindowType			window_type_;		///< [列挙型参照]プレゼントポップアップウィンドウ汎用処理
			public PopupWindowParameter	window_parameter_;	///< ポップアップウィンドウパラメータ
		}
#endregion class 作業用クラス

#region 関数
		/// <summary>
		/// ポップアップウィンドウ開く処理
		/// (厳密に言うと非アクティブだった親の子オブジェクトを全てアクティブにしている)
		/// </summary>
		/// <param name="in_window_type">どの種類のポップアップウィンドウを開くか</param>
		/// <param name="in_title">ウィンドウタイトル</param>
		/// <param name="in_message">メッセージ内容</param>
		/// <param name="in_list">ボタン押下時バインド登録</param>
		public void openPopupWindow(WindowType in_window_type, string in_title, string in_message, List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list)
		{
			this._closeWindow();

			foreach(var popup_window_group in this.popup_list_)
			{
				if(popup_window_group.window_type_ == in_window_type)
				{
					// Only Result windows are resized, so PresentMain.getPresentReceiptResult must
					// have set present_category_count before a Result window opens.
					if(popup_window_group.window_type_ == WindowType.Result)
					{
						this._setWindowParameter(popup_window_group.window_parameter_);
					}
					this.setWindowParameter(popup_window_group.window_parameter_, in_title, in_message);
					this.Open(string.Empty, in_list);
					// Stops at the first match. If no group has the requested type, every window
					// stays hidden and nothing opens.
					break;
				}
			}
		}
#endregion 関数

#region 関数(非公開)
		/// <summary>
		/// すべてのウィンドウ非アクティブ化
		/// </summary>
		private void _closeWindow()
		{
			foreach(var popup_window_group in this.popup_list_)
			{
				popup_window_group.window_parameter_.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// ウィンドウパラメーターセット
		/// </summary>
		/// <param name="in_parameter">作業用変数</param>
		private void _setWindowParameter(PopupWindowParameter in_parameter)
		{
			// All three lookups use the same category count. Size, button and title therefore come
			// from the same range entry, or are all zero vectors when no range holds the count.
			in_parameter.popup_window_size	= Singleton<PresentMain>.instance.popup_window_parameter_connecter.reception_present_result.getWindowSize(Singleton<PresentMain>.instance.present_category_count);
			in_parameter.popup_button_position	= Singleton<PresentMain>.instance.popup_window_parameter_connecter.reception_present_result.getButtonPos(Singleton<PresentMain>.instance.present_category_count);
			in_parameter.popup_window_title_position	= Singleton<PresentMain>.instance.popup_window_parameter_connecter.reception_present_result.getTitlePos(Singleton<PresentMain>.instance.present_category_count);
		}
#endregion 関数(非公開)
	}
}
