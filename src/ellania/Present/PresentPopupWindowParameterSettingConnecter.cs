namespace ellania.Present
{
	using UnityEngine;

	/// <summary>
	/// ポップアップウィンドウパラメータセット中継クラス
	/// </summary>
	public class PresentPopupWindowParameterSettingConnecter : MonoBehaviour
	{
#region [SerializeField]変数
		/// <summary>
		/// 受付結果メッセージ
		/// </summary>
		[SerializeField]
		private	ReceptionPresentResult		reception_present_result_;
#endregion [SerializeField]変数

#region プロパティ
		/// <summary>
		/// 受付結果総称プロパティ
		/// </summary>
		/// <value>The reception present result.</value>
		public	ReceptionPresentResult reception_present_result
		{
			// Read-only access; the reference is assigned in the inspector only.
			get { return this.reception_present_result_; }
		}
#endregion プロパティ
	}
}
