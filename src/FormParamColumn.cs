namespace PrivoNia
{
    public class FormParamColumn : FormParamBase
    {
        public FormParamColumn(FormParamTable formParamTable)
            : base(formParamTable, "柱参数")
        {
            AddSelectMethod();
            AddFloat("X向偏心(mm)", TEleRectColumn.m_fOffsetX, f => TEleRectColumn.m_fOffsetX = f);
            AddFloat("Y向偏心(mm)", TEleRectColumn.m_fOffsetY, f => TEleRectColumn.m_fOffsetY = f);
            AddFloat("转角(度)", TEleRectColumn.m_fAngle, f => TEleRectColumn.m_fAngle = f);
            AddFloat("柱顶标高差(mm)", TEleRectColumn.m_fTopHeigh, f => TEleRectColumn.m_fTopHeigh = f);
            AddFloat("柱底标高差(mm)", TEleRectColumn.m_fBottomHeigh, f => TEleRectColumn.m_fBottomHeigh = f);
        }
    }
}
