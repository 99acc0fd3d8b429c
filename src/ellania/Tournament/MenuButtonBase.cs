/*
 * Base for tournament menu buttons. Awake caches the sprite and BoxCollider2D on the same object,
 * and subclasses override setup and push.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// ボタンの基底クラス.
	/// </summary>
	public class MenuButtonBase : MonoBehaviour
	{
		private tk2dSprite sprite_ = null;
		public tk2dSprite sprite
		{
			get{ return sprite_; }
		}
		
		private BoxCollider2D collider_ = null;

		public virtual void setup()
		{
		}

		public virtual void setColliderEnable( bool in_enable )
		{
			// Relies on Awake having found a BoxCollider2D on this object.
			collider_.enabled = in_enable;
		}

		public virtual void setGrayColor()
		{
			// A 0.7 multiplier on each channel dims the sprite, and setNormalColor restores white.
			sprite_.color = new Color(0.7f, 0.7f, 0.7f);
		}

		public virtual void setNormalColor()
		{
			sprite_.color = new Color(1.0f, 1.0f, 1.0f);
		}

		virtual protected void push()
		{
		}

		void Awake()
		{
			sprite_ = gameObject.GetComponent<tk2dSprite>();
			collider_ = gameObject.GetComponent<BoxCollider2D>();
		}
	}
}
