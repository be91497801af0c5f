// Stand-in for UnityEngine.Random (Unity engine math): written from the calls the game makes.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random Source = new System.Random();
        private static readonly object Gate = new object();

        // 0..1 inclusive, like Unity.
        public static float value
        {
            get
            {
                lock (Gate)
                {
                    return (float)(Source.Next(0, 16777217) / 16777216.0);
                }
            }
        }

        // Max exclusive; min when min equals max; (max, min] when reversed, like Unity.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            lock (Gate)
            {
                if (minInclusive < maxExclusive)
                {
                    return Source.Next(minInclusive, maxExclusive);
                }
                return maxExclusive + 1 + Source.Next(minInclusive - maxExclusive);
            }
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }
}
