/*
 * Stores a byte type code with thirteen float dimensions. Compared with GsSectData, it adds B1, H1
 * and T2 and has no angle or material byte.
 */
namespace PrivoNia
{
    public struct TSect
    {
        public byte chSectType;

        public float B;

        public float H;

        public float U;

        public float T;

        public float D;

        public float F;

        public float B1;

        public float H1;

        public float T1;

        public float T2;

        public float U1;

        public float D1;

        public float F1;
    }
}
