/*
 * Holds an sbyte array with an sbyte count, so number cannot exceed 127.
 */
namespace PrivoNia
{
    public struct TSteelClass
    {
        public sbyte[] clss;

        public sbyte number;
    }
}
