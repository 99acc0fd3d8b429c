/*
 * PlayMaker FSM actions for an episode intro, each holding an inspector-assigned controller whose
 * system object owns the sprites, fade curve and fade. The init action exits the portal and
 * validates the scene parameter before handing it to the controller. The two fade-in actions
 * sample the shared fade curve by accumulated seconds, tint their sprites white with that alpha,
 * and finish once alpha reaches 1. The fade-out action starts a 0.3 second fade and finishes when
 * the fade stops running. The end action leaves the scene using the next scene name and drama data
 * stored on the controller.
 */
using UnityEngine;

namespace ellania.EpisodeProduction
{
	[HutongGames.PlayMaker.ActionCategoryAttribute("EpisodeProduction")]
	public class EpisodeProductionInitState : HutongGames.PlayMaker.FsmStateAction
	{
        public EpisodeProductionController episode_production_controller_;

		public override void OnEnter ()
		{
			base.OnEnter ();

			GameSystem.portal_manager.Exit();

			object param = GameSystem.scene_manager.getParameter();
            
			// The type must match exactly, so a subclass of EpisodeProductionData is rejected; on
			// failure the action returns without Finish, so the FSM stays in this state.
			if (null == param || typeof(EpisodeProductionData) != param.GetType())
			{
				Debug.LogError("***** EpisodeTitleData is null or DataType is not EpisodeTitleData *****");
				return;
			}

            EpisodeProductionData episode_production_data = param as EpisodeProductionData;

            episode_production_controller_.StartEpisodeProduction(episode_production_data);

            Finish();
		}
	}

	[HutongGames.PlayMaker.ActionCategoryAttribute("EpisodeProduction")]
	public class EpisodeProductionLogoFadeInState : HutongGames.PlayMaker.FsmStateAction
	{
		public EpisodeProductionController episode_production_controller_;

		private float timer_ = 0;

		public override void OnUpdate ()
		{
			base.OnEnter ();

			// timer_ is only ever increased, so it holds the seconds since this action's first
			// update; at 60 fps it grows by about 0.0167 per frame.
			timer_ += Time.deltaTime;

            float alpha = episode_production_controller_.episode_production_system.fade_curve.Evaluate(timer_);

            episode_production_controller_.episode_production_system.caltavan_logo_sprite.color = new Color(1, 1, 1, alpha);
            episode_production_controller_.episode_production_system.part.color = new Color(1, 1, 1, alpha);

            // Finishing depends on the curve reaching 1; a curve that peaks below 1 keeps this
            // state running forever.
            if (alpha >= 1)
            {
                Finish();
            }
		}
	}

    [HutongGames.PlayMaker.ActionCategoryAttribute("EpisodeProduction")]
    public class EpisodeProductionTitleFadeIn : HutongGames.PlayMaker.FsmStateAction
    {
        public EpisodeProductionController episode_production_controller_;

        private float timer_ = 0;

        public override void OnUpdate()
        {
            timer_ += Time.deltaTime;

            float alpha = episode_production_controller_.episode_production_system.fade_curve.Evaluate(timer_);
            
            episode_production_controller_.episode_production_system.episode_title.color = new Color(1, 1, 1, alpha);
            episode_production_controller_.episode_production_system.episode_number.color = new Color(1, 1, 1, alpha);

            // Same rule as the logo fade: the title and episode number stay in this state until
            // the curve reaches 1.
            if (alpha >= 1)
            {
                Finish();
            }
        }
    }

    [HutongGames.PlayMaker.ActionCategoryAttribute("EpisodeProduction")]
    public class EpisodeProductionFadeOutState : HutongGames.PlayMaker.FsmStateAction
    {
        public EpisodeProductionController episode_production_controller_;

        public override void OnEnter()
        {
			base.OnEnter ();

            episode_production_controller_.episode_production_system.fade.Fadeout(0.3f);
        }

        public override void OnUpdate()
        {
            // Polled each frame because Fadeout is started in OnEnter and only reports progress
            // through is_fadeing.
            if (!episode_production_controller_.episode_production_system.fade.is_fadeing)
			{
                Finish();
            }
        }
    }

    [HutongGames.PlayMaker.ActionCategoryAttribute("EpisodeProduction")]
    public class EpisodeProductionEndState : HutongGames.PlayMaker.FsmStateAction
    {
        public EpisodeProductionController episode_production_controller_;

        public override void OnEnter()
        {
			// Battle is registered through setNextScene before the switch; the scene change itself
			// passes the episode's drama data as the parameter of the scene named in the episode
			// data.
			GameSystem.scene_manager.setNextScene("Battle", null);
            GameSystem.scene_manager.setScene(episode_production_controller_.episode_production_data.next_scene_name_, episode_production_controller_.episode_production_data.drama_data_);
        }
    }
}
