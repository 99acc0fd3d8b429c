/*
 * Moves a list of PointMoveAnimation objects together. play sends each to point 1, reverse sends
 * each to point 0, and isEnd is true only when every animation reports it has finished, which
 * includes the case of an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.TrainingAwakeningCommon
{
	public class ProductionController : MonoBehaviour
	{
		[Serializable]
		private class ProductionObject
		{
			public PointMoveAnimation animation { get { return animation_; } }
			public tk2dSprite sprite { get { return sprite_; } }
			
			[SerializeField] PointMoveAnimation animation_;
			[SerializeField] tk2dSprite sprite_;
		}

		[SerializeField] List< ProductionObject > proeuction_object_list_ = new List< ProductionObject >();

		public void play() {
			foreach( ProductionObject production in proeuction_object_list_ ) {
				production.animation.setPoint( 1 );
			}
		}

		public void reverse() {
			foreach( ProductionObject production in proeuction_object_list_ ) {
				production.animation.setPoint( 0 );
			}
		}

		public bool isEnd() {
			foreach( ProductionObject production in proeuction_object_list_ ) {
				if( !production.animation.isEnd() ) {
					return false;
				}
			}

			return true;
		}
	}
}
