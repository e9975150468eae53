/*
 * Defines a Revit command element, marked for manual transactions and regeneration, whose Do step
 * shows the FormGabledFrameInf dialog modally and returns Succeeded once it closes, whatever the
 * dialog result.
 */
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /// <summary>
    /// 框架总体信息
    /// </summary>
    [
    Transaction(TransactionMode.Manual),
     Regeneration(RegenerationOption.Manual),
    Journaling(JournalingMode.NoCommandData)
    ]
    public class TEleFrameGenInfo : TElement
    {
        public TEleFrameGenInfo()
        {
            // Sets the inherited flags so the command reads no axes, walls, columns, beams or
            // slabs and needs no default view.
            m_sCommandName = "总体信息";
            m_bAllWindow = true;
            m_bReadAxis = false;

            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;

            m_bReadSlab = false;

            m_bNeedDefaultView = false;
        }

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FormGabledFrameInf pForm = new FormGabledFrameInf();
            pForm.ShowDialog();
            return Result.Succeeded;
        }
    }
}
