/*
 * Keeps the scene's root object inactive until the system singleton finishes initializing, then
 * activates it; a copy that wakes after the system exists destroys itself.
 */
using UnityEngine;

public class GameSystemInitializer : MonoBehaviour {

	[SerializeField]
	GameObject				scene_object_				= null;

	private void Awake() {
		if(GameSystem.instance == null) {
			if(scene_object_ != null) {
				scene_object_.SetActive(false);
			}

			GameSystem.Initialize(InitializeCallback);
		}else {
			Destroy(this.gameObject);
		}
	}

// システム初期化完了コールバック
	private void InitializeCallback() {
		if(scene_object_ != null) {
			scene_object_.SetActive(true);
		}

		Destroy(this.gameObject);
	}
}
