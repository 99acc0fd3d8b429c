/*
 * Plays a rank-up celebration in two phases chosen by state_ in OnUpdate. In phase 0 the rank-up
 * effects show for two seconds. In phase 1 a reward popup scales in over a half-dimmed mask. Go is
 * subscribed only when the popup appears, so earlier taps have no effect here. Go fades the mask
 * out, reverses the scale animation and sets end_. The state finishes once both have completed.
 * OnExit slides the header elements back in, hides the panel and unsubscribes.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultAchievementRankUpBonusState : HutongGames.PlayMaker.FsmStateAction
	{
		private PvPMain pvp_main_;
		private int state_;

		public GameObject active_object_;
		public GameObject rank_up_effect_;
		public GameObject rank_up_bg_effect_;
		public float timer_;

		public GameObject popup_;
		public ScaleAnimation scale_anime_;
		public ItemIcon icon_;
		public TextMesh icon_name_;

		private bool end_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			this.active_object_.SetActive( true );

			this.SetEffect();
		}

		public override void OnExit()
		{
			this.pvp_main_.back_button_trans_anime_.play();
			this.pvp_main_.title_trans_anime_.play();
			this.pvp_main_.medal_trans_anime_.play();

			this.active_object_.SetActive( false );

			this.pvp_main_.event_listener.go -= this.Go;
		}

		public override void OnUpdate()
		{
			switch( this.state_ )
			{
			case 0:	this.UpdateEffect();	break;
			case 1:	this.UpdatePopup();		break;
			}
		}

		private void SetEffect()
		{
			this.state_ = 0;

			this.rank_up_effect_.SetActive( true );
			this.rank_up_bg_effect_.SetActive( true );

			timer_ = 0f;
		}

		private void UpdateEffect()
		{
			timer_ += Time.deltaTime;

			// The timer adds up deltaTime each frame. Once it reaches 2.0 seconds, the state
			// switches to the popup.
			if( timer_ >= 2.0f )
			{
				this.SetPopup();
			}
		}

		private void SetPopup()
		{
			this.state_ = 1;

			this.rank_up_effect_.SetActive( false );
			this.rank_up_bg_effect_.SetActive( false );
			this.popup_.SetActive( true );

			//報酬0000日本語名 XXXX個 取得

			string name = string.Empty;
			// Copies the server reward into a PrizeData so the icon and the label read the same
			// id, count and type.
			PrizeData prize_data = new PrizeData();
			prize_data.id = pvp_main_.result_data_.reward.id;
			prize_data.num = pvp_main_.result_data_.reward.num;
			prize_data.type = pvp_main_.result_data_.reward.type;
			// Only the reward types below get a label. Any other type leaves the label empty.
			switch(prize_data.type)
			{
			case GameDef.PRIZE_TYPE_CHARACTER:
				name = GameSystem.master_storage.getCharacter(prize_data.id).name;
				break;
			case GameDef.PRIZE_TYPE_CHARACTER_GROWTH:
				name = GameSystem.master_storage.getCharacter(prize_data.id).name;
				break;
			case GameDef.PRIZE_TYPE_BATTLEPIECE:
				name = GameSystem.master_storage.getBattlepiece(prize_data.id).name;
				break;
			case GameDef.PRIZE_TYPE_ABILITY:
				name = GameSystem.master_storage.getAbility(prize_data.id).name;
				break;
			case GameDef.PRIZE_TYPE_ITEM:
				// Item names that begin with the given text show the count first, for example "3
				// name". Other items show "name 3 個".
				if(GameSystem.master_storage.getItem(prize_data.id).name.IndexOf("グレン") == 0)
				{
					name = string.Empty + prize_data.num + " " + GameSystem.master_storage.getItem(prize_data.id).name;
				}
				else
				{
					name = GameSystem.master_storage.getItem(prize_data.id).name + " " + prize_data.num + " 個";
				}
				break;
			case GameDef.PRIZE_TYPE_CP:
				name = "マリアピース " + prize_data.num + " 個";
				break;
			case GameDef.PRIZE_TYPE_GOLD:
				name = string.Empty + prize_data.num + " グレン";
				break;
			}

			this.icon_.setItem(prize_data);
			this.icon_name_.text = name;

			this.pvp_main_.popup_mask_.FadeAlphaTo( 0.5f );
			this.scale_anime_.play();

			// end_ is cleared before Go is subscribed, so the popup cannot close until a tap
			// arrives.
			this.end_ = false;
			this.pvp_main_.event_listener.go += this.Go;
		}

		private void UpdatePopup()
		{
			if( this.IsEnd() )
			{
				this.Finish();
			}
		}

		/// <summary>
		/// Returns true only after Go has run and both the mask fade and the reversed scale
		/// animation have ended.
		/// </summary>
		private bool IsEnd()
		{
			if( this.pvp_main_.popup_mask_.is_fadeing )
			{
				return false;
			}

			if( !this.scale_anime_.isEnd() )
			{
				return false;
			}

			return this.end_;
		}

		public void Go()
		{
			this.pvp_main_.popup_mask_.FadeAlphaTo( 0f );
			this.scale_anime_.reverse();
			this.end_ = true;
		}
	}
}
