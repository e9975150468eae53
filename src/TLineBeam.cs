/*
 * Models a straight beam by reading two 3D end points, a section angle and design data from a
 * Revit structural framing element, then answers plan geometry queries against that axis: point
 * hit tests, rectangle capture, crossings with a cutting line or arc, end snapping and edge lines.
 * Crossing queries do not return their points; they append them to the shared
 * GraphGroup.m_pCrossHead list. Editing methods write back to the document: OneToTwo splits the
 * beam into two new beams and divides its loads, MergeBeam extends this beam over a touching
 * neighbour and merges their load lists, ModH rewrites end elevations, and PartPrecast places a
 * precast family instance along the axis. m_End1, m_End2 and m_fAngle are filled either by
 * GetParamFromElement or by direct assignment, as OneToTwo does for the halves it creates.
 */
using System;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// 直线梁类,本程序使用此结构描述直线梁构件
    /// </summary>
    public class TLineBeam:TBeam
    {
        /// <summary>
        /// 梁轴线相对于X轴的夹角
        /// </summary>
        private float m_fAngle;                         //梁轴线相对于X轴的夹角
        /// <summary>
        /// Leaves the end points, angle and element unset; callers either assign m_ele and call
        /// GetParamFromElement, or set the ends directly as OneToTwo does.
        /// </summary>
        public TLineBeam()
        {
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TLineBeam()
        {
        }

        /// <summary>
        /// Reads the element's reference level, the two end elevation offsets, the Z justification,
        /// the location line, the bend direction angle, the values GetBHFromEle fills and the
        /// design type, converting document units to user units through GraphGroup. Returns true
        /// only when the location is a straight Line; otherwise it shows a message box, leaves
        /// m_End1 and m_End2 as they were, but still reads the angle, sizes and design type. pDoc
        /// chooses which document resolves the level id; null means the active UI document.
        /// </summary>
        public override bool GetParamFromElement(Autodesk.Revit.DB.Document pDoc=null)
        {
            // Both heights start at 0, so without a reference level parameter the end heights come
            // from the Z justification value alone.
            double    dHeigh1=0;
            double    dHeigh2=0;
             Autodesk.Revit.DB.Parameter pParam = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
            m_pTopLevel = null;
            if (pParam != null)
            {
                double dOffset1 = 0;
                // END0 feeds dHeigh1 and m_End1, END1 feeds dHeigh2 and m_End2, which lines up
                // with GetEndPoint(0) and GetEndPoint(1) below.
                Autodesk.Revit.DB.Parameter pOffset1 = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION); //梁参照标高偏移
                if (pOffset1 != null)
                    dOffset1 = pOffset1.AsDouble();

                double dOffset2 = 0;
                Autodesk.Revit.DB.Parameter pOffset2 = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION); //梁参照标高偏移
                if (pOffset2 != null)
                    dOffset2 = pOffset2.AsDouble();

                double dStart = 0;
                Autodesk.Revit.DB.Level pLevel = null;
                // With no document passed in, the level id is looked up in the active UI document
                // held by GraphGroup.
                if (pDoc == null)
                {
                    pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pParam.AsElementId()) as Autodesk.Revit.DB.Level;
                }
                else
                {
                    pLevel = pDoc.GetElement(pParam.AsElementId()) as Autodesk.Revit.DB.Level;
                }
                // When the id does not resolve to a Level, dStart stays 0 and m_pTopLevel becomes
                // null, so the heights are just the offsets. Example: level elevation 10 with
                // offsets 0 and 1 gives dHeigh1 = 10 and dHeigh2 = 11, still in document units.
                if (pLevel != null)
                    dStart = pLevel.Elevation;
                m_pTopLevel = pLevel;

                dHeigh1 = dStart + dOffset1;   //标高
                dHeigh2 = dStart + dOffset2;   //标高
            }
             // The Z justification value is read with AsDouble and added equally to both end
             // heights, whether or not a level was found.
             Autodesk.Revit.DB.Parameter pCZ = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.Z_JUSTIFICATION); //Z轴对正
            if (pCZ != null)//Z轴对正
            {
                double dCZ;
                dCZ = pCZ.AsDouble();
                dHeigh1 += dCZ;
                dHeigh2 += dCZ;
            }
            bool bHaveCoord = false;
            // Only a LocationCurve whose curve is a Line yields coordinates; any other curve type
            // or a point location leaves bHaveCoord false.
            Autodesk.Revit.DB.LocationCurve pLoc = m_ele.Location as Autodesk.Revit.DB.LocationCurve;
            if (pLoc != null)
            {
                Autodesk.Revit.DB.Line pLine = pLoc.Curve as Autodesk.Revit.DB.Line;
                if (pLine != null)
                {
                    Autodesk.Revit.DB.XYZ pXYZ1 = pLine.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ pXYZ2 = pLine.GetEndPoint(1);

                    float fX1=0, fY1=0, fZ1, fX2, fY2, fZ2;
                    fX2 = fY2 = fZ2 = fZ1=0;

                    // Plan X and Y come from the line's end points, but each Z comes from the
                    // level-plus-offset heights computed above, not from the end points' own Z.
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fX1, ref fY1, pXYZ1.X, pXYZ1.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fZ1, dHeigh1);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fX2, ref fY2, pXYZ2.X, pXYZ2.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fZ2, dHeigh2);
                    // GetBHFromEle must run before ModEndForBeamJust, because that call takes m_fB
                    // when adjusting the converted end points; it is called again after the angle
                    // is read.
                    GetBHFromEle(ref m_fB, ref m_fH);
                    TGsGlobal.States.GraphGroup.ModEndForBeamJust(m_ele, m_fB, ref fX1, ref fY1, ref fX2, ref fY2);
                    m_End1.x = fX1;
                    m_End1.y = fY1;
                    m_End1.z = fZ1;
                    m_End2.x = fX2;
                    m_End2.y = fY2;
                    m_End2.z = fZ2;
                    bHaveCoord = true;
                }
            }
            if (!bHaveCoord)
            {
                System.Windows.Forms.MessageBox.Show("GetParamFromElement中直梁没有找到端点坐标!");
            }
            // The bend direction angle is converted with huDuToDu and its sign is flipped; a
            // missing parameter gives 0. The stored value is later handed to FormALineBeam by
            // OneToTwo.
            Autodesk.Revit.DB.Parameter pAngle = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE); //截面方向
            if (pAngle != null)
            {
                m_fAngle = -(float)TGsGlobal.huDuToDu(pAngle.AsDouble());
            }
            else
                m_fAngle = 0;
            GetBHFromEle(ref m_fB, ref m_fH);
            // Matches the element's design type string against SBeamDesign's string and value
            // arrays and stores the matched value in m_cProperty.m_chDesignType.
            TGsGlobal.States.GraphGroup.GetValueFromString(m_ele, "梁设计类型", SBeamDesign.m_DesignTypeStringArray, SBeamDesign.m_DesignTypeValueArray, ref m_cProperty.m_chDesignType);
            return bHaveCoord;
        }

        /// <summary>
        /// Tests whether a plan point lies in a band around the axis. A fast bounding box check,
        /// widened by dh, comes first. Then the perpendicular distance must be within hj, which is
        /// half the first value GetBH returns, and the point's projection must fall between the two
        /// ends. fB and fH start at 0.2 and 0.5, so these defaults remain if GetBH does not change
        /// them.
        /// </summary>
        public override bool OnGraph(float x, float y)
        {//判断坐标点是否在梁边框内
            float fB = 0.2f, fH = 0.5f;
            GetBH(ref fB, ref fH);
            float dvalue, da, db, dc, bzc, de, dh;
            float hb;                  //坐标误差
            float hj = 0.5f * fB;
            dh = fB;
            // When the first GetBH value is under 0.1, the band is fixed at 0.1 each side and the
            // box margin at 0.2, so a very narrow beam can still be picked.
            if (fB < 0.1)
            {
                hj = 0.1f;
                dh = 0.2f;
            }
            float tx1, ty1, tx2, ty2;

            tx1 = m_End1.x;
            ty1 = m_End1.y;
            tx2 = m_End2.x;
            ty2 = m_End2.y;

            // The ends are ordered per axis so the margin test works whichever end has the larger
            // coordinate.
            if (tx1 > tx2)
            {
                if (x < tx2 - dh) return false;
                if (x > tx1 + dh) return false;
            }
            else
            {
                if (x < tx1 - dh) return false;
                if (x > tx2 + dh) return false;
            }
            if (ty1 > ty2)
            {
                if (y < ty2 - dh) return false;
                if (y > ty1 + dh) return false;
            }
            else
            {
                if (y < ty1 - dh) return false;
                if (y > ty2 + dh) return false;
            }
            hb = 0.001f;

            // da*x + db*y = dc is the line through both ends. bzc is the point's value, which
            // equals its signed distance from the axis times de, the plan length, so the band test
            // compares against hj*de. Example: ends (0,0) and (4,0) with hj 0.1 give da = 0, db =
            // -4, dc = 0, de = 4 and dvalue = 0.4; the point (2,0.05) gives bzc = -0.2, which is
            // inside.
            da = ty2 - ty1;
            db = tx1 - tx2;
            dc = da * tx1 + db * ty1;    //基准线的Ax+By+C(=0)
            bzc = da * x + db * y - dc;       //带入当前点的Ax+By+C
            de = (float)Math.Sqrt(da * da + db * db);
            dvalue = hj * de;

            // Since dvalue is not negative, the two alternatives together accept any bzc within
            // dvalue plus the tolerance hb on either side of zero.
            if ((bzc >= dvalue - hb && bzc <= -dvalue + hb) || (bzc <= dvalue + hb && bzc >= -dvalue - hb))
            {
                // Projects both ends and the point onto the axis direction (-db, da), which is
                // (x2-x1, y2-y1), and accepts the point when its projection lies between the ends'
                // projections in either order. Continuing the example, the ends project to 0 and
                // 16 and the point to 8, so the result is true.
                dvalue = -db * tx1 + da * ty1;                //点在上下边的界外
                de = -db * tx2 + da * ty2;
                bzc = -db * x + da * y;
                if (((bzc >= dvalue - hb && bzc <= de + hb) || (bzc <= dvalue + hb && bzc >= de - hb)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Delegates to RectCaptureLine using only the plan axis, so the beam's cross-section plays
        /// no part in rectangle capture; bRectCross is passed through unchanged.
        /// </summary>
        public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            float x1, y1, x2, y2;
            x1 = m_End1.x;
            y1 = m_End1.y;
            x2 = m_End2.x;
            y2 = m_End2.y;
            return TGsGlobal.RectCaptureLine(x1, y1, x2, y2, xx1, yy1, xx2, yy2, bRectCross);
        }

        /// <summary>
        /// Plan angle of the axis from m_End1 to m_End2, in the degrees callers expect, since they
        /// multiply it by pi/180.
        /// </summary>
        public override float GetAngle()
        {
            float pX1, pY1, pX2, pY2;

            pX1 = m_End1.x;
            pY1 = m_End1.y;
            pX2 = m_End2.x;
            pY2 = m_End2.y;
            return TGsGlobal.GetAngle(pX1, pY1, pX2, pY2);
        }

        /// <summary>
        /// Tests the cutting segment (xx1,yy1)-(xx2,yy2) against the axis lengthened by
        /// fEndStrecthLen at both ends. On a proper crossing it appends one TCrossPoint to
        /// GraphGroup.m_pCrossHead. If there is no crossing but the cut runs within 5 degrees of
        /// parallel, it instead checks where the cut meets the perpendiculars through each real end
        /// and can append up to two points. Returns true when at least one point was appended.
        /// </summary>
        public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
        {
            bool bRes = false;
            float pX0, pY0, pX3, pY3;

            pX0 = m_End1.x;
            pY0 = m_End1.y;
            pX3 = m_End2.x;
            pY3 = m_End2.y;
            float hh, hb;
            hh = hb = 0;
            // hh receives the first GetBH value and serves as the margin for the quick rejection
            // tests below.
            GetBH(ref hh, ref hb);
            // Rejects at once when both cut points lie beyond the same side of both beam ends by
            // more than hh, on any one of the four sides.
            if (xx1 < pX0 - hh && xx2 < pX0 - hh && xx1 < pX3 - hh && xx2 < pX3 - hh) return false;
            if (xx1 > pX0 + hh && xx2 > pX0 + hh && xx1 > pX3 + hh && xx2 > pX3 + hh) return false;
            if (yy1 < pY0 - hh && yy2 < pY0 - hh && yy1 < pY3 - hh && yy2 < pY3 - hh) return false;
            if (yy1 > pY0 + hh && yy2 > pY0 + hh && yy1 > pY3 + hh && yy2 > pY3 + hh) return false;
            float pAngle;                                       //当前正交轴线方向相对与X轴的夹角
            pAngle = TGsGlobal.GetAngle(pX0, pY0, pX3, pY3);                    //角度坐标
            float d1, d2;                              //做垂线切割判断时,基本线延长线扩大值
            float px, py;                         //垂线的X,Y方向偏移
            // (d1, d2) is the unit vector of the axis, and both ends are pushed outward along it.
            // Example: angle 0, fEndStrecthLen 0.5 and ends (0,0)-(4,0) become (-0.5,0)-(4.5,0).
            d1 = (float)Math.Cos(pAngle * 3.1415926f / 180.0f);
            d2 = (float)Math.Sin(pAngle * 3.1415926f / 180.0f);
            px = fEndStrecthLen * d1;
            py = fEndStrecthLen * d2;
            pX0 -= px;
            pY0 -= py;
            pX3 += px;
            pY3 += py;
            TCrossPoint ocp;
            bool bOk = false;
            float cx = 0, cy = 0;
            float WhitRD;
            // GetRatio is called in both directions, and the cut counts as crossing only when both
            // results exceed -1e-05. The first result is used as the fraction along the stretched
            // axis, so the point can lie up to fEndStrecthLen beyond a real end.
            if ((WhitRD = TGsGlobal.GetRatio(pX0, pY0, pX3, pY3, xx1, yy1, xx2, yy2)) > -1e-05) //切割方向穿越墙体
            {
                if ((TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, pX0, pY0, pX3, pY3)) > -1e-05)
                {
                    cx = pX0 + (pX3 - pX0) * WhitRD;
                    cy = pY0 + (pY3 - pY0) * WhitRD;
                    bOk = true;
                }
            }
            if (bOk)
            {
                ocp = new TCrossPoint();                       //创建新的交点
                if (ocp == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                ocp.graph = this;
                ocp.x = cx;                 //交点的坐标
                ocp.y = cy;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
                bRes = true;
            }
            else
            {
                float dAngle = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);        //切割线段的角度
                dAngle = Math.Abs(pAngle - dAngle);  //与墙体边框的角度偏差
                // The difference is compared with 0, 180 and 360 so that a cut running parallel in
                // either direction is caught.
                if (Math.Abs(dAngle) < 5 || Math.Abs(dAngle - 180.0) < 5 || Math.Abs(dAngle - 360.0) < 5)     //端点割墙
                {
                    // hh becomes half its value plus 0.0001; a point found on a perpendicular is
                    // kept only when it lies within that square around the end.
                    hh = 0.5f * hh + 0.0001f;       //角度方向拱形区域判断值
                    // The real ends replace the stretched ones here, so the perpendiculars pass
                    // through the actual beam ends.
                    pX0 = m_End1.x;
                    pY0 = m_End1.y;
                    pX3 = m_End2.x;
                    pY3 = m_End2.y;
                    // (pX0 + d2, pY0 - d1) is one unit from end 1 along (sin, -cos), so this
                    // segment is the perpendicular through end 1. Here the GetRatio result is a
                    // fraction along the cutting segment, not along the beam.
                    if ((WhitRD = TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, pX0, pY0, pX0 + d2, pY0 - d1)) > -1e-05)  //切割点替换端点1
                    {
                        cx = xx1 + (xx2 - xx1) * WhitRD;
                        cy = yy1 + (yy2 - yy1) * WhitRD;
                        bOk = false;
                        if (Math.Abs(cx - pX0) < hh && Math.Abs(cy - pY0) < hh)
                        {
                            bOk = true;
                        }
                        if (bOk)
                        {
                            ocp = new TCrossPoint();                       //创建新的交点
                            if (ocp == null)
                            {
                                System.Windows.Forms.MessageBox.Show("内存不够!");
                                return false;
                            }
                            ocp.graph = this;
                            ocp.x = cx;                 //交点的坐标
                            ocp.y = cy;
                            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
                            bRes = true;
                        }
                    }
                    // The same test is run for end 2. It does not depend on the end 1 result, so
                    // both ends can add a point.
                    if ((WhitRD = TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, pX3, pY3, pX3 + d2, pY3 - d1)) > -1e-05)  //切割点替换端点3
                    {
                        cx = xx1 + (xx2 - xx1) * WhitRD;
                        cy = yy1 + (yy2 - yy1) * WhitRD;
                        bOk = false;
                        if (Math.Abs(cx - pX3) < hh && Math.Abs(cy - pY3) < hh)
                        {
                            bOk = true;
                        }
                        if (bOk)
                        {
                            ocp = new TCrossPoint();                       //创建新的交点
                            if (ocp == null)
                            {
                                System.Windows.Forms.MessageBox.Show("内存不够!");
                                return false;
                            }
                            ocp.graph = this;
                            ocp.x = cx;                 //交点的坐标
                            ocp.y = cy;
                            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
                            bRes = true;
                        }
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// Arc version of the crossing test. The beam is rejected when both ends fall on the same
        /// side of the circle's bounding box, widened by r plus fEndStrecthLen. Otherwise the axis
        /// is stretched as in the line version, and LineCircleCross returns 0, 1 or 2 crossings,
        /// with a1 and a2 passed through.
        /// </summary>
        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
        {
            float pXGP, pYGP, pLX, pLY;

            pXGP = m_End1.x;
            pYGP = m_End1.y;
            pLX = m_End2.x;
            pLY = m_End2.y;
            if (pXGP < xcen - r - fEndStrecthLen && pLX < xcen - r - fEndStrecthLen)
                return false;
            if (pXGP > xcen + r + fEndStrecthLen && pLX > xcen + r + fEndStrecthLen)
                return false;
            if (pYGP < ycen - r - fEndStrecthLen && pLY < ycen - r - fEndStrecthLen)
                return false;
            if (pYGP > ycen + r + fEndStrecthLen && pLY > ycen + r + fEndStrecthLen)
                return false;
            float pAngle;                                       //当前正交轴线方向相对与X轴的夹角
            pAngle = TGsGlobal.GetAngle(pXGP, pYGP, pLX, pLY);                    //角度坐标
            float d1, d2;                              //做垂线切割判断时,基本线延长线扩大值
            float px, py;                         //垂线的X,Y方向偏移
            d1 = (float)Math.Cos(pAngle * 3.1415926f / 180.0f);
            d2 = (float)Math.Sin(pAngle * 3.1415926f / 180.0f);
            px = fEndStrecthLen * d1;
            py = fEndStrecthLen * d2;
            pXGP -= px;
            pYGP -= py;
            pLX += px;
            pLY += py;
            float xx, yy;   //切割方向穿越多边形边框时的坐标
            sbyte iRtn;
            xx = yy = 0;
            iRtn = TGsGlobal.LineCircleCross(pXGP, pYGP, pLX, pLY, xcen, ycen, r, a1, a2, ref xx, ref yy);
            // Each crossing is appended to GraphGroup.m_pCrossHead, and the method returns true as
            // soon as at least one exists.
            if (iRtn != 0) //切割方向穿越圆形区域
            {
                TCrossPoint ocp = new TCrossPoint();                       //创建新的交点
                if (ocp == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                ocp.graph = this;
                // xx is used as an angle in degrees on the circle, not as a coordinate. The point
                // is rebuilt from the centre and radius, which places it exactly on the arc.
                ocp.x = xcen + r * (float)Math.Cos(xx * 3.1415926f / 180.0f);                 //交点的坐标
                ocp.y = ycen + r * (float)Math.Sin(xx * 3.1415926f / 180.0f);
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
                // Only when LineCircleCross reports two crossings is yy read, also as an angle in
                // degrees.
                if (iRtn == 2)
                {
                    ocp = new TCrossPoint();                       //创建新的交点
                    if (ocp == null)
                    {
                        System.Windows.Forms.MessageBox.Show("内存不够!");
                        return false;
                    }
                    ocp.graph = this;
                    ocp.x = xcen + r * (float)Math.Cos(yy * 3.1415926f / 180.0f);                 //交点的坐标
                    ocp.y = ycen + r * (float)Math.Sin(yy * 3.1415926f / 180.0f);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the beam at (x,y) into two new TLineBeam objects, which are appended to
        /// GraphGroup.m_pBeamHead, and returns the first half. It returns null when the beam is
        /// under 0.1 long in both plan directions, or when the level cannot be found. The split
        /// point is not projected onto the axis; its x and y are used as given and only z is
        /// interpolated. This object itself is not removed from any list here.
        /// </summary>
        public override TGraph OneToTwo(float x, float y, bool bDisAllBeamWall = true, bool bDisEle = true)
        {
            if (Math.Abs(m_End2.x - m_End1.x) < 0.1 && Math.Abs(m_End2.y - m_End1.y) < 0.1)
                return null;
            bool bNewEle = true;
            // New Revit elements are skipped only when bDisEle is false and CanDis() also returns
            // false; in that case both halves keep a null m_ele.
            if (!bDisEle && !CanDis())
            {
                bNewEle = false;
            }
             Autodesk.Revit.DB.Parameter pParam1 = null;
            Autodesk.Revit.DB.Level pLevel = null;
            // When there is an element, the level must come from its reference level parameter in
            // the active document, and a missing parameter or a non-Level id returns null before
            // anything is created. When there is no element, the stored m_pTopLevel is used.
            if (m_ele != null)
            {
                pParam1 = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
                if (pParam1 == null)
                {
                    return null;
                }
                pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pParam1.AsElementId()) as Autodesk.Revit.DB.Level;
                if (pLevel == null)
                {
                    return null;
                }
            }
            else
            {
                pLevel = m_pTopLevel;
            }
            TCoord3D pExMid;
            pExMid.x = x;
            pExMid.y = y;
            // z is interpolated along whichever plan span is larger, so the divisor is never the
            // smaller difference. Example: ends (0,0,3) and (6,1,5) split at x = 3 take the x
            // branch and give z = 3 + 2*3/6 = 4.
            if (Math.Abs(m_End2.x - m_End1.x) > Math.Abs(m_End2.y - m_End1.y))
            {
                pExMid.z = m_End1.z + (m_End2.z - m_End1.z) * (x - m_End1.x) / (m_End2.x - m_End1.x);
            }
            else
            {
                pExMid.z = m_End1.z + (m_End2.z - m_End1.z) * (y - m_End1.y) / (m_End2.y - m_End1.y);
            }
            TLineBeam pNewLB1 = null;
            TLineBeam pNewLB2 = null;
            Autodesk.Revit.DB.Element pNewEle = null;
            Autodesk.Revit.DB.FamilySymbol pType = null;
            if (m_ele != null)
            {
                // The original element's family symbol is reused for both halves, and both are
                // created on the same level with the same m_fAngle.
                pType = (m_ele as Autodesk.Revit.DB.FamilyInstance).Symbol;
            }
            if (bNewEle)
            {
                pNewEle = TGsGlobal.States.GraphGroup.FormALineBeam(pType, pLevel, m_End1, pExMid, m_fAngle);
            }

            // The first half runs from m_End1 to the split point, and the second half from the
            // split point to m_End2.
            pNewLB1 = new TLineBeam();                                    //创建一个新对象
            if (pNewLB1 != null)
            {
                pNewLB1.m_End1 = m_End1;
                pNewLB1.m_End2 = pExMid;
                pNewLB1.m_ele = pNewEle;
                pNewLB1.m_pTopLevel = pLevel;
                TGsGlobal.States.GraphGroup.m_pBeamHead.AddLast(pNewLB1);
            }
            else
            {
                return null;
            }
            if (bNewEle)
            {
                pNewEle = TGsGlobal.States.GraphGroup.FormALineBeam(pType, pLevel, pExMid, m_End2, m_fAngle);
            }
            pNewLB2 = new TLineBeam();                                    //创建一个新对象
            if (pNewLB2 != null)
            {
                pNewLB2.m_End1 = pExMid;
                pNewLB2.m_End2 = m_End2;
                pNewLB2.m_ele = pNewEle;
                pNewLB2.m_pTopLevel = pLevel;
                TGsGlobal.States.GraphGroup.m_pBeamHead.AddLast(pNewLB2);
            }
            else
            {
                return null;
            }
            // m_cProperty is refreshed from the element and then cloned, so both halves start with
            // identical design properties.
            m_cProperty.GetParamFromElement(m_ele);
            pNewLB1.m_cProperty = (SBeamDesign)m_cProperty.Clone();
            pNewLB2.m_cProperty = (SBeamDesign)m_cProperty.Clone();
            // The first half's End2 and the second half's End1 are the split point. For these
            // halves, the six m_fCondition2 entries of the first half and the six m_fCondition1
            // entries of the second half are set to 1, while the other arrays keep their cloned
            // values.
            for (int i = 0; i < 6; i++)
            {
                pNewLB1.m_cProperty.m_fCondition2[i] = 1;
            }
            for (int i = 0; i < 6; i++)
            {
                pNewLB2.m_cProperty.m_fCondition1[i] = 1;
            }
            pNewLB1.m_cProperty.SetParamToElement(pNewLB1.m_ele);
            pNewLB2.m_cProperty.SetParamToElement(pNewLB2.m_ele);

            // Property tags of kind 23 go on both halves, but only when IsPropertySet is true for
            // the first half's element and a framing tag symbol is found.
            if (pNewLB1.m_cProperty.IsPropertySet(pNewLB1.m_ele))
            {
                Autodesk.Revit.DB.FamilySymbol pt = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFramingTags);
                if (pt != null)
                {
                    pNewLB1.AddPropertyTag(pt, 23);
                    pNewLB2.AddPropertyTag(pt, 23);
                }
            }

            // The first half keeps m_pCB1 and the second keeps m_pCB2; both halves get null at the
            // split point.
            pNewLB1.m_pCB1 = m_pCB1;
            pNewLB1.m_pCB2 = null;
            pNewLB2.m_pCB1 = null;
            pNewLB2.m_pCB2 = m_pCB2;

            pNewLB1.m_fB = m_fB;
            pNewLB1.m_fH = m_fH;
            pNewLB2.m_fB = m_fB;
            pNewLB2.m_fH = m_fH;

            //重新划分FemLoad
            FormFemLoadFromShareParam();           //构件有参数，从构件参数获取荷载信息，加载给构件、
            TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead, ref pNewLB1.m_pLoadHead, ref pNewLB2.m_pLoadHead,
                            pNewLB1.GetBeamLength(), pNewLB2.GetBeamLength(), true, true);

            // Each half's share of the loads is written to its own element. Load tags of kind 3
            // are added only when the original had loads and that half received at least one.
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pNewLB1.m_pLoadHead, pNewLB1.m_ele, false);
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pNewLB2.m_pLoadHead, pNewLB2.m_ele, false);
            if (m_pLoadHead != null && m_pLoadHead.Count > 0)
            {
                Autodesk.Revit.DB.FamilySymbol pt = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFramingTags);
                if (pt != null)
                {
                    if (pNewLB1.m_pLoadHead.Count > 0)
                        pNewLB1.AddPropertyTag(pt, 3);
                    if (pNewLB2.m_pLoadHead.Count > 0)
                        pNewLB2.AddPropertyTag(pt, 3);
                }

            }
            // Only the first half is returned; the second half is reachable through m_pBeamHead.
            return pNewLB1;

        }

        /// <summary>
        /// Puts in xx3, yy3 a point on this beam's unstretched axis for the cutting segment. When
        /// the cut is within 5 degrees of parallel, it places the point at the fraction l1/(l1+l2),
        /// where l1 and l2 are the distances from the cut's start to each end. Example: ends (0,0)
        /// and (10,0) with the cut starting at (2,1) give l1 ≈ 2.236 and l2 ≈ 8.062, so the
        /// fraction is ≈ 0.217 and the point is ≈ (2.17,0). Otherwise it uses the GetRatio
        /// fraction. On a miss it returns the cut's start and false.
        /// </summary>
        public override bool GetCrossPointForEnd(float xx1, float yy1, float xx2, float yy2, ref float xx3, ref float yy3)
        {
            float pX1, pY1, pX2, pY2;
            pX1 = m_End1.x;
            pY1 = m_End1.y;
            pX2 = m_End2.x;
            pY2 = m_End2.y;
            float k;
            float fDiff = Math.Abs(GetAngle() - TGsGlobal.GetAngle(xx1, yy1, xx2, yy2));
            if (Math.Abs(fDiff) < 5 || Math.Abs(fDiff - 180) < 5 || Math.Abs(fDiff - 360) < 5)
            {
                float l1 = (float)Math.Sqrt((xx1 - pX1) * (xx1 - pX1) + (yy1 - pY1) * (yy1 - pY1));
                float l2 = (float)Math.Sqrt((xx1 - pX2) * (xx1 - pX2) + (yy1 - pY2) * (yy1 - pY2));
                xx3 = pX1 + (pX2 - pX1) * l1 / (l1 + l2);
                yy3 = pY1 + (pY2 - pY1) * l1 / (l1 + l2);
                return true;
            }
            if ((k = TGsGlobal.GetRatio(pX1, pY1, pX2, pY2, xx1, yy1, xx2, yy2)) > -1e-05)//切割方向穿越墙体
            {
                xx3 = pX1 + (pX2 - pX1) * k;
                yy3 = pY1 + (pY2 - pY1) * k;
                return true;
            }
            xx3 = xx1;
            yy3 = yy1;
            return false;
        }

        /// <summary>
        /// True when the point lies within a square of half-size fErr around either end, or when
        /// m_pCB1 or m_pCB2 reports it through its own OnGraph. fErr is the first GetBH value plus
        /// 0.001, but never less than fErrB. Example: a value of 0.3 gives 0.301, and 0.1 gives the
        /// default 0.21.
        /// </summary>
        public override bool NearInnerpoint(float x, float y, float fErrB = 0.21f)
        {
            float fB = 0.2f, fH = 0.5f;
            GetBH(ref fB, ref fH);
            float fErr = fB + 0.001f;
            if (fErr < fErrB)
            {
                fErr = fErrB;
            }
            if ((Math.Abs(x - m_End1.x) <= fErr && Math.Abs(y - m_End1.y) <= fErr) ||
                (Math.Abs(x - m_End2.x) <= fErr && Math.Abs(y - m_End2.y) <= fErr))
            {
                return true;
            }
            if (m_pCB1 != null)
            {
                if (m_pCB1.OnGraph(x, y))
                {
                    return true;
                }
            }
            if (m_pCB2 != null)
            {
                if (m_pCB2.OnGraph(x, y))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plan length only; z is ignored. OneToTwo and MergeBeam use this length for load
        /// positions, so sloped beams measure shorter than their true length.
        /// </summary>
        public override float GetBeamLength()
        {
            return (float)Math.Sqrt((m_End2.x - m_End1.x) * (m_End2.x - m_End1.x) + (m_End2.y - m_End1.y) * (m_End2.y - m_End1.y));
        }

        /// <summary>
        /// Appends the plan axis to profile as a Line at height dLowZ, which is used as given
        /// without unit conversion. Beams under 0.01 in both plan directions are skipped, so no
        /// degenerate line enters the profile.
        /// </summary>
        public override void GetCurve(ref Autodesk.Revit.DB.CurveArray profile, double dLowZ)
        {
            if (Math.Abs(m_End2.x - m_End1.x) < 0.01 && Math.Abs(m_End2.y - m_End1.y) < 0.01)
                return;
             Autodesk.Revit.DB.XYZ p1 = Autodesk.Revit.DB.XYZ.Zero;
             Autodesk.Revit.DB.XYZ p2 = Autodesk.Revit.DB.XYZ.Zero;
            double x1, x2, y1, y2, z;
            x1 = y1 = x2 = y2 = z = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(m_End1.x, m_End1.y, ref x1, ref y1);
            z = dLowZ;
            TGsGlobal.States.GraphGroup.UserToDevice(m_End2.x, m_End2.y, ref x2, ref y2);
            p1 = new Autodesk.Revit.DB.XYZ(x1, y1, z);
            p2 = new Autodesk.Revit.DB.XYZ(x2, y2, z);
            profile.Append(Autodesk.Revit.DB.Line.CreateBound(p1, p2));
        }

        /// <summary>
        /// Midpoint of the two ends, including z.
        /// </summary>
        public override void GetAMidPoint(ref float x, ref float y, ref float z)
        {
            x = 0.5f * (m_End1.x + m_End2.x);
            y = 0.5f * (m_End1.y + m_End2.y);
            z = 0.5f * (m_End1.z + m_End2.z);
        }

        /// <param name="bEdgeJust">边线采用真实坐标,不向轴线偏移</param>
        public override void GetPXDQLine(bool bEdgeJust, float xx1, float yy1, float xx2, float yy2, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2, ref int iFlag)
        {
            // With bEdgeJust false, returns the axis itself with iFlag 1. Otherwise it builds the
            // four plan corners offset by half of GetB() perpendicular to the GetEndAngle
            // direction, and returns the first edge that the cutting segment crosses, judged by
            // GetRatio in both directions, with iFlag 1. When neither edge is crossed, iFlag is 0.
            float pX1 = m_End1.x, pY1 = m_End1.y;
            float pX2 = m_End2.x, pY2 = m_End2.y;
            if (!bEdgeJust)
            {
                xxx1 = pX1;
                yyy1 = pY1;
                xxx2 = pX2;
                yyy2 = pY2;
                iFlag = 1;
                return;
            }
            float d;
            float a, b;
            TCoord[] pCoord;
            pCoord = new TCoord[4];//构造梁平面EPPOLYGON区域的四个点;
            if (pCoord == null)
            {
                System.Windows.Forms.MessageBox.Show("内存不够");
                iFlag = 0;
                return;
            }
            // The offset vector is (d*sin, -d*cos). Example: angle 0, GetB() 0.4 and ends
            // (0,0)-(5,0) give corners (0,-0.2), (5,-0.2), (5,0.2) and (0,0.2).
            float hDu = GetEndAngle() * 3.1415926f / 180.0f;
            d = 0.5f * GetB();
            a = (float)Math.Sin(hDu);
            b = (float)Math.Cos(hDu);
            pCoord[0].x = pX1 + d * a;
            pCoord[0].y = pY1 - d * b;
            pCoord[1].x = pX2 + d * a;
            pCoord[1].y = pY2 - d * b;
            pCoord[3].x = pX1 - d * a;
            pCoord[3].y = pY1 + d * b;
            pCoord[2].x = pX2 - d * a;
            pCoord[2].y = pY2 + d * b;
            if (TGsGlobal.GetRatio(pCoord[0].x, pCoord[0].y, pCoord[1].x, pCoord[1].y, xx1, yy1, xx2, yy2) > -1e-05 &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, pCoord[0].x, pCoord[0].y, pCoord[1].x, pCoord[1].y) > -1e-05)
            {
                xxx1 = pCoord[0].x;
                yyy1 = pCoord[0].y;
                xxx2 = pCoord[1].x;
                yyy2 = pCoord[1].y;
                pCoord = null;
                iFlag = 1;
                return;
            }
            // The second edge is returned from corner 2 to corner 3, that is from the End2 side to
            // the End1 side, the reverse of the first edge.
            if (TGsGlobal.GetRatio(pCoord[3].x, pCoord[3].y, pCoord[2].x, pCoord[2].y, xx1, yy1, xx2, yy2) > -1e-05 &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, pCoord[3].x, pCoord[3].y, pCoord[2].x, pCoord[2].y) > -1e-05)
            {
                xxx1 = pCoord[2].x;
                yyy1 = pCoord[2].y;
                xxx2 = pCoord[3].x;
                yyy2 = pCoord[3].y;
                pCoord = null;
                iFlag = 1;
                return;
            }
            pCoord = null;
            iFlag = 0;
        }

        /// <summary>
        /// 把当前梁转换成竖梁
        /// </summary>
        /// <param name="bTopH">true:标高最高平面；false:标高最低平面</param>
        /// <param name="iPointNum">插值点数</param>
        /// <param name="cHeighs">插值点信息区，标高需在负平面为负数，标高最高平面为正数</param>
        /// <returns>true:ok;false:failured</returns>
        public override bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs, TLinkedList<Autodesk.Revit.DB.IndependentTag> pTagHead = null)
        {
            // Only bTopH true is handled; otherwise the method returns false and nothing changes.
            if (!bTopH)   //当前暂时只支持横向梁变成竖向梁
            {
                return false;
            }
            float ff = 0.0f;
            bool bMod = false;
            float fCenterHeigh = 0;
            //修改当前构件的属性，造成水平构件，把起始参数"参照标高偏移"修改为实际参数
             Autodesk.Revit.DB.Parameter pPara1 = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
            // Each end's height is looked up at its plan position from the iPointNum points in
            // cHeighs through GetHeigh, converted to document units and written into that end's
            // elevation offset parameter. fCenterHeigh sums the user-unit heights.
            if (pPara1 != null)
            {
                double rr = 0;
                ff = TGsGlobal.States.GraphGroup.GetHeigh(m_End1.x, m_End1.y, iPointNum, cHeighs);
                fCenterHeigh += ff;
                TGsGlobal.States.GraphGroup.UserToDevice(ff, ref rr);
                pPara1.Set(rr);
                bMod = true;
            }
             Autodesk.Revit.DB.Parameter pPara2 = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
            if (pPara2 != null)
            {
                double rr = 0;
                ff = TGsGlobal.States.GraphGroup.GetHeigh(m_End2.x, m_End2.y, iPointNum, cHeighs);
                fCenterHeigh += ff;
                TGsGlobal.States.GraphGroup.UserToDevice(ff, ref rr);
                pPara2.Set(rr);
                bMod = true;
            }
            // The sum is halved only when both parameters exist; with one, it is that end's height
            // alone.
            if (pPara1 != null && pPara2 != null)
            {
                fCenterHeigh = fCenterHeigh * 0.5f;//获取梁标高值
            }

            if (bMod)
            {
                TGsGlobal.States.GraphGroup.WriteCenterHeighToEle(m_ele, fCenterHeigh);
                bool bAlloc = false;
                // When no tag list is passed in, every framing tag of kind 53 is fetched and the
                // list is cleared at the end. A caller's list is kept and updated in place, so it
                // can be reused across calls.
                if (pTagHead == null)
                {
                    pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFramingTags, 53);
                    bAlloc = true;
                }
                //修改梁标高的TAG
                Autodesk.Revit.DB.IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, m_ele, null);
                // A kind 53 tag is added when none exists and the centre height differs from zero
                // by more than 0.001. An existing tag is deleted from the document and removed
                // from the list when the height is within 0.001 of zero.
                if (pTag == null)
                {
                    if (Math.Abs(fCenterHeigh) > 0.001)
                    {
                        pTag = AddLoadTag(null, 53);//梁标高
                        if (pTag != null)
                        {
                            pTagHead.AddLast(pTag);
                        }
                    }
                }
                else
                {
                    if (Math.Abs(fCenterHeigh) <= 0.001)
                    {
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                        pTagHead.Remove(pTag); 

                    }
                }
                if (bAlloc && pTagHead != null)
                {
                    pTagHead.Clear();
                    pTagHead = null;
                }
            }
            // True when at least one end parameter was written.
            return bMod;
        }

        /// <summary>
        /// Draws the local coordinate marker at the midpoint, 0.1 below it, pointing toward m_End2,
        /// with fixed values for the remaining arguments.
        /// </summary>
        public override void DrawLocCoord()
        {
            float x, y, z;
            x = 0.5f * (m_End1.x + m_End2.x);
            y = 0.5f * (m_End1.y + m_End2.y);
            z = 0.5f * (m_End1.z + m_End2.z) - 0.1f;
            TGsGlobal.States.GraphGroup.Draw3DCoord(x, y, z, m_End2.x, m_End2.y, m_End2.z, 0, 13, false);
        }

        /// <summary>
        /// Joins pBeam onto this beam when this beam's End1 and both of pBeam's ends match this
        /// End2 in z within 0.01, and the two beams share an end point within 0.01. This beam's
        /// shared end moves to pBeam's far end, the element's location line is replaced and both
        /// load lists are combined here. pBeam's load list ends up cleared, but pBeam's element is
        /// not changed by this method. Collinearity is not tested.
        /// </summary>
        public override bool MergeBeam(TBeam pBeam)
        {
            if (!(Math.Abs(this.m_End1.z - this.m_End2.z) < 0.01 && Math.Abs(pBeam.m_End1.z - this.m_End2.z) < 0.01
                && Math.Abs(pBeam.m_End2.z - this.m_End2.z) < 0.01))
                return false;
            bool bcaozuo1;  //true:连接本线的m_End2;false:连接本线的m_End1
            bool bcaozuo2;  //true:连接另一线的m_End2;false:连接另一线的m_End1
            // The four touching cases are tried in order and the first match wins. bcaozuo1 tells
            // which end of this beam moves; bcaozuo2 tells which end of pBeam touches it.
            if (Math.Abs(pBeam.m_End1.x - m_End2.x) < 0.01 && Math.Abs(pBeam.m_End1.y - m_End2.y) < 0.01)
            {
                bcaozuo1 = true;
                bcaozuo2 = false;
            }
            else if (Math.Abs(pBeam.m_End2.x - m_End2.x) < 0.01 && Math.Abs(pBeam.m_End2.y - m_End2.y) < 0.01)
            {
                bcaozuo1 = true;
                bcaozuo2 = true;
            }
            else if (Math.Abs(pBeam.m_End2.x - m_End1.x) < 0.01 && Math.Abs(pBeam.m_End2.y - m_End1.y) < 0.01)
            {
                bcaozuo1 = false;
                bcaozuo2 = true;
            }
            else if (Math.Abs(pBeam.m_End1.x - m_End1.x) < 0.01 && Math.Abs(pBeam.m_End1.y - m_End1.y) < 0.01)
            {
                bcaozuo1 = false;
                bcaozuo2 = false;
            }
            else
            {
                return false;
            }
            // Both lengths are taken before any end moves, and they serve as the load offsets
            // below.
            float LenThis = GetBeamLength(), LenOut = pBeam.GetBeamLength();
             Autodesk.Revit.DB.LocationCurve pLoc = m_ele.Location as Autodesk.Revit.DB.LocationCurve;
            if (pLoc == null)
            {
                return false;
            }
            if (bcaozuo1)
            {
                if (bcaozuo2)
                {
                    // Refuses when pBeam's far end coincides with this beam's other end, within
                    // 0.01 in x and 0.2 in y, since that would leave a beam of near zero length.
                    if (Math.Abs(pBeam.m_End1.x - m_End1.x) < 0.01 && Math.Abs(pBeam.m_End1.y - m_End1.y) < 0.2)
                    {
                        return false;
                    }
                    m_End2.x = pBeam.m_End1.x;
                    m_End2.y = pBeam.m_End1.y;
                }
                else
                {
                    if (Math.Abs(pBeam.m_End2.x - m_End1.x) < 0.01 && Math.Abs(pBeam.m_End2.y - m_End1.y) < 0.2)
                    {
                        return false;
                    }
                    m_End2.x = pBeam.m_End2.x;
                    m_End2.y = pBeam.m_End2.y;
                }
            }
            else
            {
                if (bcaozuo2)
                {
                    if (Math.Abs(pBeam.m_End1.x - m_End2.x) < 0.01 && Math.Abs(pBeam.m_End1.y - m_End2.y) < 0.2)
                    {
                        return false;
                    }
                    m_End1.x = pBeam.m_End1.x;
                    m_End1.y = pBeam.m_End1.y;
                }
                else
                {
                    if (Math.Abs(pBeam.m_End2.x - m_End2.x) < 0.01 && Math.Abs(pBeam.m_End2.y - m_End2.y) < 0.2)
                    {
                        return false;
                    }
                    m_End1.x = pBeam.m_End2.x;
                    m_End1.y = pBeam.m_End2.y;
                }
            }
            // The new line uses m_End2.z for both ends, so the rebuilt element is level, with all
            // coordinates converted to document units.
            double Hs, x1, x2, y1, y2;
            Hs = x1 = y1 = x2 = y2 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(m_End1.x, m_End1.y, ref x1, ref y1);
            TGsGlobal.States.GraphGroup.UserToDevice(m_End2.x, m_End2.y, ref x2, ref y2);
            TGsGlobal.States.GraphGroup.UserToDevice(m_End2.z, ref Hs);

            //只修改直线高度
            Autodesk.Revit.DB.XYZ p1 = new Autodesk.Revit.DB.XYZ(x1, y1,Hs);
            Autodesk.Revit.DB.XYZ p2 = new Autodesk.Revit.DB.XYZ(x2, y2, Hs);

            Autodesk.Revit.DB.Line r = Autodesk.Revit.DB.Line.CreateBound(p1, p2);
            //修改轴线方向必须使修改的端点不与任何构件连接才可进行修改
            Autodesk.Revit.DB.Structure.StructuralFramingUtils.DisallowJoinAtEnd((m_ele as Autodesk.Revit.DB.FamilyInstance) , 0);
            Autodesk.Revit.DB.Structure.StructuralFramingUtils.DisallowJoinAtEnd((m_ele as Autodesk.Revit.DB.FamilyInstance) , 1);
            pLoc.Curve = r;

            Autodesk.Revit.DB.Structure.StructuralFramingUtils.AllowJoinAtEnd((m_ele as Autodesk.Revit.DB.FamilyInstance) , 0);
            Autodesk.Revit.DB.Structure.StructuralFramingUtils.AllowJoinAtEnd((m_ele as Autodesk.Revit.DB.FamilyInstance) , 1);

            // Both load lists are rebuilt from their elements' shared parameters before positions
            // are adjusted.
            FormFemLoadFromShareParam();//从构件参数组装荷载
            pBeam.FormFemLoadFromShareParam();//从构件参数组装荷载

            // When the two beams meet End2 to End2, pBeam runs opposite to this beam, so its loads
            // are reversed with ChangeDir(LenOut).
            if (bcaozuo1)
            {
                if (bcaozuo2)
                {
                    if (pBeam.m_pLoadHead != null && pBeam.m_pLoadHead.First != null)
                    {
                        foreach (CFemLoad f in pBeam.m_pLoadHead)
                        {
                            f.ChangeDir(LenOut);
                        }
                    }
                }
            }
            // When this beam's End2 moved, pBeam's loads now sit beyond this beam and are shifted
            // by LenThis. Otherwise pBeam comes first and this beam's own loads are shifted by
            // LenOut. Example: LenThis 4, LenOut 3 and bcaozuo1 true move a pBeam load at 1 to 5.
            if (bcaozuo1)
            {
                if (pBeam.m_pLoadHead != null && pBeam.m_pLoadHead.First != null)
                {
                    foreach (CFemLoad f in pBeam.m_pLoadHead)
                    {
                        f.AddLength(LenThis);
                    }
                }
            }
            else if (m_pLoadHead != null && m_pLoadHead.First != null)
            {
                foreach (CFemLoad f in m_pLoadHead)
                {
                    f.AddLength(LenOut);
                }
            }

            // pLoad collects the merged list that replaces m_pLoadHead at the end.
            TLinkedList<CFemLoad> pLoad = new TLinkedList<CFemLoad>();
            TLinkedListNode<CFemLoad> oNode1, oNode2;
            if (m_pLoadHead != null && m_pLoadHead.First != null)
            {
                // When both lists have loads and together hold more than 9, each uniform load here
                // takes the value of larger magnitude from the first uniform load in pBeam with
                // the same case and coordinate system, sign included.
                if (pBeam.m_pLoadHead != null && pBeam.m_pLoadHead.First != null &&
                    m_pLoadHead.Count() + pBeam.m_pLoadHead.Count() > 9)//组合数量大于9
                {
                    oNode1 = m_pLoadHead.First;
                    do//增大荷载
                    {
                        if (oNode1.Value.GetType() == typeof(CFemUniForce))
                        {
                            oNode2 = pBeam.m_pLoadHead.First;
                            do//增大荷载
                            {
                                if (oNode2.Value.GetType() == typeof(CFemUniForce) &&
                                    oNode1.Value.m_oCaseNo == oNode2.Value.m_oCaseNo &&
                                    oNode1.Value.m_chCoord == oNode2.Value.m_chCoord)
                                {//增大荷载
                                    if (Math.Abs(((CFemUniForce)oNode1.Value).m_fF) < Math.Abs(((CFemUniForce)oNode2.Value).m_fF))
                                    {
                                        ((CFemUniForce)oNode1.Value).m_fF = ((CFemUniForce)oNode2.Value).m_fF;
                                    }
                                    break;
                                }
                                oNode2 = oNode2.Next;
                            } while (oNode2 != null);
                        }
                        oNode1 = oNode1.Next;
                    } while (oNode1 != null);
                }
                // Each load here that has an EqualLoad match in pBeam is kept once, and the match
                // is removed from pBeam. An unmatched uniform load becomes a trapezoid with equal
                // ends over this beam's own stretch: LenOut to LenOut+LenThis when pBeam now comes
                // first, else 0 to LenThis. Other load types are kept as they are. Example:
                // LenThis 4, LenOut 3, pBeam first gives 3 to 7.
                oNode1 = m_pLoadHead.First;
                do
                {
                    bool bFind = false;
                    oNode2 = null;
                    if (pBeam.m_pLoadHead != null && pBeam.m_pLoadHead.First != null)
                    {
                        oNode2 = pBeam.m_pLoadHead.First;
                        do
                        {
                            if (oNode2.Value.EqualLoad(oNode1.Value))
                            {
                                bFind = true;
                                break;
                            }
                            oNode2 = oNode2.Next;
                        } while (oNode2 != null);
                    }
                    if (bFind)
                    {
                        pLoad.AddLast(oNode1.Value);
                        if (oNode2 != null)
                        {
                            pBeam.m_pLoadHead.Remove(oNode2.Value);
                        }
                    }
                    else
                    {
                        if (oNode1.Value.GetType() == typeof(CFemUniForce))
                        {
                            CFemLocTrapeForce oForce = new CFemLocTrapeForce();
                            oForce.m_oCaseNo = oNode1.Value.m_oCaseNo;
                            oForce.m_chCoord = oNode1.Value.m_chCoord;
                            oForce.m_fF1 = ((CFemUniForce)oNode1.Value).m_fF;
                            oForce.m_fF2 = ((CFemUniForce)oNode1.Value).m_fF;
                            if (!bcaozuo1)
                            {
                                oForce.m_fL1 = LenOut;
                                oForce.m_fL2 = LenOut + LenThis;
                            }
                            else
                            {
                                oForce.m_fL1 = 0;
                                oForce.m_fL2 = LenThis;
                            }
                            pLoad.AddLast(oForce);
                        }
                        else
                        {
                            pLoad.AddLast(oNode1.Value);
                        }
                    }
                    oNode1 = oNode1.Next;
                } while (oNode1 != null);
                m_pLoadHead.Clear();
            }
            // The loads left in pBeam are handled the same way over pBeam's stretch: LenThis to
            // LenThis+LenOut when pBeam comes after this beam, else 0 to LenOut.
            if (pBeam.m_pLoadHead != null && pBeam.m_pLoadHead.First != null)
            {
                oNode2 = pBeam.m_pLoadHead.First;
                do
                {
                    if (oNode2.Value.GetType() == typeof(CFemUniForce))
                    {
                        CFemLocTrapeForce oForce = new CFemLocTrapeForce();
                        oForce.m_oCaseNo = oNode2.Value.m_oCaseNo;
                        oForce.m_chCoord = oNode2.Value.m_chCoord;
                        oForce.m_fF1 = ((CFemUniForce)oNode2.Value).m_fF;
                        oForce.m_fF2 = ((CFemUniForce)oNode2.Value).m_fF;
                        if (bcaozuo1)
                        {
                            oForce.m_fL1 = LenThis;
                            oForce.m_fL2 = LenOut + LenThis;
                        }
                        else
                        {
                            oForce.m_fL1 = 0;
                            oForce.m_fL2 = LenOut;
                        }
                        pLoad.AddLast(oForce);
                    }
                    else
                    {
                        pLoad.AddLast(oNode2.Value);
                    }
                    oNode2 = oNode2.Next;
                } while (oNode2 != null);
                pBeam.m_pLoadHead.Clear();
            }
            // The merged list replaces this beam's loads and is written back to its element's
            // shared parameters.
            m_pLoadHead = pLoad;
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(m_pLoadHead, m_ele, false);
            return true;
        }

        /// <summary>
        /// Places one precast family instance on the axis, sized by GetPreBeamSize, and returns
        /// false when that lookup fails. Its centre is fSupportWide plus half of Length from one
        /// end; which end depends on bDirect and on whether the axis angle lies in [92, 272). In
        /// that range the angle is also turned by 180 degrees. Example: angle 0, End1 (0,0),
        /// fSupportWide 0.2, Length 3 and bDirect false give a centre of (1.7,0).
        /// </summary>
        public override bool PartPrecast(bool bDirect, float fSupportWide, float fPreDist, Autodesk.Revit.DB.FamilySymbol familySymbol)
        {
            float fAngle = GetAngle();
            float X1 = (float)Math.Cos(fAngle * Math.PI / 180.0);   //边线X方向的一个延长线
            float Y1 = (float)Math.Sin(fAngle * Math.PI / 180.0);   //边线Y方向的一个延长线
            float fLenRail = 0;
            float Length,Width,Height;  //预制构件的长,宽,高
            Length = Width = Height = fLenRail;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(familySymbol, ref Width, ref Height, ref Length))
            {
                return false;
            }
            float ff, hh;
            if (fAngle >= 92 && fAngle < 272) //X,Y坐标轴变化
            {
                if (bDirect)
                {
                    ff = m_End1.x + (fSupportWide + 0.5f * Length) * X1;
                    hh = m_End1.y + (fSupportWide + 0.5f * Length) * Y1;
                }
                else
                {
                    ff = m_End2.x - (fSupportWide + 0.5f * Length) * X1;
                    hh = m_End2.y - (fSupportWide + 0.5f * Length) * Y1;
                }
                if ((fAngle += 180) >= 360)          //角度变化
                {
                    fAngle -= 360;
                }
            }
            else
            {//运动方向为X,Y坐标轴方向方向;
                if (!bDirect)
                {
                    ff = m_End1.x + (fSupportWide + 0.5f * Length) * X1;
                    hh = m_End1.y + (fSupportWide + 0.5f * Length) * Y1;
                }
                else
                {
                    ff = m_End2.x - (fSupportWide + 0.5f * Length) * X1;
                    hh = m_End2.y - (fSupportWide + 0.5f * Length) * Y1;
                }
            }
            // The height is interpolated along the larger plan span as in OneToTwo, then lowered
            // by GetH() and raised by the precast Height. Example: z 3, GetH() 0.6 and Height 0.5
            // give 2.9.
            float p;                        //预制构件插入点的高度
            //预制构件插入点的高度
            if (Math.Abs(m_End1.x - m_End2.x) > Math.Abs(m_End1.y - m_End2.y))
            {
                p = m_End1.z + (m_End2.z - m_End1.z) * (ff - m_End1.x) / (m_End2.x - m_End1.x);
            }
            else
            {
                p = m_End1.z + (m_End2.z - m_End1.z) * (hh - m_End1.y) / (m_End2.y - m_End1.y);
            }
            double x1 = 0, y1 = 0, zd;
            zd = x1 = y1 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(ff, hh, ref x1, ref y1);
            p = p - GetH() + Height;
            TGsGlobal.States.GraphGroup.UserToDevice(p, ref zd);                     //用户高度转换到设备高度

            // The instance is created at plan position z 0 on this element's level, and its
            // elevation parameter is then set to zd minus the level elevation.
            Autodesk.Revit.DB.XYZ pPoint = new Autodesk.Revit.DB.XYZ(x1, y1, 0);

            Autodesk.Revit.DB.Level pLevel = GetEleLevel();
            zd = zd - pLevel.Elevation;
            Autodesk.Revit.DB.FamilyInstance pBeam = null;
            // When TElePartBeam.m_CanMovefamilySymbol is set, that symbol is placed instead, its
            // parameters are adjusted from familySymbol and the name of familySymbol is stored on
            // the instance; otherwise familySymbol is placed directly.
            if (TElePartBeam.m_CanMovefamilySymbol == null)
            {
                pBeam = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pPoint, familySymbol
                    , pLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            }
            else
            {
                pBeam = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pPoint, TElePartBeam.m_CanMovefamilySymbol
                    , pLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                TGsGlobal.States.GraphGroup.ModCanMovePrecastBeamParam(familySymbol, pBeam);
                TGsGlobal.States.GraphGroup.ModEleProperty(pBeam, "构件名称", familySymbol.Name);
            }

            if (pBeam != null)
            {
                Autodesk.Revit.DB.Parameter pParam = pBeam.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                if (pParam != null)
                {
                    pParam.Set(zd);
                }
                // Rotates the instance about a vertical axis through its insert point by fAngle,
                // converted with dToHudu; angles within 0.01 of zero skip the rotation.
                if (Math.Abs(fAngle) > 0.01)
                {
                    Autodesk.Revit.DB.XYZ pPoint1 = new Autodesk.Revit.DB.XYZ(x1, y1, pLevel.Elevation);
                    Autodesk.Revit.DB.XYZ pPoint2 = new Autodesk.Revit.DB.XYZ(x1, y1, pLevel.Elevation + 1);
                    Autodesk.Revit.DB.Line laxis = Autodesk.Revit.DB.Line.CreateBound(pPoint1, pPoint2);
                    Autodesk.Revit.DB.ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pBeam.Id, laxis, TGsGlobal.dToHudu(fAngle));
                }
            }
            // Returns true once GetPreBeamSize has succeeded, whatever the outcome of the steps
            // after it.
            return true;
        }
    }
}
