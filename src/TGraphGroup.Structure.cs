/*
 * Edits the structural model of the current level: it changes slab types, moves straight-wall ends
 * onto crossing beams, deletes wall openings and family instances inside a member, sets slab join
 * order, applies dead and live area loads, and turns a picked slab into stair data. Members come
 * from the member lists filtered by IsLayerGraph. UserToDevice and DeviceToUser convert between
 * member coordinates and Revit coordinates. Each whole-level method calls its Rect counterpart
 * with bAll true, so the rectangle is ignored. GetStairInform fills TGsGlobal.States.pCurStairInfo
 * and deletes the picked slab, and FormStairSlab later builds the stair from that state, so the
 * two must run in that order. Revit edits here need a transaction opened by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    //结构建模命令用到的构件修改、荷载、楼梯等
    public partial class TGraphGroup : TGraph
    {
        #region 修改板截面、交叉梁修改墙长

        //3D 选中的楼板修改截面(板类型)
        public void ModSlabForElement(IList<Element> eList, FloorType pFloorType)
        {
            // An empty selection returns with no message.
            if (eList.Count <= 0)
            {
                return;
            }
            TLinkedListNode<TGraph> pgraphNode;
            int iEleNum = 0;
            foreach (Element ele in eList)
            {
                // Elements that do not map to a slab node, or whose node is not bound to a Floor,
                // are skipped and not counted.
                pgraphNode = GetSlabNodeForEle(ele);
                if (pgraphNode != null)
                {
                    Floor floor = pgraphNode.Value.m_ele as Floor;
                    if (floor != null)
                    {
                        floor.FloorType = pFloorType;
                        iEleNum++;
                    }
                }
            }
            if (iEleNum > 0)
            {
                // The message appears only when at least one slab changed.
                System.Windows.Forms.MessageBox.Show(iEleNum.ToString() + "块板修改了截面！");
            }
        }

        /// <summary>
        /// 直墙 iEnd 端(0: m_cUpCoord1, 1: m_cUpCoord2)附近若有与墙交叉的直梁，把墙端伸长或缩短到梁轴线上。
        /// 墙端到交点的距离不超过墙厚加半个梁宽才算该端的交叉梁，取最近的一根。
        /// </summary>
        public bool BeamModWallLen(Level uplevel, TLineWall pWall, int iEnd)
        {
            // Requires a wall and a beam list with at least one beam; otherwise nothing moves.
            if (pWall == null || m_pBeamHead == null || m_pBeamHead.First == null)
            {
                return false;
            }
            float wx1 = pWall.m_cUpCoord1.x, wy1 = pWall.m_cUpCoord1.y;
            // Walls shorter than 0.01 are rejected so that the division that builds the unit
            // direction below cannot blow up.
            float fLen = pWall.GetWallLength();
            if (fLen < 0.01f)
            {
                return false;
            }
            // (ux, uy) is the unit wall direction, so a wall parameter t is a distance along the
            // wall from m_cUpCoord1.
            float ux = (pWall.m_cUpCoord2.x - wx1) / fLen, uy = (pWall.m_cUpCoord2.y - wy1) / fLen;
            float fWallB = pWall.GetB();
            // fEndT is the position of the chosen end along the wall: 0 for the start and fLen for
            // the end.
            float fEndT = (iEnd == 0) ? 0 : fLen;
            float fBestDist = float.MaxValue, fBestT = 0;
            for (TLinkedListNode<TGraph> node = m_pBeamHead.First; node != null; node = node.Next)
            {
                TLineBeam pBeam = node.Value as TLineBeam;
                if (pBeam == null || !pBeam.IsLayerGraph(uplevel))
                {
                    continue;
                }
                // (dx, dy) is the full beam vector and is not normalised, so the beam parameter s
                // runs from 0 at m_End1 to 1 at m_End2.
                float dx = pBeam.m_End2.x - pBeam.m_End1.x, dy = pBeam.m_End2.y - pBeam.m_End1.y;
                float fBLen = (float)Math.Sqrt(dx * dx + dy * dy);
                if (fBLen < 0.01f)
                {
                    continue;
                }
                // 与墙夹角小于 30 度的梁不算交叉梁
                float fCross = ux * dy - uy * dx;
                // fCross equals fBLen times the sine of the wall-beam angle, so beams within 30
                // degrees of parallel (or 150 to 180 degrees) are skipped. For example, at 20
                // degrees sin is 0.34 and the beam is skipped; at 60 degrees sin is 0.87 and it is
                // kept.
                if (Math.Abs(fCross) < 0.5f * fBLen)
                {
                    continue;
                }
                // 墙轴线 P = W1 + t*u 与梁轴线 Q = B1 + s*(dx,dy) 的交点
                float rx = pBeam.m_End1.x - wx1, ry = pBeam.m_End1.y - wy1;
                float t = (rx * dy - ry * dx) / fCross;
                // s·fBLen is the distance along the beam from m_End1. The next test accepts it
                // from half a wall thickness before End1 to half a wall thickness past End2.
                float s = (rx * uy - ry * ux) / fCross;
                // 交点须在梁上(两端各放宽半个墙厚)
                if (s * fBLen < -0.5f * fWallB || s * fBLen > fBLen + 0.5f * fWallB)
                {
                    continue;
                }
                // fNewLen is the wall length after the move. For the start end the wall keeps the
                // part from t to fLen; for the end it keeps 0 to t.
                float fDist = Math.Abs(t - fEndT);
                float fNewLen = (iEnd == 0) ? fLen - t : t;
                // A beam is rejected if it is farther than the wall thickness plus half the beam
                // width, if it would leave the wall shorter than 0.1, or if it is not nearer than
                // the best so far. For example, a wall of thickness 0.2 and a beam of width 0.3
                // allow a reach of 0.35.
                if (fDist > fWallB + 0.5f * pBeam.GetB() || fNewLen < 0.1f || fDist >= fBestDist)
                {
                    continue;
                }
                fBestDist = fDist;
                fBestT = t;
            }
            // Nothing moves when no beam qualifies or when the end already lies within 0.001 of
            // the nearest beam axis.
            if (fBestDist == float.MaxValue || fBestDist < 0.001f)
            {
                return false;
            }
            // The new end is the crossing point on the wall axis.
            float fx = wx1 + fBestT * ux, fy = wy1 + fBestT * uy;
            // The top and bottom coordinates of the chosen end are set together, so the wall stays
            // vertical.
            if (iEnd == 0)
            {
                pWall.m_cUpCoord1.x = pWall.m_cDownCoord1.x = fx;
                pWall.m_cUpCoord1.y = pWall.m_cDownCoord1.y = fy;
            }
            else
            {
                pWall.m_cUpCoord2.x = pWall.m_cDownCoord2.x = fx;
                pWall.m_cUpCoord2.y = pWall.m_cDownCoord2.y = fy;
            }
            // The result reports whether the Revit location line was rebuilt from the new
            // coordinates.
            return SetLineWallCurve(pWall);
        }

        // 按 m_cUpCoord1/2 重设直墙定位线，z 取原定位线
        private bool SetLineWallCurve(TLineWall pWall)
        {
            Wall wall = pWall.m_ele as Wall;
            LocationCurve locationCurve = (wall == null) ? null : wall.Location as LocationCurve;
            if (locationCurve == null || locationCurve.Curve == null)
            {
                return false;
            }
            // The height of the existing start point is kept, so the new line stays at the wall's
            // original base elevation.
            double z = locationCurve.Curve.GetEndPoint(0).Z;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            UserToDevice(pWall.m_cUpCoord1.x, pWall.m_cUpCoord1.y, ref x1, ref y1);
            UserToDevice(pWall.m_cUpCoord2.x, pWall.m_cUpCoord2.y, ref x2, ref y2);
            // 端部连接时 Revit 会保持原端点，先断开再恢复
            WallUtils.DisallowWallJoinAtEnd(wall, 0);
            WallUtils.DisallowWallJoinAtEnd(wall, 1);
            locationCurve.Curve = Line.CreateBound(new XYZ(x1, y1, z), new XYZ(x2, y2, z));
            WallUtils.AllowWallJoinAtEnd(wall, 0);
            WallUtils.AllowWallJoinAtEnd(wall, 1);
            return true;
        }

        //本层所有直墙两端按交叉梁修改墙长
        public void ModWallLenForCrossBeam(Level uplevel)
        {
            // The zero rectangle is ignored because bAll is true.
            RectModWallLenForCrossBeam(0, 0, 0, 0, false, uplevel, true);
        }

        //窗选范围内的直墙两端按交叉梁修改墙长
        public void RectModWallLenForCrossBeam(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, bool bAll = false)
        {
            if (m_pWallHead == null || m_pWallHead.First == null)
            {
                return;
            }
            for (TLinkedListNode<TGraph> node = m_pWallHead.First; node != null; node = node.Next)
            {
                // The exact-type test GetType() == typeof(TLineWall) excludes subclasses. Other
                // members must be on the level and, unless bAll is set, pass InRect with the given
                // crossing mode.
                if (node.Value.GetType() == typeof(TLineWall) && node.Value.IsLayerGraph(uplevel)
                    && (bAll || node.Value.InRect(x1, y1, x2, y2, bRectCross)))
                {
                    // The start end is handled first, and the end-end call then reads the
                    // coordinates already moved by the first call.
                    BeamModWallLen(uplevel, (TLineWall)node.Value, 0);
                    BeamModWallLen(uplevel, (TLineWall)node.Value, 1);
                }
            }
        }

        #endregion

        #region 裁剪建筑墙、删除预制构件、板的连接顺序

        //删除以前裁剪建筑墙生成的洞口(非结构墙上的矩形洞口)
        public void DelCutHole()
        {
            Document doc = m_activeUIDocument.Document;
            // The collector covers every Opening in the document, not just those on one level.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Opening));
            List<ElementId> eidList = new List<ElementId>();
            foreach (Element ele in collector.ToElements())
            {
                Opening pOpening = ele as Opening;
                Wall pHost = (pOpening == null) ? null : pOpening.Host as Wall;
                // Only rectangular openings hosted by a wall are candidates.
                if (pHost == null || !pOpening.IsRectBoundary)
                {
                    continue;
                }
                // 结构墙上的洞口是用户布置的，保留
                Parameter pParam = pHost.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
                // A nonzero structural flag keeps the opening. A host without the parameter is
                // treated as non-structural, so its opening is deleted.
                if (pParam != null && pParam.AsInteger() != 0)
                {
                    continue;
                }
                eidList.Add(pOpening.Id);
            }
            if (eidList.Count > 0)
            {
                // All collected openings are deleted in one Delete call.
                doc.Delete(eidList);
            }
        }

        /// <summary>
        /// 删除 collector 中族名含 sName、位于构件 pGraph 内(包围盒中心平面上在构件上，且高程范围与构件重叠)的族实例。
        /// </summary>
        public void DelFamilyInstance(FilteredElementCollector collector, TGraph pGraph, string sName)
        {
            if (collector == null || pGraph == null || pGraph.m_ele == null)
            {
                return;
            }
            // When the host has no bounding box, the elevation test is skipped and only the plan
            // test decides.
            BoundingBoxXYZ pHostBox = pGraph.m_ele.get_BoundingBox(null);
            List<ElementId> eidList = new List<ElementId>();
            foreach (Element ele in collector.ToElements())
            {
                FamilyInstance pIns = ele as FamilyInstance;
                // The host element itself is skipped. The family name must contain sName, using an
                // ordinal, case-sensitive match.
                if (pIns == null || pIns.Id == pGraph.m_ele.Id || !pIns.Symbol.Family.Name.Contains(sName))
                {
                    continue;
                }
                BoundingBoxXYZ pBox = pIns.get_BoundingBox(null);
                if (pBox == null)
                {
                    continue;
                }
                // An instance is kept for the plan test only if its Z range overlaps the host's;
                // touching ranges count as overlapping.
                if (pHostBox != null && (pBox.Max.Z < pHostBox.Min.Z || pBox.Min.Z > pHostBox.Max.Z))
                {
                    continue;
                }
                float x = 0, y = 0;
                // The plan centre of the instance box is converted to member coordinates and
                // tested with the member's OnGraph.
                DeviceToUser(ref x, ref y, 0.5 * (pBox.Min.X + pBox.Max.X), 0.5 * (pBox.Min.Y + pBox.Max.Y));
                if (pGraph.OnGraph(x, y))
                {
                    eidList.Add(pIns.Id);
                }
            }
            if (eidList.Count > 0)
            {
                // All matches are deleted in one Delete call.
                m_activeUIDocument.Document.Delete(eidList);
            }
        }

        /// <summary>
        /// 本层楼板与相连的墙、梁、柱(族实例)的连接顺序：bSlabCut 为真时板剪切其它构件，为假时其它构件剪切板。
        /// </summary>
        public void ChangeSlabLinkOrderOfConnection(Level uplevel, bool bSlabCut)
        {
            // With no slabs nothing changes.
            if (m_pSlabHead == null || m_pSlabHead.First == null)
            {
                return;
            }
            Document doc = m_activeUIDocument.Document;
            for (TLinkedListNode<TGraph> node = m_pSlabHead.First; node != null; node = node.Next)
            {
                Element pSlab = node.Value.m_ele;
                if (pSlab == null || !node.Value.IsLayerGraph(uplevel))
                {
                    continue;
                }
                // Only elements already geometry-joined to the slab are considered; this method
                // never creates joins.
                foreach (ElementId eid in JoinGeometryUtils.GetJoinedElements(doc, pSlab))
                {
                    Element pOther = doc.GetElement(eid);
                    // Joined floors and any element that is neither a wall nor a family instance
                    // keep their order.
                    if (!(pOther is Wall) && !(pOther is FamilyInstance))
                    {
                        continue;
                    }
                    // The order is switched only when it differs from the wanted one, so a second
                    // call with the same flag changes nothing.
                    if (JoinGeometryUtils.IsCuttingElementInJoin(doc, pSlab, pOther) != bSlabCut)
                    {
                        JoinGeometryUtils.SwitchJoinOrder(doc, pSlab, pOther);
                    }
                }
            }
        }

        #endregion

        #region 荷载

        //从荷载字符串生成砖墙荷载，与 TWall.FormFemLoadFromShareParam 读砖墙荷载的方式相同
        public bool FormBrickLoadFromStr(string cLoadStr, TLinkedList<CFemLoad> pLoadHead)
        {
            // Passes mode 0 to FormWallLoadFromStr and returns its result.
            return FormWallLoadFromStr(cLoadStr, pLoadHead, 0);
        }

        // 给一块板加恒载(工况1)和活载(工况2)面荷载，没有标记时加标记
        private void AddSlabDeadAndLive(TGraph pSlab, double fDead, double fLive, FamilySymbol familySymbol, TLinkedList<IndependentTag> pTagList)
        {
            // FormFemLoadFromShareParam runs before the two new loads are added to the slab.
            pSlab.FormFemLoadFromShareParam();
            CFemPlainUniForce pDead = new CFemPlainUniForce();
            // Case 1 carries fDead and case 2 carries fLive; both use coordinate code 6 and are
            // narrowed from double to float.
            pDead.m_oCaseNo = 1;
            pDead.m_chCoord = 6;
            pDead.m_fF = (float)fDead;
            pSlab.AddLoad(pDead);
            CFemPlainUniForce pLive = new CFemPlainUniForce();
            pLive.m_oCaseNo = 2;
            pLive.m_chCoord = 6;
            pLive.m_fF = (float)fLive;
            pSlab.AddLoad(pLive);
            // A tag is added only if pTagList has none for this element. A new tag is appended so
            // the list stays current for the rest of the pass.
            if (null == GetTagForGraph(pTagList, pSlab.m_ele))
            {
                IndependentTag pTag = pSlab.AddLoadTag(familySymbol, 4);
                if (null != pTag)
                {
                    pTagList.AddLast(pTag);
                }
            }
        }

        //本层所有楼板布置恒活荷载
        public void ModAllSlabDeadAndLive(Level uplevel, float fDead, float fLive, FamilySymbol familySymbol)
        {
            RectModSlabDeadAndLive(0, 0, 0, 0, false, uplevel, fDead, fLive, familySymbol, true);
        }

        //窗选楼板布置恒活荷载
        public void RectModSlabDeadAndLive(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel,
            float fDead, float fLive, FamilySymbol familySymbol, bool bAll = false)
        {
            if (null == m_pSlabHead || null == m_pSlabHead.First)
            {
                return;
            }
            // Existing floor tags are collected once for the whole pass and cleared afterwards.
            TLinkedList<IndependentTag> pTagList = GetAllTag(BuiltInCategory.OST_FloorTags, 4);
            for (TLinkedListNode<TGraph> node = m_pSlabHead.First; node != null; node = node.Next)
            {
                if (node.Value.IsLayerGraph(uplevel) && (bAll || node.Value.InRect(x1, y1, x2, y2, bRectCross)))
                {
                    AddSlabDeadAndLive(node.Value, fDead, fLive, familySymbol, pTagList);
                }
            }
            pTagList.Clear();
        }

        //3D 选中的楼板布置恒活荷载
        public void AddSlabLoadForElement(IList<Element> eList, double fDead, double fLive, FamilySymbol familySymbol)
        {
            if (eList.Count <= 0)
            {
                return;
            }
            // Existing floor tags are gathered once before the loop, as in the rectangle variant.
            TLinkedList<IndependentTag> pTagList = GetAllTag(BuiltInCategory.OST_FloorTags, 4);
            int iSlabCount = 0;
            foreach (Element ele in eList)
            {
                // Elements with no slab node are skipped and not counted in the message.
                TLinkedListNode<TGraph> node = GetSlabNodeForEle(ele);
                if (null != node)
                {
                    AddSlabDeadAndLive(node.Value, fDead, fLive, familySymbol, pTagList);
                    iSlabCount++;
                }
            }
            pTagList.Clear();
            if (iSlabCount > 0)
            {
                System.Windows.Forms.MessageBox.Show(iSlabCount.ToString() + "块板布置了恒活荷载，可在楼层平面中查看布置的板荷载！");
            }
        }

        #endregion

        #region 楼梯

        /// <summary>
        /// 点取楼梯间的楼板：楼板顶面外轮廓作为楼梯间角点，离点取点最近的角点为起始点，层高、板厚写入
        /// TGsGlobal.States.pCurStairInfo 并按当前楼梯类型初始化梯段；然后删除该楼板，由 FormStairSlab 生成楼梯。
        /// </summary>
        public bool GetStairInform(float fX, float fY, Level uplevel, Level downlevel)
        {
            // The picked point must fall inside a slab on uplevel that is bound to an element.
            TLinkedListNode<TGraph> pNode = OnSlab(fX, fY, uplevel);
            if (pNode == null || pNode.Value.m_ele == null)
            {
                System.Windows.Forms.MessageBox.Show("请在楼梯间的楼板内点取!");
                return false;
            }
            float fThick = 0;
            // fThick stays 0 when no bottom face is found.
            List<CFloat3DPoint> pCorners = GetSlabTopCorners(pNode.Value.m_ele, ref fThick);
            // Fewer than three corners cannot form a room, so the pick is rejected.
            if (pCorners.Count < 3)
            {
                System.Windows.Forms.MessageBox.Show("没有得到楼梯间的边界!");
                return false;
            }
            // 有向面积小于 0 为顺时针
            float fArea = 0;
            // fArea accumulates twice the signed area using the shoelace formula. For example, the
            // square (0,0), (1,0), (1,1), (0,1) gives 0 + 1 + 1 + 0 = 2, which is positive and
            // therefore counterclockwise.
            int iStartNo = 0;
            float fMinDist = float.MaxValue;
            for (int i = 0; i < pCorners.Count; i++)
            {
                CFloat3DPoint p1 = pCorners[i], p2 = pCorners[(i + 1) % pCorners.Count];
                fArea += p1.x * p2.y - p2.x * p1.y;
                // The start corner is the one nearest the picked point by squared distance; on a
                // tie the earlier index wins.
                float fDist = (p1.x - fX) * (p1.x - fX) + (p1.y - fY) * (p1.y - fY);
                if (fDist < fMinDist)
                {
                    fMinDist = fDist;
                    iStartNo = i;
                }
            }
            SStairInfo pInfo = TGsGlobal.States.pCurStairInfo;
            float fLayerHeigh = 0;
            // The layer height is the elevation gap between the two levels, converted to user
            // units.
            DeviceToUser(ref fLayerHeigh, uplevel.Elevation - downlevel.Elevation);
            pInfo.m_stairRoomCornerPts = pCorners;
            pInfo.m_bClockWise = fArea < 0;
            pInfo.m_iStartNo = iStartNo;
            pInfo.m_fLayerHeigh = fLayerHeigh;
            // A slab thinner than 0.01 leaves the previous m_fPlainSlabThick unchanged.
            if (fThick > 0.01f)
            {
                pInfo.m_fPlainSlabThick = fThick;
            }
            // If Init fails, the method returns before the delete, so the slab is kept.
            if (!pInfo.m_gsStair.Init(pCorners, iStartNo, pInfo.m_bClockWise, pInfo.m_fPlainSlabThick, fLayerHeigh))
            {
                return false;
            }
            // 楼梯间的楼板由楼梯代替
            m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
            m_pSlabHead.Remove(pNode);
            return true;
        }

        /// <summary>
        /// 按 GetStairInform 得到的楼梯信息生成平台板和梯段(梯梁、梯柱不在此生成)。fScale 为本层层高与点取层层高之比。
        /// </summary>
        public bool FormStairSlab(float fScale, float fFirstLayerHeight, Level uplevel, Level downlevel)
        {
            // This reads the state left by GetStairInform, so that call must have succeeded first.
            SStairInfo pInfo = TGsGlobal.States.pCurStairInfo;
            List<CSlabInfoAboutStair> pSlabInfo = new List<CSlabInfoAboutStair>();
            List<CFloat3DPoint> pBeamEnd1 = new List<CFloat3DPoint>(), pBeamEnd2 = new List<CFloat3DPoint>();
            List<CFloat3DPoint> pColEnd1 = new List<CFloat3DPoint>(), pColEnd2 = new List<CFloat3DPoint>();
            List<float> pfColAngle = new List<float>();
            // Fills the slab, beam and column lists. Only pSlabInfo is used here.
            pInfo.m_gsStair.OutSlabBeamInfo(pInfo.m_stairRoomCornerPts, pInfo.m_bClockWise, pInfo.m_iStartNo, pInfo.m_fPlainSlabThick,
                pInfo.m_fPlainDeadLoad, pInfo.m_fPlainLiveLoad, pInfo.m_fLayerHeigh, ref pSlabInfo, ref pBeamEnd1, ref pBeamEnd2,
                ref pColEnd1, ref pColEnd2, ref pfColAngle);
            // With no slab data the result is false.
            bool bOk = pSlabInfo.Count > 0;
            foreach (CSlabInfoAboutStair pSlab in pSlabInfo)
            {
                // The overload is called before && bOk, so every slab is attempted even after an
                // earlier failure.
                bOk = FormStairSlab(fScale, fFirstLayerHeight, pSlab, uplevel, downlevel) && bOk;
            }
            return bOk;
        }

        //删除本层点(x,y)处的楼板
        public void DelSlab(float x, float y, Level uplevel)
        {
            TLinkedListNode<TGraph> pNode = OnSlab(x, y, uplevel);
            if (pNode != null)
            {
                m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                m_pSlabHead.Remove(pNode);
            }
        }

        // 楼板顶面外轮廓角点(用户单位，z 为 0，去掉共线点)，fThick 返回顶面与底面高差
        private List<CFloat3DPoint> GetSlabTopCorners(Element pFloor, ref float fThick)
        {
            List<CFloat3DPoint> pCorners = new List<CFloat3DPoint>();
            // Geometry is read with default options.
            Options opt = m_commandData.Application.Application.Create.NewGeometryOptions();
            GeometryElement geo = pFloor.get_Geometry(opt);
            PlanarFace pTop = null, pBottom = null;
            if (geo != null)
            {
                foreach (GeometryObject obj in geo)
                {
                    Solid solid = obj as Solid;
                    if (solid == null)
                    {
                        continue;
                    }
                    foreach (Face face in solid.Faces)
                    {
                        PlanarFace pf = face as PlanarFace;
                        if (pf == null)
                        {
                            continue;
                        }
                        // The top face is the largest planar face whose normal Z is above 0.99,
                        // which is within about 8 degrees of vertical; the bottom face is chosen
                        // the same way with Z below -0.99. Non-planar faces are ignored.
                        if (pf.FaceNormal.Z > 0.99 && (pTop == null || pf.Area > pTop.Area))
                        {
                            pTop = pf;
                        }
                        else if (pf.FaceNormal.Z < -0.99 && (pBottom == null || pf.Area > pBottom.Area))
                        {
                            pBottom = pf;
                        }
                    }
                }
            }
            // With no top face the list is empty and fThick is left unchanged.
            if (pTop == null)
            {
                return pCorners;
            }
            if (pBottom != null)
            {
                // The thickness is the Z gap between the top and bottom face origins, in user
                // units.
                DeviceToUser(ref fThick, pTop.Origin.Z - pBottom.Origin.Z);
            }
            // 面积最大的边环为外轮廓
            List<XYZ> pOuter = null;
            // Each edge loop is chained into a polygon and measured with the shoelace sum. The
            // loop with the largest absolute value is taken as the outline, so holes are ignored.
            double dMaxArea = 0;
            foreach (EdgeArray loop in pTop.EdgeLoops)
            {
                List<XYZ> poly = ChainEdgeLoop(loop);
                double dArea = 0;
                for (int i = 0; i < poly.Count; i++)
                {
                    XYZ p1 = poly[i], p2 = poly[(i + 1) % poly.Count];
                    dArea += p1.X * p2.Y - p2.X * p1.Y;
                }
                // A loop whose area is exactly zero is never chosen; if all loops are zero, pOuter
                // stays null and the list is empty.
                if (Math.Abs(dArea) > dMaxArea)
                {
                    dMaxArea = Math.Abs(dArea);
                    pOuter = poly;
                }
            }
            if (pOuter == null)
            {
                return pCorners;
            }
            List<CFloat3DPoint> pPoints = new List<CFloat3DPoint>();
            foreach (XYZ p in pOuter)
            {
                float x = 0, y = 0;
                DeviceToUser(ref x, ref y, p.X, p.Y);
                // Points are converted to user units with z set to 0.
                pPoints.Add(new CFloat3DPoint(x, y, 0f));
            }
            // 去掉重合点和共线点
            int n = pPoints.Count;
            // Each point is checked against its cyclic neighbours in the unreduced list. A point
            // is dropped when either adjacent segment is shorter than 0.001 or when the sine of
            // the turn is below 0.001. For example, in (0,0), (1,0), (2,0), (2,1), the point (1,0)
            // is dropped.
            for (int i = 0; i < n; i++)
            {
                CFloat3DPoint pPre = pPoints[(i + n - 1) % n], p = pPoints[i], pNext = pPoints[(i + 1) % n];
                float ax = p.x - pPre.x, ay = p.y - pPre.y, bx = pNext.x - p.x, by = pNext.y - p.y;
                float la = (float)Math.Sqrt(ax * ax + ay * ay), lb = (float)Math.Sqrt(bx * bx + by * by);
                if (la < 0.001f || lb < 0.001f || Math.Abs(ax * by - ay * bx) < 0.001f * la * lb)
                {
                    continue;
                }
                pCorners.Add(p);
            }
            return pCorners;
        }

        // 按边环顺序把各边的离散点连成多边形(去掉首尾重复点)
        private static List<XYZ> ChainEdgeLoop(EdgeArray loop)
        {
            // Each edge is tessellated and appended so that its start meets the polygon's current
            // end. The shared first point of each later edge is skipped.
            List<XYZ> poly = new List<XYZ>();
            int iEdgeNum = 0;
            foreach (Edge edge in loop)
            {
                List<XYZ> pts = edge.Tessellate().ToList();
                // Edges with fewer than two points are ignored and not counted, so iEdgeNum counts
                // only used edges.
                if (pts.Count < 2)
                {
                    continue;
                }
                iEdgeNum++;
                if (poly.Count == 0)
                {
                    poly.AddRange(pts);
                    continue;
                }
                // 第一条边方向不对时整体反向
                if (iEdgeNum == 2 && Math.Min(PlanDist(poly[0], pts[0]), PlanDist(poly[0], pts[pts.Count - 1]))
                    < Math.Min(PlanDist(poly[poly.Count - 1], pts[0]), PlanDist(poly[poly.Count - 1], pts[pts.Count - 1])))
                {
                    // Before the second edge joins, the first edge is reversed if the polygon's
                    // start is nearer to the second edge than its end is, so that the chain grows
                    // from the correct end.
                    poly.Reverse();
                }
                XYZ last = poly[poly.Count - 1];
                // The edge is reversed when its last point is nearer the polygon's end than its
                // first point.
                if (PlanDist(last, pts[pts.Count - 1]) < PlanDist(last, pts[0]))
                {
                    pts.Reverse();
                }
                poly.AddRange(pts.Skip(1));
            }
            // A closing point within 1e-6 of the start is removed, so each corner appears once.
            if (poly.Count > 1 && PlanDist(poly[0], poly[poly.Count - 1]) < 1e-6)
            {
                poly.RemoveAt(poly.Count - 1);
            }
            return poly;
        }

        /// <summary>
        /// Only X and Y are used, so points at different heights in the same plan position count as
        /// coincident.
        /// </summary>
        private static double PlanDist(XYZ p1, XYZ p2)
        {
            return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        #endregion
    }
}
