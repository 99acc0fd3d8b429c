/*
 * Wraps a seeded System.Random, so equal seeds give equal sequences of battle rolls.
 */
using System;

namespace ellania.Battle
{
public class BattleRandom
{
  System.Random random_;

  public BattleRandom(int seed){
    random_ = new System.Random(seed);
  }

  /** 0.0f ~ 1.0f の値が取得出来る */
  public float value {
    get {
      return (float)random_.NextDouble();
    }
  }

  /** min ~ (max - 1) の値が取得できる */
  public int Range( int min, int max )
  {
    // max is exclusive, so Range(0, 3) returns 0, 1 or 2.
    return random_.Next( min, max );
  }

  /** min ~ max の値が取得できる */
  public float Range( float min, float max )
  {
    // Scales NextDouble into the span, so min 2, max 4 and a roll of 0.5 give 3.
    return min + (float)random_.NextDouble() * (max - min);
  }

  public double NextDouble()
  {
    return random_.NextDouble();
  }

  public void DebugOut()
  {
  }
}

} // ellania.Battle
