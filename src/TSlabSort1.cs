/*
 * Extends TSlabSort's layout with an interval list placed between diameter and length.
 */
using System.Collections.Generic;

namespace PrivoNia
{
    public struct TSlabSort1
    {
        public List<sbyte> diameter;

        public List<short> interval;

        public List<short> length;

        public int number;
    }
}
