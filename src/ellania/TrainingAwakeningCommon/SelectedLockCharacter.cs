/*
 * Shows the objects paired with one lock type and hides all the others.
 */
namespace ellania.TrainingAwakeningCommon {
	public class SelectedLockCharacter : UnityEngine.MonoBehaviour {
		[System.Serializable]
		public class objectPair {
			public LockType					lock_type_;
			public UnityEngine.GameObject	object_;
		}
        [UnityEngine.SerializeField] private System.Collections.Generic.List<objectPair> object_pair_list_;
		public void setLockMode( LockType in_type ) {
			// Each object is hidden first and shown again only on a match. Several pairs with the
			// same type are therefore all shown, and a type with no pair hides everything.
			foreach( var pair in object_pair_list_ ) {
				pair.object_.SetActive( false );
				if( pair.lock_type_ == in_type ) {
					pair.object_.SetActive( true );
				}
			}
		}
	}
}
