/*
 * Wraps LoadWavState with a short loading indicator shown on entry and hidden on exit. OnUpdate
 * runs the base update first, then also finishes the state once 30 seconds have passed.
 */
using UnityEngine;

namespace ellania.State
{
	/**
	 　* WAV読み込み中のローディング表示
	 */
	[HutongGames.PlayMaker.ActionCategory("Menu")]
	public class WavLoadingState : LoadWavState
	{
		private float timer_ = 0.0f;
		private float max_time_ = 30.0f;

		/**
		 * コンストラク
		 */
		public WavLoadingState() {}

		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			base.OnEnter();

			timer_ = 0;

			GameSystem.instance.loading.StartShortLoading();
		}

		/**
		 * 更新
		 */
		public override void OnUpdate()
		{
			base.OnUpdate();

			timer_ += Time.deltaTime;

			if( timer_ >= max_time_ )
			{
				timer_ = 0;
				Finish();
			}
		}

		/**
		 * 終了
		 */
		public override void OnExit()
		{
			GameSystem.instance.loading.EndLoading();
		}
	}
}
