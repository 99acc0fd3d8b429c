/*
 * Relays UI notifications to whichever page state has subscribed. Callers reach each private
 * handler by name through SendMessage, as BattlePieceTrainingPreparation does with "_select". Each
 * handler raises its public event only when that event has subscribers. Page states such as
 * PieceEquipState add their handlers on enter and remove them on exit.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	public delegate void PageEventHandler( BattlepieceData data );

	/// <summary>
	/// DynamicScrollViewからの通知を受け取るスクリプト.
	/// </summary>
	public class BattlePieceEventListener : MonoBehaviour
	{
		public event System.Action			back;
		public event System.Action			sort;
		public event PageEventHandler		itemlist;
		public event PageEventHandler		training;
		public event System.Action			select;
		public event System.Action			pushOk;
		public event System.Action			lockMode;

        #region Member Function
        /// <summary>
        /// SendMessage callers look these handlers up by string, so renaming one breaks them
        /// without a compile error.
        /// </summary>
        private void _back()
		{
			if( back != null )
			{
				back();
			}
		}

        private void _sort()
        {
            if (sort != null)
            {
                sort();
            }
        }


        /// <summary>
        /// Unwraps the custom data and passes only its base_ record to subscribers.
        /// </summary>
        private void _itemPage(BattlePieceCustomData in_data )
		{
			if( itemlist != null )
			{
				itemlist( in_data.base_ );
			}
		}

		private void _training(BattlePieceCustomData in_data )
		{
			if( training != null )
			{
				training( in_data.base_ );
			}
		}

		private void _select(  )
		{
			if( select != null )
			{
				select();
			}
		}

		private void _pushOk()
		{
			if( pushOk != null )
			{
				pushOk();
			}
		}

		private void _lockMode()
		{
			if( lockMode != null )
			{
				lockMode();
			}
		}
		#endregion
	}
}
