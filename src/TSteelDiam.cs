/*
 * Pairs an sbyte diameter, ranging from -128 to 127, with a bool flag.
 */
namespace PrivoNia
{
    public struct TSteelDiam
    {
        public sbyte diameter;

        public bool flag;
    }
}
