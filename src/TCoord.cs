/*
 * Stores two float coordinates as a mutable, copied-by-value struct.
 */
namespace PrivoNia
{
    public struct TCoord
    {
        public float x;
        public float y;

        public TCoord(float xx, float yy)
        {
            x = xx;
            y = yy;
        }
    }

}
