/*
 * Scene controller for the training result production. It holds inspector references to the
 * production state machine, fades, effects, gauges, popup, character bundle and back-key handler,
 * and exposes each through a read-only property. Awake exits the portal so the header and launcher
 * are hidden, and starts background music. _skip moves the production state machine on by sending
 * it named events.
 */
using UnityEngine;

namespace ellania.Training
{
	public class TrainingProductionMain : SceneMain<TrainingProductionMain>
	{
		//キャラクター
		[SerializeField]
		private ellania.Map.PlayerController player_controller_;

		public enum SkipType
		{
			None,
			BeforeSkip,		//入り前
			AfterSkip		//入り後
		}

		public void setCharacter(int in_character_id)
		{
			player_controller_.setCharacter(in_character_id);
		}

		/// <summary>
		/// Starts at BeforeSkip, so the first skip sends "Skip"; code outside this class sets
		/// AfterSkip through the property.
		/// </summary>
		private SkipType skip_type_ = SkipType.BeforeSkip;
		public SkipType skip_type
		{
			set { skip_type_ = value; }
			get { return skip_type_; }
		}
		
		public TrainingResultData training_data { get; set; }
		
		[SerializeField]
		private PlayMakerFSM production_fsm_;
		
		[SerializeField]
		private FadeQuad black_fade_;
		
		[SerializeField]
		private FadeQuad white_fade_;
		
		[SerializeField]
		private GameObject effect_electric_;
		
		[SerializeField]
		private GameObject effect_ball_;
		
		[SerializeField]
		private GameObject effect_star_;
		
		[SerializeField]
		private GameObject great_success_;
		
		[SerializeField]
		private GameObject normal_success_;
		
		[SerializeField]
		private GameObject exp_object_;
		
		[SerializeField]
		private ExpGauge exp_bar_;
		
		[SerializeField]
		private ExpGauge friend_exp_bar_;
		
		[SerializeField]
		private ellania.TrainingAwakeningCommon.ProductionResultController status_;
		
		[SerializeField]
		private GameObject tap_message_;
		
		[SerializeField]
		private TrainingProductionPopupWindow popup_;
		
		[SerializeField]
		private CharacterAssetBundleController chara_bundle_;
		
		[SerializeField]
		private AndroidBackKey android_back_key_;
		
		public PlayMakerFSM production_fsm { get { return production_fsm_; } }
		public FadeQuad black_fade { get { return black_fade_; } }
		public FadeQuad white_fade { get { return white_fade_; } }
		public GameObject effect_electric { get { return effect_electric_; } }
		public GameObject effect_ball { get { return effect_ball_; } }
		public GameObject effect_star { get { return effect_star_; } }
		public GameObject great_success { get { return great_success_; } }
		public GameObject normal_success { get { return normal_success_; } }
		public GameObject exp_object { get { return exp_object_; } }
		public ExpGauge exp_bar { get { return exp_bar_; } }
		public ExpGauge friend_exp_bar { get { return friend_exp_bar_; } }
		public ellania.TrainingAwakeningCommon.ProductionResultController status { get { return status_; } }
		public GameObject tap_message { get { return tap_message_; } }
		public TrainingProductionPopupWindow popup { get { return popup_; } }
		public CharacterAssetBundleController chara_bundle { get { return chara_bundle_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }

		void Awake()
		{
			// 育成入りに遷移して楽屋を出るので
			GameSystem.portal_manager.Exit();

			playBgm(0);
		}

		private void _skip()
		{
			// BeforeSkip sends "Skip" once and drops to None, so further skips do nothing until
			// AfterSkip is set. AfterSkip sends "Next" on every call; None sends nothing.
			if (skip_type_ == SkipType.BeforeSkip)
			{
		        production_fsm_.SendEvent("Skip");
				skip_type_ = SkipType.None;
			}
			else if (skip_type_ == SkipType.AfterSkip)
			{
				production_fsm_.SendEvent("Next");
			}
		}

	}
}
