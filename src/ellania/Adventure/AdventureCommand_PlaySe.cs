/*
 * Plays a sound effect from the bundle path built from the first parameter and lets the script
 * continue without waiting.
 */
using UnityEngine;

namespace ellania.Adventure
{
    public class AdventureCommand_PlaySe : IAdventureCommand
    {

        public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
        {
            // For example, "hit" becomes "Assets/Bundles/se/hit.wav"; the controller logs an error
            // and plays nothing if that file is not downloaded.
            in_owner.adventure_ctrl.playBundleSe("Assets/Bundles/se/" + in_param1 + ".wav");
        }

        public void update()
        {
        }

        public bool trigger()
        {
            return true;
        }

        public void final()
        {
        }
    } // AdventureCommand_PlaySe

} // ellania.Adventure
