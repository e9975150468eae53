/*
 * Represents a Revit Floor as a ring of corner points in user coordinates, with a parallel list of
 * per-edge flags, and builds on it hit tests, orientation handling, a top-offset update from the
 * bounding members, precast panel layout, properties, loads and tags. GetParamFromElement reads
 * the outer boundary, converts it through DeviceToUser and makes it counter-clockwise. The
 * geometric methods treat m_pCornerpoint as closed, with the last corner linked back to the first.
 * One flag is kept per corner, and ChangeWise and DeleteNearCornerPoint edit both lists together.
 * Changes to Revit elements made here need an open transaction on the active document.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 楼板图元: Revit楼板(m_ele)的角点(用户坐标, 米)、各边的直/弧标志、围成该板的梁墙图元及板的设计属性。
    /// </summary>
    public class TSlab : TGraph
    {
        //板设计类型(m_chDesignType)
        public enum Design
        {
            SLABS_STAIRS = TGraphConstants.DT_SLAB_STAIR,   //楼梯板
        }

        public TLinkedList<TCoord3D> m_pCornerpoint = new TLinkedList<TCoord3D>();         //角点
        public TLinkedList<TSlabEdgeFlag> m_pSlabEdgeFlag = new TLinkedList<TSlabEdgeFlag>(); //各角点起的边: 0直 1顺弧 2逆弧
        public TLinkedList<TGraph> m_pEdge = new TLinkedList<TGraph>();                    //围成楼板的梁、墙
        public SSlabDesign m_cProperty = new SSlabDesign();                                //设计属性

        //由Revit楼板取得所在标高、外边界角点及设计属性
        public override bool GetParamFromElement(Document pDoc = null)
        {
            // Non-Floor elements return false and leave the corner lists untouched.
            Floor pFloor = m_ele as Floor;
            if (pFloor == null)
                return false;
            // An explicit document wins; otherwise the active UI document is used.
            Document doc = pDoc ?? TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            Parameter pLevelPara = m_ele.get_Parameter(BuiltInParameter.LEVEL_PARAM);
            // A missing level parameter leaves m_pTopLevel null, which later stops
            // InvalidateSlabHeigh.
            m_pTopLevel = pLevelPara == null ? null : doc.GetElement(pLevelPara.AsElementId()) as Level;
            List<List<XYZ>> polygons = Command_ReadFromRevitForTunnel.GetFloorBoundaryPolygons(pFloor, new Options());
            // GetSlabOutPolygonID chooses the outer loop. An empty result, an out-of-range index,
            // or fewer than three points makes the read fail.
            int iOut = polygons.Count == 0 ? -1 : Command_ReadFromRevitForTunnel.GetSlabOutPolygonID(polygons);
            if (iOut < 0 || iOut >= polygons.Count || polygons[iOut].Count < 3)
                return false;
            // The lists are cleared only after validation, so a failed read keeps the previous
            // corners.
            m_pCornerpoint.Clear();
            m_pSlabEdgeFlag.Clear();
            foreach (XYZ p in polygons[iOut])
            {
                TCoord3D c = new TCoord3D();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref c.x, ref c.y, p.X, p.Y);
                // Z goes through the single-value overload of the conversion.
                TGsGlobal.States.GraphGroup.DeviceToUser(ref c.z, p.Z);
                m_pCornerpoint.AddLast(c);
                // One flag per corner keeps the two lists the same length, which ChangeWise checks
                // before reversing flags.
                m_pSlabEdgeFlag.AddLast(new TSlabEdgeFlag());
            }
            // The ring is normalised to a positive signed area, i.e. counter-clockwise.
            if (ClockWise())
                ChangeWise();
            // Design properties are read only once the geometry has succeeded.
            m_cProperty.GetParamFromElement(m_ele);
            return true;
        }

        public override bool IsLayerGraph(Level pLevel)
        {
            Level pMyLevel = GetEleLevel();
            // The level is compared by element Id, and the result is false if either level is
            // null.
            return pMyLevel != null && pLevel != null && pMyLevel.Id == pLevel.Id;
        }

        //点是否在角点围成的多边形内(射线法)
        public override bool OnGraph(float x, float y)
        {
            bool bIn = false;
            for (TLinkedListNode<TCoord3D> p = m_pCornerpoint.First; p != null; p = p.Next)
            {
                // b wraps to the first corner, so the closing edge is tested too.
                TCoord3D a = p.Value, b = (p.Next ?? m_pCornerpoint.First).Value;
                // This is the ray-crossing test. The edge must straddle the line at y, with one
                // end strictly above, so a vertex on that line counts once. The crossing must also
                // lie right of x. The divisor is never zero because a straddling edge has
                // differing y values. Square (0,0),(2,0),(2,2),(0,2) with point (1,1): only the
                // edge at x=2 counts, so the point is inside.
                if ((a.y > y) != (b.y > y) && x < a.x + (y - a.y) * (b.x - a.x) / (b.y - a.y))
                    bIn = !bIn;
            }
            return bIn;
        }

        //框选: bRectCross为true时任一边与矩形相交即选中, 否则全部角点在矩形内
        public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            // A slab with no corners is never selected.
            if (m_pCornerpoint.First == null)
                return false;
            for (TLinkedListNode<TCoord3D> p = m_pCornerpoint.First; p != null; p = p.Next)
            {
                TCoord3D a = p.Value, b = (p.Next ?? m_pCornerpoint.First).Value;
                bool bOk = TGsGlobal.RectCaptureLine(a.x, a.y, b.x, b.y, xx1, yy1, xx2, yy2, bRectCross);
                // In crossing mode one captured edge is enough; in containment mode one uncaptured
                // edge rejects.
                if (bRectCross && bOk)
                    return true;
                if (!bRectCross && !bOk)
                    return false;
            }
            // After the loop, containment mode has captured every edge, and crossing mode has
            // found none.
            return !bRectCross;
        }

        //按有向面积判断是否顺时针
        public bool ClockWise()
        {
            double fArea = 0;
            for (TLinkedListNode<TCoord3D> p = m_pCornerpoint.First; p != null; p = p.Next)
            {
                TCoord3D a = p.Value, b = (p.Next ?? m_pCornerpoint.First).Value;
                // The shoelace sum is twice the signed area, and negative means clockwise with y
                // up. Example: (0,0),(1,0),(1,1) sums to 1, so the result is false.
                fArea += a.x * b.y - b.x * a.y;
            }
            return fArea < 0;
        }

        //反转角点顺序; 第i边变为反向的第n-2-i边, 弧的顺逆随之互换
        public void ChangeWise()
        {
            // Copies are taken first because Clear detaches every node.
            List<TCoord3D> pts = new List<TCoord3D>(m_pCornerpoint);
            List<TSlabEdgeFlag> flags = new List<TSlabEdgeFlag>(m_pSlabEdgeFlag);
            pts.Reverse();
            m_pCornerpoint.Clear();
            foreach (TCoord3D c in pts)
                m_pCornerpoint.AddLast(c);
            // If the counts differ, the flags are left in their old order.
            if (flags.Count != pts.Count)
                return;
            m_pSlabEdgeFlag.Clear();
            for (int i = 0; i < flags.Count; i++)
            {
                // After reversal, new corner i is old corner n-1-i, so new edge i is old edge
                // n-2-i run backwards. Adding 2n keeps the index non-negative. With n=4: i=0 takes
                // old edge 2, i=2 takes old edge 0, i=3 takes old edge 3.
                TSlabEdgeFlag f = flags[(2 * flags.Count - 2 - i) % flags.Count];
                // Reversing an edge swaps arc flags 1 and 2 through 3-f; a straight edge (0) stays
                // 0.
                if (f.chFlag != 0)
                    f.chFlag = (sbyte)(3 - f.chFlag);
                m_pSlabEdgeFlag.AddLast(f);
            }
        }

        //删除与前一角点距离小于0.01的角点(连同该角点起的边标志)
        public void DeleteNearCornerPoint()
        {
            TLinkedListNode<TCoord3D> p = m_pCornerpoint.First;
            TLinkedListNode<TSlabEdgeFlag> f = m_pSlabEdgeFlag.First;
            // The loop compares each corner with the following one, the last with the first. It
            // stops early once a single corner is left.
            while (p != null && m_pCornerpoint.Count > 1)
            {
                TLinkedListNode<TCoord3D> pn = p.Next;
                // The flag node is advanced in step with the corner; if the flag list is shorter,
                // later corners are removed without flags.
                TLinkedListNode<TSlabEdgeFlag> fn = f?.Next;
                TCoord3D q = (pn ?? m_pCornerpoint.First).Value;
                // Closeness is tested per axis, as a box rather than a distance: (0,0) and
                // (0.009,0.009) count as near.
                if (pn != p && Math.Abs(q.x - p.Value.x) < 0.01f && Math.Abs(q.y - p.Value.y) < 0.01f)
                {
                    m_pCornerpoint.Remove(p);
                    if (f != null)
                        m_pSlabEdgeFlag.Remove(f);
                }
                p = pn;
                f = fn;
            }
        }

        //自动以周边梁、墙的最高顶面作为楼板顶标高
        public void InvalidateSlabHeigh()
        {
            // Without an element, a level or bounding members, nothing changes.
            if (m_ele == null || m_pTopLevel == null || m_pEdge.First == null)
                return;
            // fTop starts at float.MinValue, so the highest end over all members wins.
            float fTop = float.MinValue, x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
            foreach (TGraph pGraph in m_pEdge)
            {
                pGraph.GetTwoEnd(ref x1, ref y1, ref z1, ref x2, ref y2, ref z2);
                fTop = Math.Max(fTop, Math.Max(z1, z2));
            }
            double dTop = 0;
            // dTop is in Revit internal units; the stored offset is measured from the level's
            // elevation.
            TGsGlobal.States.GraphGroup.UserToDevice(fTop, ref dTop);
            Parameter pPara = m_ele.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            // A missing or read-only parameter is skipped without error.
            if (pPara != null && !pPara.IsReadOnly)
                pPara.Set(dTop - m_pTopLevel.Elevation);
        }

        //取板内一点: 相邻三角点的形心中第一个落在板内的
        public bool GetAPointInSlab(ref float x, ref float y, ref float z)
        {
            if (m_pCornerpoint.Count < 3)
                return false;
            for (TLinkedListNode<TCoord3D> p = m_pCornerpoint.First; p != null; p = p.Next)
            {
                // The triangle of previous, current and next corners wraps at both ends, and the
                // first centroid inside the polygon is used. Square (0,0),(2,0),(2,2),(0,2): the
                // first centroid is (0.667,0.667). z comes from the middle corner.
                TCoord3D a = (p.Previous ?? m_pCornerpoint.Last).Value, b = p.Value, c = (p.Next ?? m_pCornerpoint.First).Value;
                float cx = (a.x + b.x + c.x) / 3, cy = (a.y + b.y + c.y) / 3;
                if (OnGraph(cx, cy))
                {
                    x = cx;
                    y = cy;
                    z = b.z;
                    return true;
                }
            }
            return false;
        }

        //按外包矩形布置叠合底板: 底板跨向为短边(bDirect时为长边), 两端各伸入支座fSupportWide, 板宽不超过族宽B, 板间距fPreDist;
        //跨度超过族跨度H时不布置, 返回false(由另一方向再试)
        public override bool PartPrecast(bool bDirect, float fSupportWide, float fPreDist, FamilySymbol familySymbol)
        {
            float fB = 0, fH = 0, fT = 0, fTw = 0;
            // Fails without a symbol, when the size lookup fails, or when the width fB is not
            // positive.
            if (m_pCornerpoint.Count < 3 || familySymbol == null || !TGsGlobal.States.GraphGroup.GetPreSlabSize(familySymbol, ref fB, ref fH, ref fT, ref fTw) || fB <= 0)
                return false;
            // The layout uses the axis-aligned bounding box; the polygon shape only matters
            // through the OnGraph test on each panel centre.
            float x1 = float.MaxValue, y1 = float.MaxValue, x2 = float.MinValue, y2 = float.MinValue;
            foreach (TCoord3D c in m_pCornerpoint)
            {
                x1 = Math.Min(x1, c.x); y1 = Math.Min(y1, c.y); x2 = Math.Max(x2, c.x); y2 = Math.Max(y2, c.y);
            }
            // True when the X extent is the shorter one; bDirect flips this to the longer one. A
            // 3×6 box gives true unless bDirect is set.
            bool bSpanX = (x2 - x1 < y2 - y1) != bDirect;    //跨向沿X
            // Continuing 3×6 with fSupportWide 0.1: fSpan 3.2 and fWide 6.
            float fSpan = (bSpanX ? x2 - x1 : y2 - y1) + 2 * fSupportWide, fWide = bSpanX ? y2 - y1 : x2 - x1;
            if (fSpan > fH + 0.001f)
                return false;
            // n is the smallest count with n·fB + (n-1)·fPreDist ≥ fWide, less a 0.001 tolerance.
            // With fWide 6, fB 2.4 and fPreDist 0.3: 6.3/2.7 = 2.33, so n is 3, and fW is
            // (6-0.6)/3 = 1.8.
            int n = Math.Max(1, (int)Math.Ceiling((fWide + fPreDist) / (fB + fPreDist) - 0.001));
            float fW = (fWide - (n - 1) * fPreDist) / n;
            // A zero-width box gives n 1 and fW 0, so nothing is placed.
            if (fW <= 0)
                return false;
            Level pLevel = GetEleLevel();
            Document doc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            Floor pFloor = m_ele as Floor;
            CompoundStructure pStruct = pFloor == null || pFloor.FloorType == null ? null : pFloor.FloorType.GetCompoundStructure();
            Parameter pOffset = m_ele == null ? null : m_ele.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            //底板顶面(相对标高) = 板顶 - 板厚 + 底板厚
            double dz = (pOffset == null ? 0 : pOffset.AsDouble()) - (pStruct == null ? 0 : pStruct.GetWidth()) + Utils.mToFeet(fT);
            // When the movable symbol is set, it is placed instead, and each panel then gets its
            // parameters, name and B/H sizes copied from familySymbol.
            FamilySymbol pSymbol = TElePartSlab.m_CanMovefamilySymbol ?? familySymbol;
            bool bOk = false;
            for (int i = 0; i < n; i++)
            {
                // The centre of strip i across the width, halfway along the span. In the example
                // with y1 0, the centres fall at 0.9, 3.0 and 5.1.
                float f = (bSpanX ? y1 : x1) + i * (fW + fPreDist) + 0.5f * fW, x = bSpanX ? 0.5f * (x1 + x2) : f, y = bSpanX ? f : 0.5f * (y1 + y2);
                // Strips whose centre lies outside the polygon are skipped; bOk turns true only if
                // at least one panel is placed.
                if (!OnGraph(x, y))
                    continue;
                double dx = 0, dy = 0;
                TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
                // The panel is placed at Z 0 on the level; its elevation is set right after.
                FamilyInstance pPanel = doc.Create.NewFamilyInstance(new XYZ(dx, dy, 0), pSymbol, pLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                if (pSymbol != familySymbol)
                {
                    TGsGlobal.States.GraphGroup.ModCanMovePrecastSlabParam(familySymbol, pPanel);
                    TGsGlobal.States.GraphGroup.ModEleProperty(pPanel, "构件名称", familySymbol.Name);
                    SetLength(pPanel, "B", fW);
                    SetLength(pPanel, "H", fSpan);
                }
                Parameter pParam = pPanel.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                if (pParam != null)
                    pParam.Set(dz);
                if (bSpanX)      //族的跨向为局部Y
                    ElementTransformUtils.RotateElement(doc, pPanel.Id, Line.CreateBound(new XYZ(dx, dy, 0), new XYZ(dx, dy, 1)), Math.PI / 2);
                bOk = true;
            }
            return bOk;
        }

        private static void SetLength(Element pEle, string sName, float fm)
        {
            // A missing or read-only parameter is ignored; metres are converted to feet.
            Parameter pParam = pEle.LookupParameter(sName);
            if (pParam != null && !pParam.IsReadOnly)
                pParam.Set(Utils.mToFeet(fm));
        }

        #region 属性
        public override bool IsPropertySet(Element pEle)
        {
            return m_cProperty.IsPropertySet(pEle);
        }

        //叠合板: 叠合编号不为空
        public bool IsDB()
        {
            string sValue = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(m_ele, "叠合编号", "", ref sValue);
            // A null or empty value means the slab is not treated as composite.
            return sValue != null && sValue.Length > 0;
        }

        //设置叠合编号及叠合底板放置方向(bDirect为横放)
        public void ModSlabDB(string sDescribe, bool bDirect)
        {
            string[] s1 = { "叠合编号", "叠合底板放置方向" };
            // bDirect chooses between the two direction strings; the third array supplies a blank
            // entry for each name.
            string[] s2 = { sDescribe, bDirect ? "横放" : "竖放" };
            string[] s3 = { "", "" };
            TGsGlobal.States.GraphGroup.ModEleProperty(m_ele, s1, s2, s3);
        }

        //设置导荷模式
        public void ModLoadType(string sLoadType)
        {
            string[] s1 = { "导荷模式" };
            string[] s2 = { sLoadType };
            string[] s3 = { "" };
            TGsGlobal.States.GraphGroup.ModEleProperty(m_ele, s1, s2, s3);
        }
        #endregion

        #region 荷载
        //由共享参数"荷载1".."荷载9"构造荷载链表
        public override void FormFemLoadFromShareParam()
        {
            if (m_ele == null)
                return;
            // An existing list is reused, so loads from earlier calls are dropped.
            if (m_pLoadHead != null)
                m_pLoadHead.Clear();
            else
                m_pLoadHead = new TLinkedList<CFemLoad>();
            // Slots 1 to 9 are read; a missing parameter is skipped. When parsing succeeds, the
            // newest load is tagged with this element and its slot number i.
            for (short i = 1; i < 10; i++)
            {
                IList<Parameter> paraList = m_ele.GetParameters("荷载" + i.ToString());
                if (paraList.Count <= 0 || paraList[0] == null)
                    continue;
                if (TGsGlobal.States.GraphGroup.FormSlabLoadFromStr(paraList[0].AsString(), m_pLoadHead))
                {
                    m_pLoadHead.Last.Value.m_ele = m_ele;
                    m_pLoadHead.Last.Value.m_oNum = i;
                }
            }
        }

        public override void AddLoad(CFemLoad pFemLoad)
        {
            TGsGlobal.States.GraphGroup.AddFemLoad(pFemLoad, m_pLoadHead, m_ele);
        }
        #endregion

        #region 标注
        //荷载标注放在板内点下方0.35处
        public override IndependentTag AddLoadTag(FamilySymbol familySymbol, int iUseType)
        {
            float x = 0, y = 0, z = 0;
            // Returns null when there is no element or no interior point can be found.
            if (m_ele == null || !GetAPointInSlab(ref x, ref y, ref z))
                return null;
            return AddTagInLevelView(x, y - 0.35f, z, iUseType);
        }

        public override IndependentTag AddPropertyTag(FamilySymbol familySymbol, int iUseType)
        {
            float x = 0, y = 0, z = 0;
            if (m_ele == null || !GetAPointInSlab(ref x, ref y, ref z))
                return null;
            return AddTagInLevelView(x, y, z, iUseType);
        }

        private IndependentTag AddTagInLevelView(float x, float y, float z, int iUseType)
        {
            Level pLevel = GetEleLevel();
            if (pLevel == null)
                return null;
            // Tags go in the view linked to the slab's level; with no level or view the result is
            // null.
            View pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
            if (pView == null)
                return null;
            double dx = 0, dy = 0, dz = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            TGsGlobal.States.GraphGroup.UserToDevice(z, ref dz);
            // The tag is by category, horizontal and without a leader, at the converted point with
            // Z.
            IndependentTag pTag = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pView.Id,
                new Reference(m_ele), false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, new XYZ(dx, dy, dz));
            TGsGlobal.States.GraphGroup.SetEleUseType(pTag, iUseType);
            return pTag;
        }

        //在视图pView的(x, y)处加标记, bHor为水平或竖向
        public IndependentTag AddATag(View pView, float x, float y, int iUseType, bool bHor = true)
        {
            // Unlike AddTagInLevelView, the caller supplies the view, Z is fixed at 0, and the
            // orientation can be chosen.
            if (pView == null || m_ele == null)
                return null;
            double dx = 0, dy = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            IndependentTag pTag = IndependentTag.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pView.Id,
                new Reference(m_ele), false, TagMode.TM_ADDBY_CATEGORY,
                bHor ? TagOrientation.Horizontal : TagOrientation.Vertical, new XYZ(dx, dy, 0));
            TGsGlobal.States.GraphGroup.SetEleUseType(pTag, iUseType);
            return pTag;
        }
        #endregion
    }
}
