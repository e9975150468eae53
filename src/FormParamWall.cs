/*
 * A wall placing form whose rows are bound to static fields of TEleAxisWall. The fields hold
 * metres while the rows show millimetres: each getter multiplies by 1000 and each setter by 0.001,
 * so an entry of 250 stores 0.25.
 */
namespace PrivoNia
{
    public class FormParamWall : FormParamBase
    {
        public FormParamWall(FormParamTable formParamTable)
            : base(formParamTable, "墙参数")
        {
            AddSelectMethod();
            AddFloat("偏心(mm)", TEleAxisWall.m_fOffset * 1000, f => TEleAxisWall.m_fOffset = f * 0.001f);
            AddFloat("墙底左(下)端标高差(mm)", TEleAxisWall.m_fBottomLeftDownHeigh * 1000, f => TEleAxisWall.m_fBottomLeftDownHeigh = f * 0.001f);
            AddFloat("墙底右(上)端标高差(mm)", TEleAxisWall.m_fBottomRighUpHeigh * 1000, f => TEleAxisWall.m_fBottomRighUpHeigh = f * 0.001f);
            AddFloat("墙顶左(下)端标高差(mm)", TEleAxisWall.m_fTopLeftDownHeigh * 1000, f => TEleAxisWall.m_fTopLeftDownHeigh = f * 0.001f);
            AddFloat("墙顶右(上)端标高差(mm)", TEleAxisWall.m_fTopRighUpHeigh * 1000, f => TEleAxisWall.m_fTopRighUpHeigh = f * 0.001f);
        }
    }
}
