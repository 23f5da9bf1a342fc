using System;

using Microsoft.Xna.Framework;

namespace Censored
{
    static class MyMath
    {
        static Random Random = new Random();

        /// <summary>
        /// A whole number from min to max, both included: callers pass Count - 1 as the last index.
        /// </summary>
        public static int GetRandomInteger(int min, int max)
        {
            return Random.Next(min, max + 1);
        }

        /// <summary>
        /// The unit vector of an angle in radians. With y down on screen, 180 degrees points left
        /// and 90 points down.
        /// </summary>
        public static Vector2 GetVector(float radians)
        {
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
        }
    }
}
