/*
 * Shows the result panel and copies the before and after rank, exp, next exp and medal gain from
 * result_data_ into BattleResult, then calls its Init. result_data_ must already be set. The state
 * then waits a fixed 0.8 seconds of frame time before finishing, whatever the animations are
 * doing.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultAchievementSlideInState : HutongGames.PlayMaker.FsmStateAction
	{
		private PvPMain pvp_main_;
		public GameObject active_object_;
		public BattleResult battle_result_;
		public Mission mission_;

		private float time_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			this.active_object_.SetActive( true );

			this.battle_result_.after_exp = this.pvp_main_.result_data_.after.exp;
			this.battle_result_.after_next = this.pvp_main_.result_data_.after.next_exp;
			this.battle_result_.after_rank = this.pvp_main_.result_data_.after.rank;
			this.battle_result_.before_exp = this.pvp_main_.result_data_.before.exp;
			this.battle_result_.before_next = this.pvp_main_.result_data_.before.next_exp;
			this.battle_result_.before_rank = this.pvp_main_.result_data_.before.rank;
			this.battle_result_.get_coin = this.pvp_main_.result_data_.get_medal;

			this.battle_result_.Init();

			this.time_ = 0f;
		}

		public override void OnUpdate()
		{
			this.time_ += Time.deltaTime;

			if( this.time_ >= 0.8f )
			{
				this.Finish();
			}
		}
	}
}
