/*
 * Holds two arrays and a short number; the arrays are null until assigned, and nothing here ties
 * number to their lengths.
 */
namespace PrivoNia
{
    public struct TConcreteClass
    {
        public short[] floornum;

        public sbyte[] concreteclass;

        public short number;
    }
}
