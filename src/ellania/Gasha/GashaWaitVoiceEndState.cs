/*
 * PlayMaker action that finishes on the first update where the audio system reports no voice
 * playing.
 */
namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class GashaWaitVoiceEndState : HutongGames.PlayMaker.FsmStateAction {

        public GashaWaitVoiceEndState() {
        }

        public override void OnUpdate() {
            if (!GameSystem.instance.audio_system.IsPlayingVoice()) {
                Finish();
            }
        }
    }
}
