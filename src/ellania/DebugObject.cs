/*
 * Destroys its own GameObject on Awake, so it never stays in a running scene.
 */
using UnityEngine;

namespace ellania {
public class DebugObject : MonoBehaviour {

	private void Awake() {
		Destroy(gameObject);
	}
}

}	//namespace ellania
