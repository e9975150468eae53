/*
 * Holds a point as three public floats, and the copy constructor makes an independent point with
 * the same coordinates.
 */
namespace PrivoNia
{
    /// <summary>单精度空间点</summary>
    public class CFloat3DPoint
    {
        public float x;
        public float y;
        public float z;

        public CFloat3DPoint() { }
        public CFloat3DPoint(float fX, float fY, float fZ) { x = fX; y = fY; z = fZ; }
        public CFloat3DPoint(CFloat3DPoint p) { x = p.x; y = p.y; z = p.z; }
    }
}
