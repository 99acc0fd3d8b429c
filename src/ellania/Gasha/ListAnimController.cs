/*
 * Holds the list area's TranslationAnimation and scroll area for ListAnimMoveState. Awake caches
 * the animation and moves the item area to x 700, keeping y and z.
 */
using UnityEngine;


namespace ellania.Gasha
{
	public class ListAnimController : MonoBehaviour
	{
		TranslationAnimation anim_;
		public TranslationAnimation anim
		{
			get
			{
				return anim_;
			}
		}
		
		[SerializeField]
		GameObject item_area_;
		
		[SerializeField]
		tk2dUIScrollableArea scroll_area_;
		public tk2dUIScrollableArea scroll_area
		{
			get
			{
				return scroll_area_;
			}
		}
		

		void Awake()
		{
			anim_ = item_area_.GetComponent<TranslationAnimation>();
			
			Vector3 org_pos = item_area_.GetComponent<Transform>().localPosition;
			item_area_.GetComponent<Transform>().localPosition = new Vector3(700.0f,org_pos.y,org_pos.z);
		}

	}
}
