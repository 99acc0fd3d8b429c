/*
 * Connects an adventure scene to the global loading screen and scene flow.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureManager : Singleton<AdventureManager>
	{
		[SerializeField]private AdventureController adventure_main_ = null;

		private void _startAdevnture()
		{
			// Runs when the adventure starts: it unlocks and ends the loading screen shown in
			// Awake.
			GameSystem.instance.loading.lockEnable(false);
			GameSystem.instance.loading.EndLoading ();
		}
		
		private void _endAdventure()
		{	
			// Runs when the adventure ends and moves to the next scene.
			GameSystem.scene_manager.nextScene ();
		}

		void Awake()
		{
			// ローディング呼び出し.
			GameSystem.instance.loading.lockEnable(true);
			// The locked long loading screen stays up until the adventure's start callback runs.
			GameSystem.instance.loading.StartLongLoading (0);
			adventure_main_.adventure_lisnerer.adv_start += _startAdevnture;
			adventure_main_.adventure_lisnerer.adv_end += _endAdventure;
		}

		void OnDestroy()
		{
			// Removes both handlers so that the listener does not call back into this manager
			// after it is destroyed.
			adventure_main_.adventure_lisnerer.adv_end -= _endAdventure;
			adventure_main_.adventure_lisnerer.adv_start -= _startAdevnture;
		}

	} // AdventureManager

} // ellania.Adventure
