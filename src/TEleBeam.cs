/*
 * Starts Revit's own beam placement tool instead of drawing beams itself. The constructor turns
 * off every m_bRead flag, and Do only posts the built-in command and returns.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using PrivoNiaTools;

namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UserChoice)]
    class TEleBeam : TElement
	{
        public TEleBeam()
		{
            m_sCommandName = "任意建梁";

            m_sDelWarnings.Add("稍微偏离了轴");

            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
		}
		~TEleBeam()
		{
		}
		public override Result Do(ExternalCommandData commandData, ref String message, ElementSet elements)
		{
            Result result = Result.Succeeded;

            // PostCommand only queues the built-in Beam command, which Revit runs after this
            // external command has returned. That is why Succeeded is returned at once and no
            // transaction or model data is needed here.
            commandData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.Beam));

			return result;
		}
	}
}
