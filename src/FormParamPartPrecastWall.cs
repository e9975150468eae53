/*
 * Sets the precast part's distance from the wall end, which end it is measured from, and its top
 * elevation in metres, all on TElePartWall.
 */
using C = PrivoNia.TElePartWall;

namespace PrivoNia
{
    public class FormParamPartPrecastWall : FormParamBase
    {
        public FormParamPartPrecastWall(FormParamTable formParamTable)
            : base(formParamTable, "分拆墙")
        {
            AddSelectMethod();
            AddFloat("预制构件对墙端的距离(m)", C.m_distToWallEnd, f => C.m_distToWallEnd = f);
            AddCheck("从右(上)端量取", C.m_bEndOnRight, b => C.m_bEndOnRight = b);
            AddFloat("预制构件顶标高(m)", C.m_fTopHeigh, f => C.m_fTopHeigh = f);
        }
    }
}
