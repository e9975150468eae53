/*
 * Holds the column placement values on TEleRectColumn. Offsets and elevation differences are shown
 * in millimetres and stored in metres, so typing -150 stores -0.15. The rotation angle is stored
 * in degrees as typed.
 */
namespace PrivoNia
{
    public class FormParamColumn : FormParamBase
    {
        public FormParamColumn(FormParamTable formParamTable)
            : base(formParamTable, "柱参数")
        {
            AddSelectMethod();
            AddFloat("X向偏心(mm)", TEleRectColumn.m_fOffsetX * 1000, f => TEleRectColumn.m_fOffsetX = f * 0.001f);
            AddFloat("Y向偏心(mm)", TEleRectColumn.m_fOffsetY * 1000, f => TEleRectColumn.m_fOffsetY = f * 0.001f);
            AddFloat("转角(度)", TEleRectColumn.m_fAngle, f => TEleRectColumn.m_fAngle = f);
            AddFloat("柱顶标高差(mm)", TEleRectColumn.m_fTopHeigh * 1000, f => TEleRectColumn.m_fTopHeigh = f * 0.001f);
            AddFloat("柱底标高差(mm)", TEleRectColumn.m_fBottomHeigh * 1000, f => TEleRectColumn.m_fBottomHeigh = f * 0.001f);
        }
    }
}
