/*
 * Sets how TEleModH changes elevations: top or bottom, the point count, each point's height and
 * the element kinds that take part.
 */
using C = PrivoNia.TEleModH;

namespace PrivoNia
{
    public class FormParamModifyHeight : FormParamBase
    {
        public FormParamModifyHeight(FormParamTable formParamTable)
            : base(formParamTable, "修改标高")
        {
            AddSelectMethod();
            AddChoice("修改", new string[] { "顶标高", "底标高" }, C.m_bTopH ? 0 : 1, n => C.m_bTopH = (n == 0));
            // Index n maps to n + 1 points, so a stored count of 2 shows the second item, and a
            // count outside 1 to 3 shows the first item.
            AddChoice("标高点数", new string[] { "1", "2", "3" }, C.m_iPointNum - 1, delegate (int n)
            {
                C.m_iPointNum = n + 1;
                // The points are picked again: the pick in progress is ended.
                C.m_bChangePointNum = true;
                if (C.m_bPickPoint)
                {
                    C.m_bChangingSelectMethod1 = true;
                }
                PostEscape();
            });
            for (int i = 0; i < C.m_cHeighs.Length; i++)
            {
                // Each setter captures its own copy k. If they captured the shared loop variable,
                // every setter would use its final value C.m_cHeighs.Length, which is past the end
                // of the array.
                int k = i;
                AddFloat("第" + (i + 1) + "点标高(m)", C.m_cHeighs[i].z, f => C.m_cHeighs[k].z = f);
            }
            AddCheck("柱", C.m_bModCol, b => C.m_bModCol = b);
            AddCheck("墙", C.m_bModWall, b => C.m_bModWall = b);
            AddCheck("梁", C.m_bModBeam, b => C.m_bModBeam = b);
            AddCheck("板", C.m_bModSlab, b => C.m_bModSlab = b);
        }
    }
}
