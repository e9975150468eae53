using C = PrivoNia.TElePXDQ;

namespace PrivoNia
{
    public class FormParamJust : FormParamBase
    {
        public FormParamJust(FormParamTable formParamTable)
            : base(formParamTable, "偏心对齐")
        {
            AddSelectMethod();
            AddChoice("对齐方式", new string[] { "边对齐", "中心对齐" }, C.m_bEdgeJust ? 0 : 1, delegate (int n)
            {
                C.m_bEdgeJust = (n == 0);
                // During the reference pick the pick starts again in the new way; otherwise the
                // command picks a new reference after the current selection is ended.
                if (C.m_bPickAElement)
                {
                    C.m_bChangingSelectMethod1 = true;
                    C.m_bChangingSelectMethod2 = true;
                }
                else
                {
                    C.m_bEdgeToCenter = true;
                }
                PostEscape();
            });
        }
    }
}
