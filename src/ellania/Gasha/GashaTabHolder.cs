/*
 * Base tab bar that slides in and out with a TranslationAnimation. open activates the object,
 * disables all button colliders and plays the animation; close disables the colliders and reverses
 * it. Update is enabled only while animating. When the animation ends it re-enables the colliders
 * after an open, or hides the object after a close. Subclasses set up their buttons and call
 * adjustPosition before base.open.
 */
using UnityEngine;
using ellania.Tutorial;

namespace ellania.Gasha
{
	public class GashaTabHolder:MonoBehaviour
	{
		[SerializeField]
		GashaTabButton[] tab_button_;
		
		protected GashaTabButton[] tab_button
		{
			get
			{
				return tab_button_;
			}
		}
		
		[SerializeField]
		TranslationAnimation trans_anim_;
		
		[SerializeField]
		tk2dSlicedSprite bg_;

		bool is_adjust_position_ = false;
		
		[SerializeField]
		float space_x_ = 120.0f;
		
		/// <summary>
		/// Runs only once per instance. Starting from button 0, each active button is placed after
		/// the previous active one. Each hidden button shrinks the background by space_x_ and
		/// shifts the bar right by half of that. Example: one hidden button with 120 makes the
		/// width 120 smaller and moves the bar 60 right.
		/// </summary>
		protected void adjustPosition()
		{
			if(is_adjust_position_ != false)
			{
				return;
			}
			
			float adjust = 0.0f;
			Transform prev_trans = tab_button[0].transform;
			for(int i = 1; i < tab_button.Length; ++i)
			{
				if(tab_button[i].gameObject.activeSelf)
				{
					tab_button[i].adjustPosition(prev_trans);
					prev_trans = tab_button[i].transform;
				}
				else
				{
					adjust += space_x_;
				}
			}
			
			if(adjust > 0.0f)
			{
				Vector2 size = bg_.dimensions;
				bg_.dimensions = new Vector2(size.x - adjust,size.y);
				transform.localPosition += new Vector3(adjust/2.0f,0.0f,0.0f);
			}

			is_adjust_position_ = true;
		}
		
		private bool is_open_;
		
		
		
		private void setColliderEnable(bool enable)
		{
			foreach(GashaTabButton item in tab_button_)
			{
				item.setColliderEnable(enable);
			}
		}
		
		public virtual void open()
		{
			// While a close animation runs the object is still active, so open does nothing until
			// Update has hidden the bar.
			if(gameObject.activeSelf == false)
			{
				gameObject.SetActive(true);
				setColliderEnable(false);
				
				is_open_ = true;
				trans_anim_.play();
				enabled = true;
			}
		}
		
		public virtual void close()
		{
			setColliderEnable(false);
		
			is_open_ = false;
			trans_anim_.reverse();
			enabled = true;
		}

		private void Update()
		{
			if(trans_anim_.isEnd())
			{
				//非表示にする
				if(is_open_)
				{
					setColliderEnable(true);
				}else{
					gameObject.SetActive(false);
				}
				enabled = false;
			}
		}
	}
}
