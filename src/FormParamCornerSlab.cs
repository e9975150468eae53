/*
 * Holds only the slab top elevation difference on TPolygonSelElement, stored as typed; this window
 * has no pick mode row.
 */
namespace PrivoNia
{
    public class FormParamCornerSlab : FormParamBase
    {
        public FormParamCornerSlab(FormParamTable formParamTable)
            : base(formParamTable, "板参数")
        {
            AddFloat("板顶标高差(mm)", TPolygonSelElement.m_fHeigh, f => TPolygonSelElement.m_fHeigh = f);
        }
    }
}
