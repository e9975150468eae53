/*
 * Starts Revit's own structural wall tool. The constructor turns off every m_bRead flag, and Do
 * only posts the built-in StructuralWall command and returns Succeeded.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using PrivoNiaTools;
using CyriLin;

namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UserChoice)]
    class TEleWall : TElement
	{
        public TEleWall()
		{
            m_sCommandName = "任意建墙";

            m_sDelWarnings.Add("稍微偏离了轴");

            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
		}
		~TEleWall()
		{
		}
		public override Result Do(ExternalCommandData commandData, ref String message, ElementSet elements)
		{
            Result result = Result.Succeeded;

            // PostCommand queues the built-in tool to run after this external command returns, so
            // no transaction or model reading is needed here.
            commandData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.StructuralWall));

			return result;
		}
	}
}
