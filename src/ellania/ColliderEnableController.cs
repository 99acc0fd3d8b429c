using UnityEngine;

namespace ellania
{
	// トランジション時のON,OFFを切り替える為に使う。
	public class ColliderEnableController : ComponentEnableController<BoxCollider2D>
	{
	}
}
