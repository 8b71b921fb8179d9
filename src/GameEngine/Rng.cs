using System;

namespace GameEngine
{
    /// <summary>
    /// Randomly generate numbers
    /// </summary>
    static class Rng
    {
        /// <summary>
        /// A single instance shared by every call, so successive values come from one sequence.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Give a random int
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max Number</param>
        public static int NextInt(int min, int max)
        {
            // max is exclusive: (0,3) yields 0, 1 or 2. min == max returns min; min > max throws
            // ArgumentOutOfRangeException.
            return random.Next(min, max);
        }

        /// <summary>
        /// Give a random float
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <returns>Float as requested</returns>
        public static float NextFloat(float min, float max)
        {
            // Result is in [min, max) because NextDouble is below 1. With min 2, max 6 and a draw
            // of 0.25, the result is 3.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Give a random position on the unit circle with its centre at (0, 0)
        /// </summary>
        public static Vector OnUnitCircle
        {
            get
            {
                Vector pos = Vector.Right;
                pos.Rotate(NextFloat(0, 360));
                return pos;
            }
        }

        public static Vector InsideUnitCircle
        {
            // The lower bound of Epsilon keeps the scale factor above zero.
            get { return OnUnitCircle * NextFloat(float.Epsilon, 1f); }
        }
    }
}
