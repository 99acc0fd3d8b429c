/*
 * On Awake, hides this button's renderer and disables its collider when the system data flag is 0.
 * When pushed, it opens an external web page.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	[ActionCategory("Friend")]
	public class LobiButton : MonoBehaviour
	{
		public void Awake()
		{
			if( GameSystem.instance.system_data.lobi_flg == 0 )
			{
				GetComponent<Renderer>().enabled = false;
				GetComponent<BoxCollider2D>().enabled = false;
			}
		}

		void _push()
		{
			Application.OpenURL( "https://web.lobi.co/game/caltavan_heaven" );
		}
	}
}
