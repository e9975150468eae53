/*
 * Combines an x, y point with the sbyte codes chIsLine and chDir and the float values radius,
 * fAngle, fOffset and fLength.
 */
namespace PrivoNia
{
    public struct TTwoDimPoint
    {
        public sbyte chIsLine;

        public float x;

        public float y;

        public float radius;

        public sbyte chDir;

        public float fAngle;

        public float fOffset;

        public float fLength;
    }
}
