/*
 * Starts every PointMove in its inspector list, in list order, when play is called;
 * TitleConnectEndState calls play when that state exits.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Portal;

namespace ellania.Title
{
	public class TitlePointMoveController : MonoBehaviour
	{
		[SerializeField]
		private List<PointMove> point_move_list_ = new List<PointMove>();

		public void play()
		{
			_play();
		}

		private void _play()
		{
			foreach (var point_move in this.point_move_list_)
			{
				point_move.start();
			}
		}
	}
}
