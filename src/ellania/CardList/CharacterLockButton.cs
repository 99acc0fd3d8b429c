/*
 * Lock toggle on a list character icon: it swaps between two lock sprites, greys out and drops its
 * collider when disabled, and forwards presses to its owner icon's _push handler.
 */
using UnityEngine;

namespace ellania.CardList
{
public class CharacterLockButton : MonoBehaviour {

	[SerializeField]
	tk2dSprite sprite_;

	[SerializeField]
	tk2dUIItem item_;

	[SerializeField]
	BoxCollider2D collider_;

	ListCharacterIcon owner_;

	////////////////////////////////
	// プロパティ
	////////////////////////////////
	public tk2dUIItem item{
		get{ return item_; }
	}

	public ListCharacterIcon owner{
		set{ owner_ = value; }
	}
	
	////////////////////////////////
	// publicメソッド
	////////////////////////////////
	public void setLock(bool in_lock)
	{
		sprite_.SetSprite(in_lock ? "cardlist_BTN_lock1" : "cardlist_BTN_lock2");
	}

	public void setEnable(bool in_enable)
	{
		sprite_.color = (in_enable) ? Color.white : Color.gray;
		collider_.enabled = in_enable;
	}
	
	////////////////////////////////
	// privateメソッド
	////////////////////////////////
	void _push()
	{
		// owner_ has no default, so the owner property must be set before any press arrives.
		owner_.gameObject.SendMessage("_push");
	}
}
}
