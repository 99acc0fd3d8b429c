/*
 * Shows a single boss-wave message and ends on the first hitmask press. While it runs, the target
 * marker is moved to the Default layer and the collider on the guts gauge icon is disabled. final
 * closes the window, turns the mask off and turns the collider back on.
 */
using UnityEngine;
using ellania.Battle;
using ellania.Tutorial;

namespace ellania.Tutorial
{
    //=================================================================
    // ボスウェーブ開始
    //=================================================================
    public class TutorialBossWaveStart : TutorialEvent
    {

        //=============================================================
        private bool end_ = false;
        private tk2dUIItem target_ = null;

        public TutorialBossWaveStart( int in_param ) : base( in_param ){}

        public override void init()
        {
			// メッセージ
			openWindow( 0, 100, "ApriBossMessage", false );

			//カーソル
			GameObject target_cursor = BattleScene.instance.player_target_marker.gameObject;
			if ( target_cursor != null )
			{
				target_cursor.layer = UnityEngine.LayerMask.NameToLayer( "Default" );
				target_cursor.transform.SetLayerAllChildren();
			}

			var battle_scene = BattleScene.instance;
			var guts_gauge = battle_scene.player_party_information_window.guts_gauge;
			guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject
				.GetComponent<BoxCollider2D>().enabled = false;

			setHitmaskEnable( true, false );
			target_ = getHitmaskUIItem();
			target_.OnClick += _pushTarget;
        }
		
		public override void final()
		{
			closeWindow();
			setHitmaskEnable( false, false );
			target_.OnClick -= _pushTarget;

			var battle_scene = BattleScene.instance;
			var guts_gauge = battle_scene.player_party_information_window.guts_gauge;
			guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject
				.GetComponent<BoxCollider2D>().enabled = true;
		}

		public override bool end_trigger()
		{
			return end_;
		}

		private void _pushTarget()
		{
			// The handler is detached here and again in final; removing a handler that is not
			// subscribed has no effect.
			target_.OnClick -= _pushTarget;
			end_ = true;
		}
    }
}
