/*
 * Shares one lazily created System.Random across the app and runs every draw inside one lock,
 * because a Random instance is not safe for concurrent use.
 */
using System;

namespace GarmeRia.Core
{
    public static class Rand
    {
        #region rand
        private static readonly object _lock = new object();

        private static Random _random;

        private static Random GetRandom()
        {
            // Double-checked creation: the outer test skips locking once the instance exists, and
            // the inner test stops two threads that both saw null from creating two instances.
            if (_random == null)
            {
                lock (_lock)
                {
                    if (_random == null)
                    {
                        _random = new Random();
                    }
                }
            }
            return _random;
        }

        public static int Get()
        {
            lock (_lock)
            {
                return GetRandom().Next();
            }
        }

        public static int Get(int min, int max)
        {
            lock (_lock)
            {
                // min is inclusive and max is exclusive, so Get(1, 7) returns a value from 1 to 6.
                return GetRandom().Next(min, max);
            }
        }

        public static double GetDouble()
        {
            lock (_lock)
            {
                return GetRandom().NextDouble();
            }
        }

        public static void GetBytes(byte[] buffer)
        {
            lock (_lock)
            {
                GetRandom().NextBytes(buffer);
            }
        }

        public static bool GetBool()
        {
            return (Get() % 2) == 0;
        }
        #endregion

    }
}
