/*
 * Holds the beam placement offsets, which are shown in millimetres and stored in metres, so typing
 * 25 stores 0.025.
 */
namespace PrivoNia
{
    public class FormParamBeam : FormParamBase
    {
        public FormParamBeam(FormParamTable formParamTable)
            : base(formParamTable, "梁参数")
        {
            AddSelectMethod();
            AddFloat("偏心(mm)", TEleAxisBeam.m_fOffset * 1000, f => TEleAxisBeam.m_fOffset = f * 0.001f);
            AddFloat("梁顶标高差(mm)", TEleAxisBeam.m_fLeftDownHeigh * 1000, f => TEleAxisBeam.m_fLeftDownHeigh = f * 0.001f);
        }
    }
}
