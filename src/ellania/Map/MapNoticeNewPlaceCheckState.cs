//----------------------------------
// @brief: マップシーンの新マップ解禁・実況表示ステート
//----------------------------------
namespace ellania.Map
{
	using UnityEngine;
	
	/// <summary>
	/// 新マップ解禁・実況通知表示ステート
	/// </summary>
	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapNoticeNewPlaceCheckState : HutongGames.PlayMaker.FsmStateAction
	{
		public MapNoticeNewPlaceCheckState(){}
		
		public override void OnEnter()
		{
			// When the field reports no newly opened place, the notice is skipped and the action
			// finishes at once.
			if (!Singleton<MapMain>.instance.field.isNewPlace()) 
			{
				Finish();
				return;
			}
			
			Singleton<MapMain>.instance.field.playOpenNewPlaceNotice();
		}
		
		public override void OnUpdate()
		{
			// Finishes on the first frame that isPlayOpenNewPlaceNotice returns true.
			if (Singleton<MapMain>.instance.field.isPlayOpenNewPlaceNotice()) 
			{
				Finish();
			}
		}
	}
}
