/*
 * Shows the current and maximum card counts as text. It moves the counter between two animation
 * points, kOut (0) and kIn (1).
 */
using UnityEngine;

namespace ellania.CardList
{
	public class CardListCounter : MonoBehaviour 
	{
		#region class member

		[SerializeField]
		private TextMesh now_card_num_;
		[SerializeField]
		private TextMesh max_card_num_;
		[SerializeField]
		private PointMoveAnimation move_;

		public enum CardListCounterPoint : int
		{
			kOut = 0,
			kIn,
		}

		#endregion

		#region public - define function

		public void setCardListCounter( int in_now_card_num, int in_max_card_num )
		{
			now_card_num_.text = in_now_card_num.ToString();
			max_card_num_.text = in_max_card_num.ToString();	
		}

		public void setCardListCounterPosition( CardListCounterPoint in_point )
		{
			// The enum value is passed straight through as the PointMoveAnimation point index.
			move_.setPoint( (int)in_point );
		}
		#endregion
	}

}  // namespace ellania.CardList
