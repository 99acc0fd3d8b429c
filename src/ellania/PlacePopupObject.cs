/*
 * Map place popup that fills its icon and window from one popup record. When pushed, it plays the
 * select sound, makes its owning place point the field's current one and sends PushPopup to the
 * map state machine.
 */
using UnityEngine;
using System;

namespace ellania
{
	namespace Map
	{
		public class PlacePopupObject : MonoBehaviour, IDisposable
		{
			public PlacePopupIcon popup_icon{ get{ return icon_; } }
			
			public PlacePopupWindow popup_window{ get{ return window_; } }
		
			[SerializeField]
			private PlacePopupIcon icon_ = null;
			
			[SerializeField]
			private PlacePopupWindow window_ = null;
			
			private PlacePoint owner_ = null;
		
			public void setPlacePopupData( MapPlacePopup in_data, PlacePoint in_owner )
			{
				owner_ = in_owner;
				icon_.setIcon( in_data );
				window_.setWindow( in_data );
			}
			
			public void Dispose()
			{
				icon_.Dispose();
			}
			
			private void _pushPopup()
			{
				MapMain.instance.playSe( "select" );
				MapMain.instance.field.current_place_point = owner_;
				MapMain.instance.main_fsm.SendEvent( "PushPopup" );
			}
		}
	}
}
