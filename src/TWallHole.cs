/*
 * Holds nine floats: X, Y, B and H, then two points (x1, y1) and (x2, y2), and thick.
 */
namespace PrivoNia
{
    public struct TWallHole
    {
        public float X;

        public float Y;

        public float B;

        public float H;

        public float x1;

        public float y1;

        public float x2;

        public float y2;

        public float thick;
    }
}
