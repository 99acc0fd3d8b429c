/*
 * Gives scene-wide access to the sample adventure's system component and plays its page-turn sound
 * effect.
 */
using UnityEngine;

namespace ellania.Adventure {
    public class Adventure_sample : MonoBehaviour {

        [SerializeField]
        private AdventureSystemMain adventure_system_main_;


        [SerializeField]
        private AudioClip page_se_;

        //static property
        public static Adventure_sample instance {
            get {
                // Looks the object up by name on every access, so it needs an active object named
                // AdventureSample that carries this component.
                return GameObject.Find("AdventureSample").GetComponent<Adventure_sample>();
            }
        }

        //property
        public AdventureSystemMain adventure_system_main {
            get { return adventure_system_main_; }
        }

        public void playPageSe() {
            GameSystem game = GameSystem.instance;
            game.audio_system.PlaySe(page_se_);
        }
    }
}
