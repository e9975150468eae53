/*
 * Mutable point holders in the plane, double and float versions, whose parameterless constructors
 * leave both coordinates at zero.
 */
namespace GsNetTools
{
    /// <summary>双精度平面点</summary>
    public class CDouble2DPoint
    {
        public double x;
        public double y;

        public CDouble2DPoint() { }
        public CDouble2DPoint(double dX, double dY) { x = dX; y = dY; }
    }

    /// <summary>单精度平面点</summary>
    public class CFloat2DPoint
    {
        public float x;
        public float y;

        public CFloat2DPoint() { }
        public CFloat2DPoint(float fX, float fY) { x = fX; y = fY; }
    }
}
