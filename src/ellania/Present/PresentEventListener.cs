/*
 * Turns Unity messages into C# events. Each private method is reached by name, as
 * PresentItem.onClick does with SendMessage("_different", data). Each one raises its event only
 * when a handler has subscribed, so an unhandled message does nothing.
 */
namespace ellania.Present
{
	using System;
	using UnityEngine;

	/// <summary>
	/// プレゼントイベントリスナー
	/// </summary>
	public class PresentEventListener : MonoBehaviour
	{
		/// イベントハンドラーは動的に登録しなければ呼ばれない
		public event Action	back;			///< 戻るイベントリスナー
		public event Action	lumping;		///< 一括受け取りイベントリスナー
		public event Action	limitation;		///< 上限受け取りイベントリスナー
		public event DifferentEventHandler	different;	///< 個別受け取りイベントリスナー

		private void _back()
		{
			if(this.back != null) {
				this.back();
			}
		}

		private void _lumping()
		{
			if(this.lumping != null) {
				this.lumping();
			}
		}

		private void _limitation()
		{
			if(this.limitation != null) {
				this.limitation();
			}
		}

		private void _different(PresentData in_data)
		{
			if(this.different != null) {
				this.different(in_data);
			}
		}
	}
}
