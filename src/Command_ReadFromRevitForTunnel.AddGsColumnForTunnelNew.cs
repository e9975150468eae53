/*
 * Reads the column family instances that JudgeInLayer places in one standard layer and sends each
 * one, through the shared ref GSIOParam, to CssCadInterface.SetGSData. For each instance it looks
 * up a section index, reads the base and top level parameters and their offsets, and works out
 * layer heights from m_LayerInfo. It then turns either a point location or a near-vertical curve
 * location into two end points. Small columns lying well below the layer are dropped. The
 * remaining end points are shifted by either the layer top or the layer's own elevation before
 * sending, and GSIOParam.Column is overwritten for each column.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        //添加柱构件,参数见AddStandardLayers，仅为隧道模型测试使用
        public void AddGsColumnForTunnelNew(FilteredElementCollector collectorCol, ref CssCadInterface.CGSIOParam GSIOParam, int iStdLayerId)
        {
            // The query is lazy, so JudgeInLayer runs per element as the foreach below walks it.
            var collectorColumn = from element in collectorCol where JudgeInLayer(element, iStdLayerId) == true select element;//柱收集器初始化
            foreach (Element ele in collectorColumn)
            {
                // Reset for every element; iLocFlag starts at 1, so an element with neither a
                // point nor a curve location keeps flag 1 with both points at the origin.
                float layerZ = 0.0f, layerEndZ = 0.0f, layerStdTopZ= 0.0f, layerStdBottomZ = 0.0f; int iLocFlag = 1;
                FamilyInstance column = ele as FamilyInstance;
                if (column != null)
                {
                    //初始化各个参数
                    XYZ point1 = XYZ.Zero;
                    XYZ point2 = XYZ.Zero;
                    Level baseLevel = null;
                    Level topLevel = null;
                    
                    //获取位置信息
                    LocationPoint location0 = ele.Location as LocationPoint;
                    LocationCurve L = ele.Location as LocationCurve;

                    // A result of -1 means the family and type pair was not found, and the element
                    // is skipped without output.
                    int iTypeIndex = GetSymbolsListIndex(column.Symbol.Family.Name, column.Symbol.Name);//族列表的 index，用来获取线刚数据
                    if (iTypeIndex != -1)
                    {
                        Parameter bsLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM); //获取构件的底层信息
                        Parameter bsLevelOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM); //获取构件的底层偏移信息
                        Parameter topLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM); //获取构件的顶层信息
                        Parameter topLevelOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM); //获取构件的顶层偏移信息
                        // Elements lacking the base level, base offset or top offset parameter are
                        // skipped.
                        if (bsLevelParam != null && bsLevelOffsetParam != null && topLevelOffsetParam != null)
                        {
                            // topLevel holds the level referenced by the base level parameter and
                            // baseLevel the one referenced by the top level parameter, and the
                            // rest of the method uses them under these names.
                            topLevel = m_Doc.GetElement(bsLevelParam.AsElementId()) as Level;
                            baseLevel = m_Doc.GetElement(topLevelParam.AsElementId()) as Level;
                            layerStdBottomZ = (float)Utils.FeetTom(topLevel.Elevation) + (float)Utils.FeetTom(bsLevelOffsetParam.AsDouble());

                            // For the last layer the top is its own elevation plus its height,
                            // e.g. fLayerZ 3000 and fLayerHeight 3 give 6; otherwise it is the
                            // next layer's elevation, e.g. 6000 gives 6.0.
                            if (iStdLayerId == m_FloorNum - 1)
                                layerStdTopZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f + m_LayerInfo[iStdLayerId].fLayerHeight;
                            else
                                layerStdTopZ = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;


                            layerEndZ = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;
                            // layerZ is the column's bottom, from topLevel plus base offset,
                            // measured from layerStdTopZ, so a negative value means the bottom
                            // lies below that top.
                            layerZ = (float)Utils.FeetTom(topLevel.Elevation) + (float)Utils.FeetTom(bsLevelOffsetParam.AsDouble()) - layerStdTopZ;
                            var z2 = Utils.FeetTom(baseLevel.Elevation); var h = Utils.FeetTom(topLevelOffsetParam.AsDouble());

                            // The level elevation is passed in raw Revit units, while the other
                            // three values have been converted or scaled.
                            bool IsEight = ColumnIsEight(m_LayerInfo[iStdLayerId].fLayerHeight, topLevel.Elevation, layerStdTopZ, z2 + h);//判断是否为八层结构

                            if (location0 != null)//针对点集合
                            {
                                point1 = location0.Point;
                                // Z values are set in Revit units here and converted only when
                                // written to GSIOParam.
                                point1 = new XYZ(point1.X, point1.Y, baseLevel.Elevation + topLevelOffsetParam.AsDouble());
                                point2 = new XYZ(point1.X, point1.Y, topLevel.Elevation + bsLevelOffsetParam.AsDouble());
                                iLocFlag = 1;
                            }
                            if (L != null)//针对线集合
                            {
                                point1 = L.Curve.GetEndPoint(0);
                                point2 = L.Curve.GetEndPoint(1);

                                // A curve whose ends differ in X or Y by more than _offset gets
                                // flag 2 and is never sent, since only flag 1 is processed;
                                // endpoints (0,0,0) and (0,0,10) stay at flag 1.
                                if ((point1.X - point2.X) > _offset || (point1.X - point2.X) < -_offset || (point1.Y - point2.Y) > _offset || (point1.Y - point2.Y) < -_offset)//去除收集的线坐标范围模型
                                    iLocFlag = 2;
                                else
                                    iLocFlag = 1;
                            }
                            if (iLocFlag == 1) 
                            {
                                if (topLevel.Elevation != baseLevel.Elevation)//判定构件是否为伸长构件
                                {
                                    // Example: a 300 by 300 section gives 0.3 on both sides, and
                                    // with layerZ of -1.0 the column is skipped.
                                    if ((m_ColGsSectData[iTypeIndex].fB* 0.001f <= 0.35f) && (m_ColGsSectData[iTypeIndex].fH * 0.001f <= 0.35f) && (layerZ <= -0.5f))//排除构件
                                        continue;

                                }

                                float ZOfLinkEXstandardLayer = GetTopLayerZOfSameStdLayer(iStdLayerId);
                                // Because of operator precedence, this branch runs when IsEight is
                                // false, or when the bottom is at least 0.5 above layerEndZ and no
                                // more than 0.5 above layerStdTopZ.
                                if (!IsEight||(layerStdBottomZ - layerEndZ >= 0.5f) && (layerStdBottomZ - layerStdTopZ <= 0.5f))
                                {
                                    //正常三层，碰到有些构件可能会延伸到标准层下软件会认为是一个基础构件被读取至标准层，需要施工软件手动删去
                                        GSIOParam.Column.x1 = (float)Utils.FeetTom(point1.X);
                                        GSIOParam.Column.y1 = (float)Utils.FeetTom(point1.Y);
                                        // In this branch heights are measured from the layer top.
                                        GSIOParam.Column.z1 = (float)Utils.FeetTom(point1.Z) - layerStdTopZ;
                                        
                                        GSIOParam.Column.x2 = (float)Utils.FeetTom(point2.X);
                                        GSIOParam.Column.y2 = (float)Utils.FeetTom(point2.Y);
                                        GSIOParam.Column.z2 = (float)Utils.FeetTom(point2.Z) - layerStdTopZ;
                                        GSIOParam.Column.fAngle = 0.0f;
                                        GSIOParam.Column.chSectType = 1;//注意！此处为了测试将类型改为矩形！！！！！

                                        // The output section is fixed at 0.4 by 0.4, whatever
                                        // m_ColGsSectData holds for iTypeIndex.
                                        GSIOParam.Column.B = 400f * 0.001f;
                                        GSIOParam.Column.H = 400f * 0.001f;
                                        GSIOParam.Column.U = 0.0f;
                                        GSIOParam.Column.T = 0.0f;
                                        GSIOParam.Column.D = 0.0f;
                                        GSIOParam.Column.F = 0.0f;
                                        GSIOParam.Column.U1 = 0.0f;
                                        GSIOParam.Column.T1 = 0.0f;
                                        GSIOParam.Column.D1 = 0.0f;
                                        GSIOParam.Column.F1 = 0.0f;
                                       
                                        // An integer value of 1 in the named parameter selects the
                                        // anchor data category; a missing parameter or any other
                                        // value sends it as a column.
                                        if (ele.LookupParameter("锚杆和桩")!=null&& ele.LookupParameter("锚杆和桩").AsInteger()==1)
                                        {
                                            CssCadInterface.SetGSData("锚杆带下标高", ref GSIOParam);
                                        }
                                        else
                                        {
                                            CssCadInterface.SetGSData("柱带下标高", ref GSIOParam);
                                        }
                                }
                                else
                                {
                                    //有特殊情况的时候比如基础可能会延伸到底层也会在最后被判定为标准层，我们需要复制该模型(如果复制，就可以说明是数据＋线)
                                        GSIOParam.Column.x1 = (float)Utils.FeetTom(point1.X);
                                        GSIOParam.Column.y1 = (float)Utils.FeetTom(point1.Y);
                                        // Here heights are measured from the layer's own elevation
                                        // instead of the layer top, so the same column lands lower
                                        // than in the first branch.
                                        GSIOParam.Column.z1 = (float)Utils.FeetTom(point1.Z) - layerEndZ;

                                        GSIOParam.Column.x2 = (float)Utils.FeetTom(point2.X);
                                        GSIOParam.Column.y2 = (float)Utils.FeetTom(point2.Y);
                                        GSIOParam.Column.z2 = (float)Utils.FeetTom(point2.Z) - layerEndZ;

                                        GSIOParam.Column.fAngle = 0.0f;
                                        GSIOParam.Column.chSectType = 1;//注意！此处为了测试将类型改为矩形！！！！！
                                        GSIOParam.Column.B = 400f * 0.001f;
                                        GSIOParam.Column.H = 400f * 0.001f;
                                        GSIOParam.Column.U = 0.0f;
                                        GSIOParam.Column.T = 0.0f;
                                        GSIOParam.Column.D = 0.0f;
                                        GSIOParam.Column.F = 0.0f;
                                        GSIOParam.Column.U1 = 0.0f;
                                        GSIOParam.Column.T1 = 0.0f;
                                        GSIOParam.Column.D1 = 0.0f;
                                        GSIOParam.Column.F1 = 0.0f;

                                        if (ele.LookupParameter("锚杆和桩") != null && ele.LookupParameter("锚杆和桩").AsInteger() == 1)
                                        {
                                            CssCadInterface.SetGSData("锚杆带下标高", ref GSIOParam);
                                        }
                                        else
                                        {
                                            CssCadInterface.SetGSData("柱带下标高", ref GSIOParam);
                                        }
                                }

                            }
                        }

                    }
                    }
            }
        }

        private void GetLocationInformation(Element element)
        {

            Location location = element.Location;
            if (location == null)
                return;

            LocationPoint point = location as LocationPoint;
            if (point != null)
                return;

            LocationCurve curve = location as LocationCurve;
            if (curve != null)
                return;
        }
    }
}
