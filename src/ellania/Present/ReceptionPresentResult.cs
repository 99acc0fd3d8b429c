/*
 * Picks popup layout values for the result window from a count of result lines. Each inspector
 * entry covers an inclusive range from low_category_count_ to high_category_count_ and holds a
 * window size plus button and title positions. The three getters look up the same entry and each
 * returns one of its values. When no entry's range holds the count, an error is logged and zero
 * vectors are returned.
 */
namespace ellania.Present
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// 受付解析結果
	/// </summary>
	public class ReceptionPresentResult : PopupWindowParameter
	{
		/// <summary>
		/// 受付セット数targetとして、それ以外の数ではエラーを吐くパラメーター
		/// </summary>
		[System.Serializable]
		private class PopupWindowPresentParameter
		{
			/// <summary>
			/// 最低目標セット数
			/// </summary>
			public int low_category_count_;
			
			/// <summary>
			/// 最大目標セット数
			/// </summary>
			public int high_category_count_;

			/// <summary>
			/// ポップアップウィンドウサイズ
			/// </summary>
			public Vector2 window_size_		= Vector2.zero;

			/// <summary>
			/// 決定ボタンの座標
			/// </summary>
			public Vector3 button_pos_		= Vector3.zero;
			
			/// <summary>
			/// タイトルの座標
			/// </summary>
			public Vector3 title_pos_		= Vector3.zero;
		}

#region [SerializeField]変数
		/// <summary>
		/// ポップアップウィンドウパラメータ群
		/// </summary>
		[SerializeField]
		private	List<PopupWindowPresentParameter>	variable_window_parameter_		= new List<PopupWindowPresentParameter>();
#endregion [SerializeField]変数

#region 関数
		/// <summary>
		/// ウィンドウサイズゲッター
		/// </summary>
		/// <returns>指定のオブジェクトが存在すればそれを返し、しなければゼロ座標を返す</returns>
		/// <param name="in_present_category_count">現在のカテゴリ数</param>
		public Vector2 getWindowSize(int in_present_category_count)
		{
			var popup_window_param	= this._getParameter(in_present_category_count);
			if(popup_window_param == null)
			{
				// Callers assign this result without checking it, so the window gets a zero size
				// when no range fits.
				return Vector2.zero;
			}
			
			return popup_window_param.window_size_;
		}
		/// <summary>
		/// 決定ボタンポジションゲッター
		/// </summary>
		/// <returns>指定のオブジェクトが存在すればそれを返し、しなければゼロ座標を返す</returns>
		/// <param name="in_present_category_count">現在のカテゴリ数</param>
		public Vector3 getButtonPos(int in_present_category_count)
		{
			var popup_window_param	= this._getParameter(in_present_category_count);
			if(popup_window_param == null)
			{
				return Vector3.zero;
			}

			return popup_window_param.button_pos_;
		}
		/// <summary>
		/// ウィンドウタイトルポジションゲッター
		/// </summary>
		/// <returns>指定のオブジェクトが存在すればそれを返し、しなければゼロ座標を返す</returns>
		/// <param name="in_present_category_count">現在のカテゴリ数</param>
		public Vector3 getTitlePos(int in_present_category_count)
		{
			var popup_window_param	= this._getParameter(in_present_category_count);
			if(popup_window_param == null)
			{
				return Vector3.zero;
			}

			return popup_window_param.title_pos_;
		}
#endregion 関数

#region 関数(非公開)
		/// <summary>
		/// パラメーターゲッター
		/// </summary>
		/// <returns>指定のオブジェクトか、なければNULL 無ければログを吐く</returns>
		/// <param name="in_present_category_count">現在のカテゴリ数</param>
		private PopupWindowPresentParameter _getParameter(int in_present_category_count)
		{
			foreach(var window_parameter in this.variable_window_parameter_)
			{
				// Entries are checked in list order, so with overlapping ranges the earlier one
				// wins. Example with ranges 1–3 and 4–8: a count of 5 returns the second entry,
				// while 0 or 9 matches none.
				if(in_present_category_count >= window_parameter.low_category_count_ &&
				   in_present_category_count <= window_parameter.high_category_count_)
				{
					return window_parameter;
				}
			}
			// Logged on every miss, and each getter call repeats the lookup. One resize with no
			// matching range therefore logs three times.
			Debug.LogError(" in_present_category_count out of range ");
			return null;
		}
#endregion 関数(非公開)
	}
}
