/*
 * Evaluates a quadratic Bezier curve (1-t)²·v1 + 2(1-t)t·v2 + t²·v3, which gives v1 at t 0 and v3
 * at t 1.
 */
using UnityEngine;

namespace ellania.Battle
{
	public static class Vector3Utility
	{
		// 二次ベジェ曲線
		public static Vector3 QuadraticBezier( Vector3 v1, Vector3 v2, Vector3 v3, float t )
		{
			float 	tt = 1f - t;
			float	ttt = tt * tt;
			float	tt_t = 2f * tt * t;
			float	ttt_ = t * t;
			return	new Vector3(
				v1.x * ttt + v2.x * tt_t + v3.x * ttt_,
				v1.y * ttt + v2.y * tt_t + v3.y * ttt_,
				v1.z * ttt + v2.z * tt_t + v3.z * ttt_
			);
		}
	
	}
}
