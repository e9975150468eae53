/*
 * Pairs a diameter list with an interval list and an int number; nothing here keeps number equal
 * to either list's Count, and both lists are null by default.
 */
using System.Collections.Generic;

namespace PrivoNia
{
    public struct TReinfSort
    {
        public List<sbyte> diameter;

        public List<short> interval;

        public int number;
    }
}
