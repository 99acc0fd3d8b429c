/*
 * Count badge that hides itself for zero. The number is clamped to 0 through max_, and the badge
 * is visible only when the clamped value is positive. Awake hides it until a positive number
 * arrives.
 */
using UnityEngine;

namespace ellania.Portal
{
	public class Badge : MonoBehaviour
	{
		[SerializeField] private SpriteNumber number_;
		[SerializeField] private int max_ = 999;
		

		//========================================================
		#region public method
		
		public void setBadgeNumber(int in_number)
		{
			// Example: 1500 shows as 999, and -5 clamps to 0, which hides the badge.
			int num = Mathf.Clamp(in_number, 0, max_);
			if(0 < num)
			{
				gameObject.SetActive(true);
				number_.number = num;
			}
			else
				gameObject.SetActive(false);
		}
		
		#endregion
		//========================================================
		#region private method
		
		private void Awake()
		{
			gameObject.SetActive(false);
		}
		
		#endregion
		//========================================================
	}
}
