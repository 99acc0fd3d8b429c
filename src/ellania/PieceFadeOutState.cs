/*
 * Starts the screen fade-out on enter and finishes once the fade quad stops fading.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// フェードアウト.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceFadeOutState : FsmStateAction
		{
			private FadeQuad fade_quad_;
			public override void OnEnter()
			{
				fade_quad_ = BattlePieceMain.instance.fade_quad;
				fade_quad_.Fadeout();
			}

			public override void OnUpdate ()
			{
				if( !fade_quad_.is_fadeing )
				{
					Finish();
				}
			}
		}
	}
}
