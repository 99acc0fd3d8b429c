/*
 * Sets the map's scene fade to opaque black and finishes at once, inside OnEnter, without waiting
 * a frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map 
{
    [ActionCategory("Map")]
    public class MapSettingStartState : FsmStateAction 
    {
        private Color32 color_black_ = new Color32(0,0,0,255);

        public override void OnEnter()
        {
            Singleton<MapMain>.instance.scene_fade.SetColor(color_black_);
            Finish();
        }
    }
}
