/*
 * Builds the slab, edge-beam and column geometry for a stair whose flights run along alternate
 * edges of a room polygon. For each flight in _cStairSpans it may first emit a landing slab next
 * to the flight's start, then the sloped flight slab, then beam and column end points at the
 * flight's start and end. The walk begins at corner iStartNo and moves two corners per flight,
 * clockwise or counter-clockwise per bClockWise, so each flight lies on edge iStrike→iLeft. Each
 * flight's end gap, width, direction and corner indices are kept in locals that the next flight's
 * landing and the closing landing after the loop read back. Outlines go to GetAPlantCorner or
 * GetAStairSpanCorner as paired point slots, and the last pSlabInfo entry is then filled with
 * thickness, loads and material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.ApplicationServices;
using GsNetObjects;
using GsNetTools;
using Room = Autodesk.Revit.DB.Architecture.Room;
using Level = Autodesk.Revit.DB.Level;
using RebarCoverType = Autodesk.Revit.DB.RebarCoverType;
using RebarStyle = Autodesk.Revit.DB.Structure.RebarStyle;
using Structure = Autodesk.Revit.DB.Structure;
using PrivoNiaTools;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
namespace PrivoNia
{
    //梯段对象
    public partial class CStair : ICloneable
    {
        //生成体形平梁板信息
        private bool OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenPinXin(
            List<CFloat3DPoint> _pStairRoomCorner,     //平台板起始点坐标
            int iStartNo,                               //房间第一个点处于房间点中的位置，初始值为0
            bool bClockWise,                            //是否顺时针
            float fPlainSlabThick,                      //平台板厚度
            float fPlainDeadLoad,                       //平台板恒载
            float fPlainLiveLoad,                       //平台板活载
            float fStartZ,                              //楼层起始标高
            float fLayerHeigh,                          //楼层高
            List<CStairSpan> _cStairSpans,              //跑段对象
            ref List<CSlabInfoAboutStair> pSlabInfo,    //平台板及梯段信息
            ref List<CFloat3DPoint> pBeamEnd1,          //平台板及梯段边梁开始点坐标
            ref List<CFloat3DPoint> pBeamEnd2,          //平台板及梯段边梁结束点坐标
            ref List<CFloat3DPoint> pColEnd1,           //平台板及梯段细柱起始点平面坐标
            ref List<CFloat3DPoint> pColEnd2,           //平台板及梯段细柱结束点平面坐标
            ref List<float> pfColAngle                  //平台板及梯段细柱角度
            )
        {
            // StairWallAngle only seeds the first "previous direction" (dx, dy). fCos and fSin
            // hold the current flight's edge direction and are still read after the loop by the
            // closing landing.
            float StairWallAngle = 0, dx, dy, fStartPos, fRight, fLength1,
                  fWidth, fLength, fAngle, fCos = 0, fSin = 0, fEndPos, fStartH;
            // iStrike is the room corner where the current flight starts; iLeft and iLeft2 are the
            // next corners in walking order, and iRight and iRight2 the ones behind it.
            int iStrike = 0, iRight, iLeft, iRight2, iLeft2;
            // ip0, ip1 and ip2 remember the last flight's start corner, end corner and the corner
            // after that, for the landing built after the loop.
            int ii = 0, ip0, ip1, ip2;
            // fSpanDis0, fSpanDis1 and fSpanDis2 keep the last flight's top height, its end gap
            // along the edge and its width, for the same closing landing.
            float fSpanDis0 = 0, fSpanDis1, fSpanDis2;
            int iCornerNumber, iCornerNumber1;
            int iMaxIndex;
            // Slot k of m_pCorner pairs with slot k of m_pCorner1, and m_pfH holds one height per
            // slot for flight slabs. These lists are reused for every slab, so any slot not
            // rewritten keeps the point from an earlier slab.
            List<CFloat2DPoint> m_pCorner = new List<CFloat2DPoint>();
            List<CFloat2DPoint> m_pCorner1 = new List<CFloat2DPoint>();
            List<float> m_pfH = new List<float>();
            // Number of room corners; every neighbour index below wraps around this count.
            int iCornerNumber0 = _pStairRoomCorner.Count;
            iMaxIndex = 4;
            iCornerNumber = 4;
            iCornerNumber1 = 4;
            // Ten slots are created, though the code below writes only indices 0 to 5.
            for (int i = 0; i < 10; i++)
            {
                m_pCorner.Add(new CFloat2DPoint());
                m_pCorner1.Add(new CFloat2DPoint());
                m_pfH.Add(0f);
            }
            {
                // With no flights, nothing is added to any output list and the method still
                // returns true.
                if (_cStairSpans.Count > 0)
                {
                    fStartPos = 0;
                    fEndPos = 1;
                    fStartH = _cStairSpans[0].m_fStartH;
                    StairWallAngle = -90f;
                    // A -90 degree angle gives (dx, dy) ≈ (0, -1). Before any flight exists, this
                    // stands as the previous flight's direction, and fEndPos = 1 stands as its
                    // width.
                    dx = (float)Math.Cos(StairWallAngle * Math.PI / 180.0);
                    dy = (float)Math.Sin(StairWallAngle * Math.PI / 180.0);
                    //房间第0边索引
                    iStrike = iStartNo;
                    ip0 = 0;
                    ip1 = 0;
                    ip2 = 0;
                    // fLength1 is the previous flight's gap between its end and its end corner.
                    // Because it starts at 0, the first flight can never take the two landing
                    // cases that need a previous end gap.
                    fLength1 = 0;
                    fSpanDis0 = 0;
                    fSpanDis1 = 0;
                    fSpanDis2 = 0;
                    // The first landing built in the start-gap-only case is squared off against
                    // the current edge and clears this flag. Later landings of that case use the
                    // previous flight's edge instead.
                    bool bShunagFenJuMianType1 = true;
                    for (int i = 0; i < _cStairSpans.Count; i++)
                    {
                        // Clockwise, the flight runs from iStrike toward the lower index. For
                        // example, with 4 corners and iStrike = 0 this gives iLeft = 3, iLeft2 =
                        // 2, iRight = 1 and iRight2 = 2.
                        if (bClockWise)
                        {
                            iLeft = iStrike - 1;
                            if (iLeft < 0)
                            {
                                iLeft = iCornerNumber0 - 1;
                            }
                            iRight = iStrike + 1;
                            if (iRight == iCornerNumber0)
                            {
                                iRight = 0;
                            }
                            iLeft2 = iLeft - 1;
                            if (iLeft2 < 0)
                            {
                                iLeft2 = iCornerNumber0 - 1;
                            }
                            iRight2 = iRight + 1;
                            if (iRight2 == iCornerNumber0)
                            {
                                iRight2 = 0;
                            }
                        }
                        else
                        {
                            // Counter-clockwise mirrors this. With 4 corners and iStrike = 0 it
                            // gives iLeft = 1, iLeft2 = 2, iRight = 3 and iRight2 = 2.
                            iLeft = iStrike + 1;
                            if (iLeft == iCornerNumber0)
                            {
                                iLeft = 0;
                            }
                            iRight = iStrike - 1;
                            if (iRight < 0)
                            {
                                iRight = iCornerNumber0 - 1;
                            }
                            iLeft2 = iLeft + 1;
                            if (iLeft2 == iCornerNumber0)
                            {
                                iLeft2 = 0;
                            }
                            iRight2 = iRight - 1;
                            if (iRight2 < 0)
                            {
                                iRight2 = iCornerNumber0 - 1;
                            }
                        }
                        // m_fStartPos is the gap from corner iStrike to the flight's start along
                        // the edge, and m_fStartH is the flight's start height.
                        fStartPos = _cStairSpans[i].m_fStartPos;
                        fStartH = _cStairSpans[i].m_fStartH;

                        fWidth = _cStairSpans[i].m_fStairSlabWidth;
                        // fAngle is the direction of edge iStrike→iLeft in degrees, as the π/180
                        // conversion shows. (fCos, fSin) is its unit vector and places every point
                        // of this flight.
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[iStrike].x, _pStairRoomCorner[iStrike].y, _pStairRoomCorner[iLeft].x, _pStairRoomCorner[iLeft].y);
                        fCos = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSin = (float)Math.Sin(fAngle * Math.PI / 180.0);
                        // fLength is the distance along the edge at which the flight ends: edge
                        // length minus m_fEndPos. For example, an edge of 5000 with m_fEndPos 1200
                        // ends the flight at 3800.
                        fLength = CyriLin.GetLength(_pStairRoomCorner[iStrike], _pStairRoomCorner[iLeft]) - _cStairSpans[i].m_fEndPos;

                        //体形板和楼梯板交汇
                        if (fStartPos <= 1e-5 && fLength1 > 1e-5)
                        {
                            // This branch has no start gap but a previous end gap, so the landing
                            // lies at the end of the previous flight. Slot 5 is scratch here: it
                            // holds the flight's start point and its inner point, and that inner
                            // point later goes into slot 3.
                            m_pCorner[5].x = _pStairRoomCorner[iStrike].x + fStartPos * fCos;
                            m_pCorner[5].y = _pStairRoomCorner[iStrike].y + fStartPos * fSin;

                            // Clockwise offsets go to the right of the edge direction (x + w·sin,
                            // y − w·cos), and counter-clockwise offsets go to the left. For
                            // example, direction 0° with width 1200 moves a point by (0, −1200)
                            // when clockwise.
                            if (bClockWise)
                            {
                                m_pCorner1[5].x = m_pCorner[5].x + fWidth * fSin;
                                m_pCorner1[5].y = m_pCorner[5].y - fWidth * fCos;
                            }
                            else
                            {
                                m_pCorner1[5].x = m_pCorner[5].x - fWidth * fSin;
                                m_pCorner1[5].y = m_pCorner[5].y + fWidth * fCos;
                            }

                            // This iteration's iRight is the previous flight's iLeft. Stepping
                            // back fLength1 along the previous direction (dx, dy) therefore lands
                            // on the previous flight's end point, and its inner point is offset by
                            // fEndPos, the previous width.
                            m_pCorner[0].x = _pStairRoomCorner[iRight].x - fLength1 * dx;
                            m_pCorner[0].y = _pStairRoomCorner[iRight].y - fLength1 * dy;

                            if (bClockWise)
                            {
                                m_pCorner1[0].x = m_pCorner[0].x + fEndPos * dy;
                                m_pCorner1[0].y = m_pCorner[0].y - fEndPos * dx;
                            }
                            else
                            {
                                m_pCorner1[0].x = m_pCorner[0].x - fEndPos * dy;
                                m_pCorner1[0].y = m_pCorner[0].y + fEndPos * dx;
                            }

                            // Slots 1 and 2 are the room edges meeting at the shared corner:
                            // previous start corner iRight2 with iRight, then iRight with the
                            // current start corner.
                            m_pCorner[1].x = _pStairRoomCorner[iRight2].x;
                            m_pCorner[1].y = _pStairRoomCorner[iRight2].y;

                            m_pCorner1[1].x = _pStairRoomCorner[iRight].x;
                            m_pCorner1[1].y = _pStairRoomCorner[iRight].y;

                            m_pCorner[2].x = _pStairRoomCorner[iRight].x;
                            m_pCorner[2].y = _pStairRoomCorner[iRight].y;

                            m_pCorner1[2].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner1[2].y = _pStairRoomCorner[iStrike].y;

                            // Slot 3 joins the inner points of the current flight and the previous
                            // flight, closing the landing across the stair.
                            m_pCorner[3].x = m_pCorner1[5].x;
                            m_pCorner[3].y = m_pCorner1[5].y;

                            m_pCorner1[3].x = m_pCorner1[0].x;
                            m_pCorner1[3].y = m_pCorner1[0].y;

                            // Slots 0 to 3 make up this landing; slot 5 was only an intermediate.
                            iMaxIndex = 4;

                            if (GetAPlantCorner(iMaxIndex, m_pCorner, m_pCorner1, fStartH, ref pSlabInfo) == true)
                            {
                                // The code takes the last pSlabInfo entry as the one just
                                // produced. It gives that entry the current edge as its first
                                // axis, the landing thickness and loads, and the current flight's
                                // concrete and steel data.
                                ii = pSlabInfo.Count - 1;

                                pSlabInfo[ii].m_cAxis1Vect.x = fCos;
                                pSlabInfo[ii].m_cAxis1Vect.y = fSin;
                                pSlabInfo[ii].m_fThick = fPlainSlabThick;
                                pSlabInfo[ii].m_fStairDeadLoad = fPlainDeadLoad;
                                pSlabInfo[ii].m_fStairLiveLoad = fPlainLiveLoad;
                                pSlabInfo[ii].m_chConcreteClass = _cStairSpans[i].m_chConcreteClass;
                                pSlabInfo[ii].m_fMainSteel = _cStairSpans[i].m_fMainSteel;
                                pSlabInfo[ii].m_fHoopSteel = _cStairSpans[i].m_fHoopSteel;
                                pSlabInfo[ii].m_fProtectThick = _cStairSpans[i].m_fProtectThick;
                                pSlabInfo[ii].m_fConcreteRou = _cStairSpans[i].m_fConcreteRou;
                                pSlabInfo[ii].m_fConcreteThermalDilatation = _cStairSpans[i].m_fConcreteThermalDilatation;
                            }
                        }
                        else if (fStartPos > 1e-5 && fLength1 <= 1e-5)
                        {
                            // This branch has a start gap but no previous end gap. The landing
                            // sits between corner iStrike and the flight's start point, and slot 0
                            // holds that start point and its inner point.
                            m_pCorner[0].x = _pStairRoomCorner[iStrike].x + fStartPos * fCos;
                            m_pCorner[0].y = _pStairRoomCorner[iStrike].y + fStartPos * fSin;

                            if (bClockWise)
                            {
                                m_pCorner1[0].x = m_pCorner[0].x + fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y - fWidth * fCos;
                            }
                            else
                            {
                                m_pCorner1[0].x = m_pCorner[0].x - fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y + fWidth * fCos;
                            }

                            // Slot 1 is the flight's own edge (iLeft, iStrike), and slot 2 is the
                            // preceding edge (iStrike, iRight).
                            m_pCorner[1].x = _pStairRoomCorner[iLeft].x;
                            m_pCorner[1].y = _pStairRoomCorner[iLeft].y;

                            m_pCorner1[1].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner1[1].y = _pStairRoomCorner[iStrike].y;

                            m_pCorner[2].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner[2].y = _pStairRoomCorner[iStrike].y;

                            m_pCorner1[2].x = _pStairRoomCorner[iRight].x;
                            m_pCorner1[2].y = _pStairRoomCorner[iRight].y;

                            // The first landing of this kind closes along the current
                            // perpendicular from corner iStrike. Clearing the flag makes later
                            // landings of this kind follow the previous flight's geometry.
                            if (bShunagFenJuMianType1 == true)
                            {
                                bShunagFenJuMianType1 = false;

                                m_pCorner[5].x = _pStairRoomCorner[iStrike].x;
                                m_pCorner[5].y = _pStairRoomCorner[iStrike].y;

                                if (bClockWise)
                                {
                                    m_pCorner1[5].x = m_pCorner[5].x + fWidth * fSin;
                                    m_pCorner1[5].y = m_pCorner[5].y - fWidth * fCos;
                                }
                                else
                                {
                                    m_pCorner1[5].x = m_pCorner[5].x - fWidth * fSin;
                                    m_pCorner1[5].y = m_pCorner[5].y + fWidth * fCos;
                                }
                                m_pCorner[3].x = m_pCorner1[5].x;
                                m_pCorner[3].y = m_pCorner1[5].y;

                                m_pCorner1[3].x = m_pCorner1[0].x;
                                m_pCorner1[3].y = m_pCorner1[0].y;
                            }
                            else
                            {
                                // Later landings of this kind take corner iRight, offset by the
                                // previous width along the previous direction's perpendicular.
                                // This lines the landing's inner edge up with the previous flight.
                                m_pCorner[5].x = _pStairRoomCorner[iRight].x;
                                m_pCorner[5].y = _pStairRoomCorner[iRight].y;

                                if (bClockWise)
                                {
                                    m_pCorner1[5].x = m_pCorner[5].x + fEndPos * dy;
                                    m_pCorner1[5].y = m_pCorner[5].y - fEndPos * dx;
                                }
                                else
                                {
                                    m_pCorner1[5].x = m_pCorner[5].x - fEndPos * dy;
                                    m_pCorner1[5].y = m_pCorner[5].y + fEndPos * dx;
                                }
                                m_pCorner[3].x = m_pCorner1[5].x;
                                m_pCorner[3].y = m_pCorner1[5].y;

                                m_pCorner1[3].x = m_pCorner1[0].x;
                                m_pCorner1[3].y = m_pCorner1[0].y;
                            }

                            iMaxIndex = 4;

                            if (GetAPlantCorner(iMaxIndex, m_pCorner, m_pCorner1, fStartH, ref pSlabInfo) == true)
                            {
                                ii = pSlabInfo.Count - 1;

                                pSlabInfo[ii].m_cAxis1Vect.x = fCos;
                                pSlabInfo[ii].m_cAxis1Vect.y = fSin;
                                pSlabInfo[ii].m_fThick = fPlainSlabThick;
                                pSlabInfo[ii].m_fStairDeadLoad = fPlainDeadLoad;
                                pSlabInfo[ii].m_fStairLiveLoad = fPlainLiveLoad;
                                pSlabInfo[ii].m_chConcreteClass = _cStairSpans[i].m_chConcreteClass;
                                pSlabInfo[ii].m_fMainSteel = _cStairSpans[i].m_fMainSteel;
                                pSlabInfo[ii].m_fHoopSteel = _cStairSpans[i].m_fHoopSteel;
                                pSlabInfo[ii].m_fProtectThick = _cStairSpans[i].m_fProtectThick;
                                pSlabInfo[ii].m_fConcreteRou = _cStairSpans[i].m_fConcreteRou;
                                pSlabInfo[ii].m_fConcreteThermalDilatation = _cStairSpans[i].m_fConcreteThermalDilatation;
                            }
                        }
                        else if (fStartPos > 1e-5 && fLength1 > 1e-5)
                        {
                            // This branch has both gaps. The landing spans from the previous
                            // flight's end point round the shared corner to the current flight's
                            // start point, so it needs six slots.
                            m_pCorner[0].x = _pStairRoomCorner[iStrike].x + fStartPos * fCos;
                            m_pCorner[0].y = _pStairRoomCorner[iStrike].y + fStartPos * fSin;

                            if (bClockWise)
                            {
                                m_pCorner1[0].x = m_pCorner[0].x + fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y - fWidth * fCos;
                            }
                            else
                            {
                                m_pCorner1[0].x = m_pCorner[0].x - fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y + fWidth * fCos;
                            }

                            m_pCorner[1].x = _pStairRoomCorner[iLeft].x;
                            m_pCorner[1].y = _pStairRoomCorner[iLeft].y;

                            m_pCorner1[1].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner1[1].y = _pStairRoomCorner[iStrike].y;

                            m_pCorner[2].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner[2].y = _pStairRoomCorner[iStrike].y;

                            m_pCorner1[2].x = _pStairRoomCorner[iRight].x;
                            m_pCorner1[2].y = _pStairRoomCorner[iRight].y;

                            // Slot 4 is the previous flight's end point and its inner point. As in
                            // the no-start-gap branch, it is found by stepping back fLength1 from
                            // iRight along (dx, dy).
                            m_pCorner[4].x = _pStairRoomCorner[iRight].x - fLength1 * dx;
                            m_pCorner[4].y = _pStairRoomCorner[iRight].y - fLength1 * dy;

                            if (bClockWise)
                            {
                                m_pCorner1[4].x = m_pCorner[4].x + fEndPos * dy;
                                m_pCorner1[4].y = m_pCorner[4].y - fEndPos * dx;
                            }
                            else
                            {
                                m_pCorner1[4].x = m_pCorner[4].x - fEndPos * dy;
                                m_pCorner1[4].y = m_pCorner[4].y + fEndPos * dx;
                            }

                            // Slot 3 is the previous flight's edge (iRight2, iRight).
                            m_pCorner[3].x = _pStairRoomCorner[iRight2].x;
                            m_pCorner[3].y = _pStairRoomCorner[iRight2].y;

                            m_pCorner1[3].x = _pStairRoomCorner[iRight].x;
                            m_pCorner1[3].y = _pStairRoomCorner[iRight].y;

                            // Slot 5 joins the previous and current inner points, and the count of
                            // 6 passes slots 0 to 5.
                            m_pCorner[5].x = m_pCorner1[4].x;
                            m_pCorner[5].y = m_pCorner1[4].y;

                            m_pCorner1[5].x = m_pCorner1[0].x;
                            m_pCorner1[5].y = m_pCorner1[0].y;

                            iMaxIndex = 6;

                            if (GetAPlantCorner(iMaxIndex, m_pCorner, m_pCorner1, fStartH, ref pSlabInfo) == true)
                            {
                                ii = pSlabInfo.Count - 1;

                                pSlabInfo[ii].m_cAxis1Vect.x = fCos;
                                pSlabInfo[ii].m_cAxis1Vect.y = fSin;
                                pSlabInfo[ii].m_fThick = fPlainSlabThick;
                                pSlabInfo[ii].m_fStairDeadLoad = fPlainDeadLoad;
                                pSlabInfo[ii].m_fStairLiveLoad = fPlainLiveLoad;
                                pSlabInfo[ii].m_chConcreteClass = _cStairSpans[i].m_chConcreteClass;
                                pSlabInfo[ii].m_fMainSteel = _cStairSpans[i].m_fMainSteel;
                                pSlabInfo[ii].m_fHoopSteel = _cStairSpans[i].m_fHoopSteel;
                                pSlabInfo[ii].m_fProtectThick = _cStairSpans[i].m_fProtectThick;
                                pSlabInfo[ii].m_fConcreteRou = _cStairSpans[i].m_fConcreteRou;
                                pSlabInfo[ii].m_fConcreteThermalDilatation = _cStairSpans[i].m_fConcreteThermalDilatation;
                            }
                        }
                        //跑段板
                        {
                            // If both gaps are within 1e-5, no landing is built and only this
                            // flight slab follows. The slab rises from m_fStartH to m_fStartH +
                            // m_fHeight; fRight holds that top height and is reused for the end
                            // beam point.
                            fStartH = _cStairSpans[i].m_fStartH;
                            fRight = _cStairSpans[i].m_fStartH + _cStairSpans[i].m_fHeight;

                            // Slot 0 is the flight's bottom line, from its start point on the edge
                            // to its inner point, at height fStartH.
                            m_pCorner[0].x = _pStairRoomCorner[iStrike].x + fStartPos * fCos;
                            m_pCorner[0].y = _pStairRoomCorner[iStrike].y + fStartPos * fSin;

                            if (bClockWise)
                            {
                                m_pCorner1[0].x = m_pCorner[0].x + fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y - fWidth * fCos;
                            }
                            else
                            {
                                m_pCorner1[0].x = m_pCorner[0].x - fWidth * fSin;
                                m_pCorner1[0].y = m_pCorner[0].y + fWidth * fCos;
                            }

                            m_pfH[0] = fStartH;

                            // Slot 1 is the whole edge iStrike→iLeft at the top height.
                            m_pCorner[1].x = _pStairRoomCorner[iStrike].x;
                            m_pCorner[1].y = _pStairRoomCorner[iStrike].y;

                            m_pCorner1[1].x = _pStairRoomCorner[iLeft].x;
                            m_pCorner1[1].y = _pStairRoomCorner[iLeft].y;

                            m_pfH[1] = fRight;

                            // Slot 2 is the flight's top line, at distance fLength along the edge
                            // (3800 in the earlier example), with its inner point.
                            m_pCorner[2].x = _pStairRoomCorner[iStrike].x + fLength * fCos;
                            m_pCorner[2].y = _pStairRoomCorner[iStrike].y + fLength * fSin;

                            if (bClockWise)
                            {
                                m_pCorner1[2].x = m_pCorner[2].x + fWidth * fSin;
                                m_pCorner1[2].y = m_pCorner[2].y - fWidth * fCos;
                            }
                            else
                            {
                                m_pCorner1[2].x = m_pCorner[2].x - fWidth * fSin;
                                m_pCorner1[2].y = m_pCorner[2].y + fWidth * fCos;
                            }

                            m_pfH[2] = fRight;

                            // Slot 3 joins the inner start and inner end points.
                            // GetAStairSpanCorner takes a height per slot through m_pfH, whereas
                            // GetAPlantCorner takes one level for the whole landing.
                            m_pCorner[3].x = m_pCorner1[0].x;
                            m_pCorner[3].y = m_pCorner1[0].y;

                            m_pCorner1[3].x = m_pCorner1[2].x;
                            m_pCorner1[3].y = m_pCorner1[2].y;

                            m_pfH[3] = fStartH;

                            iMaxIndex = 4;

                            if (GetAStairSpanCorner(iMaxIndex, m_pCorner, m_pCorner1, m_pfH, ref pSlabInfo) == true)
                            {
                                // The flight slab takes thickness and loads from its own span
                                // rather than from the landing parameters.
                                ii = pSlabInfo.Count - 1;

                                pSlabInfo[ii].m_cAxis1Vect.x = fCos;
                                pSlabInfo[ii].m_cAxis1Vect.y = fSin;
                                pSlabInfo[ii].m_fThick = _cStairSpans[i].m_fStairSlabThick;
                                pSlabInfo[ii].m_fStairDeadLoad = _cStairSpans[i].m_fStairDeadLoad;
                                pSlabInfo[ii].m_fStairLiveLoad = _cStairSpans[i].m_fStairLiveLoad;
                                pSlabInfo[ii].m_chConcreteClass = _cStairSpans[i].m_chConcreteClass;
                                pSlabInfo[ii].m_fMainSteel = _cStairSpans[i].m_fMainSteel;
                                pSlabInfo[ii].m_fHoopSteel = _cStairSpans[i].m_fHoopSteel;
                                pSlabInfo[ii].m_fProtectThick = _cStairSpans[i].m_fProtectThick;
                                pSlabInfo[ii].m_fConcreteRou = _cStairSpans[i].m_fConcreteRou;
                                pSlabInfo[ii].m_fConcreteThermalDilatation = _cStairSpans[i].m_fConcreteThermalDilatation;
                            }
                        }
                        //边梁起始点
                        GetBeamAndColEnd(
                            _pStairRoomCorner,
                            bClockWise,
                            iStrike,
                            m_pCorner[0],
                            m_pCorner1[0],
                            fStartH,
                            fStartZ,
                            fLayerHeigh,
                            fAngle,
                            ref pBeamEnd1,
                            ref pBeamEnd2,
                            ref pColEnd1,
                            ref pColEnd2,
                            ref pfColAngle);

                        //边梁结束点
                        GetBeamAndColEnd(
                            _pStairRoomCorner,
                            bClockWise,
                            iStrike,
                            m_pCorner[2],
                            m_pCorner1[2],
                            fRight,
                            fStartZ,
                            fLayerHeigh,
                            fAngle,
                            ref pBeamEnd1,
                            ref pBeamEnd2,
                            ref pColEnd1,
                            ref pColEnd2,
                            ref pfColAngle);
                        // The two GetBeamAndColEnd calls just above read the start pair at fStartH
                        // and the end pair at fRight from slots 0 and 2. They therefore depend on
                        // the flight block having rewritten those slots first.
                        ip0 = iStrike;
                        ip1 = iLeft;
                        ip2 = iLeft2;

                        // fSpanDis0 is the flight's top height, which is the level of the closing
                        // landing if this is the last flight.
                        fSpanDis0 = _cStairSpans[i].m_fStartH + _cStairSpans[i].m_fHeight;
                        fSpanDis1 = _cStairSpans[i].m_fEndPos;
                        fSpanDis2 = fWidth;

                        // These values become the "previous flight" data that the next iteration's
                        // landing reads: end gap, width and edge direction.
                        fLength1 = _cStairSpans[i].m_fEndPos;
                        fEndPos = fWidth;
                        fStartH = _cStairSpans[i].m_fStartH;

                        dx = fCos;
                        dy = fSin;

                        // Advancing two corners makes the next flight start at this flight's
                        // iLeft2, skipping edge iLeft→iLeft2, so the next iRight is this flight's
                        // end corner. Clockwise with 4 corners, the start corner goes 0 → 3 → 2.
                        if (bClockWise)
                        {
                            iStrike = iStrike - 1;
                            if (iStrike < 0)
                            {
                                iStrike = iCornerNumber0 - 1;
                            }

                            iStrike = iStrike - 1;
                            if (iStrike < 0)
                            {
                                iStrike = iCornerNumber0 - 1;
                            }
                        }
                        else
                        {

                            // Counter-clockwise with 4 corners, the start corner goes 0 → 1 → 2.
                            iStrike = iStrike + 1;
                            if (iStrike == iCornerNumber0)
                            {
                                iStrike = 0;
                            }

                            iStrike = iStrike + 1;
                            if (iStrike == iCornerNumber0)
                            {
                                iStrike = 0;
                            }

                        }
                    }

                    // After the loop, the closing landing starts at the last flight's end point.
                    // That point is corner ip1 stepped back by fSpanDis1 along the last direction,
                    // and its inner point lies fSpanDis2 across.
                    m_pCorner[0].x = _pStairRoomCorner[ip1].x - fSpanDis1 * fCos;
                    m_pCorner[0].y = _pStairRoomCorner[ip1].y - fSpanDis1 * fSin;

                    if (bClockWise)
                    {
                        m_pCorner1[0].x = m_pCorner[0].x + fSpanDis2 * fSin;
                        m_pCorner1[0].y = m_pCorner[0].y - fSpanDis2 * fCos;
                    }
                    else
                    {
                        m_pCorner1[0].x = m_pCorner[0].x - fSpanDis2 * fSin;
                        m_pCorner1[0].y = m_pCorner[0].y + fSpanDis2 * fCos;
                    }

                    // Slots 1 and 2 are the last flight's edge (ip0, ip1) and the edge after it
                    // (ip1, ip2).
                    m_pCorner[1].x = _pStairRoomCorner[ip0].x;
                    m_pCorner[1].y = _pStairRoomCorner[ip0].y;

                    m_pCorner1[1].x = _pStairRoomCorner[ip1].x;
                    m_pCorner1[1].y = _pStairRoomCorner[ip1].y;

                    m_pCorner[2].x = _pStairRoomCorner[ip1].x;
                    m_pCorner[2].y = _pStairRoomCorner[ip1].y;

                    m_pCorner1[2].x = _pStairRoomCorner[ip2].x;
                    m_pCorner1[2].y = _pStairRoomCorner[ip2].y;

                    m_pCorner[3].x = m_pCorner1[0].x;
                    m_pCorner[3].y = m_pCorner1[0].y;

                    // Slot 3 pairs the inner point with a point one unit along the last flight's
                    // direction (fCos, fSin), which gives a line parallel to that flight.
                    m_pCorner1[3].x = m_pCorner[3].x + fCos;
                    m_pCorner1[3].y = m_pCorner[3].y + fSin;

                    iMaxIndex = 4;

                    // The closing landing is placed at fSpanDis0, the last flight's top height,
                    // rather than at a start height.
                    if (GetAPlantCorner(iMaxIndex, m_pCorner, m_pCorner1, fSpanDis0, ref pSlabInfo) == true)
                    {
                        ii = pSlabInfo.Count - 1;

                        pSlabInfo[ii].m_cAxis1Vect.x = fCos;
                        pSlabInfo[ii].m_cAxis1Vect.y = fSin;
                        pSlabInfo[ii].m_fThick = fPlainSlabThick;
                        pSlabInfo[ii].m_fStairDeadLoad = fPlainDeadLoad;
                        pSlabInfo[ii].m_fStairLiveLoad = fPlainLiveLoad;
                        // Material data comes from the last flight, the one this landing follows.
                        pSlabInfo[ii].m_chConcreteClass = _cStairSpans.Last().m_chConcreteClass;
                        pSlabInfo[ii].m_fMainSteel = _cStairSpans.Last().m_fMainSteel;
                        pSlabInfo[ii].m_fHoopSteel = _cStairSpans.Last().m_fHoopSteel;
                        pSlabInfo[ii].m_fProtectThick = _cStairSpans.Last().m_fProtectThick;
                        pSlabInfo[ii].m_fConcreteRou = _cStairSpans.Last().m_fConcreteRou;
                        pSlabInfo[ii].m_fConcreteThermalDilatation = _cStairSpans.Last().m_fConcreteThermalDilatation;
                    }
                }
            }

            // Every path returns true. A false result from GetAPlantCorner or GetAStairSpanCorner
            // only skips filling that slab's entry.
            return true;
        }
    }
}
