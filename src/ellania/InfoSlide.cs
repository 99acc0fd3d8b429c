/*
 * Moves a group of point-move animations together. setPoint passes one point index to every listed
 * animation, and play is simply setPoint(1). Awake calls play automatically unless auto_play_ is
 * cleared in the Inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ellania;

namespace ellania
{
	public class InfoSlide : MonoBehaviour
	{
		[Serializable]
		public class MoveObjectInfo
		{
			public PointMoveAnimation button_move_; 
		}
		
		[SerializeField]
		private List<MoveObjectInfo> move_animation_ = new List<MoveObjectInfo>();
		
		[SerializeField]
		private bool auto_play_ = true;
		
		public void play()
		{
			setPoint( 1 );
		}
		
		public void setPoint( int point )
		{
			foreach( MoveObjectInfo object_info in move_animation_  )
			{
				object_info.button_move_.setPoint( point );    
			}
		}
		
		private void Awake()
		{
			if( auto_play_ ) play();
		}
	}
}
