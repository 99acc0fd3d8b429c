/*
 * A debug scene that routes on start. With a scene parameter it queues Adventure as the next
 * scene, otherwise Map, and it always switches to Battle.
 */
using UnityEngine;

namespace ellania.QuestDebug
{
	public class DebugMain : SceneMain<DebugMain>
	{

	void Start()
		{
			object param = GameSystem.scene_manager.getParameter();

			if (param != null)
			{
				// The parameter must be a boxed int for this cast; it is passed on wrapped in a
				// one-element array.
				int[] args = { (int)param };
				GameSystem.scene_manager.setNextScene("Adventure", args);
			}
			else
			{
				GameSystem.scene_manager.setNextScene("Map", null);
			}
			GameSystem.scene_manager.setScene("Battle", null);
		}
	}//class
}//namespace
