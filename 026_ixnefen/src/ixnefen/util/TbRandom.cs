/*
 * Shares one Random so nextInt returns values from 0 up to, not including, range.
 */
using System;

namespace ixnefen.util
{
    public class TbRandom
    {
        public static int nextInt(int range)
        {
            return INTANCE.Next(range);
        }

        public TbRandom()
        {

        }

        private static readonly Random INTANCE = new Random();
    }
}
