/*
 * Cuts rectangular openings into walls picked by point, rectangle or 3D selection. The opening's
 * size and place come from static fields: position type, distance to the wall end, distance to the
 * bottom, width and height. BeforeSelect shows the parameter form and AfterSelect disposes it. For
 * a single pick, the wall node computes the opening's two corner points and Revit creates the
 * opening from them.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;

namespace PrivoNia
{
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UserChoice)]
	class TEleWallHole : TSelectPointElement
	{
		/// <summary>
		/// These are static, so the values persist between runs and feed the single, rectangle and
		/// 3D paths alike.
		/// </summary>
		static public float m_fDistToEnd = 0;
        static public float m_fDistToBottom = (float)0.5;
        static public float m_fB = 1;
		static public float m_fH = 2;
        public static sbyte m_chHolePosType = 2;
        FormParamWallHole m_formParam;

		public TEleWallHole()
		{
			m_sCommandName = "墙上开洞";
            m_sPrompts.Add("单选要开洞的墙[按ESC键退出]");
            m_sPrompts.Add("窗选要开洞的墙[按ESC键退出]");
            m_sPrompts.Add("交选要开洞的墙[按ESC键退出]");

            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;

            // This command starts in single-pick mode.
            m_selectMethod = TSelectMethod.Single;
		}
		~TEleWallHole()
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
				m_formParam = new FormParamWallHole(null);
				m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
			}
			if (m_formParam.Visible == false) m_formParam.Visible = true;
			CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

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
			TLinkedListNode<TGraph> Node = null;
            // OnWall returns the wall node at the pick point on the upper level, or null. When it
            // is null nothing happens and Succeeded is still returned.
            Node = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null);
            if(Node != null )
            {
                Wall wall = (Wall)Node.Value.m_ele;

                double x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
                XYZ xyz1 = null, xyz2 = null;
                xyz1 = null;
                // GetWallHoleXY fills in two opposite corners from the position type, distances,
                // width and height. When it returns false, no opening is created for that wall.
                if (Node.Value.GetWallHoleXY(m_chHolePosType, m_fDistToEnd, m_fDistToBottom, m_fB, m_fH,
                    ref x1, ref y1, ref z1, ref x2, ref y2, ref z2))
                {
                    xyz1 = new XYZ(x1, y1, z1);
                    xyz2 = new XYZ(x2, y2, z2);

                    // NewOpening cuts a rectangular opening through the wall between the two
                    // corner points. Unlike the coupling-beam command, brick walls are not skipped
                    // here.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewOpening(wall, xyz1, xyz2);
                }
            }
			return result;
		}
		protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
		{
            // For a rectangle, the wall search and hole placement are left to RectPMWallHole with
            // the same parameters as a single pick.
            TGsGlobal.States.GraphGroup.RectPMWallHole(x1, y1, x2, y2, uplevel, bRectCross, m_chHolePosType, m_fDistToEnd, m_fDistToBottom, m_fB, m_fH);

            return Result.Succeeded;
		}

		public override void SetSelFilter()
		{
			// The 3D filter accepts walls including brick walls, matching the single-pick path,
			// which does not check wall type.
			m_selFilter = new TWallAndBrickSelectionFilter();
		}

		protected override Result ProcessFor3D(IList<Element> eList)
		{
            TGsGlobal.States.GraphGroup.AddWallHoleForElement(eList, m_chHolePosType, m_fDistToEnd, m_fDistToBottom, m_fB, m_fH);
            return Result.Succeeded;
		}
}
}
