/*
 * Builds Revit drawing content for a precast wall with a single opening, and reinforcement for
 * stairs. DrawWallDownWindowSectForOneHole creates a section view below the opening, then draws
 * dimension chains and rebar tags into it. It does this through CanvasWin.m_pView, which is set
 * while drawing and cleared at the end. FormPreWallJGSteelForOneHole replaces the wall's
 * reinforcement sheet and places named section, 3D and schedule views on it at fixed offsets.
 * GetStairSteelIntervals computes bar positions across a width, which can be kept clear of two
 * holes. Draw3DStairDisSteel and Draw3DStairCloseDensity turn point lists into bars through
 * Create_reber_Bylines, with lengths converted by UserToDevice.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;

using System.IO;


namespace PrivoNia
{
    /// <summary>
    /// 建筑处理服务器图形组类
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Creates section number iSectNo through the wall below the opening and annotates it.
        /// Returns false, with no view made, if pEle is not a FamilyInstance, if the wall size
        /// cannot be read, or if the opening width m_holU is under 0.001; otherwise returns true.
        /// </summary>
        public bool DrawWallDownWindowSectForOneHole(Element pEle, int iSectNo)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return false;

            FamilyInstance pFamIns = (FamilyInstance)pEle;
            float m_B = 0;
            float m_H = 0;
            float m_U = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref m_B, ref m_H, ref m_U))
                return false;

            float m_OutH = 0;
            float m_LoopH1 = 0;
            float m_LoopH2 = 0;
            float m_LoopU1 = 0;
            float m_LoopU2 = 0;
            float m_LoopT1 = 0;
            float m_LoopT2 = 0;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref m_OutH, ref m_LoopH1, ref m_LoopH2, ref m_LoopU1, ref m_LoopU2, ref m_LoopT1, ref m_LoopT2);

            float m_holH = 0;
            float m_holU = 0;
            float m_holD = 0;
            float m_holDX = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref m_holH, ref m_holU, ref m_holD, ref m_holDX);
            if (m_holU < 0.001)
                return false;

            UIDocument myDoc = m_activeUIDocument;
            Document _doc = myDoc.Document;
            float yy = 0.0f;
            float newPX = 0.0f;
            float newPX2 = m_holU;
            float newPY = 0.0f;
            float newPY2 = 0.0f;
            // newPY is the lower end of the drawn range: the opening bottom less 0.05, unless the
            // opening sits 0.05 or less above the base. For example, m_H = 2.8 and m_holH = 0.9
            // give -1.4 + 0.9 - 0.05 = -0.55.
            if (m_holH > 0.05f)
                newPY = -0.5f * m_H + m_holH - 0.05f;
            else
                newPY = -0.5f * m_H + m_holH;

            // newPY2 is the opening top plus 0.05, or the wall top if 0.05 or less remains above.
            // For example, m_holD = 1.5 leaves 2.8 - 0.9 - 1.5 = 0.4, so newPY2 = -1.4 + 2.4 +
            // 0.05 = 1.05.
            if (m_H - m_holH - m_holD > 0.05f)
                newPY2 = -0.5f * m_H + m_holH + m_holD + 0.05f;
            else
                newPY2 = 0.5f * m_H;
            float newPY3 = 0.5f * (newPY + newPY2);

            TCell _AColSteel_1 = null;
            int _AColSteel_1Spacing_1 = 200;
            sbyte _AColSteel_1Coating_1 = 8;
            float _AColSteel_1DiamHeight_1 = GetSteelDiam(_AColSteel_1Coating_1, 3);
            sbyte nsteeldiam_1 = 16;
            // The bar diameter defaults to 16 and is replaced by the global Steel.diameter only
            // when the transfer succeeds and yields a LineSteel cell.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref _AColSteel_1, true) && _AColSteel_1 != null)
            {
                _AColSteel_1.SizeToStates();
                if (_AColSteel_1.GetCellType() == (int)ECellID.LineSteel)
                {
                    int nstype_1 = TGsGlobal.WStates.Parameter.Steel.type;
                    nsteeldiam_1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            float steeldiameter = GetSteelDiam(nsteeldiam_1, 3);

            // Counts the whole 200 mm spacings that fit between newPY and newPY2. The -0.001 makes
            // an exact multiple truncate one lower, so a range of 1.6 gives 7.999 and iSize = 7.
            int iSize = (int)((newPY2 - newPY) / (0.001f * _AColSteel_1Spacing_1) - 0.001f);
            short _AColSteel_2_Spacing_1 = 300;
            sbyte _AColSteel_2_Coating_1 = 8;
            // Openings narrower than 0.89 use the tighter 200 mm spacing for the bars along the
            // opening width.
            if (m_holU < 0.89f)
                _AColSteel_2_Spacing_1 = 200;
            float _AColSteel_2_DiamHeight_1 = GetSteelDiam(_AColSteel_2_Coating_1, 3);

            string secname = "";

            // The proportion of 20 is read back below as DistAdd = 0.02, the basic gap between
            // dimension lines and leaders.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            secname = iSectNo.ToString();
            BoundingBoxXYZ pSecBBox = new BoundingBoxXYZ();
            Transform pFamInsTrans = pFamIns.GetTransform();
            Transform baseTransform = Transform.Identity;
            // The section looks along the negative instance X axis, with instance Z as view up and
            // negative instance Y as view right. (-Y) × Z = -X, so the frame stays right-handed.
            baseTransform.BasisZ = new XYZ(-pFamInsTrans.BasisX.X, -pFamInsTrans.BasisX.Y, -pFamInsTrans.BasisX.Z);
            baseTransform.BasisY = new XYZ(pFamInsTrans.BasisZ.X, pFamInsTrans.BasisZ.Y, pFamInsTrans.BasisZ.Z);
            baseTransform.BasisX = new XYZ(-pFamInsTrans.BasisY.X, -pFamInsTrans.BasisY.Y, -pFamInsTrans.BasisY.Z);
            // Cut position along the wall: newPY shifted back by half of (iSize - 1) spacings,
            // less 0.01. The term multiplied by 0.0 adds nothing. With newPY = -0.55 and iSize =
            // 7, x = -0.55 - 0.6 - 0.01 = -1.16.
            float x = newPY - 0.5f * (iSize - 1) * (_AColSteel_1Spacing_1 * 0.001f) + _AColSteel_1Spacing_1 * 0.001f * 0.0f - 0.01f;
            float y = 0.0f;
            // z centres the view across the opening width, from newPX (0) to newPX2 (m_holU).
            float z = 0.5f * (newPX + newPX2);
            double dx = 0;
            double dy = 0;
            double dz = 0;
            // The local point is converted with UserToDevice, then moved into the model by the
            // instance transform, so the section follows the wall's placement.
            UserToDevice(x, y, ref dx, ref dy);
            UserToDevice(z, ref dz);
            XYZ basePoint = new XYZ(dx, dy, dz);
            if (pFamInsTrans != null)
                basePoint = pFamInsTrans.OfPoint(basePoint);
            baseTransform.Origin = basePoint;
            pSecBBox.Transform = baseTransform;

            float steelUpDist = TEleSteelWall.m_fUpLen;
            float steelDist = 0.01f;
            float DistAdd = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Half-extents of the box: 0.05 deep in the view direction, half the thickness plus
            // outer leaf, edge distance and 10 gaps across, and half the opening width plus 6 gaps
            // vertically. The first argument goes to dz, and Min is the negation of Max, so the
            // box is symmetric about the origin.
            UserToDevice(0.05f, 0.5f * m_B + m_OutH + TEleSteelWall.m_fDistToEdge + 10 * DistAdd, ref dz, ref dx);
            UserToDevice((newPX2 - newPX) * 0.5f + 6 * DistAdd, ref dy);
            pSecBBox.Min = new XYZ(-dx, -dy, -dz);
            pSecBBox.Max = new XYZ(+dx, +dy, +dz);
            View pSec = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", secname, pSecBBox);

            // MarkInter and AddATag draw into whatever view CanvasWin.m_pView holds, so it must
            // point at the new section before any annotation.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pSec;

            // The view description is written as "n-n" from the section number.
            Parameter pFamPara = pSec.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pFamPara != null)
                pFamPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());

            float TopDistToFloor = TEleSteelWall.m_fDistToEdge;
            float wdts = x;
            float wdtx, wdty, y2, x2, y3, x3;

            // 顶部标注--尺寸
            wdtx = -0.5f * m_B;
            wdty = -0.5f * m_B + 0.035f;
            y2 = newPX - DistAdd;
            x2 = wdts;
            y3 = y2;
            x3 = y3;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 - 6 * DistAdd, wdts, wdty, x3 - 6 * DistAdd, null);
            wdtx = wdty;
            wdty = -(-0.5f * m_B + 0.035f);
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 - 6 * DistAdd, wdts, wdty, x3 - 6 * DistAdd, null);
            wdtx = wdty;
            wdty = 0.5f * m_B;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 - 6 * DistAdd, wdts, wdty, x3 - 6 * DistAdd, null);
            wdts = x;
            wdtx = -0.5f * m_B;
            // A single overall-thickness dimension is placed 4 gaps further out than the segmented
            // chain.
            y2 -= 4 * DistAdd;
            x2 = wdts;
            wdty = 0.5f * m_B;
            y3 = y2;
            x3 = y3;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 - 6 * DistAdd, wdts, wdty, x3 - 6 * DistAdd, null);

            wdts = x;
            // Second chain, on the far side at newPX2 plus one gap. Its inner points are moved in
            // from the 0.035 cover by half of (steeldiameter - 1000 × m_fDistToEdge) mm and half
            // of steelDist. They are mirrored about zero, and the leaders point outward (+6 gaps).
            y2 = newPX2 + DistAdd;
            x2 = wdts;
            y3 = y2;
            x3 = y3;
            wdtx = -0.5f * m_B;
            wdty = -0.5f * m_B + 0.035f - 0.5f * (steeldiameter - TEleSteelWall.m_fDistToEdge * 1000.0f) * 0.001f - 0.5f * steelDist;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 + 6 * DistAdd, wdts, wdty, x3 + 6 * DistAdd, null);
            wdtx = wdty;
            wdty = -(-0.5f * m_B + 0.035f - 0.5f * (steeldiameter - TEleSteelWall.m_fDistToEdge * 1000.0f) * 0.001f - 0.5f * steelDist);
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 + 6 * DistAdd, wdts, wdty, x3 + 6 * DistAdd, null);
            wdtx = wdty;
            wdty = 0.5f * m_B;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx, y2 + 6 * DistAdd, wdts, wdty, x3 + 6 * DistAdd, null);

            // 底部标注
            float dicm = GetSteelDiam(8, 3);
            wdts = x;
            // Bottom chain, one gap beyond the wall face. Its fixed end segments are 0.06 from
            // newPX and 0.04 at newPX2.
            wdtx = -(0.5f * m_B + DistAdd);
            x2 = wdts;
            wdty = wdtx;
            y2 = newPX;
            y3 = y2 + 0.06f;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx - 6 * DistAdd, y2, wdts, wdty - 6 * DistAdd, y3, null);
            y2 = newPX2 - 0.04f;
            y3 = newPX2;
            MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx - 6 * DistAdd, y2, wdts, wdty - 6 * DistAdd, y3, null);

            float _spacing = 0.001f * _AColSteel_2_Spacing_1;
            // Counts the bar spacings that fit in the width left after the 0.04 and 0.06 ends,
            // with a minimum of one. Example: an opening width of 0.8 uses 200 mm spacing, 0.7
            // remains, and 0.7 / 0.2 - 0.001 gives 3.
            int iVAlue = (int)((newPX2 - newPX - 0.04f - 0.060f) / (_AColSteel_2_Spacing_1 * 0.001f) - 0.001f);
            if (iVAlue < 1)
                iVAlue = 1;
            float[] pDistB = new float[iVAlue + 1];
            // pDistB[0] and pDistB[1] each hold half of what the whole spacings leave over. In the
            // example that is 0.5 × (0.7 - 0.4) = 0.15, followed by two spacings of 0.2, totalling
            // 0.7.
            pDistB[0] = 0.5f * (newPX2 - newPX - 0.04f - 0.060f - _spacing * (iVAlue - 1));
            pDistB[1] = pDistB[0];
            for (int i = 2; i < iVAlue - 1 + 2; i++)
                pDistB[i] = _AColSteel_2_Spacing_1 * 0.001f;
            // Walks y2 down from newPX2 - 0.04, one dimension per pDistB entry. The entries sum to
            // the width less 0.1, so the chain ends exactly at newPX + 0.06, where the first fixed
            // segment began.
            for (int i = 0; i < iVAlue - 1 + 2; i++)
            {
                y3 = y2;
                y2 -= pDistB[i];
                MarkInter(pFamInsTrans, pEle, wdts, wdtx, y2, wdts, wdty, y3, wdts, wdtx - 6 * DistAdd, y2, wdts, wdty - 6 * DistAdd, y3, null);
            }

            // Slots 2 and 3 of m_pDownWindowSteels are tagged only when set: one tag beyond the
            // outer leaf at mid-opening, the other near the inner face past newPX2.
            if (TEleSteelWall.m_pDownWindowSteels[2] != null)
            {
                wdts = x;
                y2 = 0.5f * m_B + m_OutH + 4 * DistAdd;
                x2 = 0.5f * (newPX + newPX2);
                AddATag(pFamInsTrans, pSec, TEleSteelWall.m_pDownWindowSteels[2], wdts, y2, x2, (int)DimensionTypeEnum.ECrossLeader);
            }
            if (TEleSteelWall.m_pDownWindowSteels[3] != null)
            {
                wdts = x;
                y2 = 0.5f * m_B - 0.06f;
                x2 = newPX2 + 6 * DistAdd + 6 * DistAdd;
                AddATag(pFamInsTrans, pSec, TEleSteelWall.m_pDownWindowSteels[3], wdts, y2, x2, (int)DimensionTypeEnum.ECrossLeader);
            }

            // Clears the drawing target so later annotation calls do not write into this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }

        /// <summary>
        /// Rebuilds sheet "2." plus the symbol name for this wall. It places each view found by
        /// name at offsets scaled from the sheet size, in this order: the "配筋图" section, section
        /// "1", the numbered sections, the 3D view and the bar schedule. Only the first view
        /// matching each name is used, and numbers of zero or less are skipped.
        /// </summary>
        public void FormPreWallJGSteelForOneHole(Element pEle, int iTopSectViewNo, int iVertSectNo, int[] iHornSectNos, int[] iVertSectNos)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pFamIns = (FamilyInstance)pEle;
            float m_B = 0;
            float m_H = 0;
            float m_U = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref m_B, ref m_H, ref m_U))
                return;

            string name = "";
            name = "预制墙配筋图";
            FilteredElementCollector cl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl.OfClass(typeof(ViewSheet));
            IList<Element> iColl = cl.ToElements();
            foreach (Element pView in iColl)
            {
                ViewSheet viewCanElementView = pView as ViewSheet;
                // Any existing sheet with the same number is deleted, whatever its name, so the
                // sheet is rebuilt on each run.
                if (viewCanElementView.SheetNumber.Equals("2." + pFamIns.Symbol.Name))
                {
                    // If the sheet to delete is the active view, another non-template plan view is
                    // activated first. The running transaction is committed before the switch and
                    // restarted under its old name, so later edits still run inside a transaction.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == viewCanElementView.Id)
                    {
                        FilteredElementCollector cl1 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        cl1.OfClass(typeof(ViewPlan));
                        IList<Element> iColl1 = cl1.ToElements();
                        foreach (Element pView1 in iColl1)
                        {
                            ViewPlan view1 = pView1 as ViewPlan;
                            if (view1.IsTemplate)
                                continue;

                            if (viewCanElementView.Id != view1.Id)
                            {
                                string Name1 = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();

                                m_activeUIDocument.ActiveView = view1;

                                TGsGlobal.States.Start(Name1, false);
                                break;
                            }
                        }
                    }
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(viewCanElementView.Id);
                }
            }
            // The sheet is created with no title block (InvalidElementId), and its number is
            // reused as the lookup key on the next run.
            ViewSheet pSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            pSheet.SheetNumber = "2." + pFamIns.Symbol.Name;
            pSheet.Name = name;
            // viewPoint is half the outline's extent in U and V, and all viewport positions below
            // are offsets from it.
            UV viewPoint = new UV((pSheet.Outline.Max.U - pSheet.Outline.Min.U) / 2, (pSheet.Outline.Max.V - pSheet.Outline.Min.V) / 2);
            float width = 0.5f;
            float height = 0.39999998f;
            double dx = 0;
            double dy = 0;
            // dx and dy are 0.5 and 0.4 converted by UserToDevice. They act as the layout units
            // for every offset on the sheet.
            UserToDevice(width, height, ref dx, ref dy);
            XYZ basePoint = new XYZ(0.0, 0.0, 0.0);
            Transform pFamInsTrans = pFamIns.GetTransform();
            if (pFamInsTrans != null)
                basePoint = pFamInsTrans.OfPoint(basePoint);

            cl = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl.OfClass(typeof(ViewSection));
            iColl = cl.ToElements();
            name = "配筋图";
            // The views placed next are all looked up in the ViewSection list collected here, and
            // only their names are compared.
            foreach (Element pView in iColl)
            {
                if (pView.Name.Equals(name))
                {
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U - 0.25 * dx, viewPoint.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                    ViewSection viewCanElementView = pView as ViewSection;
                    // After placement, HideSectionInView runs on this view with the "视图" argument.
                    HideSectionInView("视图", viewCanElementView);
                    break;
                }
            }

            name = "1";
            foreach (Element pView in iColl)
            {
                if (pView.Name.Equals(name))
                {
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U - 0.25 * dx, viewPoint.V - 0.3 * dy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                    break;
                }
            }

            if (iTopSectViewNo > 0)
            {
                name = iTopSectViewNo.ToString();
                foreach (Element pView in iColl)
                {
                    if (pView.Name.Equals(name))
                    {
                        Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U - 0.25 * dx, viewPoint.V + 0.3 * dy, 0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }

            if (iVertSectNo > 0)
            {
                name = iVertSectNo.ToString();
                foreach (Element pView in iColl)
                {
                    if (pView.Name.Equals(name))
                    {
                        Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U + 0.025 * dx, viewPoint.V, 0));
                        TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                        break;
                    }
                }
            }

            // Horizontal sections go in a column right of centre, each 0.11 dy above the previous
            // one by array index. A skipped number therefore leaves a gap.
            for (int i = 0; i < iHornSectNos.Length; i++)
            {
                if (iHornSectNos[i] > 0)
                {
                    name = iHornSectNos[i].ToString();
                    foreach (Element pView in iColl)
                    {
                        if (pView.Name.Equals(name))
                        {
                            Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U + 0.5 * dx, viewPoint.V + 0.11 * dy * i, 0));
                            TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                            break;
                        }
                    }
                }
            }

            // Vertical sections go in a row below centre, stepping 0.1 dx per array index.
            for (int i = 0; i < iVertSectNos.Length; i++)
            {
                if (iVertSectNos[i] > 0)
                {
                    name = iVertSectNos[i].ToString();
                    foreach (Element pView in iColl)
                    {
                        if (pView.Name.Equals(name))
                        {
                            Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U + 0.45 * dx + 0.1 * dx * i, viewPoint.V - 0.2 * dy, 0));
                            TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称+视图比例");
                            break;
                        }
                    }
                }
            }

            // The 3D view is found by symbol name plus a fixed suffix, and its label uses the
            // name-only format rather than name plus scale.
            FilteredElementCollector cl3d = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl3d.OfClass(typeof(View3D));
            iColl = cl3d.ToElements();
            name = pFamIns.Symbol.Name + "墙三维配筋示意图";
            foreach (Element pView in iColl)
            {
                if (pView.Name.Equals(name))
                {
                    Viewport pViewport = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U + 0.25 * dx, viewPoint.V + 0.1 * dy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pViewport, "GS-视图名称");
                    break;
                }
            }

            // The bar schedule is placed with ScheduleSheetInstance, because schedules are not
            // placed through Viewport.
            FilteredElementCollector cl2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            cl2.OfClass(typeof(ViewSchedule));
            iColl = cl2.ToElements();
            name = "预制墙钢筋表";
            foreach (Element pView in iColl)
            {
                if (pView.Name.Equals(name))
                {
                    ScheduleSheetInstance pSheetIns = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pSheet.Id, pView.Id, new XYZ(viewPoint.U + 0.1 * dx, viewPoint.V - 0.2 * dy, 0));
                    break;
                }
            }
        }

        /// <summary>
        /// 楼梯 - 墙网格钢筋间距
        /// </summary>
        public void GetStairSteelIntervals(float fB, short oIntervalForBreinForSpan, ref float[] pfIntervals, float fEdge = 0.03f, bool bAVoidHole = false, float fHoleLeftDist = 0.2f, float fHoleRightDist = 0.2f, float fHoleRadius = 0.025f)
        {
            // Fills pfIntervals with bar positions centred on zero across width fB; the spacing
            // argument is in mm. IVaue counts the spacings that fit inside the two fEdge margins,
            // with a minimum of one. For example, fB = 1.2, spacing 200 and fEdge 0.03 give 1.14 /
            // 0.2 = 5.7, so IVaue = 5.
            pfIntervals = null;
            int IVaue = (int)((fB - fEdge * 2) / (oIntervalForBreinForSpan * 0.001f) + 0.001f);
            if (IVaue < 1)
                IVaue = 1;
            int i;
            // This branch is taken while the width left over by whole spacings is at most 1.401.
            // It produces IVaue + 1 evenly spaced positions; the example gives 0.2 left over and
            // positions -0.5, -0.3, …, 0.5.
            if (fB - IVaue * oIntervalForBreinForSpan * 0.001f <= 1.401f)
            {
                pfIntervals = new float[IVaue + 1];
                for (i = 0; i <= IVaue; i++)
                {
                    float steelpostion = -0.5f * IVaue * oIntervalForBreinForSpan * 0.001f + i * oIntervalForBreinForSpan * 0.001f;
                    if (bAVoidHole)
                    {
                        // A bar closer than fHoleRadius + 0.015 to the left hole centre, which
                        // sits fHoleLeftDist in from the left edge, is pushed to exactly that
                        // clearance on its own side. For example, with the hole at -0.48, a bar at
                        // -0.5 moves to -0.52.
                        if (Math.Abs(steelpostion - (-0.5f * fB + fHoleLeftDist)) < (fHoleRadius + 0.015f))
                        {
                            if (steelpostion < -0.5f * fB + fHoleLeftDist)
                                steelpostion = -0.5f * fB + fHoleLeftDist - (fHoleRadius + 0.015f);
                            else
                                steelpostion = -0.5f * fB + fHoleLeftDist + (fHoleRadius + 0.015f);
                        }

                        // The same clearance rule is applied to the right hole, fHoleRightDist in
                        // from the right edge, after the left hole check.
                        if (Math.Abs(steelpostion - (0.5f * fB - fHoleRightDist)) < (fHoleRadius + 0.015f))
                        {
                            if (steelpostion < (0.5f * fB - fHoleRightDist))
                                steelpostion = (0.5f * fB - fHoleRightDist) - (fHoleRadius + 0.015f);
                            else
                                steelpostion = (0.5f * fB - fHoleRightDist) + (fHoleRadius + 0.015f);
                        }
                    }
                    pfIntervals[i] = steelpostion;
                }
            }
            else
            {
                // Wider leftovers drop one spacing and add an end pair on each side. The array
                // holds an outer bar, a second bar newPlusLength1 further in, IVaue spacings, and
                // a closing bar newPlusLength1 beyond the last spacing.
                IVaue = (int)((fB - fEdge * 2) / (oIntervalForBreinForSpan * 0.001f) - 0.001f);
                IVaue = IVaue - 1;
                if (IVaue < 1)
                    IVaue = 1;
                pfIntervals = new float[IVaue + 1 + 2];

                float newPlusLength1 = fB - fEdge * 2 - IVaue * oIntervalForBreinForSpan * 0.001f;
                newPlusLength1 = newPlusLength1 * 0.5f;
                // newPlusLength1 is half the leftover, rounded down to 50 mm. For example, fB =
                // 4.5, spacing 1500 and fEdge 0.03 give IVaue = 1 and (4.5 - 0.06 - 1.5) × 0.5 =
                // 1.47, which rounds to 1.45.
                newPlusLength1 = (int)(newPlusLength1 * 1000.0f / 50.0f + 0.001f) * 50.0f * 0.001f;

                float newPlusLength2 = fB - IVaue * oIntervalForBreinForSpan * 0.001f - 2 * newPlusLength1;
                newPlusLength2 = newPlusLength2 * 0.5f;
                // newPlusLength2, the offset of the outermost bar from the edge, is half of what
                // remains, rounded down to 5 mm. In the example (4.5 - 1.5 - 2.9) × 0.5 = 0.05,
                // which gives positions -2.2, -0.75, 0.75, 2.2.
                newPlusLength2 = (int)(newPlusLength2 * 1000.0f / 5.0f + 0.001f) * 5.0f * 0.001f;

                pfIntervals[0] = -0.5f * fB + newPlusLength2;
                pfIntervals[1] = pfIntervals[0] + newPlusLength1;
                for (i = 0; i < IVaue; i++)
                {
                    float steelpostion = -0.5f * fB + newPlusLength2 + newPlusLength1 + (i + 1) * oIntervalForBreinForSpan * 0.001f;
                    if (bAVoidHole)
                    {
                        if (Math.Abs(steelpostion - (-0.5f * fB + fHoleLeftDist)) < (fHoleRadius + 0.015f))
                        {
                            if (steelpostion < -0.5f * fB + fHoleLeftDist)
                                steelpostion = -0.5f * fB + fHoleLeftDist - (fHoleRadius + 0.015f);
                            else
                                steelpostion = -0.5f * fB + fHoleLeftDist + (fHoleRadius + 0.015f);
                        }

                        if (Math.Abs(steelpostion - (0.5f * fB - fHoleRightDist)) < (fHoleRadius + 0.015f))
                        {
                            if (steelpostion < (0.5f * fB - fHoleRightDist))
                                steelpostion = (0.5f * fB - fHoleRightDist) - (fHoleRadius + 0.015f);
                            else
                                steelpostion = (0.5f * fB - fHoleRightDist) + (fHoleRadius + 0.015f);
                        }
                    }
                    pfIntervals[i + 2] = steelpostion;
                }
                pfIntervals[IVaue + 2] = -0.5f * fB + newPlusLength2 + newPlusLength1 + IVaue * oIntervalForBreinForSpan * 0.001f + newPlusLength1;
            }
        }
        public Autodesk.Revit.DB.Structure.Rebar Draw3DStairDisSteel(Transform pTransform, float x, float y, float z, float cosangle, float sinangle, float fTempB, float
            fTempH,
                                           float fSteelDiam,
                                           Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "")
        {
            List<XYZ> pPoints = new List<XYZ>();
            List<XYZ> pPoints2 = new List<XYZ>();
            double dx = 0;
            double dy = 0;
            double dz = 0;

            // Builds two open rectangular bars in the section plane at y, each running across
            // width fTempB. The two bars are offset ±half a bar diameter in local x, so they sit
            // side by side. Local (x, z) is rotated by the cosine and sine of the angle and moved
            // to (x, z) before conversion.
            float x11 = -0.0005f * fSteelDiam;
            float y11 = 0;
            float z11;
            float x11_1;
            float y11_1;
            float z11_1;
            z11 = fTempH / 8.0f + 0.5f * fTempH;
            // z11 is fTempH/8 above the centre, rounded to 5 mm against the bottom face. For
            // example, fTempH = 0.2 gives 0.125, which is 125 mm on a 5 mm step, less 0.1, so z11
            // = 0.025.
            z11 = (int)(z11 * 1000.0f / 5.0f + 0.5f) * 5 * 0.001f;
            z11 -= 0.5f * fTempH;
            z11_1 = -z11;
            // First bar: from z11 below the centre up to the top face, across the width, and back
            // down to -z11. Its legs therefore end short of the bottom.
            x11_1 = x11 * cosangle - z11_1 * sinangle + x;
            y11_1 = x11 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y - 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));

            z11_1 = 0.5f * fTempH;
            x11_1 = x11 * cosangle - z11_1 * sinangle + x;
            y11_1 = x11 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y - 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));

            x11_1 = x11 * cosangle - z11_1 * sinangle + x;
            y11_1 = x11 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y + 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));

            z11_1 = -z11;
            x11_1 = x11 * cosangle - z11_1 * sinangle + x;
            y11_1 = x11 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y + 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));

            // Constraints are removed from the first bar before the second is created.
            Autodesk.Revit.DB.Structure.Rebar pRebar = Create_reber_Bylines(pTransform, pPoints, pEle, doc, bartype, name, sSteelNo);
            ClearRebarConstraint(pRebar);

            float x12 = 0.0005f * fSteelDiam;
            float y12 = 0;
            float x12_1;
            float y12_1;
            // Second bar is the mirror image: from z11 above the centre down to the bottom face,
            // across, and back up. Its legs overlap the first bar's legs by 2 × z11 around the
            // centre.
            z11_1 = z11;
            x11_1 = x12 * cosangle - z11_1 * sinangle + x;
            y11_1 = x12 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y - 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints2.Add(new XYZ(dx, dy, dz));

            z11_1 = -0.5f * fTempH;
            x11_1 = x12 * cosangle - z11_1 * sinangle + x;
            y11_1 = x12 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y - 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints2.Add(new XYZ(dx, dy, dz));

            x11_1 = x12 * cosangle - z11_1 * sinangle + x;
            y11_1 = x12 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y + 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints2.Add(new XYZ(dx, dy, dz));

            z11_1 = z11;
            x11_1 = x12 * cosangle - z11_1 * sinangle + x;
            y11_1 = x12 * sinangle + z11_1 * cosangle + z;
            UserToDevice(x11_1, y + 0.5f * fTempB, ref dx, ref dy);
            UserToDevice(y11_1, ref dz);
            pPoints2.Add(new XYZ(dx, dy, dz));

            // Only the second bar is returned; the first stays in the document through
            // Create_reber_Bylines.
            pRebar = Create_reber_Bylines(pTransform, pPoints2, pEle, doc, bartype, name, sSteelNo);
            return pRebar;
        }
        public void ClearRebarConstraint(Autodesk.Revit.DB.Structure.Rebar pRebar)
        {
            // Does nothing for a null bar or a bar without a constraints manager. Otherwise it
            // removes the preferred constraint from every constrained handle.
            if (pRebar == null) return;

            RebarConstraintsManager pManager = pRebar.GetRebarConstraintsManager();
            if (pManager == null) return;

            {
                IList<RebarConstrainedHandle> pHandles = pManager.GetAllConstrainedHandles();
                foreach (RebarConstrainedHandle pHandle in pHandles)
                {
                    RebarConstraint pRebarConstraint = pManager.GetCurrentConstraintOnHandle(pHandle);
                    pManager.RemovePreferredConstraintFromHandle(pHandle);
                }
            }
        }

        /// <summary>
        /// 楼梯结构钢筋网箍筋
        /// </summary>
        public Autodesk.Revit.DB.Structure.Rebar Draw3DStairCloseDensity(Transform pTransform, sbyte chDensityDiam, float x, float y, float z, float fTempB, float fTempH, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "", int iCoef = 5)
        {
            // Draws one closed stirrup in the x-z plane at fixed y, with fTempB by fTempH as its
            // outer size. offsetX2 is the bar diameter, scaled by 0.001 where it is added to
            // lengths.
            float offsetX2 = GetSteelDiam(chDensityDiam, 3);

            List<XYZ> pPoints = new List<XYZ>();
            double dx = 0, dy = 0, dz = 0;
            // The path starts half a diameter above the top-right corner and runs down, across the
            // bottom, up the left side, and back along the top past the right corner by half a
            // diameter. Both ends therefore meet at the top-right corner.
            UserToDevice(x + 0.5f * fTempB, y, ref dx, ref dy);
            UserToDevice(z + 0.5f * fTempH + 0.5f * offsetX2 * 0.001f, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));
            UserToDevice(x + 0.5f * fTempB, y, ref dx, ref dy);
            UserToDevice(z - 0.5f * fTempH, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));
            UserToDevice(x - 0.5f * fTempB, y, ref dx, ref dy);
            UserToDevice(z - 0.5f * fTempH, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));
            UserToDevice(x - 0.5f * fTempB, y, ref dx, ref dy);
            UserToDevice(z + 0.5f * fTempH, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));
            UserToDevice(x + 0.5f * fTempB + 0.5f * offsetX2 * 0.001f, y, ref dx, ref dy);
            UserToDevice(z + 0.5f * fTempH, ref dz);
            pPoints.Add(new XYZ(dx, dy, dz));
            Autodesk.Revit.DB.Structure.Rebar pRebar = Create_reber_Bylines(pTransform, pPoints, pEle, doc, bartype, name, sSteelNo);
            if (pRebar != null)
            {
                // When a matching hook type exists, 135° hooks from GetRebarHookType with iCoef
                // are set on both bar ends (0 and 1), so the stirrup closes with hooks.
                Autodesk.Revit.DB.Structure.RebarHookType pHookType = GetRebarHookType(135, iCoef);
                if (pHookType != null)
                {
                    pRebar.SetHookTypeId(0, pHookType.Id);
                    pRebar.SetHookTypeId(1, pHookType.Id);
                }
            }
            return pRebar;
        }
    }
}
