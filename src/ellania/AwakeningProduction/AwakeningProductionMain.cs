/*
 * Scene controller for the awakening production. On Awake it exits the portal and takes its
 * AwakeningProductionData from the scene parameter. It exposes the card, the status controller,
 * the effects and the BGM calls that PlayMaker states drive. StatusTapWait raises status_tap_wait
 * for whichever state has subscribed.
 */
using UnityEngine;

namespace ellania.AwakeningProduction
{
	public class AwakeningProductionMain : SceneMain<AwakeningProductionMain>
	{
		public event System.Action status_tap_wait;
		
		public ellania.Awakening.AwakeningData awakening_data
		{
			get;
			set;
		}

		public AwakeningProductionData production_data
		{
            get;
            set;
		}
		
		public FadeQuad back_ground_mask_;

		public FadeQuad white_fade_;
		public GameObject xuc_entry_effect_;
		public GameObject light_effect_;
		public GameObject light_line_effect_;


		[SerializeField]
		private CardObject card_object_;

		[SerializeField]
		private MeshRenderer style_icon_;

		[SerializeField]
		private ellania.TrainingAwakeningCommon.ProductionResultController status_;

		public CardObject card_object
		{
			get { return card_object_; }
		}
		
		public ellania.TrainingAwakeningCommon.ProductionResultController status
		{
			get { return status_; }
		}
		
		public void StatusTapWait()
		{
			if(status_tap_wait != null) {
				status_tap_wait();
			}
		}

		public void setResultData()
		{
			// Friendship level and skill level are copied from the after card onto the before
			// card, so both cards given to the result controller agree on those fields.
			production_data.before_card_data.friendship_level = production_data.after_card_data.friendship_level;
			production_data.before_card_data.skill_lv = production_data.after_card_data.skill_lv;
			status_.setSynthesisResultData(production_data.before_card_data, production_data.after_card_data);
		}

		private void Awake()
		{
			GameSystem.portal_manager.Exit();
			object parameter = GameSystem.scene_manager.getParameter();
			if(parameter == null) {
				Debug.LogError("***** SceneParameter is null *****");
				return;
			}else{}
			
			// The exact-type check rejects subclasses. With a wrong or null parameter,
			// production_data stays null.
			if(parameter.GetType() == typeof(AwakeningProductionData)) {
				production_data = parameter as AwakeningProductionData;
			}else{
				Debug.LogError("***** SceneParameter object type is none *****");
			}
		}

		private void OnDestroy()
		{
			card_object_.Dispose();
		}

		public void enableCard(bool is_enable)
		{
			if(card_object_ != null) {
				card_object_.renderer.enabled = is_enable;
			}
			if(style_icon_ != null) {
                style_icon_.renderer.enabled = is_enable;
			}
		}

		#region PlayMaker用
		public void PlayBgm()
		{
			// Plays the first entry of bgm_list_.
			playBgm(bgm_list_[0].name);
		}

		public void StopBgm()
		{
			stopBgm();
		}
		#endregion
	}
}
