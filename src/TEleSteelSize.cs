/*
 * Writes a rebar size table into a schedule the user chooses. Execute stores commandData and the
 * active UI document in the shared state so the graph group works on the current document. It then
 * collects every schedule whose name contains a fixed marker and lets the user pick one in
 * FormSteelSize. Only after OK is the table written, inside a transaction, by SteelSizeTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using System.Windows.Forms;
using CyriLin;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class TEleSteelSize : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The graph group is shared, so it is pointed at this command's document before any of
            // its methods run.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
            List<ViewSchedule> sizeTables = new List<ViewSchedule>();
            FilteredElementCollector collector = new FilteredElementCollector(commandData.Application.ActiveUIDocument.Document);
            collector.OfClass(typeof(ViewSchedule));
            foreach(Element e in collector.ToElements())
            {
                // Only schedules whose name contains the marker string are offered; the others are
                // ignored.
                if (e.Name.Contains("筋表"))
                    sizeTables.Add((ViewSchedule)e);
            }
            FormSteelSize formSteelSize = new FormSteelSize(sizeTables);
            if (formSteelSize.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string sScheduleName = "";
                // An index at or beyond the list size leaves the name empty, so the document is
                // not changed.
                if (sizeTables.Count() > formSteelSize.m_curIndex)
                    sScheduleName = sizeTables[formSteelSize.m_curIndex].Name;
                if (sScheduleName.Length > 0)
                {
                    // The transaction is stored in shared state so the Start helper can open it;
                    // if it does not report Started, the command fails.
                    TGsGlobal.States.m_ptransAction = new Transaction(commandData.Application.ActiveUIDocument.Document);
                    if (TGsGlobal.States.Start("钢筋加工尺寸表", false) != TransactionStatus.Started)
                        return Result.Failed;
                    TGsGlobal.States.GraphGroup.SteelSizeTable(sScheduleName);
                    // Commits only if the shared transaction is still set after SteelSizeTable,
                    // then clears it for the next command.
                    if (null != TGsGlobal.States.m_ptransAction)
                    {
                        TGsGlobal.States.m_ptransAction.Commit();
                        TGsGlobal.States.m_ptransAction = null;
                    }
                }
            }
            return Result.Succeeded;
        }
    }
}
