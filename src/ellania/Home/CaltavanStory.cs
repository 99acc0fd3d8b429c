/*
 * PlayMaker state actions for the Caltavan story screen, each taking the HomeMain singleton when
 * it enters. The create action fills the story list with entries whose quest is open, and the
 * finalize action deletes the list. The in and out actions play or reverse the background and move
 * the list and back button to point 1 or point 0. They finish once every movement has ended. The
 * idle action waits for the Android back key and finishes when it is pressed.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ellania.Home
{
	[HutongGames.PlayMaker.ActionCategory("Home/CaltavanStory")]
	public class CaltavanStoryCreateState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;

		public CaltavanStoryCreateState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			home_main_.caltavan_story_list.createItemList(
				createCaltavanStoryDataList()
			);

			// Finishes in the same OnEnter, so the list is built once per entry into this state.
			base.Finish();
		}

		private List<CaltavanStoryData> createCaltavanStoryDataList()
		{
			List<CaltavanStoryData> list = new List<CaltavanStoryData>();

			foreach (CaltavanStoryData data in home_main_.caltavan_data_list)
			{
				// Any nonzero flag is listed, but CaltavanStoryItem counts a row as open only when
				// is_quest_open is exactly 1 and is_area_open is 1.
				if (data.is_quest_open != 0)
					list.Add(data);
			}

			return list;
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home/CaltavanStory")]
	public class CaltavanStoryFinalizeState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;

		public CaltavanStoryFinalizeState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			home_main_.caltavan_story_list.deleteItemList();

			base.Finish();
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home/CaltavanStory")]
	public class CaltavanStoryIdleState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;

		public CaltavanStoryIdleState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			// Subscribed on entry and removed in OnExit, so the back key only finishes this state
			// while it is active.
			home_main_.android_back_key.back += _back;
		}

		public override void OnExit()
		{
			// Relies on home_main_ having been set by OnEnter.
			home_main_.android_back_key.back -= _back;
		}

		private void _back()
		{
			Singleton<ellania.Portal.HomeMain>.instance.playSe("cancel");
			base.Finish();
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home/CaltavanStory")]
	public class CaltavanStoryInState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;

		HomePointMoveAnimationManager point_move_animation_manager_;
		List<PointMoveAnimation> point_move_animation_list_;

		public CaltavanStoryInState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			home_main_.caltavan_story_background.play();

			point_move_animation_list_ = new List<PointMoveAnimation>();
			point_move_animation_manager_ = Singleton<ellania.Portal.HomeMain>.instance.home_point_move_animation_manager;
			point_move_animation_list_.Add(point_move_animation_manager_.caltavan_story_list_move_animation);
			// Point 1 is the shown position and CaltavanStoryOutState moves the same two
			// animations to point 0. Both animations go into the list that _isMoveEnd polls.
			point_move_animation_manager_.caltavan_story_list_move_animation.setPoint(1);
			point_move_animation_list_.Add(point_move_animation_manager_.back_button_move_animation);
			point_move_animation_manager_.back_button_move_animation.setPoint(1);
		}

		public override void OnUpdate()
		{
			// Polled each frame; the state ends only after both movements report isEnd.
			if (_isMoveEnd())
				base.Finish();
		}

		/// <summary>
		/// Returns true only when every animation in the list has ended, and also when the list is
		/// empty.
		/// </summary>
		private bool _isMoveEnd()
		{
			foreach (var animation in point_move_animation_list_)
			{
				if (!animation.isEnd())
					return false;
			}

			return true;
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home/CaltavanStory")]
	public class CaltavanStoryOutState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;

		HomePointMoveAnimationManager point_move_animation_manager_;
		List<PointMoveAnimation> point_move_animation_list_;

		public CaltavanStoryOutState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			home_main_.caltavan_story_background.reverse();

			point_move_animation_list_ = new List<PointMoveAnimation>();
			point_move_animation_manager_ = Singleton<ellania.Portal.HomeMain>.instance.home_point_move_animation_manager;
			point_move_animation_list_.Add(point_move_animation_manager_.caltavan_story_list_move_animation);
			// Point 0 is the position CaltavanStoryInState moves away from.
			point_move_animation_manager_.caltavan_story_list_move_animation.setPoint(0);
			point_move_animation_list_.Add(point_move_animation_manager_.back_button_move_animation);
			point_move_animation_manager_.back_button_move_animation.setPoint(0);
		}

		public override void OnUpdate()
		{
			if (_isMoveEnd())
				base.Finish();
		}

		private bool _isMoveEnd()
		{
			foreach (var animation in point_move_animation_list_)
			{
				if (!animation.isEnd())
					return false;
			}

			return true;
		}
	}
}
