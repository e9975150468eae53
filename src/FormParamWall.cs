namespace PrivoNia
{
    public class FormParamWall : FormParamBase
    {
        public FormParamWall(FormParamTable formParamTable)
            : base(formParamTable, "墙参数")
        {
            AddSelectMethod();
            AddFloat("偏心(mm)", TEleAxisWall.m_fOffset, f => TEleAxisWall.m_fOffset = f);
            AddFloat("墙底左(下)端标高差(mm)", TEleAxisWall.m_fBottomLeftDownHeigh, f => TEleAxisWall.m_fBottomLeftDownHeigh = f);
            AddFloat("墙底右(上)端标高差(mm)", TEleAxisWall.m_fBottomRighUpHeigh, f => TEleAxisWall.m_fBottomRighUpHeigh = f);
            AddFloat("墙顶左(下)端标高差(mm)", TEleAxisWall.m_fTopLeftDownHeigh, f => TEleAxisWall.m_fTopLeftDownHeigh = f);
            AddFloat("墙顶右(上)端标高差(mm)", TEleAxisWall.m_fTopRighUpHeigh, f => TEleAxisWall.m_fTopRighUpHeigh = f);
        }
    }
}
