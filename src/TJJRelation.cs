/*
 * Holds two short fields, jian and tower, as one value pair.
 */
namespace PrivoNia
{
    public struct TJJRelation
    {
        public short jian;

        public short tower;
    }
}
