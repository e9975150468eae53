/*
 * Reads column-like family instances from a Revit element collector for one standard layer and
 * sends each one to CssCadInterface.SetGSData as a section record. For each element it looks up a
 * row in the section table m_ColGsSectData and derives a bottom height relative to the layer from
 * the layer table m_LayerInfo. It also finds start and end points in metres and decides whether
 * the member is straight vertical or inclined. It then fills the T, cross or general Column part
 * of the shared GSIOParam according to the row's section type code. GetColumnName picks the record
 * name from whether the element is point-located and from an integer instance parameter.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using static PrivoNia.CssCadInterface;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : Autodesk.Revit.UI.IExternalCommand
    {
        #region Add Data
        //添加柱
        public void AddGsColumnForTunnel(FilteredElementCollector collectorCol, ref CGSIOParam GSIOParam, int iStdLayerId)
        {
            // Only elements whose Name contains one of the listed substrings are processed. Every
            // other element in the collector is skipped silently, as are elements that are not
            // FamilyInstance, have no section-table match, or lack the level/offset parameters
            // checked below.
            foreach (Element ele in collectorCol.Where(e => e.Name.Contains("杆")
            || e.Name.Contains("锚杆") || e.Name.Contains("桩")))
            {
                // Per-element values in metres. colTop and colBottom are recomputed for every
                // element, so nothing leaks between iterations except through the shared
                // GSIOParam.
                float colBottom = 0;
                float colTop = 0;
                float colTopElevation = 0;
                float colBottomElevation = 0;
                // 1 keeps the column's own rotation, and 2 adds 90 degrees to the general Column
                // angle further down. It starts at 1 and is only raised to 2 in the inclined
                // branch.
                int iRows = 1;
                // 1 means a straight vertical member and 2 means one whose two endpoints differ in
                // plan by more than _offset. A point-located element is always 1.
                int iAnchor = 1;
                FamilyInstance familyInstance = ele as FamilyInstance;
                if (familyInstance != null)
                {
                    XYZ s = XYZ.Zero;
                    XYZ e = XYZ.Zero;
                    Level baseLevel = null;
                    Level topLevel = null;

                    LocationPoint locationPoint = ele.Location as LocationPoint;
                    LocationCurve locationCurve = ele.Location as LocationCurve;
                    // Index into m_ColGsSectData matched by family name and type name. -1 means
                    // the type is not in the table, and the element then contributes nothing.
                    int type = GetSymbolsListIndex(familyInstance.Symbol.Family.Name, familyInstance.Symbol.Name);
                    if (type != -1)
                    {
                        // Level parameters are read from the instance. Their level elevations and
                        // offsets are in Revit internal feet and are converted to metres with
                        // Utils.FeetTom where metres are needed.
                        Parameter baseLevelParameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                        Parameter topLevelParameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                        Parameter colBottomParameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                        Parameter colTopParameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                        Parameter subRotationAngleParameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_ROTATION_PARAM);

                        // The base level and both offsets must exist before any geometry is
                        // derived. Elements missing them are skipped without a record.
                        if (baseLevelParameter != null && colBottomParameter != null && colTopParameter != null)
                        {
                            topLevel = m_Doc.GetElement(topLevelParameter.AsElementId()) as Level;
                            baseLevel = m_Doc.GetElement(baseLevelParameter.AsElementId()) as Level;
                            // colTop is the top level's elevation plus the base-level offset, both
                            // converted to metres. For example, a top level at 10 ft (3.048 m)
                            // with a zero offset gives colTop = 3.048.
                            colTop = (float)Utils.FeetTom(topLevel.Elevation) + (float)Utils.FeetTom(colBottomParameter.AsDouble());

                            // On the last standard layer there is no layer above, so the top is
                            // this layer's Z plus its height. Otherwise the next layer's Z is
                            // used. fLayerZ is scaled by 0.001 here while fLayerHeight is added
                            // unscaled.
                            if (iStdLayerId == m_FloorNum - 1)
                            {
                                //隧底
                                colTopElevation = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f
                                    + m_LayerInfo[iStdLayerId].fLayerHeight;
                            }
                            else
                            {
                                // Requires iStdLayerId + 1 to be a valid index into m_LayerInfo,
                                // which holds whenever iStdLayerId is below m_FloorNum - 1.
                                colTopElevation = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;
                            }

                            // Bottom of the current layer in the same scaled units. It is used
                            // only in the row-count tests below.
                            colBottomElevation = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;

                            // Height of the column top measured from the layer top, shifted by
                            // elemBottomOffset. With colTop 3.048, a next-layer Z of 3000 (3.0
                            // after scaling) and a zero offset, colBottom = 0.048. This becomes z
                            // for T and cross sections and feeds the row test below.
                            colBottom = colTop - colTopElevation + elemBottomOffset;

                            // A point-located family has no end point of its own. Both ends share
                            // the plan position, and their heights come from the base and top
                            // levels plus their offsets, all still in feet.
                            if (locationPoint != null)
                            {
                                s = locationPoint.Point;
                                s = new XYZ(s.X, s.Y, baseLevel.Elevation + colBottomParameter.AsDouble());
                                e = new XYZ(s.X, s.Y, topLevel.Elevation + colTopParameter.AsDouble());
                                iAnchor = 1;
                            }


                            // A curve-located family takes its ends from the curve. If both
                            // location kinds were null, s and e stay at XYZ.Zero.
                            if (locationCurve != null)
                            {
                                s = locationCurve.Curve.GetEndPoint(0);
                                e = locationCurve.Curve.GetEndPoint(1);

                                // Plan-only comparison in feet. If either X or Y differs by more
                                // than _offset, the member counts as inclined (iAnchor = 2). A
                                // purely vertical curve, where only Z differs, stays 1.
                                if (s.X - e.X > _offset || s.X - e.X < -_offset ||
                                    s.Y - e.Y > _offset || s.Y - e.Y < -_offset)
                                {
                                    iAnchor = 2;
                                }
                                else
                                {
                                    iAnchor = 1;
                                }
                            }

                            //z轴需要加上偏移
                            s = new XYZ(s.X, s.Y, s.Z + Utils.mToFeet(elemBottomOffset));
                            // Both ends are raised by the same elemBottomOffset, converted from
                            // metres to feet because s and e are in Revit feet. The same offset is
                            // also included in colBottom above.
                            e = new XYZ(e.X, e.Y, e.Z + Utils.mToFeet(elemBottomOffset));

                            //横向锚杆，但是竖向不是锚杆
                            //为了保证基坑底部和其余的对称
                            if (iAnchor == 1 && topLevel.Elevation != baseLevel.Elevation
                                && (m_ColGsSectData[type].fB * 0.001f > 0.35f || m_ColGsSectData[type].fH * 0.001f > 0.35f || colBottom > -0.5f))
                            {
                                // The surrounding test takes vertical members between different
                                // levels that have a section side over 0.35 m or colBottom above
                                // -0.5. For those, iRows stays 1 whether or not the top lies
                                // within 0.5 of the layer band. Inclined members, members on a
                                // single level, and small deep ones go to the else branch.
                                if (colTop - colBottomElevation >= 0.5f && colTop - colTopElevation <= 0.5f)
                                {
                                    iRows = 1;
                                }
                            }
                            else
                            {
                                // In that branch, the top is compared with the top Z of the group
                                // of layers sharing this standard layer, rather than with the next
                                // layer's Z.
                                float fTopZOfLayer = GetTopLayerZOfSameStdLayer(iStdLayerId);
                                //横向锚杆
                                if (colTop - colBottomElevation >= 0.5f && colTop - fTopZOfLayer <= 0.5f)
                                {
                                    // The row count of 2 only affects the general Column branch,
                                    // where it turns the angle by 90 degrees. T and cross sections
                                    // ignore it.
                                    iRows = 2;
                                }
                            }

                            // Selects the record name through GetColumnName. It stays 0 when the
                            // instance lacks the parameter or its value string is blank, otherwise
                            // it takes the parameter's integer value.
                            int iType = 0;
                            if (familyInstance.LookupParameter("锚杆和桩") != null
                            && !string.IsNullOrWhiteSpace(familyInstance.LookupParameter("锚杆和桩").AsValueString()))
                            {
                                iType = familyInstance.LookupParameter("锚杆和桩").AsInteger();
                            }

                            // Section codes 18 and 19 fill dedicated T and cross structs
                            // positioned by plan point and colBottom. Code 17 is excluded from
                            // every branch, so such elements produce no record. All other codes
                            // fill the general Column endpoints here and its section fields in the
                            // second chain below.
                            if (m_ColGsSectData[type].chSectType == 18)
                            {
                                GSIOParam.TColumn.x = (float)Utils.FeetTom(s.X);
                                GSIOParam.TColumn.y = (float)Utils.FeetTom(s.Y);
                                GSIOParam.TColumn.z = colBottom;

                                if (subRotationAngleParameter != null)
                                {
                                    // The instance rotation, in Revit's radians, is converted to
                                    // degrees and negated. When the instance has no rotation
                                    // parameter, the angle stored in the section table row is used
                                    // instead.
                                    GSIOParam.TColumn.fAngle = -(float)Utils.huDuToDu(subRotationAngleParameter.AsDouble());
                                }
                                else
                                {
                                    GSIOParam.TColumn.fAngle = -(float)Utils.huDuToDu(m_ColGsSectData[type].fAngle);
                                }
                                // Section table sizes are scaled by 0.001 here and throughout, the
                                // same factor applied to layer Z values.
                                GSIOParam.TColumn.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.TColumn.H = m_ColGsSectData[type].fH * 0.001f;

                                //T形固定用443
                                GSIOParam.TColumn.B1 = m_ColGsSectData[type].fF * 0.001f;
                                GSIOParam.TColumn.H1 = m_ColGsSectData[type].fD * 0.001f;

                                // GSIOParam is passed by ref and reused for every element. Fields
                                // a branch does not assign keep whatever the previous element left
                                // in them when SetGSData reads the block.
                                CssCadInterface.SetGSData("T形柱", ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 19)
                            {
                                GSIOParam.XColumn.x = (float)Utils.FeetTom(s.X);
                                GSIOParam.XColumn.y = (float)Utils.FeetTom(s.Y);
                                GSIOParam.XColumn.z = colBottom;

                                if (subRotationAngleParameter != null)
                                {
                                    GSIOParam.XColumn.fAngle = -(float)Utils.huDuToDu(subRotationAngleParameter.AsDouble());
                                }
                                else
                                {
                                    GSIOParam.XColumn.fAngle = -(float)Utils.huDuToDu(m_ColGsSectData[type].fAngle);
                                }
                                GSIOParam.XColumn.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.XColumn.H = m_ColGsSectData[type].fH * 0.001f;

                                //X形固定用
                                GSIOParam.XColumn.B1 = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.XColumn.T2 = m_ColGsSectData[type].fF * 0.001f;
                                GSIOParam.XColumn.H1 = m_ColGsSectData[type].fB * 0.001f + m_ColGsSectData[type].fD * 0.001f + m_ColGsSectData[type].fF * 0.001f;
                                GSIOParam.XColumn.T1 = m_ColGsSectData[type].fH * 0.001f - m_ColGsSectData[type].fT * 0.001f - m_ColGsSectData[type].fU * 0.001f;

                                CssCadInterface.SetGSData("十形柱", ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType != 17)
                            {
                                // For general sections both endpoints are written in metres. Their
                                // Z is made relative to colTopElevation, so a member whose top
                                // sits exactly at the layer top has z2 = 0 before the offset
                                // shift.
                                GSIOParam.Column.x1 = (float)Utils.FeetTom(s.X);
                                GSIOParam.Column.y1 = (float)Utils.FeetTom(s.Y);
                                GSIOParam.Column.z1 = (float)Utils.FeetTom(s.Z) - colTopElevation;
                                GSIOParam.Column.x2 = (float)Utils.FeetTom(e.X);
                                GSIOParam.Column.y2 = (float)Utils.FeetTom(e.Y);
                                GSIOParam.Column.z2 = (float)Utils.FeetTom(e.Z) - colTopElevation;
                                if (subRotationAngleParameter != null)
                                {
                                    // The same negated degrees conversion as above. For example, a
                                    // rotation of 0.5236 rad gives about -30, and with iRows 2 the
                                    // next step makes it about 60.
                                    GSIOParam.Column.fAngle = -(float)Utils.huDuToDu(subRotationAngleParameter.AsDouble());
                                }
                                else
                                {
                                    GSIOParam.Column.fAngle = -(float)Utils.huDuToDu(m_ColGsSectData[type].fAngle);
                                }

                                // This adjustment is made after the angle is set and before the
                                // section chain reads the block, so the turned angle is what gets
                                // sent.
                                if (iRows == 2)
                                {
                                    GSIOParam.Column.fAngle += 90;
                                }
                            }


                            // Code 0 has no usable size in the table. It is sent as a fixed 0.3 by
                            // 0.3 section under code 1. This test is separate from the chain that
                            // follows, so after it runs the chain checks codes 1 to 16, none of
                            // which match 0.
                            if (m_ColGsSectData[type].chSectType == 0)
                            {
                                GSIOParam.Column.B = 0.3f;
                                GSIOParam.Column.H = 0.3f;
                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 1;

                                // The record name depends on whether the element is point-located
                                // (true) or curve-located (false) and on iType. An unknown iType
                                // gives an empty name.
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            // From here each code 1 to 16 copies its own subset of table
                            // dimensions into the Column struct, zeroes the rest, and keeps the
                            // code unchanged before sending. Codes 18 and 19 match none of these,
                            // so the T and cross records are sent only once.
                            if (m_ColGsSectData[type].chSectType == 1)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 1;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 2)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 2;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 3)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                // Code 3 uses only B, and H is sent as zero.
                                GSIOParam.Column.H = 0;

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 3;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 4)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 4;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 5)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 5;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 6)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 6;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 7)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 7;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 8)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                // For code 8, H is half the difference of the two table sizes. For
                                // example, fB 600 and fH 400 give H = 0.5 × (0.6 − 0.4) = 0.1. If
                                // fH exceeds fB the result is negative.
                                GSIOParam.Column.H = 0.5f * (m_ColGsSectData[type].fB * 0.001f - m_ColGsSectData[type].fH * 0.001f);

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 8;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 9)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 9;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 10)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = 0;
                                // Codes 10 and 11 send only T and F besides B and H. U and D are
                                // forced to zero.
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 10;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 11)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 11;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 12)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                // The same half-difference rule as code 8. For example, fB 500 and
                                // fH 300 give H = 0.1.
                                GSIOParam.Column.H = 0.5f * (m_ColGsSectData[type].fB * 0.001f - m_ColGsSectData[type].fH * 0.001f);

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = 0;
                                GSIOParam.Column.D = 0;
                                GSIOParam.Column.F = 0;
                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 12;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 13)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 13;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 14)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;
                                GSIOParam.Column.chSectType = 14;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 15)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = m_ColGsSectData[type].fU * 0.001f;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = m_ColGsSectData[type].fD * 0.001f;
                                GSIOParam.Column.F = m_ColGsSectData[type].fF * 0.001f;

                                // Code 15 is the only code that also sends the second set of
                                // dimensions, U1 to F1. Every other code zeroes them.
                                GSIOParam.Column.U1 = m_ColGsSectData[type].fU1 * 0.001f;
                                GSIOParam.Column.T1 = m_ColGsSectData[type].fT1 * 0.001f;
                                GSIOParam.Column.D1 = m_ColGsSectData[type].fD1 * 0.001f;
                                GSIOParam.Column.F1 = m_ColGsSectData[type].fF1 * 0.001f;

                                GSIOParam.Column.chSectType = 15;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                            else if (m_ColGsSectData[type].chSectType == 16)
                            {
                                GSIOParam.Column.B = m_ColGsSectData[type].fB * 0.001f;
                                GSIOParam.Column.H = m_ColGsSectData[type].fH * 0.001f;

                                GSIOParam.Column.U = 0;
                                GSIOParam.Column.T = m_ColGsSectData[type].fT * 0.001f;
                                GSIOParam.Column.D = 0;
                                // For code 16, F is derived as half the difference of the table's
                                // fT and fU. For example, fT 300 and fU 100 give F = 0.1. U and D
                                // are zero.
                                GSIOParam.Column.F = 0.5f * (m_ColGsSectData[type].fT * 0.001f - m_ColGsSectData[type].fU * 0.001f);

                                GSIOParam.Column.U1 = 0;
                                GSIOParam.Column.T1 = 0;
                                GSIOParam.Column.D1 = 0;
                                GSIOParam.Column.F1 = 0;

                                GSIOParam.Column.chSectType = 16;
                                CssCadInterface.SetGSData(GetColumnName(locationPoint != null, iType), ref GSIOParam);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 添加柱名称
        /// <summary>
        /// 添加柱名称
        /// </summary>
        /// <param name="bVertical">是否为竖向柱</param>
        /// <param name="columnType">0:柱，1：锚杆，2：桩</param>
        private string GetColumnName(bool bVertical, int columnType)
        {
            // Stays empty when columnType is not 0, 1 or 2, because the switch has no default
            // case.
            string strStdFloor = string.Empty;

            // bVertical true (point-located element) selects the first name of each pair, and
            // false selects the second.
            switch (columnType)
            {
                case 0:
                    strStdFloor = bVertical ? "柱带下标高" : "三维杆";
                    break;
                case 1:
                    strStdFloor = bVertical ? "锚杆带下标高" : "三维锚杆";
                    break;
                case 2:
                    strStdFloor = bVertical ? "桩带下标高" : "三维桩";
                    break;
            }

            // The returned name is passed directly to SetGSData as the record kind, so an empty
            // string reaches it unchanged.
            return strStdFloor;
        }
        #endregion
    }
}
