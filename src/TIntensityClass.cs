/*
 * Has the same layout as TConcreteClass, except that its second array holds floats instead of
 * sbytes.
 */
namespace PrivoNia
{
    public struct TIntensityClass
    {
        public short[] floornum;

        public float[] intensityclass;

        public short number;
    }
}
