/*
 * Turns named messages such as "_select" and "_descript", which CreateItem sends to its parent,
 * into C# events that the FSM states subscribe to. Each handler raises its event only when it has
 * subscribers, so a message arriving with none is dropped.
 */
using UnityEngine;

namespace ellania.Items
{
	/// <summary>
	/// リスト用のイベントを受け取る.
	/// </summary>
	public class ItemEventEistner : MonoBehaviour
	{
		public event System.Action back;
		
		public event System.Action touchscreen;
		
		/// <summary>
		/// select and description pass on the ItemData from the row that sent the message.
		/// </summary>
		public event selectItem select;
		
		public event selectItem description;
		
		public event System.Action pushYes;
		
		public event System.Action pushNo;
		
		private void	_back()
		{
			if( null != back )
			{
				back();
			}
		}
		
		private void	_screen()
		{
			if( null != touchscreen )
			{
				touchscreen();
			}
		}

		private void	_select( ItemData in_data )
		{
			if( null != select )
			{
				select( in_data );
			}
		}
		
		private void	_descript( ItemData in_data )
		{
			if( null != description )
			{
				description( in_data );
			}
		}
		
		private void	_yes()
		{
			if( null != pushYes )
			{
				pushYes();
			}
		}
		
		private void	_no()
		{
			if( null != pushNo )
			{
				pushNo();
			}
		}
	}
}
