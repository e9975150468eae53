/*
 * Holds the number of the precast beam inside a composite beam, and the trimmed text is stored on
 * every keystroke.
 */
using C = PrivoNia.TEleModBeamDL;

namespace PrivoNia
{
    public class FormParamBeamDL : FormParamBase
    {
        public FormParamBeamDL(FormParamTable formParamTable)
            : base(formParamTable, "叠合梁中预制梁的编号")
        {
            AddSelectMethod();
            AddText("预制梁编号", C.m_sBeamDBNo, s => C.m_sBeamDBNo = s);
        }
    }
}
