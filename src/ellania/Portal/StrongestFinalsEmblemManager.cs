/*
 * Switches the header's strongest-finals emblem button between its in-session and off states, and
 * forwards presses to the owning HeaderController. strongestFinalsSession sets the button's
 * BoxCollider2D, its sprite by name and the frame animation object in one call, so these three
 * always change together. In session it also starts the alpha blink effect, and it restarts the UV
 * frame animation only when asked. setOwner must run before a press reaches _push, which calls
 * straight into owner_.
 */
namespace ellania.Portal
{
	using UnityEngine;

	/// <summary>
	/// ヘッダーの強者決定戦終了後エンブレムボタンに対する
	/// スクリプト拡張実装
	/// </summary>
	public class StrongestFinalsEmblemManager : MonoBehaviour
	{
#region [SerializeField]変数
		[SerializeField]
		private tk2dSprite	emblem_button_			= null;	///< 強者決定戦終了後エンブレムボタン

		[SerializeField]
		private tk2dSpriteAlphaAnimation	emblem_button_on_effect_	= null;	///< 強者決定戦終了後エンブレムボタンエフェクト薄→濃.点滅

		[SerializeField]
		private StrongestFinalsEmblemFrameAnimation	emblem_frame_animation_	= null;	///< 強者決定戦終了後エンブレムUVアニメーション
#endregion [SerializeField]変数

#region 変数
		private HeaderController owner_	= null;	///< 作成者

		private const string	session_			= "strongest_BTN_on";	///< 開催期間時の表示スプライト名
		private const string	not_session_		= "strongest_BTN_off";	///< 非開催時の表示スプライト名
#endregion 変数

#region 関数
		/// <summary>
		/// 強者決定戦開催可否処理
		/// </summary>
		/// <param name="in_session">開催中か</param>
		/// <param name="in_play_uv_anim">演出を再生するか</param>
		public void strongestFinalsSession(bool in_session, bool in_play_uv_anim = false)
		{
			// The emblem sprite's object must carry a BoxCollider2D. Its enabled flag lets the
			// button be pressed in session and not outside it.
			var box_collider	= this.emblem_button_.GetComponent<BoxCollider2D>();
			if (in_session == true)
			{
				box_collider.enabled				= true;

				// スプライト名の割り当て、再生
				this.emblem_button_.spriteId		= this.emblem_button_.GetSpriteIdByName(StrongestFinalsEmblemManager.session_);
				this.playEmblemButtonEffect();

				// 演出用UVアニメーション表示、再生
				if (this.emblem_frame_animation_.gameObject.activeSelf == false)
				{
					this.emblem_frame_animation_.gameObject.SetActive(true);
				}

				// Repeated calls with in_play_uv_anim false keep the frame visible without
				// restarting its animation.
				if (in_play_uv_anim == true)
				{
					this.playFrameAnimation();
				}
			}
			else
			{
				box_collider.enabled				= false;

				// スプライト名の割り当て、非表示
				this.emblem_button_.spriteId		= this.emblem_button_.GetSpriteIdByName(StrongestFinalsEmblemManager.not_session_);
				// Hiding the frame object is the only step that undoes the in-session frame state.
				// The off sprite and the disabled collider cover the rest.
				this.emblem_frame_animation_.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 生成者設定
		/// </summary>
		/// <param name="in_owner">生成者</param>
		public void setOwner(HeaderController in_owner)
		{
			this.owner_	= in_owner;
		}
#endregion 関数

#region 関数(非公開)
		/// <summary>
		/// 強者決定戦エンブレムボタンエフェクト再生
		/// (tk2dSpriteAlphaAnimation)
		/// </summary>
		private void playEmblemButtonEffect()
		{
			this.emblem_button_on_effect_.play();
		}

		/// <summary>
		/// 演出用UVアニメーション再生
		/// (StrongestFinalsEmblemFrameAnimation)
		/// </summary>
		private void playFrameAnimation()
		{
			this.emblem_frame_animation_.playAnimation();
		}

		/// <summary>
		/// ヘッダー上の強者決定戦終了後エンブレムボタン押下処理
		/// </summary>
		private void _push()
		{
			this.owner_.PushStrongestFinalsButton();
		}
#endregion 関数(非公開)
	}
}
