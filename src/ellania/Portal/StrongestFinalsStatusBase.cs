/*
 * Holds the status sprite that derived displays such as StrongestFinalsPlayerEntryStatus draw
 * into. At Start it logs an error and disables this component when the sprite was not assigned in
 * the inspector.
 */
namespace ellania.Portal
{
	using UnityEngine;

	/// <summary>
	/// 強者決定戦表示ステータスベースクラス
	/// </summary>
	public class StrongestFinalsStatusBase : MonoBehaviour
	{
#region [SerializeField]変数
		/// <summary>
		/// ステータススプライト
		/// </summary>
		[SerializeField]
		protected	tk2dSprite	status_sprite_	= null;
#endregion [SerializeField]変数

#region 関数(MonoBehaviourメソッド)
		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Start()
		{
			// StatusSpriteが未設定状態ならエラー表示後アクティブを落とす
			if(this.status_sprite_ == null)
			{
				Debug.LogError("status_sprite_ is Null!!");
				this.enabled		= false;
			}

		}
#endregion 関数(MonoBehaviourメソッド)
	}
}
