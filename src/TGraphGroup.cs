/*
 * Reads Revit grids, walls, columns, beams, floors and line elements into TGraph lists held on the
 * shared TGsGlobal.States.GraphGroup instance, and writes columns and beams back into the active
 * document. Each Get*HeadFromRevit method rebuilds one list from a FilteredElementCollector. It
 * hands that collector to GetLinkFromCollector, which picks a TGraph subtype per element, filters
 * by level and keeps the graph only when GetParamFromElement succeeds.
 * GetAxisCrossPointForOnePoint uses the axis list and the crossing-point list to snap a picked
 * point, and FormColForCrossPoint then places a column at each crossing point left, replacing any
 * column already there. UserToDevice and DeviceToUser convert between list coordinates and
 * document coordinates through m_fScaler and the three offsets, and the beam builders rely on that
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using GsNetTools.DataBase;

using System.Windows;
using System.Windows.Forms;
using System.IO.Packaging;
using __Data = System.Data;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        public ExternalCommandData m_commandData;
        /// <summary>
        /// Document used for every collector and creation call; the Get*HeadFromRevit methods read
        /// it from TGsGlobal.States.GraphGroup, while the Form* methods read this instance's copy.
        /// </summary>
        public UIDocument m_activeUIDocument;

        /// <summary>
        /// Axis list: GetAxisHeadFromRevit fills it with grids first, then line and arc elements,
        /// and GetAxisCrossPointForOnePoint scans it.
        /// </summary>
        public TLinkedList<TGraph> m_pGraphHead ;
        /// <summary>
        /// Column graphs; FormColForCrossPoint removes replaced columns from it and appends every
        /// newly placed one.
        /// </summary>
        public TLinkedList<TGraph> m_pColHead ;
        public TLinkedList<TGraph> m_pWallHead ;
        public TLinkedList<TGraph> m_pBeamHead ;
        public TLinkedList<TGraph> m_pSlabHead ;
        /// <summary>
        /// Crossing points, read after the GetCrossPoint calls in GetAxisCrossPointForOnePoint,
        /// which trims the list either to one snapped point or to a set with near-duplicates
        /// removed; FormColForCrossPoint places one column per entry left.
        /// </summary>
        public TLinkedList<TCrossPoint> m_pCrossHead ;

        public Autodesk.Revit.DB.View m_pTemplateView ;

        /// <summary>
        /// Subtracted after scaling in UserToDevice and added back before unscaling in
        /// DeviceToUser, so the two directions stay inverse as long as these and m_fScaler do not
        /// change between calls.
        /// </summary>
        public double m_fOffsetX ;
        public double m_fOffsetY ;
        public double m_fOffsetZ ;

        ~TGraphGroup()
        {
            m_activeUIDocument = null;

            m_pGraphHead = null;
            m_pColHead = null;
            m_pWallHead = null;
            m_pBeamHead = null;
            m_pSlabHead = null;
            m_pCrossHead = null;
        }

        /// <summary>
        /// Turns each collected element into a TGraph subtype chosen by its exact runtime type, and
        /// GetType() equality means derived types match no branch. A graph is appended only when
        /// GetParamFromElement(null) returns true. A null pLevel accepts every wall, floor, column
        /// and beam, and any line whose sketch plane name OnALevel recognises. A given pLevel is
        /// compared by Id through each element's level parameter, or by name for line elements. The
        /// list is appended to, never cleared.
        /// </summary>
        public void GetLinkFromCollector(FilteredElementCollector collector, ref TLinkedList<TGraph> pTLinkedListNodeHead, Autodesk.Revit.DB.Level pLevel = null)
        {
            // para and bhas are shared by all branches; every branch that tests bhas sets it
            // first, so no value carries over from the previous element.
            Autodesk.Revit.DB.Parameter para = null;
            Boolean bhas = true;

            foreach (Element ele in collector.ToElements())
            {
                TGraph pGraph1 = null;

                // Grids become TArcSeg when curved and TLineSeg otherwise, and no level test is
                // applied to them.
                if (ele.GetType() == typeof(Grid))
                {
                    if (((Grid)ele).IsCurved)
                        pGraph1 = new TArcSeg() ;
                    else
                        pGraph1 = new TLineSeg() ;
                } 

                else if (ele.GetType() == typeof(Autodesk.Revit.DB.Wall))
                {
                    // A wall starts out excluded. It is included only when its top constraint
                    // resolves to a Level with pLevel's Id, or when pLevel is null. A top
                    // constraint that does not resolve to a Level keeps the wall out, which
                    // differs from the floor, column and beam branches.
                    bhas = false ;

                    if (pLevel == null) bhas = true;
                    else
                    {
                        // TGsBasic.CloseHandleInput runs once per element before the level lookup,
                        // and only when a level is given; the floor, column and beam branches do
                        // the same.
                        TGsBasic.CloseHandleInput() ;

                        para = ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_HEIGHT_TYPE);

                        if (para != null)
                        {
                            // The level element is looked up in the shared GraphGroup's document,
                            // not necessarily this instance's.
                            Element ele1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId());

                            if (ele1 != null && ele1.GetType() == typeof(Autodesk.Revit.DB.Level))
                            {
                                Autodesk.Revit.DB.Level level1 = ele1 as Autodesk.Revit.DB.Level;

                                if (level1.Id == pLevel.Id) 
                                    bhas = true;
                            }
                        }
                    }

                    if (bhas)
                    { 
                        // Only a location line on the wall or core centreline (WALL_KEY_REF_PARAM 0
                        // or 1) produces a graph. A face location line, or a missing parameter,
                        // leaves pGraph1 null and the wall is skipped.
                        para = ((Autodesk.Revit.DB.Wall)ele).get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_KEY_REF_PARAM);
                        if (para != null)
                        {
                            if (para.AsInteger() <= 1)
                            {
                                LocationCurve lc = ele.Location as LocationCurve;
                                Autodesk.Revit.DB.Line PointGc = lc.Curve as Autodesk.Revit.DB.Line;
                                if (PointGc != null)
                                    pGraph1 = new TLineWall();
                                else
                                    pGraph1 = new TArcWall();
                            }
                        }                        
                    }
                }

                else if (ele.GetType() == typeof(Autodesk.Revit.DB.Floor))
                {
                    // For floors, columns and beams, a level parameter that resolves to something
                    // other than a Level includes the element, while a missing parameter leaves it
                    // excluded.
                    bhas = false;

                    if (pLevel == null) bhas = true;
                    else
                    {
                        TGsBasic.CloseHandleInput();

                        para = ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.LEVEL_PARAM);

                        if (para != null)
                        {
                            Element ele1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId());

                            if (ele1 != null && ele1.GetType() == typeof(Autodesk.Revit.DB.Level))
                            {
                                Autodesk.Revit.DB.Level level1 = ele1 as Autodesk.Revit.DB.Level;

                                if (level1.Id == pLevel.Id)
                                    bhas = true;
                            }
                            else
                                bhas = true;
                        }
                    }

                    if (bhas)
                    {
                        Autodesk.Revit.DB.Floor thisFloor = (Autodesk.Revit.DB.Floor)ele;
                        pGraph1 = new TSlab();
                    }
                }  

                else if (ele.GetType() == typeof(Autodesk.Revit.DB.FamilyInstance))
                {
                    Autodesk.Revit.DB.FamilyInstance curFamilyInstance = (Autodesk.Revit.DB.FamilyInstance)ele;
                    // Family instances whose structural type is neither column nor beam produce no
                    // graph.
                    if (curFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                    {
                        bhas = false;

                        if (pLevel == null) bhas = true;
                        else
                        {
                            TGsBasic.CloseHandleInput();

                            para = ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);

                            if (para != null)
                            {
                                Element ele1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId());

                                if (ele1 != null && ele1.GetType() == typeof(Autodesk.Revit.DB.Level))
                                {
                                    Autodesk.Revit.DB.Level level1 = ele1 as Autodesk.Revit.DB.Level;

                                    if (level1.Id == pLevel.Id)
                                        bhas = true;
                                }
                                else
                                    bhas = true;
                            }
                        }

                        if (bhas) pGraph1 = new TO();
                    }
                    else if (curFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                    {
                        bhas = false;

                        if (pLevel == null) bhas = true;
                        else
                        {
                            TGsBasic.CloseHandleInput();

                            para = ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);

                            if (para != null)
                            {
                                Element ele1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId());

                                if (ele1 != null && ele1.GetType() == typeof(Autodesk.Revit.DB.Level))
                                {
                                    Autodesk.Revit.DB.Level level1 = ele1 as Autodesk.Revit.DB.Level ;

                                    if (level1.Id == pLevel.Id)
                                        bhas = true;
                                }
                                else
                                    bhas = true;
                            }
                        }

                        if (bhas)
                        {
                            // The beam's location curve picks the graph: a straight Line gives
                            // TLineBeam, any other curve gives TArcBeam.
                            LocationCurve lc = ele.Location as LocationCurve;
                            Autodesk.Revit.DB.Line PointGc = lc.Curve as Autodesk.Revit.DB.Line;
                            if (PointGc != null)
                                pGraph1 = new TLineBeam();
                            else
                                pGraph1 = new TArcBeam();
                        }
                    }
                }

                else if (ele.GetType() == typeof(DetailLine))
                {
                    DetailLine detailLine = (DetailLine)ele;

                    // With a level given, the sketch plane's name must equal the level name; with
                    // none, TGsGlobal.States.OnALevel must return non-null for that name. A null
                    // sketch plane excludes the line in both cases; the same test is used for
                    // detail arcs, model lines and model arcs below.
                    if (detailLine.SketchPlane != null  && (pLevel != null && pLevel.Name == detailLine.SketchPlane.Name || 
                        pLevel == null && TGsGlobal.States.OnALevel(detailLine.SketchPlane.Name) != null))
                        pGraph1 = new TLineSeg();                      
                }

                else if (ele.GetType() == typeof(DetailArc))
                {
                    DetailArc detailArc = (DetailArc)ele;

                    if (detailArc.SketchPlane != null && (pLevel != null && pLevel.Name == detailArc.SketchPlane.Name ||
                        pLevel == null && TGsGlobal.States.OnALevel(detailArc.SketchPlane.Name) != null))
                        pGraph1 = new TArcSeg();
                }

                else if (ele.GetType() == typeof(ModelLine))
                {
                    ModelLine pLine = (ModelLine)ele;

                    if (pLine.SketchPlane != null && (pLevel != null && pLevel.Name == pLine.SketchPlane.Name ||
                        pLevel == null && TGsGlobal.States.OnALevel(pLine.SketchPlane.Name) != null))
                        pGraph1 = new TLineSeg();                      
                }

                else if (ele.GetType() == typeof(ModelArc))
                {
                    ModelArc pArc = (ModelArc)ele;

                    if (pArc.SketchPlane != null)
                    {
                        if (pLevel != null && pLevel.Name == pArc.SketchPlane.Name ||
                                pLevel == null && TGsGlobal.States.OnALevel(pArc.SketchPlane.Name) != null)
                            pGraph1 = new TArcSeg();                       
                    }
                }

                // A graph whose GetParamFromElement fails is dropped, so the list holds only
                // graphs that read their element parameters.
                if (pGraph1 != null)
                {
                    pGraph1.m_ele = ele;
                    if (pGraph1.GetParamFromElement(null))
                        pTLinkedListNodeHead.AddLast(pGraph1);
                    else
                        pGraph1 = null;
                }
            }
        }

        /// <summary>
        /// Collects only FilledRegion elements owned by pView whose GetEleUseType is positive;
        /// elements of other types or other views are skipped, and the list is appended to, not
        /// cleared.
        /// </summary>
        public void GetLinkFromCollector(Autodesk.Revit.DB.View pView, FilteredElementCollector collector, ref TLinkedList<Autodesk.Revit.DB.Element> pTLinkedListNodeHead)
        {
            foreach (Element ele in collector.ToElements())
            {
                if (ele.GetType() == typeof(FilledRegion) && GetEleUseType(ele) > 0)
                {
                    if (ele.OwnerViewId == pView.Id)
                    {
                        pTLinkedListNodeHead.AddLast(ele);
                    }
                }
            }
        }

        /// <summary>
        /// View variant for graphs: grids are taken whatever their view, while detail lines must be
        /// owned by pView and have a positive GetEleUseType. No level test applies here, and graphs
        /// failing GetParamFromElement are dropped as in the level variant.
        /// </summary>
        public void GetLinkFromCollector(Autodesk.Revit.DB.View pView, FilteredElementCollector collector, ref TLinkedList<TGraph> pTLinkedListNodeHead)
        {
            foreach (Element ele in collector.ToElements())
            {
                TGraph pGraph1 = null;

                if (ele.GetType() == typeof(Grid))
                {
                    if (((Grid)ele).IsCurved)
                        pGraph1 = new TArcSeg();
                    else
                        pGraph1 = new TLineSeg();
                }

                if (ele.GetType() == typeof(DetailLine) && GetEleUseType(ele) > 0)
                {
                    DetailLine detailLine = (DetailLine)ele;

                    if (ele.OwnerViewId == pView.Id)
                    {
                        pGraph1 = new TLineSeg();                        
                    }
                }

                if (pGraph1 != null)
                {
                    pGraph1.m_ele = ele;
                    if (pGraph1.GetParamFromElement(null))
                        pTLinkedListNodeHead.AddLast(pGraph1);
                    else
                        pGraph1 = null;
                }
            }
        }

        /// <summary>
        /// Clears the shared wall list first, so with no active document it stays null rather than
        /// empty, and callers must check for null. Otherwise a fresh list is filled from every wall
        /// in the document, filtered by pLevel.
        /// </summary>
        public void GetWallHeadFromRevit(Autodesk.Revit.DB.Level pLevel = null)
        {
            TGsGlobal.States.GraphGroup.m_pWallHead = null;
            
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector.OfClass(typeof(Autodesk.Revit.DB.Wall)).OfCategory(BuiltInCategory.OST_Walls);                

                TGsGlobal.States.GraphGroup.m_pWallHead = new TLinkedList<TGraph>();

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector, ref TGsGlobal.States.GraphGroup.m_pWallHead, pLevel);
            }
        }

        /// <summary>
        /// Same pattern as the wall loader, for family instances in the structural column category;
        /// with no active document the shared column list is left null.
        /// </summary>
        public void GetColHeadFromRevit(Autodesk.Revit.DB.Level pLevel = null)
        {
            TGsGlobal.States.GraphGroup.m_pColHead = null;

            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);

                TGsGlobal.States.GraphGroup.m_pColHead = new TLinkedList<TGraph>();

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector, ref TGsGlobal.States.GraphGroup.m_pColHead, pLevel);
            }
        }

        /// <summary>
        /// Same pattern for structural framing instances; GetLinkFromCollector keeps only those
        /// whose structural type is Beam.
        /// </summary>
        public void GetBeamHeadFromRevit(Autodesk.Revit.DB.Level pLevel = null)
        {
            TGsGlobal.States.GraphGroup.m_pBeamHead = null;

            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralFraming);

                TGsGlobal.States.GraphGroup.m_pBeamHead = new TLinkedList<TGraph>();

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector, ref TGsGlobal.States.GraphGroup.m_pBeamHead, pLevel);
            }
        }

        /// <summary>
        /// Same pattern for floors, producing TSlab graphs in the shared slab list.
        /// </summary>
        public void GetSlabHeadFromRevit(Autodesk.Revit.DB.Level pLevel = null)
        {
            TGsGlobal.States.GraphGroup.m_pSlabHead = null;

            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector.OfClass(typeof(Autodesk.Revit.DB.Floor)).OfCategory(BuiltInCategory.OST_Floors);

                TGsGlobal.States.GraphGroup.m_pSlabHead = new TLinkedList<TGraph>();

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector, ref TGsGlobal.States.GraphGroup.m_pSlabHead, pLevel);
            }
        }

        /// <summary>
        /// Grids go in first, then every CurveElement is appended to the same list. Only detail and
        /// model lines and arcs that pass the level test are kept, so the axis order is all grids
        /// followed by those lines.
        /// </summary>
        public void GetAxisHeadFromRevit(Autodesk.Revit.DB.Level pLevel = null)
        {
            TGsGlobal.States.GraphGroup.m_pGraphHead = null;
            
            if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
            {
                FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector.OfClass(typeof(Autodesk.Revit.DB.Grid));

                TGsGlobal.States.GraphGroup.m_pGraphHead = new TLinkedList<TGraph>();

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector, ref TGsGlobal.States.GraphGroup.m_pGraphHead, pLevel);

                FilteredElementCollector collector2 = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                collector2.OfClass(typeof(CurveElement));

                TGsGlobal.States.GraphGroup.GetLinkFromCollector(collector2, ref TGsGlobal.States.GraphGroup.m_pGraphHead, pLevel);
            }
        }

        /// <summary>
        /// Scales, then shifts: with m_fScaler 2 and m_fOffsetX 1, x = 3 gives xx = 3 * 2 - 1 = 5.
        /// </summary>
        public void UserToDevice(float x, float y, ref double xx, ref double yy)
        {
            xx = x * m_fScaler - m_fOffsetX;
            yy = y * m_fScaler - m_fOffsetY;
        }

        public void UserToDevice(float z, ref double zz) 
        { 
            zz = z * m_fScaler - m_fOffsetZ; 
        }

        /// <summary>
        /// Inverse of UserToDevice: xx = 5 with the same scaler and offset gives (5 + 1) / 2 = 3.
        /// </summary>
        public void DeviceToUser(ref float x, ref float y, double xx, double yy)
        {
            double fscale = 1 / m_fScaler;

            x = (float)((xx + m_fOffsetX) * fscale);
            y = (float)((yy + m_fOffsetY) * fscale);
        }

        public void DeviceToUser(ref float z, double zz)
        {
            double fscale = 1 / m_fScaler;
            z = (float)((zz + m_fOffsetZ) * fscale);
        }

        /// <summary>
        /// Finds the first axis graph on uplevel's layer that passes through (x, y) and asks each
        /// later graph for its crossings with it at tolerance 0.001 * 110 = 0.11, then inspects
        /// m_pCrossHead. When the nearest crossing lies within 0.2 of the point, the list is cut to
        /// that one point and null is returned. Otherwise close duplicates are removed and the
        /// matched graph is returned, or null when no graph matched. An empty or null crossing list
        /// also returns null.
        /// </summary>
        public TGraph GetAxisCrossPointForOnePoint(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> pNode1 = m_pGraphHead.First;
                do
                {
                    TGraph pGraph = pNode1.Value;

                    // Only nodes after the match are tested, so the matched graph is paired with
                    // later graphs and never with earlier ones.
                    if (pGraph.IsLayerGraph(uplevel) && pGraph.OnGraph(x, y))
                    {
                        TLinkedListNode<TGraph> pNode2 = pNode1.Next;
                        // IsArc decides the cast: a non-arc is treated as TLineSeg and its two end
                        // points are passed; an arc is treated as TArcSeg and its centre, radius
                        // and both angles are passed.
                        if (!pGraph.IsArc())
                        {
                            TLineSeg pLine1 = (TLineSeg)pGraph;

                            while (pNode2 != null)
                            {
                                pNode2.Value.GetCrossPoint(pLine1.m_End1.x, pLine1.m_End1.y, pLine1.m_End2.x, pLine1.m_End2.y, 0.001f * 110);
                                 
                                pNode2 = pNode2.Next;
                            }
                        }
                        else
                        {
                            TArcSeg pArc1 = (TArcSeg)pGraph;

                            while (pNode2 != null)
                            {
                                pNode2.Value.GetCrossPoint(pArc1.m_fCenterX, pArc1.m_fCenterY, pArc1.m_fRadius, pArc1.m_fAngle1, pArc1.m_fAngle2, 0.001f * 110);
                                pNode2 = pNode2.Next;
                            }
                        }

                        // Stops at the first match and leaves pNode1 on it; if no graph matches,
                        // the loop ends with pNode1 null.
                        break;
                    }

                    pNode1 = pNode1.Next;

                } while (pNode1 != null);

                if (m_pCrossHead != null && m_pCrossHead.First != null)
                {
                    TLinkedListNode<TCrossPoint> pNode;
                    TCrossPoint pCPoint = null;
                    float d0 = 0;

                    pNode = m_pCrossHead.First;

                    float dd;

                    do
                    {
                        // Squared distance, compared against squared thresholds so no square root
                        // is taken.
                        dd = (x - pNode.Value.x) * (x - pNode.Value.x) + (y - pNode.Value.y) * (y - pNode.Value.y);

                        // The first node seeds the minimum, so pCPoint is set whenever the list
                        // has a node; on a tie the earlier point is kept, because only a strictly
                        // smaller dd replaces it.
                        if (pNode == m_pCrossHead.First)
                        {
                            pCPoint = pNode.Value;
                            d0 = dd;
                        }
                        else
                            if (d0 > dd)
                            {
                                pCPoint = pNode.Value;
                                d0 = dd;
                            }
                        pNode = pNode.Next;

                    } while (pNode != null);

                    if (pCPoint != null)
                    {
                        float d2 = 0.2f;
                        d2 = d2 * d2;

                        // Example: a nearest point 0.15 away gives d0 = 0.0225, below 0.2 squared
                        // = 0.04, so only that point survives and the caller gets null.
                        if (d0 < d2)
                        {
                            m_pCrossHead.Clear();
                            m_pCrossHead.AddLast(pCPoint);

                            return null;
                        }
                        else
                        {
                            d2 = 0.2f;
                            d2 = d2 * d2;

                            // Otherwise every point within 0.2 of an earlier kept point is
                            // removed, each node being compared with all nodes after it.
                            pNode = m_pCrossHead.First;
                            do
                            {
                                TLinkedListNode<TCrossPoint> tnode = pNode.Next;
                                while (tnode != null)
                                {
                                    dd = (tnode.Value.x - pNode.Value.x) * (tnode.Value.x - pNode.Value.x) + (tnode.Value.y - pNode.Value.y) * (tnode.Value.y - pNode.Value.y);
                                    // The next node is read before Remove, so deleting the current
                                    // node does not break the walk.
                                    TLinkedListNode<TCrossPoint> tnode2 = tnode;
                                    tnode = tnode.Next;

                                    if (dd < d2)
                                        m_pCrossHead.Remove(tnode2);
                                }
                                pNode = pNode.Next;
                            } while (pNode != null);

                            // pNode1 is the graph matched above; it stays null when no axis passed
                            // through the point.
                            return pNode1 != null ? pNode1.Value : null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Places one column per entry in m_pCrossHead and returns true on every path. Each point's
        /// angle is fAngle, or the direction OnGGraph reports when pGraph is given and the point
        /// lies on it. The offset (fOffsetX, fOffsetY) is rotated by that angle before use. A
        /// column that OnColumn finds at the resulting position is deleted and rebuilt; at a free
        /// position the new column also goes through BreakBeamForCol and BreakWallForCol. Document
        /// changes need an open Revit transaction.
        /// </summary>
        public bool FormColForCrossPoint(Autodesk.Revit.DB.FamilySymbol familySymbol, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel, TGraph pGraph, float fOffsetX, float fOffsetY,
            float fAngle, float fTopHeigh, float fBottomHeigh)
        {
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                float x1, y1, fangle1;

                float fkk = 0;
                TLinkedListNode<TCrossPoint> pNode = m_pCrossHead.First;
                do
                {
                    fangle1 = fAngle; x1 = pNode.Value.x; y1 = pNode.Value.y;

                    // OnGGraph takes x1, y1 and fkk by reference; only fkk is used afterwards,
                    // because x1 and y1 are recomputed from the cross point below.
                    if (pGraph != null && pGraph.OnGGraph(ref x1, ref y1, ref fkk))
                    {
                        fangle1 = fkk;

                        // Angles in (92, 272] are turned by 180 and wrapped: 100 becomes 280, and
                        // 270 becomes 450, then 90; 92 and 300 are kept.
                        if (fangle1 > 92 && fangle1 <= 272)
                        {
                            fangle1 += 180;

                            if (fangle1 >= 360) fangle1 -= 360;
                        }
                    }    

                    // Rotates the offset by fangle1 degrees: at 90 degrees, x1 = x - fOffsetY and
                    // y1 = y + fOffsetX.
                    x1 = pNode.Value.x + fOffsetX * (float)Math.Cos(fangle1 * 3.1415925f / 180.0)
                        - fOffsetY * (float)Math.Sin(fangle1 * 3.1415925f / 180.0);

                    y1 = pNode.Value.y + fOffsetX * (float)Math.Sin(fangle1 * 3.1415925f / 180.0)
                        + fOffsetY * (float)Math.Cos(fangle1 * 3.1415925f / 180.0); 

                    // The existing-column lookup uses the rotated position, before any L-shape
                    // shift below.
                    TLinkedListNode<TGraph> pNode1 = OnColumn(x1, y1, uplevel);

                    // Symbols whose name contains "GS-L形" are shifted along fangle1 by half of (h
                    // - t) and then turned by -90 degrees with wrap. h and t come from the
                    // symbol's "h" and "f" parameters, converted by Utils.FeetTomm and scaled by
                    // 0.001. Example: h 0.5 and t 0.2 at angle 30 shift by 0.15 along 30 degrees,
                    // and the angle becomes 300. The [0] index throws if either parameter is
                    // missing.
                    if (familySymbol.Name.Contains("GS-L形"))
                    {
                        double dhudu = fangle1 * Math.PI / 180.0;

                        float h = 0.001f * (float)Utils.FeetTomm(familySymbol.GetParameters("h")[0].AsDouble());
                        float t = 0.001f * (float)Utils.FeetTomm(familySymbol.GetParameters("f")[0].AsDouble());

                        float offsetX1 = (float)(0.5f * (h - t) * Math.Cos(dhudu));
                        float offsetY1 = (float)(0.5f * (h - t) * Math.Sin(dhudu));

                        x1 += offsetX1; y1 += offsetY1;

                        fangle1 -= 90;

                        if (fangle1 < 0) fangle1 += 360;
                    }
                    else if (familySymbol.Name.Contains("GS-T形"))
                    {
                        // Names containing "GS-T形" are only turned by 180 degrees with wrap: 30
                        // becomes 210.
                        fangle1 -= 180;

                        if (fangle1 < 0) fangle1 += 360;
                    }

                    if (pNode1 != null)
                    {
                        // The old element is deleted from the document before its node leaves
                        // m_pColHead. The replacement skips the beam and wall breaking done at
                        // free positions, and it gets the same m_chFlag of 10.
                        if (pNode1.Value.m_ele != null)
                            m_activeUIDocument.Document.Delete(pNode1.Value.m_ele.Id);
                        m_pColHead.Remove(pNode1);
                        Autodesk.Revit.DB.Element pColumnInstance = FormACol(familySymbol, downlevel, uplevel, x1, y1, fangle1, fTopHeigh, fBottomHeigh);

                        TGraph pTG = null;

                        pTG = new TO() ;

                        if (pTG != null && pColumnInstance != null)
                        {
                            pTG.m_ele = pColumnInstance;
                            pTG.GetParamFromElement(null);
                            m_pColHead.AddLast(pTG);

                            pTG.m_chFlag = 10;
                        }
                    }
                    else
                    {
                        Autodesk.Revit.DB.Element pColumnInstance = FormACol(familySymbol, downlevel, uplevel, x1, y1, fangle1, fTopHeigh, fBottomHeigh);

                        TGraph pTG = null;

                        pTG = new TO() ;

                        if (pTG != null  && pColumnInstance != null)
                        {
                            pTG.m_ele = pColumnInstance;
                            pTG.GetParamFromElement(null);
                            m_pColHead.AddLast(pTG);
                            BreakBeamForCol((TColumn)pTG);
                            BreakWallForCol((TColumn)pTG);

                            pTG.m_chFlag = 10;
                        }
                    }

                    pNode = pNode.Next;

                } while (pNode != null);
            }
            return true;
        }        

        /// <summary>
        /// Builds a straight beam between two list-space points: both ends pass through
        /// UserToDevice, a bound line is created and a Beam family instance is placed on pLevel.
        /// Returns null when there is no active document or creation yields null. Coincident
        /// converted ends make Line.CreateBound throw. Example: end z values 10 and 12 on a level
        /// at elevation 3 give a bottom offset of 7 and a top offset of 9.
        /// </summary>
        public Autodesk.Revit.DB.Element FormALineBeam(Autodesk.Revit.DB.FamilySymbol familySymbol, Autodesk.Revit.DB.Level pLevel, TCoord3D cEnd1, TCoord3D cEnd2, float fBeamAngle)
        {
            if (m_activeUIDocument == null) return null;

            // fBeamAngle is converted by TGsGlobal.dToHudu and later written to the bend direction
            // angle.
            double angle = TGsGlobal.dToHudu(fBeamAngle);

            double x1 = 0, x2 = 0;
            double y1 = 0, y2 = 0;
            double z1 = 0, z2 = 0;
            double zz = 0, zz1 = 0;

            UserToDevice(cEnd1.x, cEnd1.y, ref x1, ref y1);
            UserToDevice(cEnd1.z, ref z1);

            UserToDevice(cEnd2.x, cEnd2.y, ref x2, ref y2);
            UserToDevice(cEnd2.z, ref z2);

            zz = z2 - pLevel.Elevation;
            zz1 = z1 - pLevel.Elevation;

            Autodesk.Revit.DB.XYZ pt1 = new Autodesk.Revit.DB.XYZ(x1, y1, z1);
            Autodesk.Revit.DB.XYZ pt3 = new Autodesk.Revit.DB.XYZ(x2, y2, z2);

            Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(pt1, pt3);

            SketchPlane pSketchPlane = m_activeUIDocument.Document.ActiveView.SketchPlane;

            Autodesk.Revit.DB.Structure.StructuralType structuralType = Autodesk.Revit.DB.Structure.StructuralType.Beam;
            FamilyInstance familyInstance = null;

            familyInstance = m_activeUIDocument.Document.Create.NewFamilyInstance(line1, familySymbol, pLevel,
                    structuralType);

            if (familyInstance != null)
            {
                Autodesk.Revit.DB.Parameter parameter11 = familyInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                Autodesk.Revit.DB.Parameter parameter3 = familyInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP);
                Autodesk.Revit.DB.Parameter parameter2 = familyInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM);
                Autodesk.Revit.DB.Parameter parameter12 = familyInstance.get_Parameter(BuiltInParameter.STRUCT_BEAM_LOCATION_LINE);
                Autodesk.Revit.DB.Parameter parameter1 = familyInstance.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);

                Autodesk.Revit.DB.Parameter parameter22 = familyInstance.get_Parameter(BuiltInParameter.INSTANCE_STARTJUST_PARAM);

                // Each parameter write is guarded because get_Parameter returns null when the
                // instance lacks that parameter.
                if (parameter22 != null)
                {
                    parameter22.Set( (int)0);
                }

                SketchPlane pSketchPlane1 = m_activeUIDocument.Document.ActiveView.SketchPlane;

                // Top and bottom elevations are written twice: 1.0 before the reference level is
                // set, then the computed zz and zz1 after it, so the final values are the offsets
                // relative to pLevel.
                if (parameter3 != null) parameter3.Set(1.0);
                if (parameter2 != null) parameter2.Set(1.0);
                if (parameter1 != null)
                    parameter1.Set(pLevel.Id);

                if (parameter3 != null) parameter3.Set(zz);
                if (parameter2 != null) parameter2.Set(zz1);

                double fOffsetZ2 = 0 ;

                Parameter parameter5 = familyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP_OFFSET_VALUE);
                // Top offset value, start justification and location line are all set to 0, while
                // the bend angle takes the converted fBeamAngle.
                if (parameter5 != null) parameter5.Set(fOffsetZ2);

                if(parameter11 != null) 
                    parameter11.Set(angle);
                if (parameter12 != null)
                    parameter12.Set( 0 );

                return familyInstance;
            }
            return null;
        }

        /// <summary>
        /// Builds an arc beam whose centre is converted by UserToDevice and whose radius is fRadius
        /// times m_fScaler; the radius is scaled but not offset, because it is a length. The arc
        /// lies in a horizontal plane at the centre's height, with angles measured from the X axis
        /// toward Y. Returns null when there is no active document or creation yields null.
        /// </summary>
        public Autodesk.Revit.DB.Element FormAnArcBeam(Autodesk.Revit.DB.FamilySymbol familySymbol, Autodesk.Revit.DB.Level pLevel, float fCenterX, float fCenterY, float fCenterZ,
            float fRadius, float fAngle1, float fAngle2)
        {
            if (m_activeUIDocument == null) return null;

            double x1 = 0;
            double y1 = 0;
            double z1, r;

            r = z1 = y1 = x1 = 0;

            UserToDevice(fCenterX, fCenterY, ref x1, ref y1);
            UserToDevice(fCenterZ, ref z1);

            Autodesk.Revit.DB.XYZ pt1 = new Autodesk.Revit.DB.XYZ(x1, y1, z1);

            r = fRadius * m_fScaler;

            // Keeps the arc running counterclockwise from fAngle1 to fAngle2: 300 and 30 become
            // -60 and 30, a 90 degree arc across 0.
            if (fAngle1 > fAngle2) fAngle1 -= 360;

            double angle1 = TGsGlobal.dToHudu(fAngle1);
            double angle2 = TGsGlobal.dToHudu(fAngle2);

            Autodesk.Revit.DB.XYZ pt2 = new Autodesk.Revit.DB.XYZ(1, 0, 0);
            Autodesk.Revit.DB.XYZ pt3 = new Autodesk.Revit.DB.XYZ(0, 1, 0);

            Arc arc1 = Arc.Create(pt1, r, angle1, angle2, pt2, pt3);

            FamilyInstance familyInstance = null;

            familyInstance = m_activeUIDocument.Document.Create.NewFamilyInstance(arc1, familySymbol, pLevel,
                    Autodesk.Revit.DB.Structure.StructuralType.Beam);

            if (familyInstance != null)
            {
                // Top and bottom elevations both get this one offset, the centre height minus the
                // level elevation; for example, a centre z of 5 on a level at 3 gives 2 for both.
                double fOffsetZ1 = z1 - pLevel.Elevation;

                Autodesk.Revit.DB.Parameter parameter11 = familyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                Autodesk.Revit.DB.Parameter parameter3 = familyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP);
                Autodesk.Revit.DB.Parameter parameter2 = familyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM);
                Autodesk.Revit.DB.Parameter parameter12 = familyInstance.get_Parameter(BuiltInParameter.STRUCT_BEAM_LOCATION_LINE);
                Autodesk.Revit.DB.Parameter parameter1 = familyInstance.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);

                Autodesk.Revit.DB.Parameter parameter22 = familyInstance.get_Parameter(BuiltInParameter.INSTANCE_STARTJUST_PARAM);

                if (parameter22 != null)
                {
                    parameter22.Set((int)0);
                }

                if (parameter3 != null) parameter3.Set(fOffsetZ1);
                if (parameter2 != null) parameter2.Set(fOffsetZ1);

                Parameter parameter5 = familyInstance.get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP_OFFSET_VALUE);
                if (parameter5 != null) parameter5.Set(0.0);

                // For arcs the bend angle is set to zero as well, along with start justification,
                // top offset value and location line.
                if (parameter11 != null)
                    parameter11.Set(0);

                if (parameter12 != null)
                    parameter12.Set( 0);

                return familyInstance;
            }
            return null;
        }
    }
}
