/*
 * Builds the slab rebar working drawing for one floor in Revit views and brings slab and precast
 * annotation tags onto the tag family types they should use. FormSlabSteel finds the level for a
 * layer number and clears earlier slab steel. It then numbers slabs through the working-state slab
 * objects and places thickness and height labels in the working view, the template view or both.
 * Last it draws reinforcement, tables and fills. The tag methods collect every IndependentTag in
 * the active document, sort them by GetEleUseType and call Element.ChangeTypeId; the angle
 * variants also group tags by whole-degree angle and fetch a family symbol for each angle.
 * RotFamilySymbol commits the shared TGsGlobal.States transaction, rotates a tag family in its own
 * family document, reloads it and starts the shared transaction again.
 */
namespace PrivoNia
{
    using System;
    using Autodesk.Revit.DB;
    using System.Collections.Generic;

    /// <summary>
    /// 图档组类
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// pView is the working drawing view and may be null; the template view is taken from
        /// m_pTemplateView. Nothing is drawn or cleared when no Level matches oGeolayerNo.
        /// </summary>
        public void FormSlabSteel(Autodesk.Revit.DB.View pView, short oGeolayerNo, bool bGraphTemplate, bool bGraphSteelWorkingDrawing)
        {
            Level level = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (level == null)
            {
                return;
            }
            // Existing slab steel is cleared unless pView is null while a working drawing is
            // requested, so that one case keeps what is already drawn.
            if (pView != null || !bGraphSteelWorkingDrawing)
            {
                this.SetSlabSteelNull(level);
            }
            if (pView != null)
            {
                // Slab numbers and results are only produced for a working drawing and only when
                // the slab list has at least one item.
                if (bGraphSteelWorkingDrawing && this.m_pSlabHead != null && this.m_pSlabHead.First != null)
                {
                    // x, y and z are output slots for GetAPointInSlab and are overwritten for each
                    // slab.
                    float x = 0f, y = 0f, z = 0f;
                    TWSlab slab;
                    foreach (TSlab slab2 in this.m_pSlabHead)
                    {
                        // The && chain sets the order: OnSlab only runs after the slab is on this
                        // level and a point inside it was found. Slabs with no point, or with no
                        // working-state slab at that point, are skipped.
                        if ((slab2.IsLayerGraph(level) && slab2.GetAPointInSlab(ref x, ref y, ref z)) && ((slab = TGsGlobal.WStates.GraphGroup.OnSlab(x, y)) != null))
                        {
                            slab.FormSlabNum(slab2, pView);
                            slab.FormDHSlabNum(slab2, pView);
                            slab.FormSlabResult(slab2);
                        }
                    }
                    // ShowDBNo runs once for the level, after every slab has been numbered.
                    this.ShowDBNo(pView, level);
                }
            }
            if (bGraphTemplate || bGraphSteelWorkingDrawing)
            {
                if ((TGsGlobal.WStates.GraphGroup.GraphHead != null) && (TGsGlobal.WStates.GraphGroup.GraphHead.First != null))
                {
                    // Height and thickness labels need at least one target view, either the
                    // working view or the template view.
                    if ((pView != null) || (this.m_pTemplateView != null))
                    {
                        TLinkedListNode<TGraph> node;
                        foreach (TWGraph graph in TGsGlobal.WStates.GraphGroup.GraphHead)
                        {
                            // Graph type 0x13 is handled as TSlabHeigh and 0x12 as TSlabHeigh's
                            // counterpart TSlabThick further down; every other type reaches
                            // continue and is skipped in this pass.
                            sbyte graphType = graph.GetGraphType();
                            if (graphType != 0x12)
                            {
                                if (graphType == 0x13)
                                {
                                    TSlabHeigh height = (TSlabHeigh)graph;
                                    // The label position is looked up in the TGsGlobal.States
                                    // graph group on this level; the slab is the found node's
                                    // Value, and labels whose position hits no slab are skipped.
                                    if ((node = TGsGlobal.States.GraphGroup.OnSlab(height.heighpos.x, height.heighpos.y, level)) != null)
                                    {
                                        TSlab slab3 = (TSlab)node.Value;
                                        // One height label can be placed twice, once into each
                                        // view, depending on which flag and view are present.
                                        if (bGraphSteelWorkingDrawing && (pView != null))
                                        {
                                            height.FormSlabHeigh(slab3, pView);
                                        }
                                        if (bGraphTemplate && (this.m_pTemplateView != null))
                                        {
                                            height.FormSlabHeigh(slab3, this.m_pTemplateView);
                                        }
                                    }
                                }
                                continue;
                            }
                            TSlabThick thick = (TSlabThick)graph;
                            if ((node = TGsGlobal.States.GraphGroup.OnSlab(thick.thickpos.x, thick.thickpos.y, level)) != null)
                            {
                                TSlab slab4 = (TSlab)node.Value;
                                // When b11G101Slab is set, thickness labels are left out of the
                                // working view but still go to the template view.
                                if ((bGraphSteelWorkingDrawing && (pView != null)) && !TGsGlobal.WStates.ShowParameter.b11G101Slab)
                                {
                                    thick.FormSlabThick(slab4, pView);
                                }
                                if (bGraphTemplate && (this.m_pTemplateView != null))
                                {
                                    thick.FormSlabThick(slab4, this.m_pTemplateView);
                                }
                            }
                        }
                        // A second pass over the same GraphHead list draws graph types 6 and 7 as
                        // reinforcement at the level's elevation, only in the working drawing.
                        if (bGraphSteelWorkingDrawing && (pView != null))
                        {
                            double elevation = level.Elevation;
                            foreach (TWGraph graph2 in TGsGlobal.WStates.GraphGroup.GraphHead)
                            {
                                sbyte num3 = graph2.GetGraphType();
                                if (num3 == 6)
                                {
                                    ((TSreinforce)graph2).Show(pView, elevation);
                                }
                                else if (num3 == 7)
                                {
                                    ((TBreinforce)graph2).Show(pView, elevation);
                                }
                            }
                        }
                    }
                }
            }
            // The design notes, the table headed "板楼面标高" and the reinforcement sort are plotted
            // only for a working drawing with a view.
            if (bGraphSteelWorkingDrawing && (pView != null))
            {
                TGsGlobal.WStates.GraphGroup.PlotSlabSteelDes(TGsGlobal.WStates.DrawWindow.stdlayer);
                TGsGlobal.WStates.GraphGroup.PlotHeightTable("板楼面标高");
                TGsGlobal.WStates.GraphGroup.PlotReinfSort();
            }
            // The fills depend only on ShowParameter counts and fill names, not on pView or on
            // either flag.
            if (TGsGlobal.WStates.ShowParameter.oSlabHNum > 0)
            {
                TGsGlobal.WStates.GraphGroup.PlotSlabFill();
            }
            if (TGsGlobal.WStates.ShowParameter.oSlabTNum > 0)
            {
                TGsGlobal.WStates.GraphGroup.PlotSlabTFill();
            }
            // Hole fill is skipped only when both the hole and the stair fill settings hold the
            // literal text "null".
            if ((TGsGlobal.WStates.ShowParameter.szHoleShadowFill != "null") || (TGsGlobal.WStates.ShowParameter.szStairShadowFill != "null"))
            {
                TGsGlobal.WStates.GraphGroup.PlotSlabHoleFill();
            }
            // HideVirtualSlab and HideVirtualBeam are given pView even when it is null.
            this.HideVirtualSlab(level, pView);
            this.HideVirtualBeam(level, pView);
            if (bGraphTemplate && (this.m_pTemplateView != null))
            {
                this.HideVirtualSlab(level, this.m_pTemplateView);
                // The plot calls take no view argument and draw through CanvasWin.m_pView. The
                // canvas view is therefore set to the template view for these calls and put back
                // afterwards.
                Autodesk.Revit.DB.View pView2 = TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView;
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = this.m_pTemplateView;
                if (TGsGlobal.WStates.ShowParameter.oSlabHNum > 0)
                {
                    TGsGlobal.WStates.GraphGroup.PlotSlabFill();
                }
                if (TGsGlobal.WStates.ShowParameter.oSlabTNum > 0)
                {
                    TGsGlobal.WStates.GraphGroup.PlotSlabTFill();
                }
                if ((TGsGlobal.WStates.ShowParameter.szHoleShadowFill != "null") || (TGsGlobal.WStates.ShowParameter.szStairShadowFill != "null"))
                {
                    TGsGlobal.WStates.GraphGroup.PlotSlabHoleFill();
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView2;
            }
        }

        /// <summary>
        /// 修改板标注标记类型
        /// </summary>
        public void ChangeSlabSteelTagType()
        {
            // Nothing happens without an active UI document; the same holds for the other tag
            // methods here.
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag));
                TLinkedList<ElementId> idList = new TLinkedList<ElementId>();
                // Each of the four symbols is paired with one use type: "GS-板编号" with 100,
                // "GS-板厚度" with 0x65, "GS-板标高" with 0x66 and "GS-板集中标注" with 0x67.
                FamilySymbol tagFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, @"\板钢筋施工图", "GS-板编号");
                TLinkedList<ElementId> list2 = new TLinkedList<ElementId>();
                FamilySymbol symbol2 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, @"\板钢筋施工图", "GS-板厚度");
                TLinkedList<ElementId> list3 = new TLinkedList<ElementId>();
                FamilySymbol symbol3 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, @"\板钢筋施工图", "GS-板标高");
                TLinkedList<ElementId> list4 = new TLinkedList<ElementId>();
                FamilySymbol symbol4 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, @"\板钢筋施工图", "GS-板集中标注");
                foreach (Element element in collector.ToElements())
                {
                    // The cast holds because the collector was limited to IndependentTag by
                    // OfClass.
                    IndependentTag tag = (IndependentTag)element;
                    int eleUseType = TGsGlobal.States.GraphGroup.GetEleUseType(element);
                    switch (eleUseType)
                    {
                        case 100:
                            // Only tags whose current type differs from the target are queued, so
                            // tags that already use the right type are not touched. Tags of any
                            // other use type are ignored.
                            if (tag.GetTypeId() != tagFamilySymbol.Id)
                            {
                                idList.AddLast(element.Id);
                            }
                            break;

                        case 0x65:
                            if (tag.GetTypeId() != symbol2.Id)
                            {
                                list2.AddLast(element.Id);
                            }
                            break;

                        case 0x66:
                            if (tag.GetTypeId() != symbol3.Id)
                            {
                                list3.AddLast(element.Id);
                            }
                            break;

                        case 0x67:
                            if (tag.GetTypeId() != symbol4.Id)
                            {
                                list4.AddLast(element.Id);
                            }
                            break;
                    }
                }
                // ChangeTypeId is called once per group and only when that group has tags to
                // change.
                if (idList.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, idList, tagFamilySymbol.Id);
                }
                if (list2.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, list2, symbol2.Id);
                }
                if (list3.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, list3, symbol3.Id);
                }
                if (list4.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, list4, symbol4.Id);
                }
                idList.Clear();
                idList = null;
                list2.Clear();
                list2 = null;
                list3.Clear();
                list3 = null;
                list4.Clear();
                list4 = null;
            }
        }
        /// <summary>
        /// 修改预制标注标记类型
        /// </summary>
        public void ChangePrecastTagTypeAndAngle(Autodesk.Revit.DB.View pView = null)
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag));
                TLinkedList<Element> pPrecastTag = new TLinkedList<Element>();
               
                foreach (Element element in collector.ToElements())
                {
                    IndependentTag tag = (IndependentTag)element;
                    int eleUseType = TGsGlobal.States.GraphGroup.GetEleUseType(element);
                    if (eleUseType == 700)
                    {
                        if (pView == null || tag.OwnerViewId == pView.Id)
                        {
                            pPrecastTag.AddLast(element);
                       }
                    }
                }
                if (pPrecastTag.Count > 0)
                {
                    // The angle-aware method picks the family type for each tag's angle.
                    this.ChangePrecastTagType(pPrecastTag, "GS-预制构件编号");                   
                }
                pPrecastTag.Clear();
                pPrecastTag = null;
            }
        }
        /// <summary>
        /// 修改板标注标记类型及总体角度
        /// </summary>
        public void ChangeSlabSteelTagTypeAndAngle()
        {
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector.OfClass(typeof(IndependentTag));
                TLinkedList<Element> pSlabTag = new TLinkedList<Element>();
                TLinkedList<Element> list2 = new TLinkedList<Element>();
                TLinkedList<Element> list3 = new TLinkedList<Element>();
                TLinkedList<Element> list4 = new TLinkedList<Element>();
                foreach (Element element in collector.ToElements())
                {
                    IndependentTag tag = (IndependentTag)element;
                    int eleUseType = TGsGlobal.States.GraphGroup.GetEleUseType(element);
                    switch (eleUseType)
                    {
                        case 100:
                            pSlabTag.AddLast(element);
                            break;

                        case 0x65:
                            list2.AddLast(element);
                            break;

                        case 0x66:
                            list3.AddLast(element);
                            break;

                        case 0x67:
                            list4.AddLast(element);
                            break;
                    }
                }
                if (pSlabTag.Count > 0)
                {
                    this.ChangeSlabSteelTagType(pSlabTag, "GS-板编号");
                }
                if (list2.Count > 0)
                {
                    this.ChangeSlabSteelTagType(list2, "GS-板厚度");
                }
                if (list3.Count > 0)
                {
                    this.ChangeSlabSteelTagType(list3, "GS-板标高");
                }
                if (list4.Count > 0)
                {
                    this.ChangeSlabSteelTagType(list4, "GS-板集中标注");
                }
                pSlabTag.Clear();
                pSlabTag = null;
                list2.Clear();
                list2 = null;
                list3.Clear();
                list3 = null;
                list4.Clear();
                list4 = null;
            }
        }
        /// <summary>
        /// 修改板标签类型
        /// </summary>
        /// <param name="pSlabTag">标签集合</param>
        /// <param name="sTagName">标签名称</param>
        public void ChangeSlabSteelTagType(TLinkedList<Element> pSlabTag, string sTagName)
        {
            // list collects the distinct whole-degree angles of the tags, in the order they are
            // first seen.
            List<int> list = new List<int>();
            foreach (Element element in pSlabTag)
            {
                float eleAngle = this.GetEleAngle(element);
                int item = 0;
                // An angle within 0.1 of 360 counts as 0, so that angle and 0 share one type; any
                // other angle is truncated. For example, 359.95 becomes 0, 359.85 becomes 359 and
                // 89.7 becomes 89.
                if (Math.Abs((double)eleAngle - 360.0) < 0.1)
                {
                    item = 0;
                }
                else
                {
                    item = (int)eleAngle;
                }
                bool flag = false;
                // A linear scan stops the same angle from being added twice.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == item)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(item);
                }
            }
            TLinkedList<ElementId> idList = new TLinkedList<ElementId>();
            // For each distinct angle a symbol is fetched with that angle as an argument. All tags
            // are then scanned again, and their angles are recomputed with the same rule, so each
            // tag matches exactly one entry.
            for (int j = 0; j < list.Count; j++)
            {
                int num3 = list[j];
                FamilySymbol tagFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, @"\板钢筋施工图", sTagName, num3);
                foreach (Element element2 in pSlabTag)
                {
                    float num5 = this.GetEleAngle(element2);
                    int num4 = 0;
                    if (Math.Abs((double)num5 - 360.0) < 0.1)
                    {
                        num4 = 0;
                    }
                    else
                    {
                        num4 = (int)num5;
                    }
                    IndependentTag tag = (IndependentTag)element2;
                    if ((num4 == num3) && (tag.GetTypeId() != tagFamilySymbol.Id))
                    {
                        idList.AddLast(element2.Id);
                    }
                }
                if (idList.Count > 0)
                {
                    // The batch is cleared after each call, so the next angle starts with an empty
                    // id list.
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, idList, tagFamilySymbol.Id);
                    idList.Clear();
                }
            }
            idList = null;
            list.Clear();
            list = null;
        }
        /// <summary>
        /// 修改预制标签类型
        /// </summary>
        /// <param name="pPrecastTag">标签集合</param>
        /// <param name="sTagName">标签名称</param>
        public void ChangePrecastTagType(TLinkedList<Element> pPrecastTag, string sTagName)
        {
            // Uses the same angle grouping and rounding as ChangeSlabSteelTagType, but looks
            // symbols up under OST_GenericModelTags in the "\装配" folder.
            List<int> list = new List<int>();
            foreach (Element element in pPrecastTag)
            {
                float eleAngle = this.GetEleAngle(element);
                int item = 0;
                if (Math.Abs((double)eleAngle - 360.0) < 0.1)
                {
                    item = 0;
                }
                else
                {
                    item = (int)eleAngle;
                }
                bool flag = false;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == item)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(item);
                }
            }
            TLinkedList<ElementId> idList = new TLinkedList<ElementId>();
            for (int j = 0; j < list.Count; j++)
            {
                int num3 = list[j];
                FamilySymbol tagFamilySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericModelTags, @"\装配", sTagName, num3);
                foreach (Element element2 in pPrecastTag)
                {
                    float num5 = this.GetEleAngle(element2);
                    int num4 = 0;
                    if (Math.Abs((double)num5 - 360.0) < 0.1)
                    {
                        num4 = 0;
                    }
                    else
                    {
                        num4 = (int)num5;
                    }
                    IndependentTag tag = (IndependentTag)element2;
                    if ((num4 == num3) && (tag.GetTypeId() != tagFamilySymbol.Id))
                    {
                        idList.AddLast(element2.Id);
                    }
                }
                if (idList.Count > 0)
                {
                    Element.ChangeTypeId(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, idList, tagFamilySymbol.Id);
                    idList.Clear();
                }
            }
            idList = null;
            list.Clear();
            list = null;
        }

        /// <summary>
        /// 旋转标签族类型 iAn 旋转角度
        /// </summary>
        /// <param name="pFamilySymbol"></param>
        public void RotFamilySymbol(FamilySymbol pFamilySymbol, int iAn)
        {
            // EditFamily cannot be used while a transaction is open in the project document, so
            // the shared transaction is committed first; its earlier changes are saved at this
            // point.
            TGsGlobal.States.m_ptransAction.Commit();
            // The family opens as a separate document, and its edits need their own transaction.
            Autodesk.Revit.DB.Document pDoc = this.m_activeUIDocument.Document.EditFamily(pFamilySymbol.Family);
            FamilyManager fam = pDoc.FamilyManager;
            Transaction pTran = new Transaction(pDoc, "旋转标记");
            pTran.Start();
            //旋转坐标
            XYZ rotOrigin = new XYZ(0, 0, 0);
            XYZ axis = new XYZ(0, 0, 1);
            // The axis runs from the family origin along +Z, so elements turn in plan about the
            // origin.
            Line axisLine = Line.CreateBound(rotOrigin, axis);
            ////旋转文本标签
            FilteredElementCollector ele1 = new FilteredElementCollector(pDoc);
            ele1.OfClass(typeof(TextElement));
            // Elements without a Location are skipped; the rest are rotated in place by iAn after
            // TGsGlobal.dToHudu, because Location.Rotate takes radians.
            foreach (Element ele in ele1.ToElements())
            {
                if (ele.Location != null)
                {
                    ele.Location.Rotate(axisLine, TGsGlobal.dToHudu(iAn));
                }
            }
            ////旋转线标签
            FilteredElementCollector ele2 = new FilteredElementCollector(pDoc);
            // Curve elements such as the tag's lines get the same rotation as the text, so the
            // whole tag turns together.
            ele2.OfClass(typeof(CurveElement));
            foreach (Element ele in ele2.ToElements())
            {
                if (ele.Location != null)
                {
                    ele.Location.Rotate(axisLine, TGsGlobal.dToHudu(iAn));
                }
            }
            pTran.Commit();
            // The edited family is loaded back into the project document using the Opt load
            // options. Close(false) then closes the family document without saving it to a file.
            Family pFamily = pDoc.LoadFamily(this.m_activeUIDocument.Document, new Opt());
            pDoc.Close(false);
            // The shared transaction is started again under "生成施工图" so later project edits by the
            // caller have an open transaction.
            TGsGlobal.States.Start("生成施工图", false);
            // The angle and "度" are added to the end of the loaded family's name; for example, iAn
            // 90 turns a name N into "N90度".
            pFamily.Name = pFamily.Name + iAn + "度";
        }
    }
}
