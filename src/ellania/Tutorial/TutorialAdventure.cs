/*
 * Runs one in-game drama as a tutorial step, chosen by casting param_ to InGameDramaID, and ends
 * once the drama is no longer playing. The battle's Android back key is disabled from init until
 * final. When drama 4 finishes, final forces the current turn and wave to end.
 */
using UnityEngine;
using ellania.Battle;
using ellania.Tutorial;

namespace ellania.Tutorial
{
    //=================================================================
    // アドベンチャーモード
    //=================================================================
    public class TutorialAdventure : TutorialEvent
    {

        //=============================================================
        public TutorialAdventure( int in_param ) : base( in_param ){}

        public override void init()
        {
            base.init();
            
            setHitmaskEnable( true, false );
			playAdventure( (InGameDramaID)param_ );
			// For drama 1, the player's target marker and all of its children are moved to the
			// Default layer.
			if ( param_ == 1 )
			{
				GameObject target_cursor = BattleScene.instance.player_target_marker.gameObject;
				if ( target_cursor != null )
				{
					target_cursor.layer = UnityEngine.LayerMask.NameToLayer( "Default" );
					target_cursor.transform.SetLayerAllChildren();
				}
			}

			BattleScene battle_scene = BattleScene.instance;
			AndroidBackKey key = battle_scene.GetComponent<AndroidBackKey>();
			key.enabled = false;

		}
		
		public override bool end_trigger()
        {
            return !isAdventure();
        }

		public override void final()
        {
			// 強制終了
			if ( param_ == 4 )
			{
				BattleScene battle_scene = BattleScene.instance;
				battle_scene.force_turn_end = true;
				battle_scene.force_wave_end = true;
			}

			BattleScene battle_scene2 = BattleScene.instance;
			AndroidBackKey key2 = battle_scene2.GetComponent<AndroidBackKey>();
			// The back key is restored before the hitmask is turned off, whichever drama ran.
			key2.enabled = true;
			setHitmaskEnable( false, true );
        }
    }
}
