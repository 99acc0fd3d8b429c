/*
 * MonoBehaviour exposing, read-only, a PointMove component assigned in the Unity inspector.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Tutorial
{
	/// <summary>
	/// チュートリアルの成功アイコン
	/// </summary>
	public class TutorialCaltavanIcon : MonoBehaviour
	{
		[SerializeField]
		private PointMove point_move_ = null;

		public PointMove point_move {
			get { return point_move_; }
		}
	}
}
