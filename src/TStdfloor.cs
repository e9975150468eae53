/*
 * Holds a short array plus a short number that nothing here ties to the array's Length.
 */
namespace PrivoNia
{
    public struct TStdfloor
    {
        public short[] geostdfloor;

        public short number;
    }
}
