/*
 * Defines the rectangle where orbs spawn, x 20 to 620 and y 20 to 170. Draws random points in it
 * or in a vertical strip of it.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbUtil
    {
        // 生成範囲の定義
        private const int ORB_GENERATE_AREA_MIN_X = 20;
        private const int ORB_GENERATE_AREA_MAX_X = 620;
        private const int ORB_GENERATE_AREA_MIN_Y = 20;
        private const int ORB_GENERATE_AREA_MAX_Y = 170;

        public static Vector3 GetRandomOrbPos()
        {
            int x, y;

            // Integer Random.Range excludes the maximum, so the +1 makes 620 and 170 reachable.
            x = Random.Range(ORB_GENERATE_AREA_MIN_X, ORB_GENERATE_AREA_MAX_X + 1);
            y = Random.Range(ORB_GENERATE_AREA_MIN_Y, ORB_GENERATE_AREA_MAX_Y + 1);

            return new Vector3(x, y, 0);
        }

        public static Rect GetAreaOfOverlapGeneratingArea(int centerX, int halfWidth)
        {
            // Out-of-range centres are only logged, and the clamping below still runs.
            if (ORB_GENERATE_AREA_MIN_X > centerX)
            {
                MyLogger.LogError("Error");
            }

            if (ORB_GENERATE_AREA_MAX_X < centerX)
            {
                MyLogger.LogError("Error");
            }

            int left = centerX - halfWidth;
            if (left < ORB_GENERATE_AREA_MIN_X)
            {
                left = ORB_GENERATE_AREA_MIN_X;
            }

            int right = centerX + halfWidth;
            if (right > ORB_GENERATE_AREA_MAX_X)
            {
                right = ORB_GENERATE_AREA_MAX_X;
            }

            // E.g. centre 600 with half width 50 gives left 550 and right clamped to 620, so the
            // result is Rect(550, 20, 70, 150).
            return new Rect(left, ORB_GENERATE_AREA_MIN_Y, right - left, ORB_GENERATE_AREA_MAX_Y - ORB_GENERATE_AREA_MIN_Y);
        }

        /// <summary>
        /// Averages ave uniform draws, which pulls points toward the centre as ave grows. The
        /// result is truncated to whole numbers, and ave below 1 is only logged.
        /// </summary>
        public static Vector2 GetPointInArea(Rect area, int ave = 1)
        {
            if (ave < 1)
            {
                MyLogger.LogError("ave should to be grater equals to 1");
            }

            float x = 0;
            float y = 0;
            for (int i = 0; i < ave; i++)
            {
                // Float Random.Range includes both ends of the range.
                x += Random.Range(area.x, area.x + area.width);
                y += Random.Range(area.y, area.y + area.height);
            }

            x /= ave;
            y /= ave;

            return new Vector2((int)x, (int)y);
        }
    }
}
