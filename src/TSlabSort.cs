/*
 * Has the same layout as TReinfSort, but its second list holds lengths; number is separate from
 * both lists.
 */
using System.Collections.Generic;

namespace PrivoNia
{
    public struct TSlabSort
    {
        public List<sbyte> diameter;

        public List<short> length;

        public int number;
    }
}
