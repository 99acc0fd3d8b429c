/*
 * Easing curves that map progress from 0 to 1 onto 0 to 1, used as TimeUpdater timing functions.
 */
namespace ellania.Battle
{
    // 時間関数.
    public static class TimeFunc
    {
        // 線形時間関数.
        public static float Liner(float time)
        {
            return time;
        }

        // イーズインクアッド時間関数.
        public static float InQuad(float time)
        {
            return time * time;
        }

        // イーズアウトクアッド時間関数.
        public static float OutQuad(float time)
        {
            // This curve decelerates: an input of 0.5 returns 0.75.
            return -time * (time - 2f);
        }

        // イーズインアウトクアッド時間関数.
        public static float InOutQuad(float time)
        {
            // Doubling splits the curve into an accelerating half and a decelerating half: 0.25
            // gives 0.125 and 0.75 gives 0.875.
            time *= 2f;
            if (time < 1f)
            {
                return time * time * 0.5f;
            }
            --time;
            return -(time * (time - 2f) - 1f) * 0.5f;
        }
    }
}
