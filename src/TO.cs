/*
 * Models a building column for a plan-based editor and keeps it in sync with a Revit element.
 * GetParamFromElement reads the element's bottom and top points, levels, offsets, rotation, plan
 * size and design type into user-unit fields. Picking and snapping methods (OnGraph, InRect,
 * Through, GetCrossPoint, GetPXDQLine) then test against a b × h rectangle centred on the top
 * point's plan position and turned by m_fAngle, so that method must run first. Editing methods
 * (ModH, PS, PartPrecast1, ModColYZ) write back to the active Revit document through the shared
 * TGsGlobal.States.GraphGroup, which also does all device/user unit conversion and holds the
 * cross-point list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TO : TColumn
    {
        /// <summary>
        /// Bottom end of the column axis in user units, filled by GetParamFromElement; IsSlantO,
        /// OnGraphZ, ModH and DrawLocCoord compare or combine it with m_UpCoord.
        /// </summary>
        public TCoord3D m_DownCoord;

        /// <summary>
        /// Design properties of the column. GetParamFromElement fills m_chDesignType, which
        /// IsSlantO tests, and IsPropertySet delegates to this object.
        /// </summary>
        public SColDesign m_cProperty;

        /// <summary>
        /// Creates the property holder up front so GetParamFromElement and IsSlantO can write and
        /// read m_cProperty without a null check.
        /// </summary>
        public TO()
        {
            m_cProperty = new SColDesign();
        }

        ~TO()
        {
            m_cProperty = null;
        }


        /// <summary>
        /// Reads the plan size from the bounding box of the family type (the symbol, not the placed
        /// instance). X extent becomes fB and Y extent becomes fH, converted from device to user
        /// units. Both stay at 0.4 when there is no element, no symbol or no box.
        /// </summary>
        public override void GetBHFromEle(ref float fB, ref float fH)
        {
            fB = fH = 0.4f;
            if (m_ele != null)
            {
                FamilyInstance fInstance = (FamilyInstance)m_ele;
                if (fInstance != null && fInstance.Symbol != null)
                {
                    Autodesk.Revit.DB.BoundingBoxXYZ box = fInstance.Symbol.get_BoundingBox(null);
                    if (box != null) TGsGlobal.States.GraphGroup.DeviceToUser(ref fB, ref fH, Math.Abs(box.Max.X - box.Min.X), Math.Abs(box.Max.Y - box.Min.Y));
                }
            }
        }

        /// <summary>
        /// Two location kinds are handled. A curve-located column takes its curve's two end points.
        /// A point-located column takes the point's X and Y, with Z from level elevation plus
        /// offset. Offsets and level elevations are Revit internal values, and the level is looked
        /// up in the active UI document rather than pDoc. Returns false, after a message box, when
        /// neither location kind applies; both ends then stay at the origin.
        /// </summary>
        public override bool GetParamFromElement(Document pDoc = null)//根据构件得到绘制参数
        {
            XYZ tDownPoint = XYZ.Zero, upPoint = XYZ.Zero;
            bool bValid = false;
            LocationCurve lcurve = m_ele.Location as LocationCurve;
            if (lcurve != null)
            {
                tDownPoint = lcurve.Curve.GetEndPoint(0);
                upPoint = lcurve.Curve.GetEndPoint(1);
                bValid = true;
            }
            float downx, downy, uppx, uppy, upppz, downDowz;

            Parameter param;
            //顶部偏移值
            double topOffsetValue = 0.00;
            // A missing offset parameter leaves the offset at 0, so the end sits exactly on its
            // level.
            Parameter ptopOffset = m_ele.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM); //顶部约束偏移量
            if (ptopOffset != null)
            {
                topOffsetValue = ptopOffset.AsDouble();
            }
            //底部偏移值
            double bottomOffsetValue = 0.00;
            Parameter pbottomOffset = m_ele.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM); //底部约束偏移
            if (pbottomOffset != null)
            {
                bottomOffsetValue = pbottomOffset.AsDouble();
            }
            
            //上楼层
            double topLevelElevation = 0.0;
            // Also records the top and bottom levels in m_pTopLevel and m_pBottomLevel, which are
            // cleared when the parameter is absent.
            Parameter ptopLevel = m_ele.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);//构造阶段顶部约束
            if (ptopLevel != null)
            {
                Level level = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(ptopLevel.AsElementId()) as Level;
                topLevelElevation = level.Elevation;
                m_pTopLevel = level;
            }
            else
            {
                m_pTopLevel = null;
            }
            double downLevelElevation = 0.0;
            Parameter pDownLevel = m_ele.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);// 构造阶段基础约束=> 底部标高
            if (pDownLevel != null)
            {
                Level level = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pDownLevel.AsElementId()) as Level;
                downLevelElevation = level.Elevation;
                m_pBottomLevel = level;
            }
            else
            {
                m_pBottomLevel = null;
            }
            // Absolute heights of the two ends. For example, a top level at elevation 10.0 with
            // offset -0.5 gives topLoc 9.5.
            double topLoc = topLevelElevation + topOffsetValue;
            double downLoc = downLevelElevation + bottomOffsetValue;

            // Runs after the curve branch; for a point location it replaces the zero defaults with
            // a vertical axis through the placement point.
            LocationPoint lcPT = m_ele.Location as LocationPoint;
            if (lcPT != null)
            {
                tDownPoint = new XYZ(lcPT.Point.X, lcPT.Point.Y, downLoc);
                upPoint = new XYZ(lcPT.Point.X, lcPT.Point.Y, topLoc);
                bValid = true;
            }
            if (!bValid)
            {
                System.Windows.Forms.MessageBox.Show("GetParamFromElement中柱没有找到上下端点坐标!");
            }
            // The outputs are zeroed because DeviceToUser takes ref arguments, which must be
            // definitely assigned before the call.
            downDowz = downy = downx = 0;
            upppz = uppy = uppx = 0;
            TGsGlobal.States.GraphGroup.DeviceToUser(ref downx, ref downy, tDownPoint.X, tDownPoint.Y);
            // Z uses the single-value overload so height goes through the same unit conversion as
            // plan coordinates.
            TGsGlobal.States.GraphGroup.DeviceToUser(ref downDowz, tDownPoint.Z);
            m_DownCoord.x = downx;
            m_DownCoord.y = downy;
            m_DownCoord.z = downDowz;

            TGsGlobal.States.GraphGroup.DeviceToUser(ref uppx, ref uppy, upPoint.X, upPoint.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref upppz, upPoint.Z);
            m_UpCoord.x = uppx;
            m_UpCoord.y = uppy;
            m_UpCoord.z = upppz;

            param = m_ele.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
            m_fAngle = 0;
            if (param != null)
            {
                m_fAngle = (float)TGsGlobal.huDuToDu(param.AsDouble());
                // The bend angle is read from radians into degrees, its sign flipped and a negative
                // result moved into 0..360; values within 0.01 of zero are left as they are so a
                // zero angle stays non-negative.
                if (Math.Abs(m_fAngle) > 0.01) { m_fAngle = -m_fAngle; if (m_fAngle < 0) m_fAngle += 360; }
            }
            else
            {
                // With no bend-angle parameter, the rotation is taken from the instance transform:
                // the heading, as returned by GetAngle, of the instance's local X axis measured
                // from the origin.
                Transform ltrans = ((FamilyInstance)m_ele).GetTransform();
                if (ltrans != null)
                {
                    XYZ lxyz1 = ltrans.get_Basis(0);
                    XYZ lxyz2 = ltrans.get_Basis(1);
                    XYZ lxyz3 = ltrans.get_Basis(2);
                    m_fAngle = TGsGlobal.GetAngle(0, 0, (float)lxyz1.X, (float)lxyz1.Y);
                    
                }
            }

            // Stores the type's plan size in m_fB and m_fH; the size depends only on the symbol,
            // so the order relative to the angle read does not matter.
            GetBHFromEle(ref m_fB, ref m_fH);

            // Maps the element's text parameter to a numeric design type through the two parallel
            // SColDesign arrays; IsSlantO later tests the resulting code.
            TGsGlobal.States.GraphGroup.GetValueFromString(m_ele, "柱设计类型", SColDesign.m_DesignTypeStringArray, SColDesign.m_DesignTypeValueArray, ref m_cProperty.m_chDesignType);

            return bValid;
        }
        /// <summary>
        /// Tests whether plan point (x, y) lies inside the column rectangle centred on the top
        /// point. h runs along m_fAngle + 90° and b across it, with a 0.001 tolerance. Example:
        /// m_fAngle 0, b 0.4, h 0.6 at the origin; point (0.1, 0.2) is 0.1 ≤ 0.2 from the h axis
        /// and 0.2 within ±0.3 along it, so the result is true.
        /// </summary>
        public override bool OnGraph(float x, float y)
        {
            float b, h;
            b = h = 0.400f;
            GetBH(ref b, ref h);
            // Cheap square rejection before any trigonometry. The half-side is b + h with a floor
            // of 0.6, so b = h = 0.2 gives 0.6 rather than 0.4.
            float t = b + h;
            if (t < 0.6) t = 0.6f;

            float x0, y0, x1, y1, c, s, cc, ss, dx, dy;
            float Norm, D2ht, D2;
            float epsilon = 0.001f;

            x0 = m_UpCoord.x;
            y0 = m_UpCoord.y;

            if (x < x0 - t) return false;
            if (x > x0 + t) return false;
            if (y < y0 - t) return false;
            if (y > y0 + t) return false;

            // Direction of the h axis in degrees, wrapped below 360, then converted to radians; ss
            // is later reused as a y coordinate.
            ss = m_fAngle + 90;
            if (ss >= 360)
            {
                ss -= 360;
            }
            ss = 3.1415925F * ss / 180;

            // (x1, y1) and (cc, ss) are the two ends of the h axis, each half of h from the
            // centre.
            D2 = 0.5F * h;
            s = (float)Math.Sin(ss) * D2;
            c = (float)Math.Cos(ss) * D2;

            x1 = x0 + c;
            y1 = y0 + s;
            cc = x0 - c;
            ss = y0 - s;

            dy = ss - y1;
            dx = x1 - cc;

            Norm = 0.5F * b;

            // D2ht is the cross product of the axis direction with the vector from (x1, y1) to the
            // point, i.e. the signed perpendicular distance times the axis length. Norm is b/2
            // times the same length, so this checks |distance| ≤ b/2.
            D2ht = dy * x + dx * y - dy * x1 - dx * y1;
            D2 = (float)Math.Sqrt(dy * dy + dx * dx);
            Norm = Norm * D2;

            if ((D2ht >= Norm - epsilon && D2ht <= (-Norm + epsilon)) || (D2ht <= Norm + epsilon && D2ht >= -Norm - epsilon))
            {
                // Second pass projects the point and both axis ends onto the axis direction; the
                // point passes when its projection falls between the two ends, i.e. within h/2 of
                // the centre along the axis.
                Norm = -dx * x1 + dy * y1;
                D2 = -dx * cc + dy * ss;
                D2ht = -dx * x + dy * y;
                if ((D2ht >= Norm - epsilon && D2ht <= D2 + epsilon) || (D2ht <= Norm + epsilon && D2ht >= D2 - epsilon))
                {
                    return true;
                }
            }
            return false;
        }
        public override bool NearInnerpoint(float x, float y, float fErrB = .21f)
        {
            // Delegates to the exact rectangle test.
            return OnGraph(x, y);
        }
        public override bool InRect(float x1, float y1, float x2, float y2, bool bRectCross)
        {
            // Strict containment of the top point only; corners must be given with x1 < x2 and y1
            // < y2, otherwise the result is always false.
            if (m_UpCoord.x > x1 && m_UpCoord.y > y1 && m_UpCoord.x < x2 && m_UpCoord.y < y2) return true;
            return false;
        }
        /// <summary>
        /// Wrapper that, on a hit, appends a TCrossPoint referencing this column to the shared
        /// m_pCrossHead list; callers gather all hits there in call order.
        /// </summary>
        public override bool GetCrossPoint(float x1, float y1, float x2, float y2, float fEndStrecthLen)
        {
            float xxx, yyy;

            xxx = yyy = 0;
            if (GetCrossPoint(x1, y1, x2, y2, ref xxx, ref yyy, fEndStrecthLen))
            {
                TCrossPoint cross;
                cross = new TCrossPoint();
                if (cross == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                cross.graph = this;
                cross.x = xxx;
                cross.y = yyy;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cross);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Finds the foot of the perpendicular from the column centre onto the line through (x1,
        /// y1)–(x2, y2) and accepts it when it lies inside the rectangle and within the segment. It
        /// also accepts the foot when either segment end is inside the column. xxx and yyy are
        /// written only on success.
        /// </summary>
        public override bool GetCrossPoint(float x1, float y1, float x2, float y2, ref float xxx, ref float yyy, float fStretchLen)
        {
            float x0, y0, xx2, yy2, x3, y3;

            x0 = m_UpCoord.x;
            y0 = m_UpCoord.y;

            float fTempB, fTempH;
            fTempH = fTempB = 0.400f;
            this.GetBH(ref fTempB, ref fTempH);
            float temp1 = fTempB + 0.1f;
            float temp2 = fTempH + 0.1f;
            if (temp1 < temp2) temp1 = temp2;//考虑正方形网格，按斜45度计算可能长一些，所以返回尺寸大一点

            // Rejects segments whose bounding box, grown by the larger of b and h plus 0.1, does
            // not reach the centre; both end orders are handled.
            if (x1 > x2)
            {
                if (x0 < (x2 - temp1)) return false;
                if (x0 > x1 + temp1) return false;
            }
            else
            {
                if (x0 < x1 - temp1) return false;
                if (x0 > x2 + temp1) return false;
            }

            if (y1 > y2)
            {
                if (y0 < (y2 - temp1)) return false;
                if (y0 > y1 + temp1) return false;
            }
            else
            {
                if (y0 < y1 - temp1) return false;
                if (y0 > y2 + temp1) return false;
            }

            // (xx2, yy2) is the centre moved by the segment direction turned 90°, so the second
            // line passes through the centre perpendicular to the segment. Example: segment
            // (0,0)–(4,0) and centre (2, 0.1) give the line x = 2 and foot (2, 0).
            xx2 = x0 - y2 + y1;
            yy2 = y0 + x2 - x1;

            x3 = y3 = 0;

            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x0, y0, xx2, yy2, ref x3, ref y3);

            if (this.OnGraph(x3, y3))
            {
                bool bRightCross = false;
                // Span check on the axis where the segment is longer, so near-vertical segments
                // are judged by y and avoid comparing almost equal x values.
                if (Math.Abs(x1 - x2) > Math.Abs(y1 - y2))
                {
                    if ((x3 >= x1 && x3 <= x2) || (x3 <= x1 && x3 >= x2))
                    {
                        bRightCross = true;
                    }
                }
                else
                {
                    if ((y3 >= y1 && y3 <= y2) || (y3 <= y1 && y3 >= y2))
                    {
                        bRightCross = true;
                    }
                }
                // A foot outside the span still counts when the segment starts or ends inside the
                // column.
                if (!bRightCross)
                {
                    if (this.OnGraph(x1, y1))
                    {
                        bRightCross = true;
                    }
                    else if (this.OnGraph(x2, y2))
                    {
                        bRightCross = true;
                    }
                }
                if (bRightCross)
                {
                    xxx = x3;
                    yyy = y3;
                    return true;
                }
            }
            return (false);
        }

        /// <summary>
        /// Arc counterpart of the line wrapper: on a hit it appends one TCrossPoint to m_pCrossHead
        /// and returns true.
        /// </summary>
        public override bool GetCrossPoint(float fCenterX, float fCenterY, float fRadius, float fAngle1, float fAngle2,
                                                float fEndStrecthLen)
        {
            float xxx, yyy;

            xxx = yyy = 0;
            if (GetCrossPoint(fCenterX, fCenterY, fRadius, fAngle1, fAngle2, ref xxx, ref yyy, fEndStrecthLen))
            {
                TCrossPoint cross;
                cross = new TCrossPoint();
                if (cross == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                cross.graph = this;
                cross.x = xxx;
                cross.y = yyy;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cross);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Intersects an arc (centre, radius, start and end angles in degrees) with the column. It
        /// takes the arc point in the direction of the column centre and accepts it when it lies
        /// inside the rectangle and its angle is on the arc. On false, x and y are left at the
        /// column centre.
        /// </summary>
        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2,
                                                ref float x, ref float y, float fStretchLen)
        {
            float th;
            float xx1, yy1, fB, fH, th2;

            fH = fB = 0.400f;
            this.GetBH(ref fB, ref fH);
            th = fB + fH;
            th2 = 0.20f;
            x = m_UpCoord.x;
            y = m_UpCoord.y;

            // A column sitting within 0.2 of the arc centre on both axes is not treated as
            // crossing, since the direction from the centre to it is not well defined.
            if (Math.Abs(x - xcen) < th2 && Math.Abs(y - ycen) < th2)
                return false;
            if (x < xcen - r - th)
                return false;
            if (x > xcen + r + th)
                return false;
            if (y < ycen - r - th)
                return false;
            if (y > ycen + r + th)
                return false;

            // th is reused, from a size margin to the angle in degrees from the arc centre to the
            // column centre.
            th = TGsGlobal.GetAngle(xcen, ycen, x, y);
            xx1 = xcen + r * (float)Math.Cos(th * 3.1415925F / 180.0);
            yy1 = ycen + r * (float)Math.Sin(th * 3.1415925F / 180.0);
            if (OnGraph(xx1, yy1))
            {
                bool bRightCross = false;
                // When a2 ≤ a1 the arc wraps through 0°. For example, a1 = 300 and a2 = 30 accept
                // th = 10 or th = 320, and a1 = a2 accepts every angle.
                if (a2 > a1)
                {
                    if (th >= a1 && th <= a2)
                    {
                        bRightCross = true;
                    }
                }
                else
                {
                    if (th >= 0 && th <= a2)
                    {
                        bRightCross = true;
                    }
                    else if (th >= a1 && th < 360)
                    {
                        bRightCross = true;
                    }
                }
                if (bRightCross)
                {
                    x = xx1;
                    y = yy1;
                    return true;
                }
            }
            return (false);

        }
        public override Level GetEleLevel()
        {
            // The column's level is its top level, so IsLayerGraph and PS work on the storey where
            // the column ends.
            return GetTopLevel();
        }
        public override bool IsSlantO()
        {
            // A top point shifted more than 1.1 user units from the bottom in x or y counts as
            // slanted, whatever the design type.
            if (Math.Abs(this.m_UpCoord.x - this.m_DownCoord.x) > 1.1 || Math.Abs(this.m_UpCoord.y - this.m_DownCoord.y) > 1.1)
            {
                return true;
            }
            // Only design codes -2, 21, 23, 32 and 33 count as non-slanted; any other code returns
            // true. For example, code 21 with a 0.5 offset returns false.
            if (m_cProperty.m_chDesignType == -2 ||
                m_cProperty.m_chDesignType == 21 ||
                m_cProperty.m_chDesignType == 23 ||
                m_cProperty.m_chDesignType == 32 ||
                m_cProperty.m_chDesignType == 33)
            { }
            else
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Tests whether a line through (x, y) at angle ang (degrees) passes through the column.
        /// Only lines within 5° of parallel or perpendicular to the h axis are checked; oblique
        /// lines always return false. ang is expected in 0–360 so the differences match 0, 90, 180,
        /// 270 or 360.
        /// </summary>
        public override bool Through(float x, float y, float ang)
        {
            float fB, fH;
            fB = fH = 0;
            this.GetBH(ref fB, ref fH);

            float a, b, t;
            float tb1 = m_fAngle + 90;
            if (tb1 >= 360)
            {
                tb1 -= 360;
            }
            a = Math.Abs(ang - tb1);
            // Parallel to the h axis: the signed distance b from the centre to the line must be at
            // most half of fB. Example: m_fAngle 0 gives tb1 90, so ang 270 gives a = 180 and uses
            // this branch.
            if (a < 5 || Math.Abs(a - 180) < 5 || Math.Abs(a - 360) < 5)
            {
                t = ang * 3.1415925F / 180;
                b = -(m_UpCoord.x - x) * (float)Math.Sin(t) + (m_UpCoord.y - y) * (float)Math.Cos(t);
                if (Math.Abs(b) <= 0.5 * fB + 0.001F)
                    return(true);
            }
            // Perpendicular to the h axis: the line crosses the h side, so the half-width limit is
            // fH/2.
            if (Math.Abs(a - 90) < 5 || Math.Abs(a - 270) < 5)
            {
                t = ang * 3.1415925F / 180;
                b = -(m_UpCoord.x - x) * (float)Math.Sin(t) + (m_UpCoord.y - y) * (float)Math.Cos(t);
                if (Math.Abs(b) <= 0.5 * fH + 0.001F)
                    return (true);
            }

            return false;
        }
        /// <summary>
        /// True only for non-slanted columns whose top level is pLevel; pLevel must be non-null
        /// whenever the column has a level.
        /// </summary>
        public override bool IsLayerGraph(Level pLevel)
        {
            Level plevel = GetEleLevel();
            if (plevel == null || plevel.Id != pLevel.Id)
            {
                return (false);
            }
            if (IsSlantO()) return (false);
            return true;
        }
        public override bool IsPropertySet(Element pEle)
        {
            return m_cProperty.IsPropertySet(pEle);
        }
        public override bool OnGraphZ(float z)
        {
            // Both bounds are shifted up by 0.1, so with bottom 0 and top 3 a z of 0.05 is
            // rejected and 3.05 is accepted.
            if (z < m_UpCoord.z + 0.1f && z > m_DownCoord.z + 0.1f)
                return true;
            return false;
        }
        /// <summary>
        /// Supplies a reference line from the column for alignment. iFlag 2 means bEdgeJust is
        /// false and the line runs from the centre one unit along the h axis. iFlag 1 means a
        /// rectangle edge was chosen, and 0 means no edge matched.
        /// </summary>
        public override void GetPXDQLine(bool bEdgeJust, float xx1, float yy1, float xx2, float yy2,
                                            ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2, ref int iFlag)
        {
            float angle, x0, y0, xx;
            float B, H;

            iFlag = 0;
            angle = m_fAngle + 90;
            if (angle >= 360)
            {
                angle -= 360;
            }
            if (!bEdgeJust)
            {
                xxx1 = m_UpCoord.x;
                yyy1 = m_UpCoord.y;
                xxx2 = m_UpCoord.x + (float)Math.Cos(angle * 3.1415925F / 180);
                yyy2 = m_UpCoord.y + (float)Math.Sin(angle * 3.1415925F / 180);
                iFlag = 2;
                return;
            }
            x0 = m_UpCoord.x;
            y0 = m_UpCoord.y;

            // Corners are built counter-clockwise. For m_fAngle 0, b 0.4, h 0.6 at the origin they
            // are (-0.2,-0.3), (0.2,-0.3), (0.2,0.3), (-0.2,0.3), so edges 0–3 and 1–2 run along h
            // and 0–1 and 3–2 along b.
            TCoord[] tp = new TCoord[4];
            if (tp == null)
            {
                System.Windows.Forms.MessageBox.Show("内存不够");
                iFlag = 3;
                return;
            }
            xx = angle * 3.1415925F / 180;
            B = 0.5F * this.GetB();
            H = 0.5F * this.GetH();

            float cosa, sina;
            cosa = (float)Math.Sin(xx);
            sina = (float)Math.Cos(xx);
            float d1, d2;
            d1 = B * sina;
            d2 = B * cosa;

            float t21, t22;
            t21 = H * cosa;
            t22 = H * sina;

            tp[0].x = -d2 - t22 + x0;
            tp[0].y = d1 - t21 + y0;

            tp[1].x = d2 - t22 + x0;
            tp[1].y = -d1 - t21 + y0;

            tp[2].x = d2 + t22 + x0;
            tp[2].y = -d1 + t21 + y0;

            tp[3].x = -d2 + t22 + x0;
            tp[3].y = d1 + t21 + y0;

            // Each edge is tested with GetRatio both ways, edge against the given line and line
            // against the edge; both results must exceed -0.00001. The first edge matching in the
            // order 0–3, 1–2, 0–1, 3–2 wins, and its end points are returned in the order written
            // here.
            if (TGsGlobal.GetRatio(tp[0].x, tp[0].y, tp[3].x, tp[3].y, xx1, yy1, xx2, yy2) > -0.00001F &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, tp[0].x, tp[0].y, tp[3].x, tp[3].y) > -0.00001F)
            {
                xxx1 = tp[3].x;
                yyy1 = tp[3].y;
                xxx2 = tp[0].x;
                yyy2 = tp[0].y;
                tp = null;
                iFlag = 1;
                return;
            }
            if (TGsGlobal.GetRatio(tp[1].x, tp[1].y, tp[2].x, tp[2].y, xx1, yy1, xx2, yy2) > -0.00001F &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, tp[1].x, tp[1].y, tp[2].x, tp[2].y) > -0.00001F)
            {
                xxx1 = tp[1].x;
                yyy1 = tp[1].y;
                xxx2 = tp[2].x;
                yyy2 = tp[2].y;
                tp = null;
                iFlag = 1;
                return;
            }
            if (TGsGlobal.GetRatio(tp[0].x, tp[0].y, tp[1].x, tp[1].y, xx1, yy1, xx2, yy2) > -0.00001F &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, tp[0].x, tp[0].y, tp[1].x, tp[1].y) > -0.00001F)
            {
                xxx1 = tp[0].x;
                yyy1 = tp[0].y;
                xxx2 = tp[1].x;
                yyy2 = tp[1].y;
                tp = null;
                iFlag = 1;
                return;
            }
            if (TGsGlobal.GetRatio(tp[3].x, tp[3].y, tp[2].x, tp[2].y, xx1, yy1, xx2, yy2) > -0.00001F &&
                TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, tp[3].x, tp[3].y, tp[2].x, tp[2].y) > -0.00001F)
            {
                xxx1 = tp[2].x;
                yyy1 = tp[2].y;
                xxx2 = tp[3].x;
                yyy2 = tp[3].y;
                tp = null;
                iFlag = 1;
                return;
            }
            tp = null;
            iFlag = 0;

        }



        /// <summary>
        /// Sets the top (bTopH) or bottom height of a point-located column from the height samples
        /// in cHeighs at its plan point. The value is written to the top or base offset parameter;
        /// curve-located columns are left unchanged and return false. Revit only accepts parameter
        /// changes and deletions inside an open transaction.
        /// </summary>
        public override bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs, TLinkedList<IndependentTag> pTagHead = null)
        {
            float fDownH = 0;
            bool bModResult = false;
            if (bTopH)
            {
                fDownH = TGsGlobal.States.GraphGroup.GetHeigh(m_UpCoord.x, m_UpCoord.y, iPointNum, cHeighs);
            }
            else
            {
                fDownH = TGsGlobal.States.GraphGroup.GetHeigh(m_DownCoord.x, m_DownCoord.y, iPointNum, cHeighs);
            }

            // Height is sampled at the end being changed, converted to device units and written as
            // that end's level offset.
            if (!(m_ele.Location is LocationCurve))
            {
                if (bTopH)
                {
                    fDownH = TGsGlobal.States.GraphGroup.GetHeigh(m_UpCoord.x, m_UpCoord.y, iPointNum, cHeighs);
                    double dTopZ = 0F;
                    TGsGlobal.States.GraphGroup.UserToDevice(fDownH, ref dTopZ);
                    Parameter pinst = m_ele.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                    if (pinst != null)
                    {
                        pinst.Set((double)dTopZ);
                        bModResult = true;
                    }
                }
                else
                {
                    fDownH = TGsGlobal.States.GraphGroup.GetHeigh(m_DownCoord.x, m_DownCoord.y, iPointNum, cHeighs);
                    double dTopZ = 0F;
                    TGsGlobal.States.GraphGroup.UserToDevice(fDownH, ref dTopZ);
                    Parameter pinst = m_ele.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    if (pinst != null)
                    {
                        pinst.Set((double)dTopZ);
                        bModResult = true;
                    }
                }
            }
            // Only a successful top change updates the stored centre height and the height tag. A
            // tag is created when the new height is nonzero and none exists, and removed when the
            // height falls to 0.001 or below.
            if (bModResult)
            {
                if (bTopH)
                {
                    float fTopH = fDownH;
                    TGsGlobal.States.GraphGroup.WriteCenterHeighToEle(m_ele, fTopH);

                    bool bCreateAll = false;
                    // Without a caller list, all column tags are fetched with the 51 argument and
                    // the list is cleared afterwards. Batch callers should pass their own list so
                    // additions and removals carry over between columns.
                    if (pTagHead == null)
                    {
                        pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 51);
                        bCreateAll = true;
                    }
                    IndependentTag pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, m_ele, null);
                    if (pTag == null)
                    {
                        if (Math.Abs(fTopH) > 0.001)
                        {
                            pTag = AddLoadTag(null, 51);
                            if (pTag != null) pTagHead.AddLast(pTag);
                        }
                    }
                    else
                    {
                        if (Math.Abs(fTopH) <= 0.001)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);
                            pTagHead.Remove(pTag);
                        }
                    }
                    if (bCreateAll)
                    {
                        if (pTagHead != null)
                        {
                            pTagHead.Clear();
                            pTagHead = null;
                        }
                    }
                }
            }
            return bModResult;
        }

        /// <summary>
        /// Moves the column in plan so one side, or its centre, lines up with an axis line found by
        /// FindThroughAxisLine at distance fDist. chPSType picks the side and m_fAngle picks which
        /// face plays that role. Returns whether an axis was found, even when no move was needed.
        /// </summary>
        public override bool PS(SByte chPSType, float fDist)
        {
            bool rst = false;
            Level pLevel = GetEleLevel();
            if (pLevel == null)
            {
                return (rst);
            }
            float fAlf = m_fAngle * 3.1415925F / 180;
            float alfa, xx, yy, cosa, sina;
            cosa = (float)Math.Cos(fAlf);
            sina = (float)Math.Sin(fAlf);
            float x0, y0, xx2, yy2;
            xx2 = yy2 = 0;

            x0 = m_UpCoord.x;
            y0 = m_UpCoord.y;

            float fB, fH;
            fH = fB = 0;
            this.GetBH(ref fB, ref fH);

            // th2 = 45 splits m_fAngle into four sectors centred on 0, 90, 180 and 270; each
            // branch tests them in that order.
            float th = fDist;
            float th2 = 45;
            // Type 1 uses the face on the world −x side. At m_fAngle 0 that is (x0 − b/2, y0) with
            // alfa 90; at m_fAngle 90 it is (x0 − h/2, y0), again with alfa 90.
            if (chPSType == 1)
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 - 0.5F * fB * cosa;
                    yy = y0 - 0.5F * fB * sina;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle;
                    xx = x0 - 0.5F * fH * sina;
                    yy = y0 + 0.5F * fH * cosa;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle - 90;
                    if (alfa < 0)
                    {
                        alfa += 360;
                    }
                    xx = x0 + 0.5F * fB * cosa;
                    yy = y0 + 0.5F * fB * sina;
                }
                else
                {
                    alfa = m_fAngle + 180;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 + 0.5F * fH * sina;
                    yy = y0 - 0.5F * fH * cosa;
                }
            }
            else if (chPSType == 2)
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle;
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else
                {
                    alfa = m_fAngle;
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
            }
            else if (chPSType == 3)
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle - 90;
                    if (alfa < 0)
                    {
                        alfa += 360;
                    }
                    xx = x0 + 0.5F * fB * cosa;
                    yy = y0 + 0.5F * fB * sina;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle + 180;
                    if (alfa < 0)
                    {
                        alfa += 360;
                    }
                    xx = x0 + 0.5F * fH * sina;
                    yy = y0 - 0.5F * fH * cosa;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 - 0.5F * fB * cosa;
                    yy = y0 - 0.5F * fB * sina;
                }
                else
                {
                    alfa = m_fAngle;
                    xx = x0 - 0.5F * fH * sina;
                    yy = y0 + 0.5F * fH * cosa;
                }
            }
            else if (chPSType == 6)
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle + 180;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 + 0.5F * fH * sina;
                    yy = y0 - 0.5F * fH * cosa;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 - 0.5F * fB * cosa;
                    yy = y0 - 0.5F * fB * sina;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle;
                    xx = x0 - 0.5F * fH * sina;
                    yy = y0 + 0.5F * fH * cosa;
                }
                else
                {
                    alfa = m_fAngle - 90;
                    if (alfa < 0)
                    {
                        alfa += 360;
                    }
                    xx = x0 + 0.5F * fB * cosa;
                    yy = y0 + 0.5F * fB * sina;
                }
            }
            else if (chPSType == 5)
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle;
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle;
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
                else
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0;
                    yy = y0;
                    th = 0;
                }
            }
            else
            {
                if (m_fAngle > 360 - th2 || m_fAngle <= th2)
                {
                    alfa = m_fAngle;
                    xx = x0 - 0.5F * fH * sina;
                    yy = y0 + 0.5F * fH * cosa;
                }
                else if (m_fAngle <= 90 + th2)
                {
                    alfa = m_fAngle - 90;
                    if (alfa < 0)
                    {
                        alfa += 360;
                    }
                    xx = x0 + 0.5F * fB * cosa;
                    yy = y0 + 0.5F * fB * sina;
                }
                else if (m_fAngle <= 180 + th2)
                {
                    alfa = m_fAngle + 180;

                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 + 0.5F * fH * sina;
                    yy = y0 - 0.5F * fH * cosa;
                }
                else
                {
                    alfa = m_fAngle + 90;
                    if (alfa >= 360)
                    {
                        alfa -= 360;
                    }
                    xx = x0 - 0.5F * fB * cosa;
                    yy = y0 - 0.5F * fB * sina;
                }
            }
            TGsGlobal.States.GraphGroup.FindThroughAxisLine(this, xx, yy, alfa, th, pLevel, ref rst, ref xx2, ref yy2);
            if (rst)
            {
                // The returned offset is in user units; a shift of 0.001 or less on both axes is
                // skipped, and the move is purely horizontal.
                if (Math.Abs(xx2) > 0.001 || Math.Abs(yy2) > 0.001)
                {
                    double dstpx, dstpy;
                    dstpx = 0;
                    dstpy = 0;
                    double tempz2 = 0;
                    TGsGlobal.States.GraphGroup.UserToDevice(xx2, yy2, ref dstpx, ref dstpy);
                    Autodesk.Revit.DB.XYZ move = new XYZ(dstpx, dstpy, tempz2);
                    Autodesk.Revit.DB.ElementTransformUtils.MoveElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, m_ele.Id, move);
                }
            }

            return rst;
        }

        /// <summary>
        /// Writes sDescribe into the element text parameter named in the array; IsYZ reads the same
        /// parameter back.
        /// </summary>
        public void ModColYZ(string sDescribe)
        {
            string[] sCatchNameArray = { "预制编号" };
            string[] sCatchValueArray = { sDescribe };
            string[] sSecondNameArray = { "" };
            TGsGlobal.States.GraphGroup.ModEleProperty(m_ele, sCatchNameArray, sCatchValueArray, sSecondNameArray);
        }
        /// <summary>
        /// True when that parameter holds a non-empty value; an empty or null result returns false.
        /// </summary>
        public bool IsYZ()
        {
            string sParmeterName = "预制编号",
                   sFind1Value,paramterValue;
            sFind1Value = "";
            paramterValue = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(m_ele, sParmeterName, sFind1Value, ref paramterValue);
            if (paramterValue != null && paramterValue.Length > 0) return true;
            return false;
        }

        /// <summary>
        /// Draws a local axis marker from the mid-height point of the column axis towards the top
        /// point, turned by m_fAngle.
        /// </summary>
        public override void DrawLocCoord()
        {
            float x0, y0, z0, x1, y1, z1;

            x0 = 0.5F * (m_DownCoord.x + m_UpCoord.x);

            y0 = 0.5F * (m_DownCoord.y + m_UpCoord.y);

            z0 = 0.5F * (m_DownCoord.z + m_UpCoord.z);

            x1 = m_UpCoord.x;
            y1 = m_UpCoord.y;
            z1 = m_UpCoord.z;

            TGsGlobal.States.GraphGroup.Draw3DCoord(x0, y0, z0, x1, y1, z1, m_fAngle, 11, true);
        }
        /// <summary>
        /// Returns null, with fDist 0, when (x2, y2) lies outside a square around the top point of
        /// half-side 2 + b + h. For b 0.4 and h 0.6 the half-side is 3.0. Otherwise the search for
        /// a parallel reference on the element is delegated.
        /// </summary>
        public Reference FindRefenceForParallel(float x1, float y1, float x2, float y2,
                                         float cosangle, float sinangle, out float fDist)
        {
            fDist = 0.0f;

            float fS = 2.0f;
            if (x2 < m_UpCoord.x - (fS + m_fB + m_fH)) return null;
            if (x2 > m_UpCoord.x + (fS + m_fB + m_fH)) return null;
            if (y2 < m_UpCoord.y - (fS + m_fB + m_fH)) return null;
            if (y2 > m_UpCoord.y + (fS + m_fB + m_fH)) return null;

            return TGsGlobal.States.GraphGroup.
                FindEleRefenceForParallel(m_ele, x1, y1, x2, y2, cosangle, sinangle, out fDist);
        }
        /// <summary>
        /// Places a precast family instance at the column's top plan point on its level, with its
        /// top aligned to fHeigh above the column top. It returns false only when the type size
        /// cannot be read, and needs an open transaction.
        /// </summary>
        public bool PartPrecast1(bool bDirect, float fSupportWide, float fHeigh, FamilySymbol familySymbol)
        {
            float lfangle = GetEndAngle();
            float tcosa = (float)Math.Cos(lfangle * Math.PI / 180.0);
            float tsina = (float)Math.Sin(lfangle * Math.PI / 180.0);
            float fwidth1, fThick1, fHeigh1;
            fHeigh1 = fThick1 = fwidth1 = 0;
            if (TGsGlobal.States.GraphGroup.GetPreColSize(familySymbol, ref fwidth1, ref fThick1, ref fHeigh1) == false) return false;

            float x0, y0, fbottomZ;
            x0 = m_UpCoord.x;
            y0 = m_UpCoord.y;
            fbottomZ = m_UpCoord.z;

            double fx0, fy0, tzBottomz;
            tzBottomz = fx0 = fy0 = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x0, y0, ref fx0, ref fy0);

            // Bottom height of the new piece: column top plus fHeigh minus the piece height. For
            // example, top 3.0, fHeigh 0.5 and piece 0.8 give 2.7 user units.
            fbottomZ = fbottomZ + fHeigh - fHeigh1;
            TGsGlobal.States.GraphGroup.UserToDevice(fbottomZ, ref tzBottomz);
            XYZ stp = new XYZ(fx0, fy0, 0);
            Level proLevel = GetEleLevel();

            // INSTANCE_ELEVATION_PARAM is relative to the host level, so the level elevation is
            // taken off.
            tzBottomz = tzBottomz - proLevel.Elevation;
            FamilyInstance famy = null;
            // With a movable symbol configured, that symbol is placed and then given
            // familySymbol's parameters and name; otherwise familySymbol is placed directly.
            if (TElePartCol.m_CanMovefamilySymbol == null)//无可移动构件
            {
                famy = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(stp, familySymbol, proLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            }
            else
            {
                famy = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(stp, TElePartCol.m_CanMovefamilySymbol, proLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                TGsGlobal.States.GraphGroup.ModCanMovePrecastBeamParam(familySymbol, famy);//根据构件重新配置可移动构件参数
                TGsGlobal.States.GraphGroup.ModEleProperty(famy, "构件名称", familySymbol.Name, "");
            }
            if (famy != null)
            {
                Autodesk.Revit.DB.Parameter p = famy.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                if (p != null)
                {
                    p.Set(tzBottomz);// 设置标高偏移量
                }
                // Rotation is about a vertical line through the placement point; the degree angle
                // is converted because RotateElement takes radians.
                if (Math.Abs(m_fAngle) > 0.01)
                {
                    XYZ p1 = new XYZ(fx0, fy0, proLevel.Elevation);
                    XYZ p2 = new XYZ(fx0, fy0, proLevel.Elevation + 1);
                    Line axis = Line.CreateBound(p1, p2);
                    
                    Autodesk.Revit.DB.ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, famy.Id, axis, TGsGlobal.dToHudu(m_fAngle));
                }
            }
            return true;
        }
        /// <summary>
        /// Gathers check data for one column: its number, design results from GetColResult, and the
        /// stirrup settings parsed from two text parameters. Nothing is gathered when the number is
        /// empty or CheckThisCol rejects the column.
        /// </summary>
        public void Check(Level pLevel, View pView)
        {
            string colno = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(this.m_ele, "柱编号", "", ref colno);
            if (colno.Length <= 0) return;
            if (!TGsGlobal.States.GraphGroup.CheckThisCol(pLevel, this.m_ele, pView, colno))
                return;

            float As, rho, fCover, fEndSpace;
            fCover = fEndSpace = 0.0F;
            As = rho = 0.0f;
            float sTemp = 0.0f;

            // sTemp receives every result slot that this check does not keep separately.
            TGsGlobal.States.GraphGroup.GetColResult(pLevel, colno, ref sTemp, ref sTemp, ref sTemp, ref sTemp, ref sTemp,
                ref As, ref rho, ref fCover, ref fEndSpace, ref sTemp);

            float fErrAs, fErrTime, fErrQvNo, fErrLamda, fErrHp, fErrRho, fErrMToa, fErrHorSpace, fErrTopDistance, fErrBottomDistance;
            fErrAs = fErrTime = fErrQvNo = fErrLamda = fErrHp = fErrRho =
            fErrMToa = fErrHorSpace = fErrTopDistance = fErrBottomDistance = TGsGlobal.WStates.fErr;

            SByte tpLength, thLength;
            string ss;
            Int16 tpResult = 0;
            TCell tp;
            TCell hp = null;
            tp = null;
            ss = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(this.m_ele, "柱箍筋", "", ref ss);
            // The stirrup type defaults to 2 and is replaced only when the parsed first cell has
            // type 9; SizeToStates then loads its values into the shared Density settings, which
            // are read back here.
            tpLength = 2;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(ss, ref tp, ref hp, ref tpResult))
            {
                if (tp != null && tp.GetCellType() == 9)
                {
                    tp.SizeToStates();
                    float f = TGsGlobal.WStates.Parameter.Density.diameter;
                    Int16 xx = TGsGlobal.WStates.Parameter.Density.interval;
                    tpLength = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            hp = null;
            tp = null;
            ss = "";
            TGsGlobal.States.GraphGroup.GetValueFromString(this.m_ele, "柱核心区箍筋", "", ref ss);
            thLength = 2;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(ss, ref tp, ref hp, ref tpResult))
            {
                if (tp != null && tp.GetCellType() == 9)
                {
                    tp.SizeToStates();
                    float f = TGsGlobal.WStates.Parameter.Density.diameter;
                    Int16 xx = TGsGlobal.WStates.Parameter.Density.interval;
                    thLength = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Looks up GetFy results for the general column value and for both stirrup types found
            // above.
            GBMU BMU = TGsGlobal.WStates.GraphGroup.GetFy(TGsGlobal.WStates.GeneralInform.coldensity);
            GBMU HBMU = TGsGlobal.WStates.GraphGroup.GetFy(tpLength);
            GBMU COREBMU = TGsGlobal.WStates.GraphGroup.GetFy(thLength);
            return;
        }
    }
}
