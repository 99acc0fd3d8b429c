/*
 * A single tab button made of a sprite, a collider and a spacing value. setButtonEnable records
 * the flag, picks the off sprite name when enabled and the on name when not, and passes the flag
 * to setColliderEnable. That method can always turn the collider off, but it turns it on only for
 * an enabled button. adjustPosition places the button space_x_ to the right of another transform.
 */
using UnityEngine;

namespace ellania.Gasha
{
	public class GashaTabButton:MonoBehaviour
	{
		[SerializeField]
		tk2dSprite sprite_;

		[SerializeField]
		BoxCollider2D collider_;
		
		[SerializeField]
		string on_name_;
		
		[SerializeField]
		string off_name_;
		
		bool enable_;
		
		public tk2dSprite sprite
		{
			get
			{
				return sprite_;
			}
		}

		[SerializeField]
		float space_x_ = 128.0f;

		public float space_x
		{
			get
			{
				return space_x_;
			}
		}

		public void setColliderEnable(bool enable)
		{
			if(!enable)
			{
				collider_.enabled = false;
			}else{
				if(enable_)
				{
					collider_.enabled = true;
				}
			}
		}

		public void setButtonEnable(bool enable)
		{
			enable_ = enable;
			sprite_.SetSprite(enable? off_name_ : on_name_);
			
			setColliderEnable(enable);

		}

		/// <summary>
		/// Reports whether the GameObject is active, not the enable_ flag.
		/// </summary>
		public bool isEnable()
		{
			return gameObject.activeSelf;
		}

		public void adjustPosition(Transform in_trans)
		{
			Vector3 org_pos = transform.localPosition;
			transform.localPosition = new Vector3(in_trans.localPosition.x + space_x_,org_pos.y,org_pos.z);
		}

	}
}
