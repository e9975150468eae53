/*
 * Builds Revit rebar for precast slabs and drives the drawing of a slab's work drawings.
 * FormSlabHangerSteel works out bar levels in the slab's user coordinates, which are centred on
 * the slab. It passes each bar to Create_reber_Byline, which converts to device coordinates,
 * applies the family transform and creates a single-layout rebar. The other helpers load families,
 * test corner cut-outs and toggle rebar visibility in views. Shared state lives in
 * TGsGlobal.States, TGsGlobal.WStates and the static TEleSteelSlab fields. PreSlabWorkDraw must
 * set up the canvas, text type and dimension type before it calls the drawing routines in its
 * fixed order.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// Despite its name, this method creates no symbol. It returns true when the family is
		/// already in the document or loads from the library folder, and false otherwise.
		/// </summary>
		public bool CreatANewFamilySymbolForBarShape(Document Doc, string FamilyCategoryName, string FamilyName)
		{
            string sRootDir = TGsGlobal.Application.FamilyLibDir;
            // With no library root configured, the method returns false before any lookup, even if
            // the family already exists in the document.
            if (sRootDir == "") return false;

			Family pFamily = FindFamilyFromSystem(Doc, FamilyCategoryName, FamilyName) as Family;
			if (pFamily == null)
			{
                string sFamilyFileName = string.Empty;
                // The path is the library root, a fixed subfolder, then the family name with
                // ".rfa".
                sFamilyFileName = sRootDir + "\\装配\\" + FamilyName + ".rfa";

                if (sFamilyFileName != "") pFamily = LoadFamily(Doc, sFamilyFileName);
				if (pFamily == null)
				{
					return false;
				}
			}
			return true;
		}
		//用户坐标系
		public bool JudgeSteelPreSlabCornerLeftDown(float x, float y, float fB, float fH, float fBCorner, float fHCorner, float fErr = 0.01f)
		{
			// A corner cut smaller than 0.01 in either direction counts as no cut. Otherwise the
			// point must lie inside the corner rectangle, measured from the slab centre and
			// widened by fErr. Example: fB=2, fBCorner=0.3 gives an x limit of -1+0.3+0.01=-0.69,
			// so x=-0.75 passes.
			if (fBCorner < 0.01f || fHCorner < 0.01f)
				return false;

			if (x <= (-0.5f * fB + fBCorner + fErr) && y <= (-0.5f * fH + fHCorner + fErr))
				return true;

			return false;
		}
		/// <summary>
		/// Mirrors the left-down test: x is measured from the right edge, 0.5*fB.
		/// </summary>
		public bool JudgeSteelPreSlabCornerRightDown(float x, float y, float fB, float fH, float fBCorner, float fHCorner, float fErr = 0.01f)
		{
			if (fBCorner < 0.01f || fHCorner < 0.01f)
				return false;

			if (x >= (0.5f * fB - fBCorner - fErr) && y <= (-0.5f * fH + fHCorner + fErr))
				return true;

			return false;
		}
		/// <summary>
		/// Same test as left-down, but y is measured from the top edge, 0.5*fH.
		/// </summary>
		public bool JudgeSteelPreSlabCornerLeftUp(float x, float y, float fB, float fH, float fBCorner, float fHCorner, float fErr = 0.01f)
		{
			if (fBCorner < 0.01f || fHCorner < 0.01f)
				return false;

			if (x <= (-0.5f * fB + fBCorner + fErr) && y >= (0.5f * fH - fHCorner - fErr))
				return true;

			return false;
		}
		/// <summary>
		/// Combines the right-edge and top-edge limits.
		/// </summary>
		public bool JudgeSteelPreSlabCornerRightUp(float x, float y, float fB, float fH, float fBCorner, float fHCorner, float fErr = 0.01f)
		{
			if (fBCorner < 0.01f || fHCorner < 0.01f)
				return false;

			if (x >= (0.5f * fB - fBCorner - fErr) && y >= (0.5f * fH - fHCorner - fErr))
				return true;

			return false;
		}

		//用户坐标系
		public void FormSlabHangerSteel(Transform pTransform, Element pEle, float fEndDist, float fUpInterval,
			float x, float z, float fB, float fH,
			float fBLeftDown, float fHLeftDown, float fBRightDown, float fHRightDown,
			float fBLeftUp, float fHLeftUp, float fBRightUp, float fHRightUp,
			RebarShape rebarshape, RebarBarType rebarshapetype)
		{
			// Places pairs of 0.28-long bars centred on x at depth z. Each pair straddles a level
			// y2, half an interval above and half below. At least two pairs are made, and a third
			// pair is made when bThreeBarSteel ends up false.
			bool bThreeBarSteel = true;
			float fThreeBarSteel;
			if (fH < 4.8f)
			{
				// fThreeBarSteel is one fifth of the slab height, rounded to one decimal. Example:
				// fH=4.2 gives 0.84, then (int)(8.4+0.5)=8, so 0.8.
				fThreeBarSteel = (float)(int)(fH / 5 * 10 + 0.5f) / 10; //吊件加强钢筋距顶1/5板高！
				// Tall slabs (fH over 3.9 with fB over 2) get the extra middle pair.
				if (fH > 3.9 && fB > 2)
					bThreeBarSteel = false;
			}
			else
			{
				fThreeBarSteel = (float)(int)(fH / 5 * 10 + 0.5f) / 10; //吊件加强钢筋距顶1/5板高！
				bThreeBarSteel = false;
			}

			float y1, y2, yThreeBar, yDown;
			// The top-corner tests are done at the top edge itself. If x falls inside a top cut,
			// the start level y1 drops by the cut height. The left corner wins when both match.
			if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(x, 0.5f * fH, fB, fH, fBLeftUp, fHLeftUp))
			{
				y1 = 0.5f * fH - fHLeftUp - fEndDist;
				yThreeBar = fThreeBarSteel - fHLeftUp;
			}
			else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(x, 0.5f * fH, fB, fH, fBRightUp, fHRightUp))
			{
				y1 = 0.5f * fH - fHRightUp - fEndDist;
				yThreeBar = fThreeBarSteel - fHRightUp;
			}
			else
			{
				y1 = 0.5f * fH - fEndDist;
				yThreeBar = fThreeBarSteel;
			}

			// yDown is the lowest level a bar may reach, raised above any bottom corner cut at
			// this x.
			if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(x, -0.5f * fH, fB, fH, fBLeftDown, fHLeftDown))
			{
				yDown = -0.5f * fH + fHLeftDown + fEndDist;
			}
			else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(x, -0.5f * fH, fB, fH, fBRightDown, fHRightDown))
			{
				yDown = -0.5f * fH + fHRightDown + fEndDist;
			}
			else
			{
				yDown = -0.5f * fH + fEndDist;
			}

			// Rounds the distance down from y1 to whole intervals. Example: yThreeBar=0.6,
			// fEndDist=0.05, fUpInterval=0.2 gives (int)(2.75+0.5)=3, so y2=y1-0.6.
			int iOffset = (int)((yThreeBar - fEndDist) / fUpInterval + 0.5f);
			y2 = y1 - iOffset * fUpInterval;
			// Forces the first pair at least one interval below y1, so it never sits at the top
			// end.
			if (y2 > (y1 - fUpInterval)) y2 = y1 - fUpInterval;

			Rebar pRebarSteel;
			pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 - 0.5f * fUpInterval, z, x + 0.14f, y2 - 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");
			pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 + 0.5f * fUpInterval, z, x + 0.14f, y2 + 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");

			// The slot is filled only when empty, so it keeps the first hanger bar ever created
			// across calls, not one per slab.
			if (TEleSteelSlab.m_pSteels[6] == null)
				TEleSteelSlab.m_pSteels[6] = pRebarSteel;

			// Targets the level fThreeBarSteel above the bottom edge. It counts whole intervals
			// from y1 down to -0.5*fH+fThreeBarSteel.
			iOffset = (int)((y1 + 0.5f * fH - fThreeBarSteel) / fUpInterval + 0.5f);
			y2 = y1 - iOffset * fUpInterval;
			// If that level falls below one interval above yDown, the count is rounded to reach
			// yDown+fUpInterval instead. Rounding can still land up to half an interval lower.
			if (y2 < (yDown + fUpInterval))
			{
				iOffset = (int)((y1 - (yDown + fUpInterval)) / fUpInterval + 0.5f);
				y2 = y1 - iOffset * fUpInterval;
			}
			pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 - 0.5f * fUpInterval, z, x + 0.14f, y2 - 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");
			pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 + 0.5f * fUpInterval, z, x + 0.14f, y2 + 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");

			if (!bThreeBarSteel)
			{
				// The third pair sits at the multiple of fUpInterval below y1 that is nearest the
				// slab centre, y=0.
				iOffset = (int)(y1 / fUpInterval + 0.5f);
				y2 = y1 - iOffset * fUpInterval;
				pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 - 0.5f * fUpInterval, z, x + 0.14f, y2 - 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");
				pRebarSteel = Create_reber_Byline(pTransform, x - 0.14f, y2 + 0.5f * fUpInterval, z, x + 0.14f, y2 + 0.5f * fUpInterval, z, pEle, pTransform.BasisY, m_activeUIDocument.Document, rebarshape, rebarshapetype, null, null, "吊件加强钢筋", "2b");
			}
		}
		//用户坐标系
		public Rebar Create_reber_Byline(Transform tf, float x1, float y1, float z1, float x2, float y2, float z2, Element ele, XYZ normal, Document doc,
            RebarShape rebarshape, RebarBarType rebarshapetype, 
			View3D view3d, View3D view3d1, string name, string sSteelNo = "")
		{
			// Converts the user-coordinate end points to device coordinates, handling the plan
			// pair and z separately, then delegates to the XYZ overload.
			double orign = 0;
			double x11 = orign, x22 = orign, y11 = orign, y22 = orign, z11 = orign, z22 = orign;

			UserToDevice(x1, y1, ref x11, ref y11);
			UserToDevice(x2, y2, ref x22, ref y22);
			UserToDevice(z1, ref z11);
			UserToDevice(z2, ref z22);

			XYZ start = new XYZ(x11, y11, z11);
			XYZ end = new XYZ(x22, y22, z22);
			return Create_reber_Byline(tf, start, end, ele, normal, doc, rebarshape, rebarshapetype, view3d, view3d1, name, sSteelNo);
		}
        public Rebar Create_reber_Byline(Transform tf, XYZ pStart, XYZ pEnd, Element ele, XYZ normal, Document doc,
            RebarShape rebarshape, RebarBarType rebarshapetype,
            View3D view3d, View3D view3d1, string name, string sSteelNo = "")
        {
            XYZ start, end;
            // When a transform is given, both points are mapped into world space. The normal is
            // passed on to the rebar unchanged.
            if (tf != null)
            {
                start = tf.OfPoint(pStart);
                end = tf.OfPoint(pEnd);
                XYZ n = tf.OfPoint(normal);
            }
            else
            {
                start = pStart;
                end = pEnd;
            }
            //装配件制作

            Line bar1 = Line.CreateBound(start, end);
            IList<Curve> lstCurve = new List<Curve>() { bar1 };

            // create an reinforcing bar
            RebarHookOrientation e = RebarHookOrientation.Left, t = RebarHookOrientation.Right;
            // No hook types are given. The orientation values only matter to the call's signature.
            Rebar cntrebar = Rebar.CreateFromCurvesAndShape(doc, rebarshape, rebarshapetype, null, null, ele,
                                                            normal, lstCurve, e, t);

            Parameter parameter = cntrebar.LookupParameter("钢筋标记");
            if (cntrebar != null)
            {
                // The mark and comment parameters are found by display name. A lookup that finds
                // nothing returns null and is skipped.
                if (parameter != null)
                    parameter.Set(name);

                Parameter parameterSteelNo = cntrebar.LookupParameter("注释");
                if (parameterSteelNo != null)
                    parameterSteelNo.Set(sSteelNo);

                RebarShapeDrivenAccessor accessor = cntrebar.GetShapeDrivenAccessor();
                // Single layout gives one bar instead of a bar set.
                accessor.SetLayoutAsSingle();

                // Errors from views that reject these settings are swallowed, so the bar is still
                // returned.
                try
                {
                    if (view3d != null)
                    {
                        cntrebar.SetSolidInView(view3d, true);
                        cntrebar.SetUnobscuredInView(view3d, true);
                    }
                    if (view3d1 != null)
                    {
                        cntrebar.SetSolidInView(view3d1, true);
                        cntrebar.SetUnobscuredInView(view3d1, true);
                    }
                }
                catch
                {

                }
            }
            return cntrebar;
        }
        //用户坐标系
        public Rebar Create_reber_ByShape(Transform tf, float x, float y, float z,
			float fA, float fB, Element ele, XYZ normalX, XYZ normalY, Document doc,
            RebarShape rebarshape, RebarBarType rebarshapetype,
			View3D view3d, View3D view3d1, string name, string sSteelNo = "")
		{
			// Only the origin is converted to device units. fA and fB go on to the XYZ overload as
			// they are.
			double orign = 0;
			double x11 = orign, y11 = orign, z11 = orign;

			UserToDevice(x, y, ref x11, ref y11);
			UserToDevice(z, ref z11);

			XYZ pStartN = new XYZ(x11, y11, z11);
			return Create_reber_ByShape(tf, pStartN, fA, fB, ele, normalX, normalY, doc, rebarshape, rebarshapetype, view3d, view3d1, name, sSteelNo);
		}
        public Rebar Create_reber_ByShape(Transform tf, XYZ pOrign,			
			float fA, float fB, Element ele, XYZ normalX, XYZ normalY, Document doc,
            RebarShape rebarshape, RebarBarType rebarshapetype,
			View3D view3d, View3D view3d1, string name, string sSteelNo = "")
		{
		    XYZ orign;
            if (tf != null)
            {
                // Only the origin is transformed. normalX and normalY must already be in world
                // space.
                orign = tf.OfPoint(pOrign);
            }
            else
            {
                orign = pOrign;
            }

            //装配件制作
            Rebar cntrebar = Rebar.CreateFromRebarShape(doc, rebarshape, rebarshapetype, ele, orign, normalX, normalY);
			Parameter parameter = cntrebar.LookupParameter("钢筋标记");
			if (cntrebar != null)
			{
				if (parameter != null)
					parameter.Set(name);

				Parameter parameterSteelNo = cntrebar.LookupParameter("注释");
				if (parameterSteelNo != null)
					parameterSteelNo.Set(sSteelNo);

				// The shape's A and B parameters get fA and fB, converted by Utils.mToFeet before
				// being stored.
				Parameter parameterHeight = cntrebar.LookupParameter("A");
				if (parameterHeight != null)
					parameterHeight.Set(Utils.mToFeet(fA));

				Parameter parameterBottom = cntrebar.LookupParameter("B");
				if (parameterBottom != null)
					parameterBottom.Set(Utils.mToFeet(fB));

				RebarShapeDrivenAccessor accessor = cntrebar.GetShapeDrivenAccessor();
				accessor.SetLayoutAsSingle();

                try
                {
                    if (view3d != null)
                    {
                        cntrebar.SetSolidInView(view3d, true);
                        cntrebar.SetUnobscuredInView(view3d, true);
                    }
                    if (view3d1 != null)
                    {
                        cntrebar.SetSolidInView(view3d1, true);
                        cntrebar.SetUnobscuredInView(view3d1, true);
                    }
                }
                catch
                {

                }
			}
			return cntrebar;
		}
        public void SetSteelShowIn3DView(Element pEle, View3D pView, bool bSolidInView, bool bUnobscuredInView)
        {
            // Scans every rebar in the document and keeps those hosted by pEle. The cost grows
            // with the model's total rebar count.
            FilteredElementCollector allsteel = new FilteredElementCollector(m_activeUIDocument.Document);
            allsteel.OfClass(typeof(Rebar)).OfCategory((BuiltInCategory)BuiltInCategory.OST_Rebar);

            foreach (Element pRebar in allsteel.ToElements())
            {
                // Matching the exact type leaves out subclasses of Rebar.
                if (pRebar.GetType() == typeof(Rebar))
                {
                    Rebar rebar = (Rebar)pRebar;
                    if (rebar.GetHostId() == pEle.Id)
                    {
                        rebar.SetSolidInView(pView, bSolidInView);
                        rebar.SetUnobscuredInView(pView, bUnobscuredInView);
                    }
                }
            }
        }
        /// <summary>
        /// Same scan as SetSteelShowIn3DView, but it sets only unobscured display, so it works on
        /// any view type.
        /// </summary>
        public void SetSteelShowInView(Element pEle, View pView, bool bUnobscuredInView)
        {
            FilteredElementCollector allsteel = new FilteredElementCollector(m_activeUIDocument.Document);
            allsteel.OfClass(typeof(Rebar)).OfCategory((BuiltInCategory)BuiltInCategory.OST_Rebar);

            foreach (Element pRebar in allsteel.ToElements())
            {
                if (pRebar.GetType() == typeof(Rebar))
                {
                    Rebar rebar = (Rebar)pRebar;
                    if (rebar.GetHostId() == pEle.Id)
                    {
                        rebar.SetUnobscuredInView(pView, bUnobscuredInView);
                    }
                }
            }
        }
        public void SetBuildInShowIn3DView(View3D pView, string szName, bool bSolidInView, bool bUnobscuredInView)
		{
		}
        public void PreSlabWorkDraw(Element pEle)
        {
            // Only an exact FamilyInstance is handled. Other element types return silently.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pFamilyInst = (FamilyInstance)pEle;
            // Families whose names contain these markers are passed to their own drawing routines.
            if (pFamilyInst.Symbol.Family.Name.Contains("预制阳台")) 
            {
                PreBalconyWorkDraw(pEle);
                return;
            } 
            else if (pFamilyInst.Symbol.Family.Name.Contains("预制空调板"))
            {
                CTBWorkDraw(pEle);
                return;
            } 
            else
            {
                Transform tf = pFamilyInst.GetTransform();

                // Plain slabs must be rotated so their local X runs along world +Y and local Y
                // along world -X. Any other orientation shows a message and stops.
                if (Math.Abs(tf.BasisX.Y - 1) > 0.001 || Math.Abs(tf.BasisY.X + 1) > 0.001)
                {
                    MessageBox.Show("提示：叠合底板要旋转90度，平放才能自动画加工图！");
                    return;
                }
            }

            // The drawing-window group takes its command data and document from the main group
            // before a fresh canvas is built.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            // 2.5 mm text in metres. Making it the document default means later text notes use it.
            float fWindowsSize = 2.5f / 1000.0f;
            TextNoteType HZTextNoteType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fWindowsSize);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, HZTextNoteType.Id);

            float fBigWindowsSize = 2.5f / 1000.0f;
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            // Example: 0.0025*1000*20 = 50 gives style "GS-50". scaler becomes (short)2.501 = 2.
            string sDimName = string.Format("GS-{0}", (short)(fBigWindowsSize * 1000.0f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            double scaler = (short)(fBigWindowsSize * 1000.0f + 0.001);
            ElementType pd = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sDimName, 0.8, 4, 1, 4, 1.0,
                "Revit", scaler, new Autodesk.Revit.DB.Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pd;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pd.Id);

            string sViewName = "";
            string sBigName = "";
            sBigName = pFamilyInst.Symbol.Name + "板三维真实图";
            // The 3D view is named from the symbol name. The slab's own rebar is shown solid and
            // unobscured in it.
            View3D pView3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sBigName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.Rendering;
            SetSteelShowIn3DView(pEle, pView3D, true, true);

            // The sheets are drawn in this fixed order, using the default text and dimension types
            // set above.
            TGsGlobal.States.GraphGroup.DrawSlabTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawSlabSect11(pEle);
            TGsGlobal.States.GraphGroup.DrawSlabSect22(pEle);
            TGsGlobal.States.GraphGroup.DrawSlabSteel(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreSlab(pEle);
            TGsGlobal.States.GraphGroup.DrawSteelTrussSect(pEle);
            TGsGlobal.States.GraphGroup.DrawSteelTrussElevation(pEle);

            sViewName = "底板参数表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSlabParamSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            sViewName = "底板配筋表";
            // The truss table on the next call reuses the same bottom-steel schedule builder under
            // a different view name.
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSlabBottomSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            sViewName = "桁架配筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSlabBottomSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);

            // Tag types are changed only after every view and schedule exists. The assembled work
            // drawing is formed last.
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            TGsGlobal.States.GraphGroup.FormPreSlabJGWorkDraw(pEle);
        }
    }
}
