/*
 * Calls resetCamera on the owner's camera field when the command starts, then reports finished at
 * once; both parameters are ignored.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_CameraReset : IAdventureCommand
	{
		public AdventureCommand_CameraReset()
		{

		}

		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			in_owner.camera_field.resetCamera();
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
	}

}
