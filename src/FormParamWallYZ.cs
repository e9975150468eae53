/*
 * A precast wall number form: a pick method and one text row bound to TEleModWallYZ's static
 * number.
 */
using C = PrivoNia.TEleModWallYZ;

namespace PrivoNia
{
    public class FormParamWallYZ : FormParamBase
    {
        public FormParamWallYZ(FormParamTable formParamTable)
            : base(formParamTable, "预制墙的编号")
        {
            AddSelectMethod();
            AddText("预制墙编号", C.m_sPrecastWallNo, s => C.m_sPrecastWallNo = s);
        }
    }
}
