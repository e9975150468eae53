/*
 * Holds five groups of x0, y0, x1, y1 float coordinates under the prefixes bt, ct, dd, nt and
 * NFdd, twenty floats in all. Each group's fields must be set together for that group's extent to
 * be complete.
 */
namespace PrivoNia
{
    public struct TTableRange
    {
        public float btx0;

        public float bty0;

        public float btx1;

        public float bty1;

        public float ctx0;

        public float cty0;

        public float ctx1;

        public float cty1;

        public float ddx0;

        public float ddy0;

        public float ddx1;

        public float ddy1;

        public float ntx0;

        public float nty0;

        public float ntx1;

        public float nty1;

        public float NFddx0;

        public float NFddy0;

        public float NFddx1;

        public float NFddy1;
    }
}
