using GsNetTools;
using CyriLin;
using C = PrivoNia.TEleProperty;

namespace PrivoNia
{
    public class FormParamProperty : FormParamBase
    {
        public FormParamProperty(TorneNoProperty torneNoProperty)
            : base(torneNoProperty, "计算属性")
        {
            AddSelectMethod();
            AddChoice("操作", new string[] { "修改属性", "显示属性" }, 0, delegate (int n)
            {
                if (n == 0 && C.m_bPickAElement)
                {
                    // Ends the display pick; the command goes back to the modify selection.
                    C.m_bChangingSelectMethod1 = true;
                    PostEscape();
                }
                else if (n == 1 && !C.m_bPickAElement)
                {
                    // Ends the modify selection; the command goes on to the display pick.
                    C.m_bModToShowPrp = true;
                    PostEscape();
                }
            });
        }
    }
}
