/*
 * Packs six float values with a byte code chType into one struct.
 */
namespace PrivoNia
{
    public struct SFORCE
    {
        public float N;

        public float Mx;

        public float My;

        public float Vx;

        public float Vy;

        public float T;

        public byte chType;
    }
}
