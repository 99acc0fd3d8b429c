using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using ellania.State;

namespace ellania.Iap {
	[ActionCategory( "Iap" )]
	public class IapTestStartStart : ConnectionBaseState {

		/// <summary>
		/// The iap facade.
		/// </summary>
		public IapFacade iap_;

		/// <summary>
		/// Raises the enter event.
		/// </summary>
		override public void OnEnter () {
			// Uses a package type, so list 1 is shown unless no product has a non-zero group.
			iap_.startIap( _result, IapType.PACKAGE_TO_SHOP );
		}

		/// <summary>
		/// _result
		/// </summary>
		private void _result( int in_cp ) {
			Debug.Log( "IapTestStartStart::_result(" + in_cp + ")." );
		}
	}
}
