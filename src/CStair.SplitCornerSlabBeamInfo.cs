/*
 * Builds the structural outline of a stair laid out inside a room polygon. For each flight it
 * writes a landing slab and an inclined flight slab into pSlabInfo, and adds beam and column end
 * points through GetBeamAndColEnd; after the loop it writes one closing landing. Flights follow
 * successive room walls, starting at corner iStartNo and moving one corner back (clockwise) or
 * forward (counter-clockwise) per flight. Each landing's shape comes from comparing the flight
 * with the one before it, using the previous flight's direction, end offset, width and top level,
 * which are carried between passes. After each successful GetAPlantCorner or GetAStairSpanCorner
 * call, the last pSlabInfo record is completed with direction, thickness, loads and material.
 */
using GsNetTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// 梯板构件所具有的属性接口
    /// </summary>
    /// <remarks>梯板构件所具有的属性接口,包括:结构构件共有属性接口、砼构件共有属性接口以及和梯板构件相关的属性接口。</remarks>
    public partial class CStair : ICloneable
    {

        /// <summary>
        /// 楼梯基于直角坐标系的信息计算生成梯板、双边梁、双柱
        /// 第一平台的角点编号，一般一楼面屋面房间角点的排列方式与楼梯顺时针一致，否则false
        /// 梯板信息、两个端点的坐标值、两端柱的端点坐标、两端柱的旋转角
        /// </summary>
        private bool OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenZhuangJiao(List<CFloat3DPoint> _pStairRoomCorner,
            int iStartNo, bool bClockWise, float fPlainSlabThick, float fPlainDeadLoad, float fPlainLiveLoad, float fStartZ, float fLayerHeigh, List<CStairSpan> _cStairSpans,
            ref List<CSlabInfoAboutStair> pSlabInfo, ref List<CFloat3DPoint> pBeamEnd1, ref List<CFloat3DPoint> pBeamEnd2, ref List<CFloat3DPoint> pColEnd1, ref List<CFloat3DPoint> pColEnd2, ref List<float> pfColAngle)
        {
            // Working state shared across passes: db3 is the current flight's lower level and db4
            // the level used for the landing it starts from. fPosStartAngleCos/Sin hold the
            // previous flight's direction, and fPosStairWidth and fStartL hold values from the
            // previous flight that choose the landing branch.
            float ex = 0.0f;
            float db3 = ex, db4 = ex;
            float fStartH = ex, fStartL = ex, fPosStartWidth = ex, fPosStartAngleCos = ex, fPosStartAngleSin = ex;
            float fngleCos = ex, fAngleSin = ex, fRealSpanLength = ex, fPosStairWidth = ex, ang = ex;
            // iFinalA, iFinalB and iFinalC keep the last flight's start corner, far corner and the
            // corner after it, so the closing landing can be built after the loop.
            int iFinalA = 0, iFinalB = 0, iFinalC = 0;
            float fLastH = 0.0f, fLastEndPos = 0.0f, fLastWidth = 0.0f;
            int iNextTwo = 0, iNo = 0, iPre = 0, iPreNo = 0;
            // Used to wrap corner indices. Every wrap is a single step, so iStartNo must lie in
            // [0, iCorner) or the corner lookups go out of range.
            int iCorner = _pStairRoomCorner.Count(); //楼梯对应房间的角点格式
            // Number of boundary lines handed to the slab helpers. Landings use 4, or 6 in the
            // intersecting case; flights use 4.
            int iSide = 4, iSideAdd = 4; //一个梯段对应的基本角点个数
            //二维两组点
            List<CFloat2DPoint> pFirstCorner = new List<CFloat2DPoint>(), pEndCorner = new List<CFloat2DPoint>();
            // Scratch buffers reused on every pass. pFirstCorner[k] and pEndCorner[k] are two
            // points on boundary k, and pfStairSpanStart[k] is that boundary's level. Ten slots
            // are allocated and at most six are filled here.
            List<float> pfStairSpanStart = new List<float>();
            for (int i = 0; i < 10; i++)
            {
                pFirstCorner.Add(new CFloat2DPoint());
                pEndCorner.Add(new CFloat2DPoint());
                pfStairSpanStart.Add(0.0f);
            }

            // With no spans nothing is added to any output list, and the method still returns
            // true.
            if (_cStairSpans.Count > 0)
            {
                // Level of the first landing when the first flight takes the perpendicular branch.
                // Later iterations reset db4 to the previous flight's top level.
                db4 = _cStairSpans[0].m_fStartH;
                // On the first pass this equals the first flight's width. Later passes overwrite
                // it with the previous flight's m_fEndPos.
                fPosStairWidth = _cStairSpans[0].m_fStairSlabWidth;

                fStartL = 1.0f;

                // A -90 degree direction gives cos 0 and sin -1. These only take effect in the
                // perpendicular and intersecting branches.
                float fstairangle = -90.0f;
                fPosStartAngleCos = (float)Math.Cos(fstairangle * Math.PI / 180);
                fPosStartAngleSin = (float)Math.Sin(fstairangle * Math.PI / 180);

                // iNextTwo is the corner where the current flight starts. The flight runs along
                // the wall from this corner to iNo.
                iNextTwo = iStartNo;/*第一个角点的索引号码，从0起*/
                iFinalA = 0;
                iFinalB = 0;
                iFinalC = 0;
                fLastH = 0.0f;
                fLastEndPos = 0.0f;
                fLastWidth = 0.0f;

                for (int n = 0; n < _cStairSpans.Count; n++)
                {
                    // Neighbour example with 4 corners and iNextTwo 0, clockwise: iNo 3, iPre 1,
                    // iPreNo 2. Counter-clockwise: iNo 1, iPre 3, iPreNo 2.
                    if (bClockWise)
                    {
                        //后面那个点
                        iNo = iNextTwo - 1;
                        if (iNo < 0)
                            iNo = iCorner - 1;
                        //前面那个点
                        iPre = iNextTwo + 1;
                        if (iPre == iCorner)
                            iPre = 0;
                        //前面的前面那个点
                        iPreNo = iNo - 1;
                        if (iPreNo < 0)
                            iPreNo = iCorner - 1;
                    }
                    else
                    {
                        //后面那个点
                        iNo = iNextTwo + 1;
                        if (iNo == iCorner)
                            iNo = 0;
                        //前面那个点
                        iPre = iNextTwo - 1;
                        if (iPre < 0)
                            iPre = iCorner - 1;
                        //前面的前面那个点
                        iPreNo = iNo + 1;
                        if (iPreNo == iCorner)
                            iPreNo = 0;
                    }
                    /*计算坐标与角度,梯段起步点宽和角度*/
                    fStartH = _cStairSpans[n].m_fStartPos;/*起步点坐标*/
                    // fStartH takes m_fStartPos, a distance along the wall from corner iNextTwo.
                    // db3 takes the flight's lower level.
                    db3 = _cStairSpans[n].m_fStartH;
                    fPosStartWidth = _cStairSpans[n].m_fStairSlabWidth; /* 这个是梯段宽度，要注意的就是起步点坐标固定起来即可  */
                    // The angle is in degrees, as the PI/180 conversions show. Its cosine and sine
                    // form the unit direction used to walk along the wall from iNextTwo toward
                    // iNo.
                    ang = CyriLin.GetAngle(_pStairRoomCorner[iNextTwo].x,
                        _pStairRoomCorner[iNextTwo].y,
                        _pStairRoomCorner[iNo].x,
                        _pStairRoomCorner[iNo].y);//计算角度
                    fngleCos = (float)Math.Cos(ang * Math.PI / 180);/*起始点角度*/
                    fAngleSin = (float)Math.Sin(ang * Math.PI / 180);
                    // Where the flight ends along the wall. Example: a 5000 wall with m_fEndPos
                    // 1200 gives 3800.
                    fRealSpanLength = CyriLin.GetLength(_pStairRoomCorner[iNextTwo], _pStairRoomCorner[iNo]) -
                        _cStairSpans[n].m_fEndPos;
                    /******************************/
                    /*本段楼梯指向项的角点*/
                    if (Math.Abs(fPosStairWidth - fPosStartWidth) < 0.00001f) /*平行*/
                    {
                        // Parallel branch. It is taken when the previous flight's end offset
                        // equals this flight's width. On the first pass both compared values are
                        // the first flight's width, so this branch is always chosen then. Boundary
                        // 0 is the flight's start line, at fStartH along the wall and
                        // fPosStartWidth across it.
                        pFirstCorner[0].x = _pStairRoomCorner[iNextTwo].x + fStartH * fngleCos;
                        pFirstCorner[0].y = _pStairRoomCorner[iNextTwo].y + fStartH * fAngleSin;
                        // Clockwise offsets across the flight by (+sin, -cos); counter-clockwise
                        // by (-sin, +cos). The two directions are the wall direction turned by -90
                        // and +90 degrees.
                        if (bClockWise)
                        {
                            pEndCorner[0].x = pFirstCorner[0].x + fPosStartWidth * fAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y - fPosStartWidth * fngleCos;
                        }
                        else
                        {
                            pEndCorner[0].x = pFirstCorner[0].x - fPosStartWidth * fAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y + fPosStartWidth * fngleCos;
                        }

                        // Boundaries 1 and 2 are the current wall (iNo to iNextTwo) and the wall
                        // before the corner (iNextTwo to iPre).
                        pFirstCorner[1].x = _pStairRoomCorner[iNo].x;
                        pFirstCorner[1].y = _pStairRoomCorner[iNo].y;
                        pEndCorner[1].x = _pStairRoomCorner[iNextTwo].x;
                        pEndCorner[1].y = _pStairRoomCorner[iNextTwo].y;

                        pFirstCorner[2].x = _pStairRoomCorner[iNextTwo].x;
                        pFirstCorner[2].y = _pStairRoomCorner[iNextTwo].y;
                        pEndCorner[2].x = _pStairRoomCorner[iPre].x;
                        pEndCorner[2].y = _pStairRoomCorner[iPre].y;

                        // Boundary 3 runs from the far end of the start line one unit back along
                        // the flight. It gives a direction parallel to the wall, not an extent.
                        pFirstCorner[3].x = pEndCorner[0].x;
                        pFirstCorner[3].y = pEndCorner[0].y;
                        pEndCorner[3].x = pFirstCorner[3].x - fngleCos;
                        pEndCorner[3].y = pFirstCorner[3].y - fAngleSin;

                        iSide = 4;
                        // The landing sits at db3, the current flight's lower level. The last
                        // pSlabInfo record is completed only when the helper reports success.
                        if (GetAPlantCorner(iSide, pFirstCorner, pEndCorner, db3, ref pSlabInfo))
                        {
                            int Count = pSlabInfo.Count() - 1;
                            pSlabInfo[Count].m_cAxis1Vect.x = fngleCos;
                            pSlabInfo[Count].m_cAxis1Vect.y = fAngleSin;

                            // Landings take thickness and loads from the plain-slab parameters,
                            // but concrete and steel data from the current flight.
                            pSlabInfo[Count].m_fThick = fPlainSlabThick;
                            pSlabInfo[Count].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[Count].m_fStairLiveLoad = fPlainLiveLoad;

                            pSlabInfo[Count].m_chConcreteClass = _cStairSpans[n].m_chConcreteClass;
                            pSlabInfo[Count].m_fMainSteel = _cStairSpans[n].m_fMainSteel;
                            pSlabInfo[Count].m_fHoopSteel = _cStairSpans[n].m_fHoopSteel;
                            pSlabInfo[Count].m_fProtectThick = _cStairSpans[n].m_fProtectThick;
                            pSlabInfo[Count].m_fConcreteRou = _cStairSpans[n].m_fConcreteRou;
                            pSlabInfo[Count].m_fConcreteThermalDilatation = _cStairSpans[n].m_fConcreteThermalDilatation;
                        }
                    }
                    else if (Math.Abs(fStartH - fStartL) < 0.00001f)/*垂直*/
                    {
                        // The landing is built from the previous flight's direction and its stored
                        // m_fEndPos offset. Its level is db4, the previous flight's top level,
                        // or the first flight's start height on the first pass.
                        pFirstCorner[0].x = _pStairRoomCorner[iNextTwo].x - fPosStairWidth * fPosStartAngleCos;
                        pFirstCorner[0].y = _pStairRoomCorner[iNextTwo].y - fPosStairWidth * fPosStartAngleSin;
                        if (bClockWise)
                        {
                            pEndCorner[0].x = pFirstCorner[0].x + fStartL * fPosStartAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y - fStartL * fPosStartAngleCos;
                        }
                        else
                        {
                            pEndCorner[0].x = pFirstCorner[0].x - fStartL * fPosStartAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y + fStartL * fPosStartAngleCos;
                        }

                        // Boundary 1 is the previous flight's wall (iPre to iNextTwo) and boundary
                        // 2 is the current wall (iNextTwo to iNo).
                        pFirstCorner[1].x = _pStairRoomCorner[iPre].x;
                        pFirstCorner[1].y = _pStairRoomCorner[iPre].y;
                        pEndCorner[1].x = _pStairRoomCorner[iNextTwo].x;
                        pEndCorner[1].y = _pStairRoomCorner[iNextTwo].y;


                        pFirstCorner[2].x = _pStairRoomCorner[iNextTwo].x;
                        pFirstCorner[2].y = _pStairRoomCorner[iNextTwo].y;
                        pEndCorner[2].x = _pStairRoomCorner[iNo].x;
                        pEndCorner[2].y = _pStairRoomCorner[iNo].y;

                        // Boundary 3 runs one unit back along the previous flight's direction from
                        // the end of boundary 0.
                        pFirstCorner[3].x = pEndCorner[0].x;
                        pFirstCorner[3].y = pEndCorner[0].y;
                        pEndCorner[3].x = pFirstCorner[3].x - fPosStartAngleCos;
                        pEndCorner[3].y = pFirstCorner[3].y - fPosStartAngleSin;

                        iSide = 4;
                        // The level is db4, the previous flight's top level. The record's axis
                        // still takes the current flight's direction.
                        if (GetAPlantCorner(iSide, pFirstCorner, pEndCorner, db4, ref pSlabInfo))
                        {
                            int Count = pSlabInfo.Count() - 1;
                            pSlabInfo[Count].m_cAxis1Vect.x = fngleCos;
                            pSlabInfo[Count].m_cAxis1Vect.y = fAngleSin;

                            pSlabInfo[Count].m_fThick = fPlainSlabThick;
                            pSlabInfo[Count].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[Count].m_fStairLiveLoad = fPlainLiveLoad;

                            pSlabInfo[Count].m_chConcreteClass = _cStairSpans[n].m_chConcreteClass;
                            pSlabInfo[Count].m_fMainSteel = _cStairSpans[n].m_fMainSteel;
                            pSlabInfo[Count].m_fHoopSteel = _cStairSpans[n].m_fHoopSteel;
                            pSlabInfo[Count].m_fProtectThick = _cStairSpans[n].m_fProtectThick;
                            pSlabInfo[Count].m_fConcreteRou = _cStairSpans[n].m_fConcreteRou;
                            pSlabInfo[Count].m_fConcreteThermalDilatation = _cStairSpans[n].m_fConcreteThermalDilatation;
                        }
                    }
                    else/*梯段相交*/
                    {
                        // Intersecting branch, used when neither offset matches. It builds a
                        // six-sided landing that joins the current flight's start line to the
                        // previous flight's end line. Boundaries 0 to 2 are the same as in the
                        // parallel branch.
                        pFirstCorner[0].x = _pStairRoomCorner[iNextTwo].x + fStartH * fngleCos;
                        pFirstCorner[0].y = _pStairRoomCorner[iNextTwo].y + fStartH * fAngleSin;
                        if (bClockWise)
                        {
                            pEndCorner[0].x = pFirstCorner[0].x + fPosStartWidth * fAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y - fPosStartWidth * fngleCos;
                        }
                        else
                        {
                            pEndCorner[0].x = pFirstCorner[0].x - fPosStartWidth * fAngleSin;
                            pEndCorner[0].y = pFirstCorner[0].y + fPosStartWidth * fngleCos;
                        }

                        pFirstCorner[1].x = _pStairRoomCorner[iNo].x;
                        pFirstCorner[1].y = _pStairRoomCorner[iNo].y;
                        pEndCorner[1].x = _pStairRoomCorner[iNextTwo].x;
                        pEndCorner[1].y = _pStairRoomCorner[iNextTwo].y;

                        pFirstCorner[2].x = _pStairRoomCorner[iNextTwo].x;
                        pFirstCorner[2].y = _pStairRoomCorner[iNextTwo].y;
                        pEndCorner[2].x = _pStairRoomCorner[iPre].x;
                        pEndCorner[2].y = _pStairRoomCorner[iPre].y;

                        // Boundary 3 is the previous flight's end line, built as boundary 0 is in
                        // the perpendicular branch.
                        pFirstCorner[3].x = _pStairRoomCorner[iNextTwo].x - fPosStairWidth * fPosStartAngleCos;
                        pFirstCorner[3].y = _pStairRoomCorner[iNextTwo].y - fPosStairWidth * fPosStartAngleSin;
                        if (bClockWise)
                        {
                            pEndCorner[3].x = pFirstCorner[3].x + fStartL * fPosStartAngleSin;
                            pEndCorner[3].y = pFirstCorner[3].y - fStartL * fPosStartAngleCos;
                        }
                        else
                        {
                            pEndCorner[3].x = pFirstCorner[3].x - fStartL * fPosStartAngleSin;
                            pEndCorner[3].y = pFirstCorner[3].y + fStartL * fPosStartAngleCos;
                        }

                        // Finds where the line through the current start line's far end, parallel
                        // to the current wall, meets the line through the previous end line's far
                        // end, parallel to the previous wall. That point is the landing's inner
                        // corner.
                        float _fx0 = 0.0f, _fy0 = 0.0f;
                        TGsGlobal.LineCrossPoint(pEndCorner[0].x, pEndCorner[0].y, pEndCorner[0].x - fngleCos,
                            pEndCorner[0].y - fAngleSin,
                            pEndCorner[3].x, pEndCorner[3].y, pEndCorner[3].x - fPosStartAngleCos,
                            pEndCorner[3].y - fPosStartAngleSin,
                            ref _fx0, ref _fy0);

                        // Boundaries 4 and 5 run from the previous end line to the inner corner,
                        // then on to the current start line, closing the outline.
                        pFirstCorner[4].x = pEndCorner[3].x;
                        pFirstCorner[4].y = pEndCorner[3].y;
                        pEndCorner[4].x = _fx0;
                        pEndCorner[4].y = _fy0;

                        pFirstCorner[5].x = _fx0;
                        pFirstCorner[5].y = _fy0;
                        pEndCorner[5].x = pEndCorner[0].x;
                        pEndCorner[5].y = pEndCorner[0].y;

                        iSide = 6;
                        // This landing uses db3, the current flight's lower level, unlike the
                        // perpendicular case, which uses db4.
                        if (GetAPlantCorner(iSide, pFirstCorner, pEndCorner, db3, ref pSlabInfo))
                        {
                            int Count = pSlabInfo.Count() - 1;
                            pSlabInfo[Count].m_cAxis1Vect.x = fngleCos;
                            pSlabInfo[Count].m_cAxis1Vect.y = fAngleSin;

                            pSlabInfo[Count].m_fThick = fPlainSlabThick;
                            pSlabInfo[Count].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[Count].m_fStairLiveLoad = fPlainLiveLoad;

                            pSlabInfo[Count].m_chConcreteClass = _cStairSpans[n].m_chConcreteClass;
                            pSlabInfo[Count].m_fMainSteel = _cStairSpans[n].m_fMainSteel;
                            pSlabInfo[Count].m_fHoopSteel = _cStairSpans[n].m_fHoopSteel;
                            pSlabInfo[Count].m_fProtectThick = _cStairSpans[n].m_fProtectThick;
                            pSlabInfo[Count].m_fConcreteRou = _cStairSpans[n].m_fConcreteRou;
                            pSlabInfo[Count].m_fConcreteThermalDilatation = _cStairSpans[n].m_fConcreteThermalDilatation;
                        }
                    }
                    /***************************/
                    db3 = _cStairSpans[n].m_fStartH;
                    db4 = _cStairSpans[n].m_fStartH + _cStairSpans[n].m_fHeight;

                    // Flight slab boundary 0 is the start line, rebuilt because the landing
                    // branches may have overwritten slot 0. Example with the wall along +x from
                    // (0,0), m_fStartPos 1200 and width 1500, clockwise: the line runs from
                    // (1200,0) to (1200,-1500).
                    pFirstCorner[0].x = _pStairRoomCorner[iNextTwo].x + fStartH * fngleCos;
                    pFirstCorner[0].y = _pStairRoomCorner[iNextTwo].y + fStartH * fAngleSin;
                    if (bClockWise)
                    {
                        pEndCorner[0].x = pFirstCorner[0].x + fPosStartWidth * fAngleSin;
                        pEndCorner[0].y = pFirstCorner[0].y - fPosStartWidth * fngleCos;
                    }
                    else
                    {
                        pEndCorner[0].x = pFirstCorner[0].x - fPosStartWidth * fAngleSin;
                        pEndCorner[0].y = pFirstCorner[0].y + fPosStartWidth * fngleCos;
                    }
                    // Each boundary carries its own level. The start line and outer edge take db3;
                    // the wall and end line take db4.
                    pfStairSpanStart[0] = db3;

                    pFirstCorner[1].x = _pStairRoomCorner[iNextTwo].x;
                    pFirstCorner[1].y = _pStairRoomCorner[iNextTwo].y;
                    pEndCorner[1].x = _pStairRoomCorner[iNo].x;
                    pEndCorner[1].y = _pStairRoomCorner[iNo].y;
                    pfStairSpanStart[1] = db4;

                    // The end line sits fRealSpanLength along the wall. In the example, with wall
                    // length 5000 and m_fEndPos 1200, it runs from (3800,0) to (3800,-1500).
                    pFirstCorner[2].x = _pStairRoomCorner[iNextTwo].x + fRealSpanLength * fngleCos;
                    pFirstCorner[2].y = _pStairRoomCorner[iNextTwo].y + fRealSpanLength * fAngleSin;
                    if (bClockWise)
                    {
                        pEndCorner[2].x = pFirstCorner[2].x + fPosStartWidth * fAngleSin;
                        pEndCorner[2].y = pFirstCorner[2].y - fPosStartWidth * fngleCos;
                    }
                    else
                    {
                        pEndCorner[2].x = pFirstCorner[2].x - fPosStartWidth * fAngleSin;
                        pEndCorner[2].y = pFirstCorner[2].y + fPosStartWidth * fngleCos;
                    }
                    pfStairSpanStart[2] = db4;

                    // Boundary 3 joins the far ends of the start and end lines, forming the
                    // flight's edge away from the wall.
                    pFirstCorner[3].x = pEndCorner[0].x;
                    pFirstCorner[3].y = pEndCorner[0].y;
                    pEndCorner[3].x = pEndCorner[2].x;
                    pEndCorner[3].y = pEndCorner[2].y;
                    pfStairSpanStart[3] = db3;

                    iSideAdd = 4;
                    // The flight is written only if GetAStairSpanCorner succeeds. Its thickness
                    // and loads come from the span's own values, not from the plain-slab
                    // parameters.
                    if (GetAStairSpanCorner(iSideAdd, pFirstCorner, pEndCorner, pfStairSpanStart, ref pSlabInfo))
                    {
                        int Count = pSlabInfo.Count() - 1;
                        pSlabInfo[Count].m_cAxis1Vect.x = fngleCos;
                        pSlabInfo[Count].m_cAxis1Vect.y = fAngleSin;

                        pSlabInfo[Count].m_fThick = _cStairSpans[n].m_fStairSlabThick;
                        pSlabInfo[Count].m_fStairDeadLoad = _cStairSpans[n].m_fStairDeadLoad;
                        pSlabInfo[Count].m_fStairLiveLoad = _cStairSpans[n].m_fStairLiveLoad;

                        pSlabInfo[Count].m_chConcreteClass = _cStairSpans[n].m_chConcreteClass;
                        pSlabInfo[Count].m_fMainSteel = _cStairSpans[n].m_fMainSteel;
                        pSlabInfo[Count].m_fHoopSteel = _cStairSpans[n].m_fHoopSteel;
                        pSlabInfo[Count].m_fProtectThick = _cStairSpans[n].m_fProtectThick;
                        pSlabInfo[Count].m_fConcreteRou = _cStairSpans[n].m_fConcreteRou;
                        pSlabInfo[Count].m_fConcreteThermalDilatation = _cStairSpans[n].m_fConcreteThermalDilatation;
                    }

                    // Beam and column end points are requested twice: once at the lower end on the
                    // start line at db3, and once at the upper end on the end line at db4. Room
                    // corners, floor start and layer height are passed so the helper can place the
                    // columns.
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, iNextTwo, pFirstCorner[0], pEndCorner[0], db3,
                        fStartZ, fLayerHeigh, ang,
                        ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, iNextTwo, pFirstCorner[2], pEndCorner[2], db4,
                        fStartZ, fLayerHeigh, ang,
                        ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);

                    //上一端点
                    iFinalA = iNextTwo;
                    // These values from the flight just built are kept for the closing landing
                    // after the loop.
                    iFinalB = iNo;
                    iFinalC = iPreNo;
                    fLastH = _cStairSpans[n].m_fStartH + _cStairSpans[n].m_fHeight;
                    fLastEndPos = _cStairSpans[n].m_fEndPos;
                    fLastWidth = fPosStartWidth;
                    // Carried into the next pass's branch tests. The next flight's width is
                    // compared with this m_fEndPos, and its start offset with this width.
                    fPosStairWidth = _cStairSpans[n].m_fEndPos;
                    fStartL = fPosStartWidth;
                    db4 = _cStairSpans[n].m_fStartH + _cStairSpans[n].m_fHeight;
                    // This flight's direction becomes the previous direction that the
                    // perpendicular and intersecting branches use next.
                    fPosStartAngleCos = fngleCos; fPosStartAngleSin = fAngleSin;

                    // Moving the start corner one step in the walking direction makes the next
                    // flight start at this flight's iNo.
                    if (bClockWise)
                    {
                        iNextTwo--;/*下一个起终点的角点索引为当前索引减1*/
                        if (iNextTwo < 0)
                            iNextTwo = iCorner - 1;
                    }
                    else
                    {
                        iNextTwo++;/*下一个起终点的角点索引为当前索引加1*/
                        if (iNextTwo == iCorner)
                            iNextTwo = 0;
                    }
                }
                /*输出最后一个平台的数据*/
                //第一个点
                pFirstCorner[0].x = _pStairRoomCorner[iFinalB].x - fLastEndPos * fngleCos;
                // Closing landing above the last flight. fngleCos and fAngleSin still hold the
                // last flight's direction, so boundary 0 sits m_fEndPos back from the far corner
                // iFinalB and spans the last flight's width.
                pFirstCorner[0].y = _pStairRoomCorner[iFinalB].y - fLastEndPos * fAngleSin;
                if (bClockWise)
                {
                    pEndCorner[0].x = pFirstCorner[0].x + fLastWidth * fAngleSin;
                    pEndCorner[0].y = pFirstCorner[0].y - fLastWidth * fngleCos;
                }
                else
                {
                    pEndCorner[0].x = pFirstCorner[0].x - fLastWidth * fAngleSin;
                    pEndCorner[0].y = pFirstCorner[0].y + fLastWidth * fngleCos;
                }
                //第二个点
                pFirstCorner[1].x = _pStairRoomCorner[iFinalA].x;
                // Boundary 1 is the last flight's wall and boundary 2 the wall that follows corner
                // iFinalB.
                pFirstCorner[1].y = _pStairRoomCorner[iFinalA].y;
                pEndCorner[1].x = _pStairRoomCorner[iFinalB].x;
                pEndCorner[1].y = _pStairRoomCorner[iFinalB].y;
                //第三个点
                pFirstCorner[2].x = _pStairRoomCorner[iFinalB].x;
                pFirstCorner[2].y = _pStairRoomCorner[iFinalB].y;
                pEndCorner[2].x = _pStairRoomCorner[iFinalC].x;
                pEndCorner[2].y = _pStairRoomCorner[iFinalC].y;
                //第四个点
                pFirstCorner[3].x = pEndCorner[0].x;
                pFirstCorner[3].y = pEndCorner[0].y;
                // Boundary 3 steps one unit forward along the last flight, the reverse of the
                // landings inside the loop, because this landing lies beyond the flight's end.
                pEndCorner[3].x = pFirstCorner[3].x + fngleCos;
                pEndCorner[3].y = pFirstCorner[3].y + fAngleSin;

                iSide = 4;
                // The closing landing is placed at fLastH, the last flight's top level.
                if (GetAPlantCorner(iSide, pFirstCorner, pEndCorner, fLastH, ref pSlabInfo))
                {
                    int iCount = pSlabInfo.Count() - 1;
                    pSlabInfo[iCount].m_cAxis1Vect.x = fngleCos;
                    pSlabInfo[iCount].m_cAxis1Vect.y = fAngleSin;

                    pSlabInfo[iCount].m_fThick = fPlainSlabThick;
                    pSlabInfo[iCount].m_fStairDeadLoad = fPlainDeadLoad;
                    pSlabInfo[iCount].m_fStairLiveLoad = fPlainLiveLoad;

                    // Material data for the closing landing comes from the last span.
                    pSlabInfo[iCount].m_chConcreteClass = _cStairSpans.Last().m_chConcreteClass;
                    pSlabInfo[iCount].m_fMainSteel = _cStairSpans.Last().m_fMainSteel;
                    pSlabInfo[iCount].m_fHoopSteel = _cStairSpans.Last().m_fHoopSteel;
                    pSlabInfo[iCount].m_fProtectThick = _cStairSpans.Last().m_fProtectThick;
                    pSlabInfo[iCount].m_fConcreteRou = _cStairSpans.Last().m_fConcreteRou;
                    pSlabInfo[iCount].m_fConcreteThermalDilatation = _cStairSpans.Last().m_fConcreteThermalDilatation;
                }
            }
            // The result is true even when a helper call fails and a slab is skipped.
            return true;
        }
    }
}
