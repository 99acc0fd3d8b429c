/*
 * PlayMaker action that shows the chapter clear cut-in when the latest result events include
 * ChapterClear, and finishes at once otherwise. It dims the scene and sets is_notice_fade_active
 * for MapNoticeFadeOutState, then relies on MapNoticeCutInBase's timer to call moveEffect.
 */
namespace ellania.Map
{
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapNoticeChapterClearState : MapNoticeCutInBase
	{
		public MapNoticeChapterClearState(){}
		
		public override void OnEnter()
		{
			if (!isChapterClear ()) 
			{
				Finish();
				return;
			}

			Singleton<MapMain>. instance.is_notice_fade_active = true;
			Singleton<MapMain>.instance.scene_fade.FadeAlphaTo (Constants.kPopupFadeAlpha);

			Singleton<MapMain>.instance.map_point_move_animation_manager.chapter_clear_move_animation.gameObject.SetActive (true);
			Singleton<MapMain>.instance.playSe ("common_chapterclear");

			base.OnEnter ();
		}

        public override void OnUpdate()
        {
	        base.OnUpdate ();

	        // Finishing requires is_effect_animation_ to be false, so the state lasts at least
	        // until moveEffect has run, which is 5 s by default.
	        if (Singleton<MapMain>.instance.map_point_move_animation_manager.chapter_clear_move_animation.isEnd () && !this.is_effect_animation_) 
	        {
				Singleton<MapMain>.instance.map_point_move_animation_manager.chapter_clear_move_animation.gameObject.SetActive (false);
		        Finish ();
	        }
        }

	    public override void moveEffect ()
	    {
			Singleton<MapMain>.instance.map_point_move_animation_manager.chapter_clear_move_animation.setPoint (1);
	    }

	    private bool isChapterClear()
	    {
		    // A missing result list counts as no chapter clear.
		    if (Singleton<MapMain>.instance.result_event_data_list != null) 
		    {
			    foreach (ResultEventData data in Singleton<MapMain>.instance.result_event_data_list) 
			    {
				    if (data.type == (int)AreaMap.EventType.ChapterClear) 
				    {
					    return true;
				    }
			    }
		    }

		    return false;
	    }
	}
}
