/*
 * Adds a serialized draw direction to Gauge; assigning a different value calls UpdateGauge, while
 * reassigning the same value does nothing.
 */
using UnityEngine;

// バー基底クラス.
public abstract class BarGauge : Gauge
{
	// バー方向列挙.
	public enum Direction
	{
		Left = 0,
		Right,
		Up,
		Down,
		Max,
	}

	// 描画方向.
	public Direction direction { get { return direction_; } set{ if( value != direction_ ){ direction_ = value; UpdateGauge(); }}}

	// 描画方向.
	[SerializeField]
	private Direction direction_ = Direction.Right;			// 右側から.
}
