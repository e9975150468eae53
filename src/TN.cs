/*
 * Circular column whose hit test accepts a plan point inside a circle around its top coordinate.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public class TN : TColumn
    {
        public TN()
        {
        }
        ~TN()
        {
            m_fB = 0.2f;
            m_fH = 0.2f;
        }
        public override bool OnGraph(float x, float y)
        {
            // The radius is half of m_fB plus 0.001, so an m_fB of 0.2 gives 0.101; the box checks
            // reject far points before the squared distance test.
            float fR = 0.5f * m_fB + 0.001f;
            float fX1 = m_UpCoord.x;
            float fY1 = m_UpCoord.y;

            if (x < fX1 - fR)
                return false;
            if (x > fX1 + fR)
                return false;
            if (y < fY1 - fR)
                return false;
            if (y > fY1 + fR)
                return false;

            if ((x - fX1) * (x - fX1) + (y - fY1) * (y - fY1) < fR * fR)
                return true;
            return false;
        }
    }
}
