/*
 * Ends the loading display and starts fading the scene cover toward alpha 0. The state finishes on
 * the first update after the fade stops reporting is_fadeing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map
{
[ActionCategory("Map")]
    public class MapSettingEndState : FsmStateAction
    {
        private MapMain map_main_;

        public override void OnEnter()
        {
            map_main_ = Singleton<MapMain>.instance;
            GameSystem.instance.loading.EndLoading();
            map_main_.scene_fade.FadeAlphaTo(0f, 0.5f);
        }

        public override void OnUpdate()
        {
            if (!map_main_.scene_fade.is_fadeing)
                Finish();
        }
    }
}
