/*
 * Lua-facing wrapper around the battle camera that GameSystem.GetCamera creates. It exposes the
 * camera's read-only movement state, the writable position_limit flag, and timed position and zoom
 * moves, all forwarded to the wrapped instance.
 */
using UnityEngine;
using UniLuaBinder;

namespace ellania.Battle.Lua
{
	[Class("Battle.Move2DCamera")]
	public class Move2DCamera
	{
		Battle.Move2DCamera instance_;

		public Move2DCamera(Battle.Move2DCamera instance)
		{
			instance_ = instance;
		}

		public Vector2 position
		{
			get { return instance_.position; }
		}

		public float zoom
		{
			get { return instance_.zoom; }
		}

		public bool is_moving
		{
			get { return instance_.is_moving; }
		}

		public float elapsed_time
		{
			get { return instance_.elapsed_time; }
		}

		public float move_time
		{
			get { return instance_.move_time; }
		}

		public bool position_limit
		{
			get { return instance_.position_limit; }
			set { instance_.position_limit = value; }
		}

		public void PositionTo(Vector2 position, float time)
		{
			instance_.PositionTo(position, time);
		}

		public void ZoomTo(float zoom, float time)
		{
			instance_.ZoomTo(zoom, time);
		}

		/// <summary>
		/// Takes a Vector3 and drops its z, so a script can pass a 3D position such as a
		/// Party.GetPosition result directly.
		/// </summary>
		public void To(Vector3 position, float zoom, float time)
		{
			instance_.To((Vector2)position, zoom, time);
		}

		public void ToDefault(float time)
		{
			instance_.ToDefault(time);
		}

		public float CalculateZoomByViewSize(Vector2 view_size)
		{
			return instance_.CalculateZoomByViewSize(view_size);
		}

		public Vector2 CalculateViewSizeByZoom(float zoom)
		{
			return instance_.CalculateViewSizeByZoom(zoom);
		}
	}
}
