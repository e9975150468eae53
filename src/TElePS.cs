/*
 * Flush-trims columns and walls using a trim type and distance held in static fields. Picks can be
 * a single point, a rectangle or a 3D selection. Each of the three processing paths gives
 * GraphGroup a fresh m_pCrossHead list for the length of the call, then clears it and sets it to
 * null. Because of this, cross points never carry over from one pick to the next. BeforeSelect
 * shows the parameter form and AfterSelect hides and disposes it.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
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
    class TElePS : TSelectPointElement
	{
        /// <summary>
        /// These are static so the values persist between runs and are passed unchanged to every
        /// GraphGroup PS method.
        /// </summary>
        static public sbyte m_chPSType = 6;
        static public float m_fDist = (float)0.1;
        FormParamPS m_formParam;

        public TElePS()
		{
			m_sCommandName = "墙柱平收";
            m_sPrompts.Add("单选要平收的墙柱[按ESC键退出]");
            m_sPrompts.Add("窗选要平收的墙柱[按ESC键退出]");
            m_sPrompts.Add("交选要平收的墙柱[按ESC键退出]");

            // This registers the warning text that the base class keeps in m_sDelWarnings for this
            // command.
            m_sDelWarnings.Add("保持连接");

            m_bAllWindow = true;
            // Axes, walls and columns are read because both columns and walls can be trimmed here.
            m_bReadAxis = true;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = false;
            m_bReadSlab = false;
		}
		~TElePS()
		{
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}
		protected override Result BeforeSelect(ExternalCommandData commandData, ref String message)
		{
			if (m_formParam == null)
			{
				m_formParam = new FormParamPS(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false) m_formParam.Visible = true;
			WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

			return Result.Succeeded;
		}
		protected override Result AfterSelect(ExternalCommandData commandData, ref String message)
		{
			if (m_formParam.Visible == true) m_formParam.Visible = false;
			m_formParam.Dispose();
			m_formParam = null;

			return Result.Succeeded;
		}

        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Result result = Result.Succeeded;
            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
            // The column is tried first, and the wall only when no column is processed at the
            // point. A single pick therefore never trims both.
            if(TGsGlobal.States.GraphGroup.SinglePSPMCol(x, y, uplevel, m_chPSType, m_fDist) != true)
            {
                TGsGlobal.States.GraphGroup.SinglePSPMWall(x, y, uplevel, m_chPSType, m_fDist);
            }
            // The list is cleared and nulled after the call, so the next pick starts with no cross
            // points.
            TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
            TGsGlobal.States.GraphGroup.m_pCrossHead = null;

            return result;
        }

		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();

            // In a rectangle, columns and walls are both processed in turn, columns first, and
            // both share the same m_pCrossHead list.
            TGsGlobal.States.GraphGroup.RectPSPMCol(x1, y1, x2, y2, bRectCross, uplevel, m_chPSType, m_fDist);
            TGsGlobal.States.GraphGroup.RectPSPMWall(x1, y1, x2, y2, bRectCross, uplevel, m_chPSType, m_fDist);

            TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
            TGsGlobal.States.GraphGroup.m_pCrossHead = null;

            return Result.Succeeded;
		}

		public override void SetSelFilter()
		{
			m_selFilter = new TColWallSelectionFilter();
		}
		/// <summary>
		/// Only structural-column family instances and walls are accepted. The comparison is on the
		/// exact runtime type, and AllowReference rejects every sub-element reference.
		/// </summary>
		public class TColWallSelectionFilter : ISelectionFilter
		{
			public bool AllowElement(Element ele)
			{
                if (ele.GetType() == typeof(FamilyInstance) && ((FamilyInstance)ele).StructuralType == StructuralType.Column) return true;
                else if (ele.GetType() == typeof(Wall)) return true;
				return false;
			}
			public bool AllowReference(Reference refer, Autodesk.Revit.DB.XYZ point)
			{
				return false;
			}
		}

		protected override Result ProcessFor3D(IList<Element> eList)
		{
			// The 3D path follows the same pattern: a fresh cross-point list exists only while
			// PSElement runs.
			TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
            TGsGlobal.States.GraphGroup.PSElement(eList, m_chPSType, m_fDist);
			TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
			TGsGlobal.States.GraphGroup.m_pCrossHead = null;
			return Result.Succeeded;
		}
	}
}
