/*
 * Deletes columns, walls, beams, slabs, grids and stairs picked by a single point, a window or
 * crossing rectangle, or a 3D selection. Static flags choose which kinds may be deleted. Both the
 * processing methods and the nested selection filter read these flags, so they stay in step.
 * BeforeSelect shows a parameter form, and AfterSelect hides and disposes it. A single pick tries
 * the kinds in a fixed order and stops at the first one that succeeds, while a rectangle runs
 * every enabled kind.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using PrivoNiaTools;

namespace PrivoNia
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UserChoice)]
	class TEleDelGraph : TSelectPointElement
	{
        /// <summary>
        /// These flags are static because the nested filter is a separate object that reads them by
        /// class name. Being static, they also keep their values from one run of the command to the
        /// next.
        /// </summary>
        static public bool m_bDelCol = true;
        static public bool m_bDelWall = true;
        static public bool m_bDelBeam = true;
        static public bool m_bDelSlab = true;
        /// <summary>
        /// Grid deletion is the only kind that is off by default.
        /// </summary>
        static public bool m_bDelGraph = false;
        static public bool m_bDelStair = true;
		/// <summary>
		/// The form exists only between BeforeSelect and AfterSelect, and it is null the rest of
		/// the time.
		/// </summary>
		FormParamDelete m_formParam;

		public TEleDelGraph()
		{
            m_sCommandName = "删除构件和图元";
            // The three prompts cover single pick, window selection and crossing selection, in
            // that order.
            m_sPrompts.Add("单选构件和图元[按ESC键退出]");
            m_sPrompts.Add("窗选构件和图元[按ESC键退出]");
            m_sPrompts.Add("交选构件和图元[按ESC键退出]");

            m_bAllWindow = true;
            m_bReadAxis = true;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = true;
        }
		/// <summary>
		/// Finalizers run on the finalizer thread, so closing a leftover form is handed to
		/// TGsGlobal.CloseOnUiThread instead of being done here directly.
		/// </summary>
		~TEleDelGraph()
		{
			if (m_formParam != null)
			{
				TGsGlobal.CloseOnUiThread(m_formParam);
				m_formParam = null;
			}
		}
		protected override Result BeforeSelect(ExternalCommandData commandData, ref String message)
		{
			// The form is created only once per selection session and is owned by the Revit MDI
			// client window.
			if (m_formParam == null)
			{
				m_formParam = new FormParamDelete(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false) m_formParam.Visible = true;
			// Focus goes back to the Revit client window so that the following pick input reaches
			// the view rather than the form.
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

			return Result.Succeeded;
		}
		protected override Result AfterSelect(ExternalCommandData commandData, ref String message)
		{
			if (m_formParam.Visible == true) m_formParam.Visible = false;
			// Once the field is cleared, the next BeforeSelect builds a fresh form.
			m_formParam.Dispose();
			m_formParam = null;

			return Result.Succeeded;
		}

		/// <summary>
		/// Each kind is tried only if the earlier ones return false, so the first kind that reports
		/// success ends the chain. Wall and grid are gated here by a short-circuit test. For
		/// example, with m_bDelWall false, "m_bDelWall != true" is already true, so SingleDelPMWall
		/// is never called and the beam is tried next. Column, beam and slab receive their flags as
		/// arguments instead, together with m_bDelStair.
		/// </summary>
		protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
		{
            Result result = Result.Succeeded;

            if (TGsGlobal.States.GraphGroup.SingleDelPMCol(x, y, downlevel, uplevel, m_bDelCol, m_bDelStair) != true)
            {
                if (m_bDelWall != true || TGsGlobal.States.GraphGroup.SingleDelPMWall(x, y, downlevel, uplevel) != true)
                {
                    if (TGsGlobal.States.GraphGroup.SingleDelPMBeam(x, y, uplevel, m_bDelBeam, m_bDelStair) != true)
                    {
                        if (TGsGlobal.States.GraphGroup.SingleDelPMSlab(x, y, uplevel, m_bDelSlab, m_bDelStair) != true)
                        {
                            if (m_bDelGraph != true || TGsGlobal.States.GraphGroup.SingleDelPMGraph(x, y, uplevel) != true)
                            {
                                // Revit stairs are the last fallback, so the result of this call
                                // is not checked.
                                if (m_bDelStair)
                                {
                                    TGsGlobal.States.GraphGroup.SingleDelPMRevitStair(x, y, uplevel);
                                }
                            }
                        } 
                    }
                }
            }
            return result;
		}

		/// <summary>
		/// Unlike a single pick, every enabled kind is processed for the rectangle. Column, beam
		/// and slab run when either their own flag or the stair flag is set, because those methods
		/// take both flags and decide per element. bRectCross is passed through unchanged.
		/// </summary>
		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
            if (m_bDelCol || m_bDelStair)
            {
                TGsGlobal.States.GraphGroup.RectDelPMCol(x1, y1, x2, y2, downlevel, uplevel, m_bDelCol, m_bDelStair, bRectCross);
            }
            if (m_bDelWall)
            {
                TGsGlobal.States.GraphGroup.RectDelPMWall(x1, y1, x2, y2, downlevel, uplevel, bRectCross);   
            }
            
            if (m_bDelBeam || m_bDelStair)
            {
                TGsGlobal.States.GraphGroup.RectDelPMBeam(x1, y1, x2, y2, uplevel, m_bDelBeam, m_bDelStair, bRectCross);
            }
            if (m_bDelSlab || m_bDelStair)
            {
                TGsGlobal.States.GraphGroup.RectDelPMSlab(x1, y1, x2, y2, uplevel, m_bDelSlab, m_bDelStair, bRectCross);
            }
            if (m_bDelGraph)
            {
                TGsGlobal.States.GraphGroup.RectDelPMGraph(x1, y1, x2, y2, uplevel, bRectCross);
            }
            if (m_bDelStair)
            {
                TGsGlobal.States.GraphGroup.RectDelPMRevitStair(x1, y1, x2, y2, uplevel, bRectCross);
            }
            return Result.Succeeded;
		}

		public override void SetSelFilter()
		{
            m_selFilter = new TDelGraphSelectionFilter();
		}

        /// <summary>
        /// The filter limits 3D selection to kinds whose static flag is on. It compares exact
        /// runtime types, so it matches only FamilyInstance, Wall, Floor, Grid and Stairs
        /// themselves.
        /// </summary>
        public class TDelGraphSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                if (TEleDelGraph.m_bDelCol || TEleDelGraph.m_bDelStair)
                {
                    // The column's design type is read from its parameter and mapped through the
                    // SColDesign string and value arrays. Design values 30 and 31 are decided by
                    // the stair flag, and every other value by the column flag. For example, with
                    // only m_bDelCol set, a column with value 30 matches no later test and ends at
                    // return false.
                    if (ele.GetType() == typeof(FamilyInstance) && ((FamilyInstance)ele).StructuralType == StructuralType.Column)
                    {
                        // If val is left at -2, it matches neither 30 nor 31, so the column flag
                        // decides.
                        sbyte val = -2;
                        TGsGlobal.States.GraphGroup.GetValueFromString(ele, "柱设计类型", SColDesign.m_DesignTypeStringArray,
                                SColDesign.m_DesignTypeValueArray, ref val);
                        if (val == 30 || val == 31)
                        {
                            if (TEleDelGraph.m_bDelStair) return true;
                        }
                        else
                        {
                            if (TEleDelGraph.m_bDelCol) return true;
                        }
                    }
                }

                if (TEleDelGraph.m_bDelWall)
                {
                    if (ele.GetType() == typeof(Wall)) return true;
                }
                if (TEleDelGraph.m_bDelBeam || TEleDelGraph.m_bDelStair)
                {
                    if (ele.GetType() == typeof(FamilyInstance) && ((FamilyInstance)ele).StructuralType == StructuralType.Beam)
                    {
                        // If val stays at -1, it is not 8, so the beam flag decides.
                        sbyte val = -1;
                        TGsGlobal.States.GraphGroup.GetValueFromString(ele, "梁设计类型", SBeamDesign.m_DesignTypeStringArray,
                                SBeamDesign.m_DesignTypeValueArray, ref val);
                        if (val == 8) //楼梯梁
                        {
                            if (TEleDelGraph.m_bDelStair) return true;
                        }
                        else
                        {
                            if (TEleDelGraph.m_bDelBeam) return true;
                        }
                    }
                }
                if (TEleDelGraph.m_bDelSlab || TEleDelGraph.m_bDelStair)
                {
                    if (ele.GetType() == typeof(Floor))
                    {
                        // If val stays at -4, it is not 67, so the slab flag decides.
                        sbyte val = -4;
                        TGsGlobal.States.GraphGroup.GetValueFromString(ele, "板设计类型", SSlabDesign.m_DesignTypeStringArray,
                                SSlabDesign.m_DesignTypeValueArray, ref val);
                        if (val == 67) //楼梯板
                        {
                            if (TEleDelGraph.m_bDelStair) return true;
                        }
                        else
                        {
                            if (TEleDelGraph.m_bDelSlab) return true;
                        }
                    }
                }
                if (TEleDelGraph.m_bDelGraph)
                {
                    if (ele.GetType() == typeof(Grid)) return true;
                }
                if (TEleDelGraph.m_bDelStair)
                {
                    if (ele.GetType() == typeof(Autodesk.Revit.DB.Architecture.Stairs)) return true;
                }

                return false;
            }

            /// <summary>
            /// Returning false here lets only whole elements be picked, never faces, edges or
            /// points.
            /// </summary>
            public bool AllowReference(Reference refer, Autodesk.Revit.DB.XYZ point)
            {
                return false;
            }
        }

		/// <summary>
		/// Every element that passed the filter is handed to DelElement in a single call.
		/// </summary>
		protected override Result ProcessFor3D(IList<Element> eList)
		{
            TGsGlobal.States.GraphGroup.DelElement(eList);
            return Result.Succeeded;
        }
	}
}
