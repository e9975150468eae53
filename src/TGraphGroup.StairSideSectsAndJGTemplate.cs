/*
 * Builds two section views of a precast stair family instance, then a drawing sheet that gathers
 * its views. DrawStairRightSect and DrawStairLeftSect each read stair, step and hole sizes from
 * the instance's symbol through the shared GraphGroup object. Each builds a section box whose axes
 * come from the instance transform, creates the view with FormPartElevationView, places dimension
 * marks through MarkInter and draws two labels on the canvas. Both set CanvasWin.proportion and
 * m_pView as shared canvas state before drawing and clear m_pView at the end.
 * FormPreStairJGTemplate deletes any earlier sheet for the same symbol, creates a new one and
 * places the plan, the elevation, both sections and a schedule, each found by name, so a view only
 * appears if it exists before that method runs.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

using System.Runtime.InteropServices;//导入COM支持

using System.IO;//文件读取相关
using System.Text.RegularExpressions;//正则表达式
using System.Windows;//Windows窗体相关

using Autodesk.Revit.DB.ExtensibleStorage;//拓展存储

using PrivoNia.DimensionRebar;

using Autodesk.Revit.DB.Plumbing;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Creates and marks the section view named 下边缘剖面 for one stair instance, returning before
        /// any view is made if the element or its sizes fail the checks below.
        /// </summary>
        public void DrawStairRightSect(Element pEle)
        {
            // The exact type comparison rejects derived types as well as other elements, so every
            // later cast to FamilyInstance succeeds.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            TDimensionRebar myDimensionRebar = new TDimensionRebar();
            // Only m_CH is read from this result; it is compared with "34" further down to choose
            // between two layouts for several marks.
            TDimensionRebar.TGsStairDhPara EleGsStairDhPara= myDimensionRebar.GetStairDimensionSetFromSymbol((FamilyInstance)pEle);
            float STAIRHEIGHT = 0, STAIRWIDTH = 0, STAIRTHICK = 0;
            // The three sizes start at zero and are filled by ref; a false return stops the method
            // before the canvas scale or any view is touched.
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(((FamilyInstance)pEle).Symbol, ref STAIRWIDTH, ref STAIRHEIGHT, ref STAIRTHICK))
                return;
            // These literals go by ref into GetPreStairStepSize and remain the step sizes wherever
            // that call leaves a value unchanged.
            int NSTEP = 16;
            float dbH = 0.2f, dbWeb = 0.2f, dbG = 1.0f, dbN = 0.22f;
            float dbTreadLower = 0.22f, dbRiserLower = 1.125f, STEPOUTH = 0.5f;
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(((FamilyInstance)pEle).Symbol, ref NSTEP, ref dbH, ref dbWeb, ref dbG, ref dbN, ref dbTreadLower, ref dbRiserLower, ref STEPOUTH);
            // Hole sizes are seeded from dbH and dbWeb, so this must follow the step-size read;
            // GetPreStairHoleSize may then replace them.
            float holeWidth = dbH, holeLazier = dbWeb, holeDepth= dbWeb;
            float pHoleHeigth=dbH;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(((FamilyInstance)pEle).Symbol, ref holeWidth, ref holeLazier, ref holeDepth, ref pHoleHeigth);
            #region 生成剖面
            string ViewName = "";
            // The scale must be set before SetBackSize is derived from it; with 20 the offset unit
            // is 0.001 × 20 = 0.02 user units.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            ViewName = "下边缘剖面";
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform m_transform = ((FamilyInstance)pEle).GetTransform(), transform2 = Transform.Identity;
            // The box axes come from the instance axes: X is the negated instance Y, Y is the
            // instance Z and Z is the negated instance X. Because (−Yi) × Zi = −Xi, the frame
            // stays right-handed.
            transform2.BasisZ = new XYZ(-m_transform.BasisX.X, -m_transform.BasisX.Y, -m_transform.BasisX.Z);
            transform2.BasisY = new XYZ(m_transform.BasisZ.X, m_transform.BasisZ.Y, m_transform.BasisZ.Z);
            transform2.BasisX = new XYZ(-m_transform.BasisY.X, -m_transform.BasisY.Y, -m_transform.BasisY.Z);
            float fUX = -0.10f, fUY = 0;
            float fUZ=0.5f*dbG;
            double x = 0, z = 0, y = 0;
            XYZ pXYZ;
            {
                // The converted values are packed as (y, z, x), so user X and Y land on device Y
                // and Z, and fUZ = 0.5 × dbG (0.5 for the default dbG of 1.0) lands on device X.
                // The instance transform then moves the point into model space, where it becomes
                // the box origin.
                UserToDevice(fUX, fUY, ref y, ref z);
                UserToDevice(fUZ, ref x);
                pXYZ = new XYZ(y, z, x);
                if (m_transform != null)
                    pXYZ = m_transform.OfPoint(pXYZ);
                transform2.Origin = pXYZ;
            }
            bb.Transform = transform2;
            // With proportion 20 this is 0.02; the multiples used below give gaps of 0.1 (5×),
            // 0.12 (6×) and 0.3 (15×).
            float SetBackSize = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Min is the negation of Max, so the box is centred on its origin and these values are
            // half-extents. With STAIRWIDTH 1.2 and dbRiserLower 1.125 the first is 0.6 + (1.125 −
            // 1.2) + 0.1 = 0.625 before conversion.
            UserToDevice(0.5f * STAIRWIDTH + (dbRiserLower - STAIRWIDTH) + 5 * SetBackSize, dbWeb - 0.1f - SetBackSize, ref y, ref z);
            UserToDevice(0.5f * dbG + 15 * SetBackSize, ref x);
            bb.Min = new XYZ(-y, -z, -x);
            bb.Max = new XYZ(y, z, x);
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", ViewName, bb, true);
            // Stored as shared canvas state for the drawing calls below and cleared again at the
            // end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // The view's sheet-number parameter receives the same text as the view name; the null
            // check skips this when the view lacks that parameter.
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEWER_SHEET_NUMBER);//预留字段获取
            if (pPara != null)
                pPara.Set("下边缘剖面");
            HideEleRebarInView(pEle, pView);
            // Each MarkInter call receives four user-space points. In most calls the last two
            // repeat the first two shifted by a multiple of SetBackSize, so 6 × 0.02 puts them
            // 0.12 away.
            float UX = fUX, UY = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH + SetBackSize, UZ;
             
            UZ=0;
            // The height is split at STAIRHEIGHT − 0.06 (the −0.20 + 0.14 below), so two marks
            // cover 0 up to that height and that height up to the top; for STAIRHEIGHT 2.0 the
            // split falls at 1.94.
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, STAIRHEIGHT - 0.20f + 0.14f, UX, UY + 6 * SetBackSize, UZ, UX, UY + 6 * SetBackSize, STAIRHEIGHT - 0.20f + 0.14f);
            UZ= STAIRHEIGHT - 0.20f + 0.14f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, STAIRHEIGHT, UX, UY + 6 * SetBackSize, UZ, UX, UY + 6 * SetBackSize, STAIRHEIGHT);

            UX = fUX;
            // This mark sits on the opposite edge, one SetBackSize beyond −0.5 × STAIRWIDTH, is
            // shifted further in negative Y and covers the full height from 0 to STAIRHEIGHT.
            UY = -0.5f * STAIRWIDTH - SetBackSize;
            MarkInter(m_transform, pEle, UX, UY, 0, UX, UY, STAIRHEIGHT, UX, UY - 6 * SetBackSize, 0, UX, UY - 6 * SetBackSize, STAIRHEIGHT);

            UX = fUX;
            // These two marks sit just below the base at UZ = −0.02; each straddles a position by
            // ±0.025, at holeWidth from one edge and at holeLazier in from the other.
            UZ = -1 * SetBackSize;
            UY = -0.5f * STAIRWIDTH + holeWidth-0.025f;
            float UX2 = -0.5f * STAIRWIDTH + holeWidth+0.025f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ - 6 * SetBackSize, UX2, UY, UZ - 6 * SetBackSize);
            UY = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier - 0.025f;
            UX2 = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier + 0.025f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ - 6 * SetBackSize, UX2, UY, UZ - 6 * SetBackSize);

            UX = fUX;
            // Same pattern above the top, at dbG + SetBackSize, with ±0.03 instead of ±0.025.
            UZ = 1 * dbG+1*SetBackSize;
            UY = -0.5f * STAIRWIDTH + holeWidth - 0.03f;
            UX2 = -0.5f * STAIRWIDTH + holeWidth + 0.03f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize);
            UY = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier - 0.03f;
            UX2 = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier + 0.03f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize);


            UY = 0.5f * STAIRWIDTH;
            UX2 = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize);

            // From here the shift grows by +0.05, +0.10 and then by 5 and 10 more SetBackSize, so
            // successive rows of marks are drawn at different distances.
            UY = -0.5f * STAIRWIDTH;
            UX2 = -0.5f * STAIRWIDTH + holeWidth;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 0.05f, UX2, UY, UZ + 6 * SetBackSize + 0.05f);
            // is_have_two_holes chooses between the far edge at 0.5 × STAIRWIDTH + dbRiserLower −
            // STAIRWIDTH and a position measured from −0.5 × STAIRWIDTH past holeWidth and
            // holeLazier.
            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH: -0.5f * STAIRWIDTH + holeWidth+holeLazier + 0.05f;
            UX2 = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 0.05f, UX2, UY, UZ + 6 * SetBackSize + 0.05f);

            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier+0.10f;
            UX2 = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier+0.05f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 0.10f, UX2, UY, UZ + 6 * SetBackSize + 0.10f);

            UY = is_have_two_holes ? 0.5f * STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth+holeLazier;
            UX2 =  -0.5f * STAIRWIDTH;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize);

            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier - pHoleHeigth;
            // "34".Equals compares ordinally and returns false when m_CH is null, so a missing
            // value takes the second branch instead of throwing.
            UX2 ="34".Equals(EleGsStairDhPara.m_CH) ?  0.5f * STAIRWIDTH:-0.5f * STAIRWIDTH-0.13f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize);

            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier : -0.5f * STAIRWIDTH + holeWidth + holeLazier - pHoleHeigth+holeLazier;
            UX2 = "34".Equals(EleGsStairDhPara.m_CH) ? 0.5f * STAIRWIDTH : -0.5f * STAIRWIDTH - 0.13f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize+5 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize + 5 * SetBackSize);


            // When m_CH equals "34", these three marks use positions from the stair width and
            // dbFirstLen; otherwise they use the hole sizes.
            UY = "34".Equals(EleGsStairDhPara.m_CH) ? STAIRWIDTH*0.5f : holeLazier;
            UX2 = "34".Equals(EleGsStairDhPara.m_CH) ?  STAIRWIDTH : 0.5f * STAIRWIDTH;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize + 5 * SetBackSize);
            UY = "34".Equals(EleGsStairDhPara.m_CH) ?  -0.5f * STAIRWIDTH : holeLazier+holeWidth + holeDepth;
            UX2 = "34".Equals(EleGsStairDhPara.m_CH) ?  0: 0.5f * STAIRWIDTH-0.13f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize + 5 * SetBackSize);

            UY = "34".Equals(EleGsStairDhPara.m_CH) ? -0.5f * STAIRWIDTH + dbFirstLen : holeLazier + holeWidth + holeDepth+holeWidth;
            UX2 = "34".Equals(EleGsStairDhPara.m_CH) ? 0 : 0.5f * STAIRWIDTH - 0.13f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 10 * SetBackSize, UX2, UY, UZ + 6 * SetBackSize + 10 * SetBackSize);

            //RevitOnDraw
            UserToDevice(fUX, 0.0f, ref y, ref z);
            UserToDevice(dbG, ref x);
            XYZ Nxyz=new XYZ(y, z, x);
            if (transform2 != null)
                Nxyz = m_transform.OfPoint(Nxyz);
            DeviceToUser(ref UX, ref UY, Nxyz.X, Nxyz.Y);
            DeviceToUser(ref UZ, Nxyz.Z);
            float X, Y;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(UX, UY, UZ, "楼梯面", out X, out Y);
            // Only device x changes, to −4 × SetBackSize (−0.08), so the second label keeps the
            // first label's y and z.
            UserToDevice(-4 * SetBackSize, ref x);
            Nxyz = new XYZ(y, z, x);
            if (transform2 != null)
                Nxyz = m_transform.OfPoint(Nxyz);
            DeviceToUser(ref UX, ref UY, Nxyz.X, Nxyz.Y);
            DeviceToUser(ref UZ, Nxyz.Z);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(UX, UY, UZ, "底面", out X, out Y);
            // Clears the shared view so the canvas state no longer points at this section once the
            // method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            #endregion
        }
        /// <summary>
        /// Builds and marks the 上边缘剖面 view in the same steps as DrawStairRightSect, with the box
        /// placed near the top of the stair.
        /// </summary>
        public void DrawStairLeftSect(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            TDimensionRebar myDimensionRebar = new TDimensionRebar();
            TDimensionRebar.TGsStairDhPara EleGsStairDhPara = myDimensionRebar.GetStairDimensionSetFromSymbol((FamilyInstance)pEle);
            float STAIRHEIGHT = 0, STAIRWIDTH = 0, STAIRTHICK = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(((FamilyInstance)pEle).Symbol, ref STAIRWIDTH, ref STAIRHEIGHT, ref STAIRTHICK))
                return;
            int NSTEP = 16;
            float dbH = 0.2f, dbWeb = 0.2f, dbG = 1.0f, dbN = 0.22f;
            float dbTreadLower = 0.22f, dbRiserLower = 1.125f, STEPOUTH = 0.5f;
            TGsGlobal.States.GraphGroup.GetPreStairStepSize(((FamilyInstance)pEle).Symbol, ref NSTEP, ref dbH, ref dbWeb, ref dbG, ref dbN, ref dbTreadLower, ref dbRiserLower, ref STEPOUTH);
            float holeWidth = dbH, holeLazier = dbWeb, holeDepth = dbWeb;
            float pHoleHeigth = dbH;
            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(((FamilyInstance)pEle).Symbol, ref holeWidth, ref holeLazier, ref holeDepth, ref pHoleHeigth);
            #region 生成剖面
            string ViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            ViewName = "上边缘剖面";
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform m_transform = ((FamilyInstance)pEle).GetTransform(), transform2 = Transform.Identity;
            transform2.BasisZ = new XYZ(-m_transform.BasisX.X, -m_transform.BasisX.Y, -m_transform.BasisX.Z);
            transform2.BasisY = new XYZ(m_transform.BasisZ.X, m_transform.BasisZ.Y, m_transform.BasisZ.Z);
            transform2.BasisX = new XYZ(-m_transform.BasisY.X, -m_transform.BasisY.Y, -m_transform.BasisY.Z);
            // Computed before fUX here, but it depends only on the proportion set above, so it is
            // again 0.02.
            float SetBackSize = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fUX = -0.5f* holeWidth + dbRiserLower + 0.2f-STEPOUTH;
            // fUZ is the middle of the band from STAIRHEIGHT − dbN to STAIRHEIGHT − 0.02; with
            // STAIRHEIGHT 2.0 and dbN 0.22 it is 1.78 + 0.10 = 1.88.
            float fUY = -0.5f*dbG+0.08f,fUZ=STAIRHEIGHT -dbN + 0.5f * (dbN-0.02f); 
            double x = 0, z = 0, y = 0;
            XYZ pXYZ;
            {
                // Unlike the other section, the device values are packed in (x, y, z) order, so
                // user X, Y and Z map directly to device X, Y and Z before the instance transform.
                UserToDevice(fUX, fUY, ref x, ref y);
                UserToDevice(fUZ, ref z);
                pXYZ = new XYZ(x, y, z);
                if (m_transform != null)
                    pXYZ = m_transform.OfPoint(pXYZ);
                transform2.Origin = pXYZ;
            }
            bb.Transform = transform2;
  
            UserToDevice(0.5f * STAIRWIDTH + (dbRiserLower - STAIRWIDTH) + 5 * SetBackSize, dbG - 0.1f-0.5f*SetBackSize, ref x, ref y);
            // The depth half-extent is 0.5 × (dbN + 0.02 + 0.1), which is 0.17 for dbN 0.22, so
            // the box spans 0.34 centred on fUZ.
            UserToDevice(0.5f * (dbN+0.02f + 5 * SetBackSize), ref z);
            bb.Min = new XYZ(-x, -y, -z);
            bb.Max = new XYZ(x, y, z);
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图", ViewName, bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEWER_SHEET_NUMBER);//预留字段获取
            if (pPara != null)
                pPara.Set("上边缘剖面");
            HideEleRebarInView(pEle, pView);

            float UX = fUX;
            // UZ starts at the lower face of that band, STAIRHEIGHT − dbN.
            float   UY = -0.5f * STAIRWIDTH -SetBackSize, UZ=STAIRHEIGHT - dbN;
            float UX2= STAIRHEIGHT ;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY - 6 * SetBackSize, UX2, UX, UY - 6 * SetBackSize, UX2);//结构面标记
            UX = fUX;
            // This row of marks starts one SetBackSize (0.02) above zero, and later rows are
            // raised by 5 and 10 more SetBackSize.
            UZ = SetBackSize;
            UY = -0.5f * STAIRWIDTH + holeWidth - 0.025f;
            float UY2 = -0.5f * STAIRWIDTH + holeWidth + 0.025f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ , UX, UY, UZ + 6 * SetBackSize, UX, UY2, UZ + 6 * SetBackSize);
            UY = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier - 0.025f;
            UY2 = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH - holeLazier + 0.025f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize, UX, UY2, UZ + 6 * SetBackSize);

            UY = -0.5f * STAIRWIDTH;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize);
            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize);

            // Without two holes, the second point lies dbH − 0.01 further along than the first.
            UY = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier-pHoleHeigth;
            UY2 = is_have_two_holes ? 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH : -0.5f * STAIRWIDTH + holeWidth + holeLazier - pHoleHeigth+dbH-0.01f;
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 5 * SetBackSize, UX, UY2, UZ + 6 * SetBackSize + 5 * SetBackSize);

            // UY and UY2 are equal here, so both marks below use the same position.
            UY = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH;
            UY2 = 0.5f * STAIRWIDTH + dbRiserLower - STAIRWIDTH;
 
            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 10 * SetBackSize, UX, UY, UZ + 6 * SetBackSize + 10 * SetBackSize);

            MarkInter(m_transform, pEle, UX, UY, UZ, UX, UY, UZ, UX, UY, UZ + 6 * SetBackSize + 10 * SetBackSize, UX, UY2, UZ + 6 * SetBackSize + 10 * SetBackSize);
            //RevitOnDraw
            UserToDevice(fUX, 0.0f, ref x, ref y);
            UserToDevice(fUZ, ref z);
            XYZ Nxyz = new XYZ(x, y, z);
            if (transform2 != null)
                Nxyz = m_transform.OfPoint(Nxyz);
            DeviceToUser(ref UX, ref UY, Nxyz.X, Nxyz.Y);
            DeviceToUser(ref UZ, Nxyz.Z);
            float X, Y;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(UX, UY, UZ, "楼梯面", out X, out Y);
            UserToDevice(STAIRHEIGHT - dbN-4 * SetBackSize, ref z);
            Nxyz = new XYZ(x, y, z);
            if (transform2 != null)
                Nxyz = m_transform.OfPoint(Nxyz);
            DeviceToUser(ref UX, ref UY, Nxyz.X, Nxyz.Y);
            DeviceToUser(ref UZ, Nxyz.Z);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(UX, UY, UZ, "底面", out X, out Y);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            #endregion
        }
        /// <summary>
        /// Rebuilds the template sheet for the instance's symbol and places existing views and the
        /// schedule on it, returning early for a non-FamilyInstance element or when GetPreStairSize
        /// fails.
        /// </summary>
        public void FormPreStairJGTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            float STAIRHEIGHT=0, STAIRWIDTH=0, STAIRTHICK=0;
            if (!TGsGlobal.States.GraphGroup.GetPreStairSize(((FamilyInstance)pEle).Symbol, ref STAIRWIDTH, ref STAIRHEIGHT, ref STAIRTHICK))
                return;
            string ViewName = "";
            ViewName = "预制楼梯模板图";
            FilteredElementCollector Fc = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            Fc.OfClass(typeof(ViewSheet));
            IList<Element> Iv = Fc.ToElements();
            // Every sheet is checked, so more than one match would each be deleted.
            foreach (Element ev in Iv)
            {
                ViewSheet m_ViewSheet = ev as ViewSheet;
                // An existing template sheet is matched by the sheet number "1." plus the symbol
                // name, whatever its name, and is deleted so it can be rebuilt.
                if (m_ViewSheet.SheetNumber.Equals("1."+((FamilyInstance)pEle).Symbol.Name))
                {
                    // When the matching sheet is the active view, a non-template plan view is made
                    // active before the delete. The switch happens between transactions: the
                    // current one is committed and then restarted under its own name.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == m_ViewSheet.Id)
                    {
                        FilteredElementCollector Fc1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        Fc1.OfClass(typeof(ViewPlan));
                        foreach (Element ev1 in Fc1.ToElements())
                        {
                            ViewPlan mView = ev1 as ViewPlan;
                            if (!mView.IsTemplate && m_ViewSheet.Id != mView.Id)
                            {
                                string m_exeTAName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = mView;
                                TGsGlobal.States.Start(m_exeTAName, false);
                                break;
                            }
                        }
                    }
                    // Deleting the old sheet also removes its viewports, which lets the same views
                    // be placed on the new sheet, since Viewport.Create puts a view on only one
                    // sheet.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(m_ViewSheet.Id);
                }
            }
            #region 生成图框
            // Passing InvalidElementId creates the sheet without a title block.
            ViewSheet pSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            // The sheet number follows the pattern matched above, so the next run finds and
            // replaces this sheet.
            pSheet.SheetNumber = "1." + ((FamilyInstance)pEle).Symbol.Name;
            pSheet.Name = ViewName;
            // The anchor is half the outline's width and height. Each placement below is this
            // anchor plus fractions of OffsetX and OffsetY, which come from UserToDevice(0.5,
            // 0.40).
            UV ptViewPort = new UV((pSheet.Outline.Max.U - pSheet.Outline.Min.U) / 2, (pSheet.Outline.Max.V - pSheet.Outline.Min.V) / 2);
            float MarkPointUX=0.5f, MarkPointUY=0.40f;
            double OffsetX = 0, OffsetY = 0;
            UserToDevice(MarkPointUX, MarkPointUY, ref OffsetX, ref OffsetY);
            XYZ transOffset = new XYZ(0, 0, 0);
            Transform t = ((FamilyInstance)pEle).GetTransform();
            if (t != null)
                transOffset = t.OfPoint(transOffset);
            // Each view is found by exact name and only the first match is placed; a view that is
            // not found leaves its spot on the sheet empty.
            FilteredElementCollector Fc2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            Fc2.OfClass(typeof(ViewPlan));
            Iv = Fc2.ToElements();
            ViewName =((FamilyInstance) pEle).Symbol.Name+"平面图";
            foreach (Element ev3 in Iv)
                if (ev3.Name.Equals(ViewName))
                {
                    // The plan goes up and to the left of the anchor at (−0.25, +0.1) times the
                    // offsets; with both offsets equal to 1 that is 0.25 left and 0.1 up.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id,
                        ev3.Id, new XYZ(ptViewPort.U - 0.25 * OffsetX, ptViewPort.V + 0.1 * OffsetY, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport);
                    ViewPlan m_planView = ev3 as ViewPlan;
                    //隐藏相关不需要的视图
                    HideSectionInView("正立面图", m_planView);
                    HideSectionInView("上边缘剖面", m_planView);
                    HideSectionInView("下边缘剖面", m_planView);
                    HideSectionInView("配筋图", m_planView);
                    HideSectionInView("1", m_planView);
                    HideSectionInView("3",m_planView);
                    break;
                }
            FilteredElementCollector Fc3 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            Fc3.OfClass(typeof(ViewSection));
            // This one ViewSection list serves all three name searches below.
            Iv = Fc3.ToElements();
            ViewName = "正立面图";
            foreach (Element ev3 in Iv)
                if (ev3.Name.Equals(ViewName))
                {
                    // The elevation goes down and to the left of the anchor, at (−0.25, −0.25)
                    // times the offsets.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id,
                        ev3.Id, new XYZ(ptViewPort.U - 0.25 * OffsetX, ptViewPort.V - 0.25 * OffsetY,0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport);
                    break;
                }
            ViewName = "上边缘剖面";
            foreach (Element ev3 in Iv)
                if (ev3.Name.Equals(ViewName))
                {
                    // The upper-edge section goes up and to the right, at (+0.15, +0.15).
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id,
                        ev3.Id, new XYZ(ptViewPort.U + 0.15 * OffsetX, ptViewPort.V + 0.15 * OffsetY,0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport);
                    break;
                }
            ViewName = "下边缘剖面";
            foreach (Element ev3 in Iv)
                if (ev3.Name.Equals(ViewName))
                {
                    // The lower-edge section goes directly right of the anchor, at (+0.15, 0),
                    // below the upper-edge section.
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id,
                        ev3.Id, new XYZ(ptViewPort.U + 0.15 * OffsetX, ptViewPort.V + 0 * OffsetY,0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport);
                    break;
                }
            FilteredElementCollector Fc5 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            Fc5.OfClass(typeof(ViewSchedule));
            Iv = Fc5.ToElements();
            ViewName = "预埋配件明细表";
            foreach (Element ev3 in Iv)
                if (ev3.Name.Equals(ViewName))
                {
                    // Schedules are placed on sheets through ScheduleSheetInstance rather than
                    // Viewport; this one sits at (+0.1, −0.15) times the offsets.
                    ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, ev3.Id, new XYZ(ptViewPort.U+0.1*OffsetX,ptViewPort.V-0.15*OffsetY, 0));
                    break;
                }
            #endregion
        }
    }
}
