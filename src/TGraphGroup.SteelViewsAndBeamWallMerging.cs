/*
 * Prepares a level's steel drawing plan view in Revit and tidies the beams, walls and tags shown
 * in it. The tag methods collect every IndependentTag in the active document, sort each one by the
 * code from GetEleUseType, and move tags of the wrong type onto a target FamilySymbol with one
 * ChangeTypeId call per group. FormASteelView rebuilds a named ViewPlan for a layer number and
 * sets its scale, view range and category overrides, using GetLinePatternElementFromName for the
 * floor lines. FormOnBeam and FormOnWall bind each beam or wall on the level to a parent, and
 * MergeAllBeam and MergeAllWall need those bindings before they can join pieces. Model edits run
 * inside the caller's open transaction, which FormASteelView commits and restarts when it has to
 * switch the active view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.IFC;
using GsNetObjects;
using GsNetTools;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Moves the wall-column tags onto their required types in six groups, keyed by use codes
        /// 500, 510, 520, 521, 522 and 523. A tag is collected only when its current type differs
        /// from its group's target, so tags that already match are left alone. Tags with any other
        /// code are ignored. Nothing happens when there is no active UI document.
        /// </summary>
        public void ChangeAColSteelTagType()
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                // OfClass limits the collector to IndependentTag, so the cast inside the loop
                // cannot fail.
                collector.OfClass(typeof(IndependentTag));

                TLinkedList<ElementId> ColFrameTagIds = new TLinkedList<ElementId>();
                // Codes 500 and 510 use the same family but different type names. The other four
                // groups pass null as the type name.
                FamilySymbol ColFrameTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱集中标注", "GS-暗柱简标");

                TLinkedList<ElementId> ColMarkTagIds = new TLinkedList<ElementId>();
                FamilySymbol ColMarkTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱集中标注", "GS-暗柱集中标");

                TLinkedList<ElementId> ColTableIds = new TLinkedList<ElementId>();
                FamilySymbol ColTableTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱表编号", null);

                TLinkedList<ElementId> ColTableLevelIds = new TLinkedList<ElementId>();
                FamilySymbol ColTableLevelTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱表标高", null);

                TLinkedList<ElementId> ColTableLzongIds = new TLinkedList<ElementId>();
                FamilySymbol ColTableLzongTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱表纵筋", null);

                TLinkedList<ElementId> ColTableLgujinIds = new TLinkedList<ElementId>();
                FamilySymbol ColTableLgujinTagfamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol((BuiltInCategory)(-2005028), "\\墙钢筋施工图", "GS-暗柱表箍筋", null);

                foreach (Element T in collector.ToElements())
                {
                    IndependentTag E = (IndependentTag)T;

                    // The use code decides which group a tag joins. A tag whose type already
                    // equals its group's target is skipped, so running the method twice changes
                    // nothing the second time.
                    int iUseType = TGsGlobal.States.GraphGroup.GetEleUseType(T);
                    switch (iUseType)
                    {
                        case 500:
                            if (E.GetTypeId() != ColFrameTagfamilySymbol.Id)
                            {
                                ColFrameTagIds.AddLast(T.Id);
                            }
                            break;
                        case 510:
                            if (E.GetTypeId() != ColMarkTagfamilySymbol.Id)
                            {
                                ColMarkTagIds.AddLast(T.Id);
                            }
                            break;
                        case 520:
                            if (E.GetTypeId() != ColTableTagfamilySymbol.Id)
                            {
                                ColTableIds.AddLast(T.Id);
                            }
                            break;
                        case 521:
                            if (E.GetTypeId() != ColTableLevelTagfamilySymbol.Id)
                            {
                                ColTableLevelIds.AddLast(T.Id);
                            }
                            break;
                        case 522:
                            if (E.GetTypeId() != ColTableLzongTagfamilySymbol.Id)
                            {
                                ColTableLzongIds.AddLast(T.Id);
                            }
                            break;
                        case 523:
                            if (E.GetTypeId() != ColTableLgujinTagfamilySymbol.Id)
                            {
                                ColTableLgujinIds.AddLast(T.Id);
                            }
                            break;
                    }
                }

                // Each group is re-typed in one batch call. Groups left empty are skipped, so no
                // call is made with an empty id list.
                if (ColFrameTagIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColFrameTagIds, ColFrameTagfamilySymbol.Id);
                }
                if (ColMarkTagIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColMarkTagIds, ColMarkTagfamilySymbol.Id);
                }
                if (ColTableIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColTableIds, ColTableTagfamilySymbol.Id);
                }
                if (ColTableLevelIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColTableLevelIds, ColTableLevelTagfamilySymbol.Id);
                }
                if (ColTableLzongIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColTableLzongIds, ColTableLzongTagfamilySymbol.Id);
                }
                if (ColTableLgujinIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColTableLgujinIds, ColTableLgujinTagfamilySymbol.Id);
                }

                ColFrameTagIds.Clear();
                ColFrameTagIds = null;

                ColMarkTagIds.Clear();
                ColMarkTagIds = null;

                ColTableIds.Clear();
                ColTableIds = null;

                ColTableLzongIds.Clear();
                ColTableLzongIds = null;

                ColTableLgujinIds.Clear();
                ColTableLgujinIds = null;
            }
        }

        /// <summary>
        /// Works like ChangeAColSteelTagType but for a single use code and target symbol. Each tag
        /// whose code equals iTheUseType and whose type differs from ATagfamilySymbol is re-typed
        /// to it in one ChangeTypeId call.
        /// </summary>
        public void ChangeATagType(int iTheUseType, FamilySymbol ATagfamilySymbol)
        {

            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag));

                TLinkedList<ElementId> ColFrameTagIds = new TLinkedList<ElementId>();

                foreach (Element T in collector.ToElements())
                {
                    IndependentTag E = (IndependentTag)T;

                    int iUseType = TGsGlobal.States.GraphGroup.GetEleUseType(T);
                    // Both conditions must hold. A tag with the right code that already has the
                    // target type is not collected.
                    if (iUseType == iTheUseType && E.GetTypeId() != ATagfamilySymbol.Id)
                    {
                        ColFrameTagIds.AddLast(T.Id);
                    }
                }

                if (ColFrameTagIds.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ColFrameTagIds, ATagfamilySymbol.Id);
                }

                ColFrameTagIds.Clear();
                ColFrameTagIds = null;
            }
        }

        /// <summary>
        /// Compares names exactly and with case. It returns true at the first ViewPlan with that
        /// name, and false when none matches or the document has no plan views.
        /// </summary>
        public bool IsViewPlanExisted(string sViewName)
        {
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(ViewPlan));
            foreach (Element bas in collector.ToElements())
            {
                if (bas.Name.Equals(sViewName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh plan view called sViewName on the level for oGeoLayerNo, using the view
        /// family type named sViewFamilyTypeName. It returns null when the user declines to redraw
        /// an existing view or when the layer has no level. Otherwise it returns the new view with
        /// its view range and graphic overrides already set.
        /// </summary>
        public Autodesk.Revit.DB.View FormASteelView(string sViewFamilyTypeName, string sViewName, short oGeoLayerNo)
        {
            Document doc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            Autodesk.Revit.DB.ViewPlan viewPlan = null;

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));
            foreach (Element bas in collector.ToElements())
            {
                if (bas.Name.Equals(sViewName))
                {
                    viewPlan = bas as Autodesk.Revit.DB.ViewPlan;

                    // The redraw question is asked only while m_bTipReDraw is set, and the method
                    // clears it at once. Later calls in the same run reuse the stored answer in
                    // m_bReDraw without asking again.
                    if (TGsGlobal.WStates.GraphGroup.m_bTipReDraw)
                    {
                        TGsGlobal.WStates.GraphGroup.m_bTipReDraw = false;
                        DialogResult dr = MessageBox.Show("是否重画已有钢筋施工图", "提示", MessageBoxButtons.YesNo);
                        if (dr != DialogResult.Yes)
                        {
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = false;
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = true;
                        }
                    }

                    // When the user declines, the existing view is kept and null tells the caller
                    // not to draw into it.
                    if (!TGsGlobal.WStates.GraphGroup.m_bReDraw)
                    {
                        return null;
                    }

                    // When the view about to be deleted is the active one, the active view is
                    // first moved to the view for layer 1's level.
                    if (doc.ActiveView.Id == viewPlan.Id)
                    {
                        Autodesk.Revit.DB.Level l = TGsGlobal.States.GetLevelForLayerNo(1);
                        if (l != null)
                        {
                            // The current transaction's name is saved so that Start can reopen it
                            // under the same name. Later edits in this method then still run
                            // inside a transaction.
                            string sTransName = TGsGlobal.States.m_ptransAction.GetName();

                            // 要先交易，修改结果生效
                            TGsGlobal.States.m_ptransAction.Commit();

                            m_activeUIDocument.ActiveView = TGsGlobal.States.GetViewForLevel(m_activeUIDocument.Document, l);

                            TGsGlobal.States.Start(sTransName, false);
                        }
                    }

                    // The old view is deleted so that ViewPlan.Create below can reuse its name.
                    doc.Delete(viewPlan.Id);
                }
            }

            //由标高层号拿到标高对象
            Level lev = null;
            lev = TGsGlobal.States.GetLevelForLayerNo(oGeoLayerNo);
            if (lev == null)
            {
                return null;
            }

            //拿到视图类型对象
            Autodesk.Revit.DB.ViewFamilyType viewFamilyType;
            // The family type is looked up by name, so sViewFamilyTypeName also decides which
            // cut-plane offset and overrides are applied further down.
            viewFamilyType = TGsGlobal.GetSteelViewFamilyType(doc, sViewFamilyTypeName);
            //创建楼层平面视图
            viewPlan = Autodesk.Revit.DB.ViewPlan.Create(doc, viewFamilyType.Id, lev.Id);
            viewPlan.Name = sViewName;

            // Clearing the view template keeps the scale, view range and overrides set below from
            // being governed by a template.
            viewPlan.ViewTemplateId = ElementId.InvalidElementId;
            // The canvas proportion becomes the view scale and is truncated by the cast, so 100.7
            // gives 1:100.
            viewPlan.Scale = (int)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            double dRelHight = 0;
            PlanViewRange vr = viewPlan.GetViewRange();
            // UserToDevice converts the drawing-unit offset into a device distance before it is
            // applied. The named wall-column type sets its cut plane 0.09 units below the level,
            // and every other type sets it 0.1 units above.
            if (sViewFamilyTypeName == "墙柱钢筋图")
            {
                TGsGlobal.States.GraphGroup.UserToDevice(-0.09f, ref dRelHight);
                vr.SetOffset(PlanViewPlane.CutPlane, dRelHight);
            }
            else
            {
                TGsGlobal.States.GraphGroup.UserToDevice(0.1f, ref dRelHight);
                vr.SetOffset(PlanViewPlane.CutPlane, dRelHight);
            }

            TLayerInform lfc = TGsGlobal.States.GetLayerInformForLevel(lev);
            TLayerInform lfcdown = TGsGlobal.States.GetDownLayerInform(lfc);   //得到对应图纸的楼层信息类对象
            // This runs only when there is a layer below and the two heights differ by more than
            // 0.1. Example: heights 3.0 and 0.0 give fDis 3.0, and half of that (1.5) is converted
            // to dRelHight. The planes with enum values 2 and 3 then move down by dRelHight. For
            // the wall-column type with chLLBeamOnColWall equal to 0, the cut plane moves down by
            // half of that.
            if (lfcdown != null)
            {
                float fDis = lfc.m_fJianHeigh - lfcdown.m_fJianHeigh;
                if (fDis > 0.1f)
                {
                    dRelHight = 0;
                    TGsGlobal.States.GraphGroup.UserToDevice(0.5f * fDis, ref dRelHight);  //得到绘图仪器单位距离对应的设备单位距离，用于适应不同绘图设备的计算

                    vr.SetOffset((PlanViewPlane)2, -dRelHight);
                    vr.SetOffset((PlanViewPlane)3, -dRelHight);

                    if (sViewFamilyTypeName == "墙柱钢筋图" && TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0)
                    {
                        vr.SetOffset(PlanViewPlane.CutPlane, -0.5 * dRelHight);
                    }
                }
            }

            // SetOffset only changes the local PlanViewRange copy. Nothing reaches the view until
            // this call.
            viewPlan.SetViewRange(vr);

            FilteredElementCollector fc = new FilteredElementCollector(doc);
            fc.OfClass(typeof(FillPatternElement));
            // First takes the first solid-fill pattern in the document and throws if there is
            // none. The pattern is used for the cut fill in the non-wall-column branches.
            FillPatternElement fpe = fc.First(m => (m as FillPatternElement).GetFillPattern().IsSolidFill) as FillPatternElement;

            ElementId idfp = new ElementId(BuiltInCategory.OST_Walls);
            OverrideGraphicSettings ogs = viewPlan.GetCategoryOverrides(idfp);
            // Walls in the wall-column type get line weight 3 and no fill patterns. In other
            // types, walls get a solid gray cut fill and yellow cut and projection lines.
            if (sViewFamilyTypeName == "墙柱钢筋图")
            {
                ogs.SetCutLineWeight(3);
                ogs.SetProjectionLineWeight(3);

                //填充色取消掉
                TGsGlobal.GS_SetCutFillPatternVisible(false, ref ogs);
                TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref ogs);
            }
            else
            {
                TGsGlobal.GS_SetCutFillPatternId(ref fpe, ref ogs);
                TGsGlobal.GS_SetCutFillColor(TGsGlobal.WStates.GRAY, ref ogs);
                ogs.SetCutLineColor(TGsGlobal.WStates.YELLOW);
                ogs.SetProjectionLineColor(TGsGlobal.WStates.YELLOW);
            }
            viewPlan.SetCategoryOverrides(idfp, ogs);

            // Structural columns follow the same split as walls. Their projection fill pattern is
            // hidden in both branches.
            ElementId idwall = new ElementId(BuiltInCategory.OST_StructuralColumns);
            ogs = viewPlan.GetCategoryOverrides(idwall);
            if (sViewFamilyTypeName == "墙柱钢筋图")
            {
                ogs.SetCutLineWeight(3);
                ogs.SetProjectionLineWeight(3);

                //填充色取消掉
                TGsGlobal.GS_SetCutFillPatternVisible(false, ref ogs);
            }
            else
            {
                TGsGlobal.GS_SetCutFillPatternId(ref fpe, ref ogs);
                TGsGlobal.GS_SetCutFillColor(TGsGlobal.WStates.GRAY, ref ogs);
                ogs.SetCutLineColor(TGsGlobal.WStates.YELLOW);
                ogs.SetProjectionLineColor(TGsGlobal.WStates.YELLOW);
            }
            TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref ogs);
            viewPlan.SetCategoryOverrides(idwall, ogs);


            // Structural framing gets no fill patterns in every view type.
            ElementId idWallOpen = new ElementId(BuiltInCategory.OST_StructuralFraming);
            ogs = viewPlan.GetCategoryOverrides(idWallOpen);


            //填充色取消掉
            TGsGlobal.GS_SetCutFillPatternVisible(false, ref ogs);
            TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref ogs);
            viewPlan.SetCategoryOverrides(idWallOpen, ogs);



            ElementId idCurveElement = new ElementId(BuiltInCategory.OST_Floors);
            ogs = viewPlan.GetCategoryOverrides(idCurveElement);

            // Floors get the named dot pattern in white at weight 1 for both projection and cut
            // lines. The lookup creates the pattern when the document lacks it, and the null check
            // guards the case where neither the lookup nor the creation yields one.
            LinePatternElement lpeOriLine = GetLinePatternElementFromName(doc, "圆点 10000mm");
            if (lpeOriLine != null)
            {
                ogs.SetProjectionLinePatternId(lpeOriLine.Id);
                ogs.SetProjectionLineColor(TGsGlobal.WStates.WHITE);
                ogs.SetProjectionLineWeight(1);

                ogs.SetCutLinePatternId(lpeOriLine.Id);
                ogs.SetCutLineColor(TGsGlobal.WStates.WHITE);
                ogs.SetCutLineWeight(1);
            }
            //填充色取消掉
            TGsGlobal.GS_SetCutFillPatternVisible(false, ref ogs);
            TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref ogs);
            viewPlan.SetCategoryOverrides(idCurveElement, ogs);

            return viewPlan;
        }

        /// <summary>
        /// Returns the first LinePatternElement whose name equals szName exactly. If none exists,
        /// it creates a dot-only pattern with that name: a zero-length dot followed by a space
        /// whose length comes from Utils.mToFeet(10). Creating the pattern changes the document, so
        /// it needs an open transaction.
        /// </summary>
        public LinePatternElement GetLinePatternElementFromName(Document doc, string szName)
        {
            FilteredElementCollector coll0 = new FilteredElementCollector(doc);
            coll0.OfClass(typeof(LinePatternElement));

            foreach (Element ele in coll0.ToElements())
            {
                if (ele.Name == szName)
                {
                    return ele as LinePatternElement;
                }
            }

            List<LinePatternSegment> a = new List<LinePatternSegment>();
            a.Add(new LinePatternSegment(LinePatternSegmentType.Dot, 0));
            a.Add(new LinePatternSegment(LinePatternSegmentType.Space, Utils.mToFeet(10)));

            LinePattern lp = new LinePattern(szName);
            lp.SetSegments(a);

            LinePatternElement lpe = LinePatternElement.Create(doc, lp);

            return lpe;
        }

        public void GetReferencesOfDetailComponent(Element element, Autodesk.Revit.DB.View view, double x1, double y1, double x2, double y2, ref ReferenceArray pReferenceArray)
        {
            // ComputeReferences is needed so the symbol lines below can hand out endpoint
            // references. IncludeNonVisibleObjects also lets geometry that is not visible
            // contribute lines.
            Options option = new Options();
            option.ComputeReferences = true;
            option.IncludeNonVisibleObjects = true;

            //element在项目中实际图元的内容
            if (view != null)
            {
                // The view's geometry is used when a view is given. Otherwise the element's
                // geometry is read at Fine detail.
                option.View = view;
            }
            else
            {
                option.DetailLevel = ViewDetailLevel.Fine;
            }

            // Lines at the top level of the geometry are skipped. Only lines inside a
            // GeometryInstance's symbol geometry are examined, and only those drawn with the
            // graphics style TGlobal.ID_SYMBOL_LINE contribute references.
            foreach (GeometryObject go in element.get_Geometry(option))
            {
                if (!(go is Autodesk.Revit.DB.Line))
                {
                    GeometryInstance gi = go as GeometryInstance;
                    if (gi != null)
                    {
                        GeometryElement ge = gi.GetSymbolGeometry();
                        if (ge != null)
                        {
                            foreach (GeometryObject subgo in ge)
                            {
                                Autodesk.Revit.DB.Line l = subgo as Autodesk.Revit.DB.Line;
                                if (l != null)
                                {
                                    int iTempLineStyleId = l.GraphicsStyleId.IntegerValue;
                                    if (iTempLineStyleId == TGlobal.ID_SYMBOL_LINE)
                                    {
                                        // 50/304.8 is 50 millimetres expressed in the feet that
                                        // Revit uses internally, about 0.164 ft. It shifts the
                                        // tessellated endpoints along X.
                                        XYZ pi = new XYZ(50/304.8,0,0);
                                        XYZ p1 = l.Tessellate()[0];
                                        XYZ p11 = l.Tessellate()[1] - pi;
                                        XYZ p0 = l.Tessellate()[0] + pi;
                                        Autodesk.Revit.DB.Line li = null;
                                        Autodesk.Revit.DB.Line li2 = null;
                                        if (p1.X + p0.X > p11.X)
                                        {
                                            li = Autodesk.Revit.DB.Line.CreateBound(p11, p0);
                                            li2 = Autodesk.Revit.DB.Line.CreateBound(p1, l.Tessellate()[1]);
                                        }
                                        else
                                        {
                                            li = Autodesk.Revit.DB.Line.CreateBound(p0, p11);
                                            li2 = Autodesk.Revit.DB.Line.CreateBound(l.Tessellate()[0], p1);
                                        }

                                        // The references are taken from l, the symbol line
                                        // returned by the element geometry.
                                        pReferenceArray.Append(l.GetEndPointReference(1));
                                        // For each matching line, the reference for endpoint 1 is
                                        // appended before the one for endpoint 0. Callers reading
                                        // pReferenceArray therefore get the pairs in that order,
                                        // one pair per symbol line.
                                        pReferenceArray.Append(l.GetEndPointReference(0));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds each beam on the level for oGeolayerNo to a parent in m_pWBeam. The parent is
        /// found by OnSameDirBeam from the beam's midpoint and end angle. Beams with no match keep
        /// whatever m_pWBeam they already had. MergeAllBeam uses this binding, so this method must
        /// run first.
        /// </summary>
        public void FormOnBeam(short oGeolayerNo)
        {
            // The method returns at once when the beam list is missing or empty, or when the layer
            // number has no level.
            if (m_pBeamHead == null || m_pBeamHead.First == null)
            {
                return;
            }

            Autodesk.Revit.DB.Level l = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (l == null)
            {
                return;
            }

            float x = 0, y = 0, z = 0; ;
            foreach (TBeam ps in m_pBeamHead)
            {
                if (ps.IsLayerGraph(l))
                {
                    float fJ_angle = ps.GetEndAngle();
                    //获取梁的中点：作用是分配单元
                    ps.GetAMidPoint(ref x, ref y, ref z);

                    // The end angle and the midpoint together let OnSameDirBeam pick a parent
                    // running in the same direction through that point.
                    TLinkedListNode<TWBeam> pWBeam = TGsGlobal.WStates.GraphGroup.OnSameDirBeam(x, y, fJ_angle);
                    if (pWBeam != null)
                    {
                        //确定绑定父线条
                        ps.m_pWBeam = pWBeam.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Binds each wall on the level to a parent wall and a branch number through OnWallBranch.
        /// MergeAllWall needs both values to decide which walls may join, so this method must run
        /// first.
        /// </summary>
        public void FormOnWall(short oGeolayerNo)
        {
            if (m_pWallHead == null || m_pWallHead.First == null)
            {
                return;
            }

            Autodesk.Revit.DB.Level l = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (l == null)
            {
                return;
            }

            float x = 0, y = 0, z = 0;
            float fHalf_thickness = 0, fJ_angle = 0;
            short jManRadiusNo;
            foreach (TWall ps in m_pWallHead)
            {
                if (ps.IsLayerGraph(l))
                {
                    fJ_angle = ps.GetEndAngle();
                    ps.GetAMidPoint(ref x, ref y, ref z);
                    // GetB supplies the value passed to OnWallBranch as the half thickness. It is
                    // clamped to the range 0.1 to 0.4, so 0.05 becomes 0.1, 0.6 becomes 0.4 and
                    // 0.25 is unchanged.
                    fHalf_thickness = ps.GetB(); ;

                    if (fHalf_thickness < 0.1)
                    {
                        fHalf_thickness = (float)0.1;
                    }
                    if (fHalf_thickness > 0.4)
                    {
                        fHalf_thickness = (float)0.4;
                    }

                    /*确定绑定父线条，先看是否是分支墙*/
                    TLinkedListNode<TColumnWall> pWWall = TGsGlobal.WStates.GraphGroup.OnWallBranch(x, y, fHalf_thickness, fJ_angle, out jManRadiusNo);
                    if (pWWall != null)
                    {
                        //确定绑定父线条
                        ps.m_pWWall = (TWWall)(object)pWWall.Value;
                        ps.m_pBranchNo = jManRadiusNo;
                    }
                }
            }
        }

        /// <summary>
        /// Joins beams that share the same parent, family symbol and runtime type. Each beam in
        /// turn absorbs later beams through MergeBeam. When a merge succeeds, the absorbed beam's
        /// Revit element is deleted and the beam is removed from the list. At least two beams and a
        /// level for the layer are required.
        /// </summary>
        public void MergeAllBeam(short oGeolayerNo)
        {
            //先归并所有梁
            if (m_pBeamHead == null || m_pBeamHead.First == null || m_pBeamHead.First.Next == null)
            {
                return;
            }

            Level l = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (l == null)
            {
                return;
            }

            TLinkedListNode<TGraph> pOriGraphNode = m_pBeamHead.First;
            do
            {
                TLinkedListNode<TGraph> pTemGraphNode;
                TBeam t0 = (TBeam)pOriGraphNode.Value;
                bool bMerged = true;
                // After a successful merge the inner scan stops, because the list has just
                // changed. It then restarts from the node after t0, since t0 may now reach beams
                // it could not reach before. The loop ends when a full scan merges nothing.
                while (bMerged)
                {
                    bMerged = false;
                    for (pTemGraphNode = pOriGraphNode.Next; pTemGraphNode != null; pTemGraphNode = pTemGraphNode.Next)
                    {
                        TBeam t = (TBeam)pTemGraphNode.Value;

                        // A beam with no parent never merges, because a null m_pWBeam is rejected
                        // before the parents are compared.
                        if (t0.m_pWBeam != null && t.m_pWBeam == t0.m_pWBeam && ((FamilyInstance)t.m_ele).Symbol.Id == ((FamilyInstance)t0.m_ele).Symbol.Id && t.GetType() == t0.GetType())
                        {
                            if (t0.MergeBeam(t))
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(t.m_ele.Id);
                                m_pBeamHead.Remove(t);

                                bMerged = true;
                                break;
                            }
                        }
                    }
                }

                // Only nodes after pOriGraphNode are compared, so each pair is checked from its
                // earlier member. Merged beams are already out of the list before the outer walk
                // reaches them.
                pOriGraphNode = pOriGraphNode.Next;
            }
             while (pOriGraphNode != null);
        }

        /// <summary>
        /// Joins walls the same way MergeAllBeam joins beams. Walls must also share a branch number
        /// and wall type. It returns true if at least one merge happened, and false when nothing
        /// merged or the list or level is missing.
        /// </summary>
        public bool MergeAllWall(short oGeolayerNo)
        {
            //先归并所有墙
            if (m_pWallHead == null || m_pWallHead.First == null || m_pWallHead.First.Next == null)
            {
                return false;
            }

            Level l = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (l == null)
            {
                return false;
            }

            bool bRevert = false;
            TLinkedListNode<TGraph> pOriGraphNode = m_pWallHead.First;
            do
            {
                TLinkedListNode<TGraph> pTemGraphNode;
                var t0 = (TWall)pOriGraphNode.Value;
                bool bMerged = true;
                while (bMerged)
                {
                    bMerged = false;
                    for (pTemGraphNode = pOriGraphNode.Next; pTemGraphNode != null; pTemGraphNode = pTemGraphNode.Next)
                    {
                        var t = (TWall)pTemGraphNode.Value;
                        // Walls that share a parent but sit on different branches are kept apart,
                        // which is why FormOnWall records the branch number.
                        if (t0.m_pWWall != null && t.m_pWWall == t0.m_pWWall && t.m_pBranchNo == t0.m_pBranchNo && ((Autodesk.Revit.DB.Wall)t.m_ele).WallType.Id == ((Autodesk.Revit.DB.Wall)t0.m_ele).WallType.Id && t.GetType() == t0.GetType())
                        {
                            if (t0.MergeWall(t))
                            {
                                // The absorbed wall's Revit element is deleted before its entry is
                                // removed from the list, and bRevert records that the model
                                // changed.
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(t.m_ele.Id);
                                m_pWallHead.Remove(t);
                                bRevert = true;
                                bMerged = true;
                                break;
                            }
                        }
                    }
                }
                pOriGraphNode = pOriGraphNode.Next;
            }
             while (pOriGraphNode != null);

            return bRevert;
        }

        /// <summary>
        /// Takes a layer number and returns without doing anything.
        /// </summary>
        public void AssignBeamLengthFromRevitAndBeamRelation(short oGeolayerNo)
        {
        }
    }
}
