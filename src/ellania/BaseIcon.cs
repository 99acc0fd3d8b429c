/*
 * Holds serialized references to a main object and a frame sprite, and exposes the protected main_
 * sprite read-only.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ellania {
	public class BaseIcon : MonoBehaviour {

	[SerializeField]
	protected GameObject main_object_ = null;
	[SerializeField]
	protected tk2dSprite frame_ = null;
	protected tk2dSprite main_ = null;
	public tk2dSprite main_sprite{
		get { return this.main_;}
	}
	}
}
