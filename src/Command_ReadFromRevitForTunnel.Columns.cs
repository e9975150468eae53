/*
 * Converts Revit column instances into section records for CssCadInterface. AddGsColumn walks a
 * collector and keeps family instances whose family and type GetSymbolsListIndex can find. For
 * each one it reads the base and top levels and offsets, then checks the column top against the Z
 * range of the current standard layer, taken from m_LayerInfo. Members that pass are sent through
 * CssCadInterface.SetGSData as a column or as a three-dimensional bar. Their section sizes come
 * from m_ColGsSectData, scaled by 0.001, and are written into the one GSIOParam that is passed by
 * ref and reused for every element. GetTopLayerZOfSameStdLayer supplies the upper bound for the
 * bar path, and GetWallTopFloorThick looks up the bottom elevation of a floor near a given point
 * on a layer.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        #region 相关方法
        /// <summary>
        /// 求墙的上表面Z时，墙侧面到顶部Z最小差值为12.7mm以下的，求出到顶部的偏移值
        /// </summary>
        /// <param name="wallTopPoint">墙最高处的那个面圆弧上的某一点</param>
        /// <param name="levelIndex">在哪一个标准层</param>
        private float GetWallTopFloorThick(XYZ wallTopPoint, int levelIndex)
        {
            //求包围盒
            double boxOffSet = 0.9842519685039369;   //0.98425199
            // The outline is a cube centred on wallTopPoint with half-side boxOffSet in Revit
            // internal units. Each axis is shifted by the same amount in both directions, so ptMin
            // stays below ptMax on every axis.
            XYZ ptMin = new XYZ(wallTopPoint.X - boxOffSet, wallTopPoint.Y - boxOffSet, wallTopPoint.Z - boxOffSet);
            XYZ ptMax = new XYZ(wallTopPoint.X + boxOffSet, wallTopPoint.Y + boxOffSet, wallTopPoint.Z + boxOffSet);

            // BoundingBoxIntersectsFilter tests bounding boxes only, so a floor whose box overlaps
            // the cube is counted even if its real geometry does not reach the point.
            BoundingBoxIntersectsFilter boxFilter = new BoundingBoxIntersectsFilter(new Outline(ptMin, ptMax));
            // Only Floor elements are collected, then narrowed to those JudgeInLayer accepts for
            // levelIndex. The Where is deferred, so the Count and ElementAt below each enumerate
            // it again.
            var tempFloor = (new FilteredElementCollector(m_Doc).OfClass(typeof(Floor)).WherePasses(boxFilter).ToElements()).Where(element => JudgeInLayer(element, levelIndex));
            if (tempFloor.Count() >= 1)
            {
                // When several floors match, the first in collector order is used. Its
                // STRUCTURAL_ELEVATION_AT_BOTTOM value is converted by Utils.FeetTom and narrowed
                // to float.
                return (float)Utils.FeetTom(tempFloor.ElementAt(0).get_Parameter(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM).AsDouble());
            }
            else
            {
                // A result of 0 therefore stands both for no matching floor on the layer and for a
                // floor whose bottom sits at elevation 0.
                return 0f;
            }
        }

        /// <summary>
        /// 返回相同标准层的上一标高
        /// </summary>
        /// <param name="iStdLayerId">当前标准层号</param>
        public float GetTopLayerZOfSameStdLayer(int iStdLayerId)
        {
            float fTopStoryZ = 0f;
            // id starts equal to the input so that the equality test after the loop can tell when
            // no checked layer was found.
            int id = iStdLayerId;
            // Only layers above iStdLayerId, up to m_FloorNum - 1, are scanned, and the scan stops
            // at the first with bChecked set. For the last layer the loop body never runs.
            for (int i = iStdLayerId + 1; i < m_FloorNum; i++)
            {
                if (m_LayerInfo[i].bChecked)
                {
                    id = i;
                    break;
                }
            }
            // Example: iStdLayerId 2, m_FloorNum 5, layer 3 unchecked and layer 4 checked with
            // fLayerZ 12000 gives id 4 and a result of 12. If neither layer is checked, id stays
            // 2.
            if (id == iStdLayerId)
            {  //为同一层
                // With no checked layer above, 100000 is returned as a very high bound. The test
                // levelOffset2 - fTopStoryZ2 <= 0.5 in AddGsColumn then passes for any realistic
                // column top.
                fTopStoryZ = 100000f;
            }
            else
            {
                // fLayerZ is scaled by 0.001, the same factor AddGsColumn applies to fLayerZ when
                // it builds its own story bounds.
                fTopStoryZ = m_LayerInfo[id].fLayerZ * 0.001f;
            }
            return fTopStoryZ;
        }
        #endregion

        #region 写柱
        /// <summary>
        /// 添加柱
        /// </summary>
        /// <param name="collectorCol"> 柱收集器</param>
        /// <param name="GSIOParam">写柱的数据结构</param>
        /// <param name="iStdLayerId">标准层号</param>
        public void AddGsColumn(FilteredElementCollector collectorCol, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            // Each element is handled on its own, and the locals below are reset on every pass. An
            // element that fails any test is skipped by a continue or by falling past the null and
            // index checks, and nothing is written for it.
            foreach (Element element in collectorCol)
            {
                // levelOffset and levelOffset2 become the bottom and top elevations (level
                // elevation plus offset, converted by Utils.FeetTom). fTopStoryZ and fBottomStoryZ
                // bound the current standard layer on the same scale.
                float levelOffset = 0;
                float levelOffset2 = 0f;
                float fTopStoryZ = 0f;
                float fBottomStoryZ = 0;
                //1为竖直柱，2为斜柱
                int columnJugeValue = 1;
                //1写柱，2写三维杆
                int wallValue = 1;

                // Only FamilyInstance elements carry the Symbol and Location data read below; any
                // other element in the collector is ignored.
                FamilyInstance familyIns = element as FamilyInstance;
                if (familyIns != null)
                {
                    //建立一个XYZ点，放置局部坐标系原点在世界坐标系下的坐标
                    XYZ xyz = XYZ.Zero;
                    // twoEndPoint becomes the second end of the member: the curve's end for a
                    // curve-located instance, or the insertion point's XY with Z 0 for a
                    // point-located one.
                    XYZ twoEndPoint = XYZ.Zero;
                    Level topLevel;
                    Level bottomLevel;
                    bottomLevel = topLevel = null;

                    //在选择的内容下，检测图元构件是不是一个标准柱（如果是标准柱，那么所属的物理类即是一个单点--LocationPoint）
                    LocationPoint lp = element.Location as LocationPoint;
                    //在选择的内容下，检测图元构件是不是一个结构柱或者是斜柱或者是结构框架（如果是结构柱或是斜柱或是结构框架，则返回的物理类应该是一个线路--LocationCurve）
                    LocationCurve localCurve = element.Location as LocationCurve;

                    // GetSymbolsListIndex maps family name and type name to an index into
                    // m_ColGsSectData. A result of -1 means the type is not listed, and the
                    // element is skipped.
                    int sectType = GetSymbolsListIndex(familyIns.Symbol.Family.Name, familyIns.Symbol.Name);
                    if (sectType != -1)
                    {
                        //获得柱的底标高
                        Parameter baseLevelPara = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                        //获得柱的底偏移
                        Parameter baseOffSetPara = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                        //获得柱的顶标高
                        Parameter topLevelPara = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                        //get the value of the topLevelOffSet
                        Parameter topOffSetPara = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                        //get the rotate angle about the z axis of the column
                        Parameter zRotAnglePara = element.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);

                        //get the bottomOffSet and topOffSet
                        if (baseLevelPara != null && baseOffSetPara != null && topOffSetPara != null)
                        {
                            // The level parameters hold element ids, which are resolved to Level
                            // objects so that their Elevation can be read.
                            topLevel = m_Doc.GetElement(topLevelPara.AsElementId()) as Level;
                            bottomLevel = m_Doc.GetElement(baseLevelPara.AsElementId()) as Level;
                            //单位换算
                            //levelOffset就是柱底标高
                            levelOffset = (float)Utils.FeetTom(bottomLevel.Elevation);
                            // Example: a base level at 3.0 with a base offset of 0.2, both after
                            // conversion, gives levelOffset 3.2. levelOffset2 is built the same
                            // way from the top level and top offset.
                            levelOffset += (float)Utils.FeetTom(baseOffSetPara.AsDouble());
                            //levelOffset2就是柱顶标高
                            levelOffset2 = (float)Utils.FeetTom(topLevel.Elevation);
                            levelOffset2 += (float)Utils.FeetTom(topOffSetPara.AsDouble());

                            // The last standard layer has no next entry in m_LayerInfo, so its top
                            // is its own Z scaled by 0.001 plus fLayerHeight. Any other layer uses
                            // the next layer's Z, which keeps the index in range.
                            if (iStdLayerId == m_FloorNum - 1)
                            {
                                fTopStoryZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f + m_LayerInfo[iStdLayerId].fLayerHeight;
                            }
                            else
                            {
                                fTopStoryZ = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;
                            }
                            // Example: fLayerZ 3000 for this layer and 6000 for the next gives
                            // fBottomStoryZ 3 and fTopStoryZ 6.
                            fBottomStoryZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;
                            //柱顶距本层顶的偏心值
                            float columnBPOffSetValue = (float)Utils.FeetTom(topLevel.Elevation);
                            columnBPOffSetValue += (float)Utils.FeetTom(topOffSetPara.AsDouble());
                            // columnBPOffSetValue works out to levelOffset2 - fTopStoryZ and is
                            // negative when the column top is below the story top. Example: top
                            // 5.2 with fTopStoryZ 6 gives -0.8.
                            columnBPOffSetValue -= fTopStoryZ;

                            if (lp != null)
                            {
                                //输入获得柱子的坐标
                                xyz = lp.Point;
                                // A point-located instance is always treated as vertical, with its
                                // second end straight below the insertion point at Z 0.
                                twoEndPoint = new XYZ(xyz.X, xyz.Y, 0d); ; //得到点
                                columnJugeValue = 1;
                            }
                            if (localCurve != null)
                            {
                                //输入左图柱位置
                                xyz = localCurve.Curve.GetEndPoint(0);
                                //输入右图柱位置
                                twoEndPoint = localCurve.Curve.GetEndPoint(1);
                                // The member counts as vertical when the ends differ in X by at
                                // most 0.1 and in Y by between -0.1 and _offset, in Revit internal
                                // units. Example: ends whose X values differ by 1.0 mark the
                                // member slanted whatever their Y values.
                                if (xyz.X - twoEndPoint.X <= 0.1 && xyz.X - twoEndPoint.X >= -0.1 && xyz.Y - twoEndPoint.Y <= _offset && xyz.Y - twoEndPoint.Y >= -0.1)   //竖直方向
                                {
                                    columnJugeValue = 1;
                                }
                                else
                                {
                                    columnJugeValue = 2;
                                }

                            }

                            // isColumn chooses between the column path and the bar path below. It
                            // stays false unless every column test passes.
                            bool isColumn = false;
                            // The column path needs a vertical member whose base and top levels
                            // differ in elevation. A slanted member, or one whose two levels share
                            // an elevation, goes straight to the bar path.
                            if (columnJugeValue == 1 && bottomLevel.Elevation != topLevel.Elevation)
                            {
                                // Section sizes are scaled by 0.001 before being compared with
                                // 0.35. A section wider or deeper than that qualifies, and so does
                                // any section whose top is less than 0.5 below the story top.
                                // Example: a 300 by 300 section with columnBPOffSetValue -0.8
                                // fails all three tests and goes to the bar path.
                                if (m_ColGsSectData[sectType].fB * 0.001f > 0.35f || m_ColGsSectData[sectType].fH * 0.001f > 0.35f
                                    || columnBPOffSetValue > -0.5f)
                                {
                                    // The column top must be at least 0.5 above the layer bottom
                                    // and at most 0.5 above the layer top. Example: with
                                    // fBottomStoryZ 3 and fTopStoryZ 6, a top at 6.3 passes and a
                                    // top at 3.2 fails.
                                    if (levelOffset2 - fBottomStoryZ >= 0.5f && levelOffset2 - fTopStoryZ <= 0.5f)
                                    {
                                        wallValue = 1;
                                        isColumn = true;
                                    }
                                    else
                                    {
                                        // A member that passed the size test but whose top lies
                                        // outside this band is dropped without trying the bar
                                        // path.
                                        continue;
                                    }
                                }
                            }
                            // The bar path bounds the top by the next checked standard layer
                            // instead of the next layer. When the layers between are unchecked, a
                            // member may therefore reach several layers up.
                            if (!isColumn)
                            {
                                float fTopStoryZ2 = GetTopLayerZOfSameStdLayer(iStdLayerId);
                                // This is the same 0.5 band but uses fTopStoryZ2. When no checked
                                // layer lies above, fTopStoryZ2 is 100000, so only the lower bound
                                // can reject the member.
                                if (levelOffset2 - fBottomStoryZ >= 0.5f && levelOffset2 - fTopStoryZ2 <= 0.5f)
                                {
                                    // wallValue 2 later adds 90 to a general section's angle, and
                                    // for section types 0 and 1 it sends the record as a bar.
                                    wallValue = 2;
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            // Section type 17 is never written. Types 18 and 19 fill the TColumn
                            // and XColumn records, and every other type fills GSIOParam.Column.
                            // The type checks after that block match neither 18 nor 19, so nothing
                            // more is sent for those two.
                            if (m_ColGsSectData[sectType].chSectType != 17)
                            {
                                //T形柱
                                if (m_ColGsSectData[sectType].chSectType == 18)
                                {
                                    // The T-shaped record holds only the first end's XY. Its z is
                                    // the offset of the column top from the story top, not an
                                    // absolute elevation.
                                    GSIOParam.TColumn.x = (float)Utils.FeetTom(xyz.X);
                                    GSIOParam.TColumn.y = (float)Utils.FeetTom(xyz.Y);
                                    GSIOParam.TColumn.z = columnBPOffSetValue;
                                    if (zRotAnglePara != null)
                                    {
                                        // The instance's own rotation parameter takes precedence
                                        // over the section's stored angle. Either value is
                                        // converted by Utils.huDuToDu and negated.
                                        GSIOParam.TColumn.fAngle = -((float)Utils.huDuToDu(zRotAnglePara.AsDouble()));
                                    }
                                    else
                                    {
                                        GSIOParam.TColumn.fAngle = -((float)Utils.huDuToDu(m_ColGsSectData[sectType].fAngle));
                                    }
                                    // Sizes are scaled by 0.001; for this shape fF feeds B1 and fD
                                    // feeds H1.
                                    GSIOParam.TColumn.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.TColumn.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.TColumn.B1 = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.TColumn.H1 = m_ColGsSectData[sectType].fD * 0.001f;
                                    // Sent under the label T形柱. GSIOParam.Column is left untouched
                                    // on this branch.
                                    CssCadInterface.SetGSData("T形柱", ref GSIOParam);
                                }
                                //十形柱
                                else if (m_ColGsSectData[sectType].chSectType == 19)
                                {
                                    // The cross-shaped record uses the same position, z and angle
                                    // rules as the T-shaped one.
                                    GSIOParam.XColumn.x = (float)Utils.FeetTom(xyz.X);
                                    GSIOParam.XColumn.y = (float)Utils.FeetTom(xyz.Y);
                                    GSIOParam.XColumn.z = columnBPOffSetValue;
                                    if (zRotAnglePara != null)
                                    {
                                        GSIOParam.XColumn.fAngle = -((float)Utils.huDuToDu(zRotAnglePara.AsDouble()));
                                    }
                                    else
                                    {
                                        GSIOParam.XColumn.fAngle = -((float)Utils.huDuToDu(m_ColGsSectData[sectType].fAngle));
                                    }
                                    GSIOParam.XColumn.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.XColumn.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.XColumn.B1 = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.XColumn.T2 = m_ColGsSectData[sectType].fF * 0.001f;
                                    // H1 adds three section sizes and T1 subtracts two from H.
                                    // Example: fB 400, fD 200 and fF 100 give H1 0.7; fH 600, fT
                                    // 200 and fU 100 give T1 0.3.
                                    GSIOParam.XColumn.H1 = m_ColGsSectData[sectType].fB * 0.001f + m_ColGsSectData[sectType].fD * 0.001f + m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.XColumn.T1 = m_ColGsSectData[sectType].fH * 0.001f - m_ColGsSectData[sectType].fT * 0.001f - m_ColGsSectData[sectType].fU * 0.001f;
                                    CssCadInterface.SetGSData("十形柱", ref GSIOParam);
                                }
                                else
                                {
                                    // Both end points are written, with Z values taken relative to
                                    // fTopStoryZ so the current layer top is 0. fTopStoryZ is used
                                    // even on the bar path. Example: bottom 3, top 6 and
                                    // fTopStoryZ 6 give z1 -3 and z2 0. A type outside 0 to 16
                                    // fills these fields but matches none of the later checks, so
                                    // no SetGSData call follows for it.
                                    GSIOParam.Column.x1 = (float)Utils.FeetTom(xyz.X);
                                    GSIOParam.Column.y1 = (float)Utils.FeetTom(xyz.Y);
                                    GSIOParam.Column.z1 = (levelOffset - fTopStoryZ);
                                    GSIOParam.Column.x2 = (float)Utils.FeetTom(twoEndPoint.X);
                                    GSIOParam.Column.y2 = (float)Utils.FeetTom(twoEndPoint.Y);
                                    GSIOParam.Column.z2 = (levelOffset2 - fTopStoryZ);

                                    //如果是柱子，应该有旋转角度，则存收值
                                    if (zRotAnglePara != null)
                                    {
                                        //如果是柱子
                                        GSIOParam.Column.fAngle = -((float)Utils.huDuToDu(zRotAnglePara.AsDouble()));
                                    }
                                    else
                                    {
                                        //否则则获得数据截面数据中的角度
                                        GSIOParam.Column.fAngle = -((float)Utils.huDuToDu(m_ColGsSectData[sectType].fAngle));
                                    }
                                    // The extra 90 is added after negation and only on the bar
                                    // path. Example: a converted angle of 30 becomes -30 + 90 =
                                    // 60.
                                    if (wallValue == 2)  //说明角度偏转 90度
                                    {
                                        GSIOParam.Column.fAngle += 90;
                                    }
                                }
                                // Type 0 has no usable sizes, so a fixed 0.3 by 0.3 section is
                                // sent and labelled as type 1. Because 0 matches none of the later
                                // checks, this is its only write.
                                if (m_ColGsSectData[sectType].chSectType == 0)
                                {
                                    GSIOParam.Column.B = 0.3f;
                                    GSIOParam.Column.H = 0.3f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 1;
                                    // For types 0 and 1 the label follows wallValue: 柱 for the
                                    // column path and 三维杆 for the bar path.
                                    if (wallValue == 1)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else if (wallValue == 2)
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                //通过columnSectData来赋值构件
                                if (m_ColGsSectData[sectType].chSectType == 1)
                                {
                                    // Type 1 takes only B and H from the section data and zeroes
                                    // the other eight size fields. Every type branch assigns all
                                    // ten size fields and chSectType, so sizes left in the shared
                                    // GSIOParam by an earlier element do not carry into this one.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 1;
                                    // Same wallValue-based labelling as for type 0.
                                    if (wallValue == 1)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else if (wallValue == 2)
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 2)
                                {
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 2;
                                    //单点定位的是柱，否则存为三维杆
                                    if (lp != null)
                                    {
                                        // From type 2 onward the label depends on how the instance
                                        // is located, not on wallValue. Point-located instances go
                                        // out as 柱 and curve-located ones as 三维杆, even when the
                                        // column path was taken.
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                //矩形
                                else if (m_ColGsSectData[sectType].chSectType == 3)
                                {
                                    // Type 3 keeps only B; H and every other size are zeroed.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = 0f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 3;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 4)//椭圆形
                                {
                                    // Type 4 keeps B and H and zeroes the rest.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 4;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 5)//圆圆
                                {
                                    // Types 5, 6, 7, 9, 13 and 14 copy the same six sizes B, H, U,
                                    // T, D and F from the section data, each scaled by 0.001, and
                                    // zero the four fields ending in 1.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 5;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 6)//椭圆椭圆
                                {
                                    // Same six sizes as type 5; only the type code sent differs.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 6;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 7)//异形的
                                {
                                    // Same six sizes as type 5, sent as type 7.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 7;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }//上下异形截面混凝土柱，上下对称 
                                else if (m_ColGsSectData[sectType].chSectType == 8)
                                {
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    // H here is half the difference of the two section sizes.
                                    // Example: fB 600 and fH 400 give B 0.6 and H 0.5 × (0.6 -
                                    // 0.4) = 0.1.
                                    GSIOParam.Column.H = 0.5f * (m_ColGsSectData[sectType].fB * 0.001f - m_ColGsSectData[sectType].fH * 0.001f);
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 8;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }//形同扭曲的混凝土柱
                                else if (m_ColGsSectData[sectType].chSectType == 9)//椭圆与正多边形
                                {
                                    // Same six sizes as type 5, sent as type 9.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 9;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 10)//圆形与正四边形
                                {
                                    // Types 10 and 11 send B, H, T and F and zero U and D.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 10;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 11)//圆形与多边形
                                {
                                    // Same four sizes as type 10, sent as type 11.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 11;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                                else if (m_ColGsSectData[sectType].chSectType == 12)//同带扭曲的暗柱形状
                                {
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    // Same derived H as type 8. Example: fB 800 and fH 500 give
                                    // 0.5 × (0.8 - 0.5) = 0.15.
                                    GSIOParam.Column.H = 0.5f * (m_ColGsSectData[sectType].fB * 0.001f - m_ColGsSectData[sectType].fH * 0.001f);
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = 0f;
                                    GSIOParam.Column.D = 0f;
                                    GSIOParam.Column.F = 0f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 12;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }//椭圆与多条弧线的
                                else if (m_ColGsSectData[sectType].chSectType == 13)
                                {
                                    // Same six sizes as type 5, sent as type 13.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 13;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }//椭圆- 多条弧线
                                else if (m_ColGsSectData[sectType].chSectType == 14)
                                {
                                    // Same six sizes as type 5, sent as type 14.
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 14;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }// 多条弧线与多条弧线
                                else if (m_ColGsSectData[sectType].chSectType == 15)
                                {
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = m_ColGsSectData[sectType].fU * 0.001f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = m_ColGsSectData[sectType].fD * 0.001f;
                                    GSIOParam.Column.F = m_ColGsSectData[sectType].fF * 0.001f;
                                    // Type 15 is the only branch that fills U1, T1, D1 and F1 from
                                    // the section data instead of zeroing them.
                                    GSIOParam.Column.U1 = m_ColGsSectData[sectType].fU1 * 0.001f;
                                    GSIOParam.Column.T1 = m_ColGsSectData[sectType].fT1 * 0.001f;
                                    GSIOParam.Column.D1 = m_ColGsSectData[sectType].fD1 * 0.001f;
                                    GSIOParam.Column.F1 = m_ColGsSectData[sectType].fF1 * 0.001f;
                                    GSIOParam.Column.chSectType = 15;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }//矩形与异形的混和截面
                                else if (m_ColGsSectData[sectType].chSectType == 16)
                                {
                                    GSIOParam.Column.B = m_ColGsSectData[sectType].fB * 0.001f;
                                    GSIOParam.Column.H = m_ColGsSectData[sectType].fH * 0.001f;
                                    GSIOParam.Column.U = 0f;
                                    GSIOParam.Column.T = m_ColGsSectData[sectType].fT * 0.001f;
                                    GSIOParam.Column.D = 0f;
                                    // F is half of T minus U, while U and D are zeroed. Example:
                                    // fT 500 and fU 300 give T 0.5 and F 0.5 × (0.5 - 0.3) = 0.1.
                                    GSIOParam.Column.F = 0.5f * (m_ColGsSectData[sectType].fT * 0.001f - m_ColGsSectData[sectType].fU * 0.001f);
                                    GSIOParam.Column.U1 = 0f;
                                    GSIOParam.Column.T1 = 0f;
                                    GSIOParam.Column.D1 = 0f;
                                    GSIOParam.Column.F1 = 0f;
                                    GSIOParam.Column.chSectType = 16;
                                    if (lp != null)
                                    {
                                        CssCadInterface.SetGSData("柱", ref GSIOParam);
                                    }
                                    else
                                    {
                                        CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
