/*
 * Exports the beams of one standard layer from a Revit model into a GS-format parameter block, one
 * record per beam. AddGsBeamForTunnel walks the collector and reads each beam's reference level,
 * its two end offsets and its bend angle. It converts Revit's feet to metres and measures every
 * height from the top of the layer, which it takes from m_LayerInfo. Each straight beam is sent
 * either as a 3D member in GSIOParam.Column or as a beam in GSIOParam.Beam, as IsSlantBeam
 * decides, and plan arcs go to GSIOParam.ArcBeam. Section sizes come from the m_BeamGsSectData
 * entry that GetSymbolsListIndex finds by family and type name, and each record is then handed to
 * CssCadInterface.SetGSData. One GSIOParam is reused for every beam, so each branch writes all of
 * its fields before its call.
 */
using Microsoft.Win32;
using System.Windows.Forms;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows;
using Newtonsoft.Json;
using Application = Autodesk.Revit.Creation.Application;

namespace PrivoNia
{
    /// <summary>
    /// 读取车库、通道信息
    /// </summary>
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        /// <summary>
        /// 添加梁
        /// </summary>
        /// <param name="collectorBeam">Revit文件中的梁collector</param>
        /// <param name="GSIOParam">要写入GS格式里是参数</param>
        /// <param name="iStdLayerId">标准层层号</param>
        public void AddGsBeamForTunnel(FilteredElementCollector collectorBeam, ref CssCadInterface.CGSIOParam GSIOParam,
            int iStdLayerId)
        {
            // This height is computed once for the whole layer and is only passed on to
            // IsSlantBeam, which uses it to decide whether each beam counts as sloped.
            float fBelongZ = GetTopLayerZOfSameStdLayer(iStdLayerId);
            // Only elements placed along a curve are read. Beams placed by a point or without a
            // location never reach the loop body.
            foreach (Element beam in collectorBeam.Where(e => e.Location is LocationCurve))
            {
                // The direct cast assumes that every element from the collector is a
                // FamilyInstance. Any other element type throws here instead of being skipped.
                FamilyInstance fElem = (FamilyInstance)beam;
                // All work for a beam happens inside this block. Each continue below moves
                // straight to the next element from the collector and writes nothing for the
                // current one, so a skipped beam leaves GSIOParam exactly as the previous beam
                // left it.
                if (fElem != null)
                {
                    //判断是否有属性start
                    Parameter bbll = fElem.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
                    // The reference level is needed later as an element id, which is looked up in
                    // m_Doc and cast to Level to get the base elevation that both end offsets are
                    // added to. A beam without this parameter is skipped before any offset or
                    // angle is read.
                    if (bbll == null) continue;
                    // The start and end elevations are offsets from the reference level. Without
                    // either one the beam's ends cannot be placed, so the beam is skipped.
                    Parameter parameterStar = fElem.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
                    // In the Revit API, get_Parameter returns null when the instance has no such
                    // parameter. These checks are therefore the only guard before AsDouble is
                    // called on the two offsets further down.
                    if (parameterStar == null) continue;
                    // Both offsets are required. A beam that has a start offset but no end offset
                    // is skipped just like a beam that has neither.
                    Parameter parameterEnd = fElem.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
                    // A beam that passes these checks always has enough data for fBeamStartZ and
                    // fBeamEndZ. What remains to decide is only the curve kind, the section entry
                    // and the slope.
                    if (parameterEnd == null) continue;
                    // The bend angle may be missing. In that case the rotation stored in the
                    // section table for this family and type is used further down.
                    Parameter Angle = fElem.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                    //判断是否有属性end
                    LocationCurve locationCurve = beam.Location as LocationCurve;
                    if (locationCurve == null) continue;
                    // At most one of line and arc is non-null. Any other curve kind, such as a
                    // spline or an ellipse, falls through both branches and writes nothing.
                    Line line = locationCurve.Curve as Line; //直线段
                    Arc arc = locationCurve.Curve as Arc; //弧线段       

                    // The layer base is stored in millimetres and becomes metres here. For
                    // example, 3600 gives 3.6.
                    float fMultil1 = m_LayerInfo[iStdLayerId].fLayerZ * 1 / 1000;
                    // fMultil2 is the top of the current layer in metres. All exported heights are
                    // measured from it.
                    float fMultil2 = 0;
                    // The top layer has no layer above it, so its top is its own base plus its
                    // layer height. The height is added directly to the metre value. For example,
                    // a base of 9000 and a height of 3.6 give 12.6.
                    if (iStdLayerId == m_FloorNum - 1)
                    {
                        // Layer ids are treated as zero-based here: the id equal to m_FloorNum - 1
                        // counts as the top layer. Every lower id reads the base of the entry
                        // above it instead of using its own height.
                        fMultil2 = fMultil1 + m_LayerInfo[iStdLayerId].fLayerHeight;
                    }
                    else
                    {
                        // Every other layer ends where the next layer begins. This relies on
                        // m_LayerInfo holding an entry for iStdLayerId + 1 whenever the layer is
                        // not the last one.
                        fMultil2 = m_LayerInfo[iStdLayerId + 1].fLayerZ * 1 / 1000;
                    }

                    // The reference level's elevation is in Revit's internal feet and is converted
                    // to metres. Both end heights are measured from this value.
                    float fBeamWholeBottom = 
                        (float)Utils.FeetTom(((Level)m_Doc.GetElement(bbll.AsElementId()))
                            .Elevation); //梁底部标高
                    // The start height is the level elevation plus the start offset, in metres.
                    // For example, a level at 12.0 and an offset of 0.4 give 12.4.
                    float fBeamStartZ = fBeamWholeBottom + (float)Utils.FeetTom(parameterStar.AsDouble());//梁起点标高
                    // The end height follows the same rule as the start. For example, a level at
                    // 12.0 with an end offset of 0.6 gives 12.6, so together with a start of 12.4
                    // the beam rises 0.2 m from start to end.
                    float fBeamEndZ = fBeamWholeBottom + (float)Utils.FeetTom(parameterEnd.AsDouble());//梁终点标高

                    // Heights are written relative to the top of the layer, not as absolute
                    // values. For example, a start of 12.4, a layer top of 12.6 and an offset of 0
                    // give -0.2, which places the beam 0.2 m below the layer top.
                    float absoluteZS =
                        fBeamStartZ - fMultil2 + elemBottomOffset; //相对梁起点标高
                    // The end height uses the same layer top and offset as the start, so the slope
                    // between the two ends is kept.
                    float absoluteZE = fBeamEndZ
                                       - fMultil2 + elemBottomOffset;//相对梁终点标高

                    // The result selects the output kind for straight curves. Sloped beams are
                    // written as 3D members, and level beams are written as beams. Arc beams
                    // always take the arc path, whatever this returns.
                    bool isSlantBeam = IsSlantBeam(arc, iStdLayerId, fBeamStartZ,
                        fBeamEndZ, fMultil2, fMultil1, fBelongZ);

                    // Beams are matched to their section by family name and type name. A pair that
                    // is not in the section list returns -1, and that beam is not exported at all.
                    int iBeamIndex = GetSymbolsListIndex(fElem.Symbol.Family.Name, fElem.Symbol.Name);
                    // When the index is valid, it selects one entry of m_BeamGsSectData. That
                    // entry alone supplies the section type, the sizes and the fallback rotation
                    // for every branch below.
                    if (iBeamIndex != -1)
                    {
                        // The endpoints start at the origin and are filled from the curve before
                        // they are used.
                        XYZ c1 = XYZ.Zero;
                        // Both line branches fill these points from the curve before they are
                        // read, and the arc branch does the same. The zero values therefore never
                        // reach a record.
                        XYZ c2 = XYZ.Zero;
                        // Three outcomes follow from the curve kind and the slope test. Lines that
                        // IsSlantBeam marks as sloped become 3D members, other lines become level
                        // beams, and arcs lying in plan become arc beams.
                        if (line != null)//是直线段
                        {
                            // Everything in this branch fills the Column part of GSIOParam and
                            // sends it as "三维杆". The level-beam branch fills the Beam part and
                            // sends it as "梁", with its own coordinate and angle rules.
                            if (isSlantBeam)
                            {
                                if (locationCurve != null)
                                {
                                    // End point 0 is the curve start and end point 1 is the curve
                                    // end. Coordinates are in feet until they are converted below.
                                    c1 = locationCurve.Curve.GetEndPoint(0);
                                    // The member keeps the direction of the curve. If the start
                                    // and end are swapped in the model, points 1 and 2 are swapped
                                    // in the record as well.
                                    c2 = locationCurve.Curve.GetEndPoint(1);
                                }

                                // Plan coordinates are converted from feet to metres and kept as
                                // absolute values.
                                GSIOParam.Column.x1 = (float)Utils.FeetTom(c1.X); //柱起点，x坐标
                                GSIOParam.Column.y1 = (float)Utils.FeetTom(c1.Y); //柱起点，y坐标
                                // For sloped members the height comes from the curve geometry
                                // itself rather than from the elevation parameters. It is then
                                // shifted by the same layer top and offset as level beams.
                                GSIOParam.Column.z1 = (float)Utils.FeetTom(c1.Z) - fMultil2 + elemBottomOffset; //柱起点，z坐标
                                // Point 2 is converted the same way as point 1. For example, an
                                // end point at x = 32.808 ft gives about 10.0 m.
                                GSIOParam.Column.x2 = (float)Utils.FeetTom(c2.X); //柱终点，x坐标
                                GSIOParam.Column.y2 = (float)Utils.FeetTom(c2.Y); //柱终点，y坐标
                                // Because z comes from the geometry here, a curve whose ends sit
                                // at 40.0 ft and 42.0 ft, with a layer top of 12.6 and an offset
                                // of 0, gets about -0.408 and 0.202. Those values come from 12.192
                                // − 12.6 and 12.802 − 12.6.
                                GSIOParam.Column.z2 = (float)Utils.FeetTom(c2.Z) - fMultil2 + elemBottomOffset; //柱终点，z坐标

                                // The instance parameter is used whenever it exists, even when its
                                // value is zero. The section table's angle is reached only when
                                // the parameter is missing.
                                if (Angle != null)
                                {
                                    // The Revit angle is in radians. It is converted to degrees
                                    // and its sign is flipped to match the analysis program's
                                    // direction of rotation.
                                    GSIOParam.Column.fAngle = - (float)Utils.huDuToDu(Angle.AsDouble());
                                }
                                else
                                {
                                    // The fallback rotation from the section table goes through
                                    // the same conversion and sign flip as the parameter value.
                                    GSIOParam.Column.fAngle = -(float)Utils.huDuToDu(m_BeamGsSectData[iBeamIndex].fAngle);
                                }
                                // 3D members get an extra quarter turn on top of the beam
                                // rotation. For example, a 30° bend angle becomes -30 + 90 = 60.
                                GSIOParam.Column.fAngle += 90;

                                // Section type 0 has no usable sizes. It is written as a 200 × 400
                                // mm rectangle, which is 0.2 × 0.4 m, and tagged as type 1.
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 0) //【1--矩形】
                                {
                                    // These sizes are fixed in code, so any fB or fH stored in a
                                    // type-0 entry is ignored for the 3D member.
                                    GSIOParam.Column.B = 200 * 0.001f;
                                    GSIOParam.Column.H = 400 * 0.001f;
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = 0;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = 0;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    // The stored code in m_BeamGsSectData stays 0. The if chain
                                    // after this block therefore matches none of its tests, and
                                    // this default is the only record written for the beam.
                                    GSIOParam.Column.chSectType = 1;

                                    // GSIOParam is shared by every beam in the loop. Each branch
                                    // therefore sets every size field, including the unused ones
                                    // set to zero, so that no value from the previous beam is
                                    // carried over.
                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }

                                // From here on, the section-type code picks which size fields are
                                // exported. Sizes in the table are in millimetres and are
                                // multiplied by 0.001 to get metres.
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 1) //【1--矩形】
                                {
                                    // For example, a width of 250 mm becomes 0.25 m.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // H is copied from fH with the same scaling as B. For example,
                                    // a 250 × 600 entry is sent as 0.25 × 0.6.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    // For a rectangle only B and H are sent, and the eight
                                    // remaining size fields are set to zero.
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = 0;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = 0;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    // For every code from 1 to 16, the code written is the same as
                                    // the stored code. Only type 0 is written under a different
                                    // code.
                                    GSIOParam.Column.chSectType = 1;

                                    // The call comes last in the branch, so every field of the
                                    // Column part has already been set for this beam when
                                    // GSIOParam is handed over by ref.
                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 2) //【2--工字形】梁
                                {
                                    // An I-section passes all six primary sizes, each multiplied
                                    // by 0.001. For example, fB = 200, fH = 400, fT = 8 and fF =
                                    // 13 give 0.2, 0.4, 0.008 and 0.013.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 2;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 3) //【3--圆形】梁
                                {
                                    // A solid circle needs only its diameter in B. Every other
                                    // size field is zero.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // H is zero for a circle, so any value stored in fH for this
                                    // type does not reach the record.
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

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 4) //【4--环形】梁
                                {
                                    // A ring passes only B and H. Its wall is given by these two
                                    // values alone.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // Here fH is only scaled, unlike the square types, which
                                    // derive H from fB and fH. For example, 300 and 12 give 0.3
                                    // and 0.012.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = 0;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = 0;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 4;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 5) //【5--空心圆形】梁
                                {
                                    // A hollow circle passes all six primary sizes.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // Types 2, 5, 6, 7, 9, 13 and 14 all send the same six scaled
                                    // fields with the second set zeroed. Their records differ only
                                    // in chSectType.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 5;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 6) //【6--T形】梁
                                {
                                    // For example, fB = 300 and fU = 120 give 0.3 in B and 0.12 in
                                    // U. The other four sizes are scaled the same way.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 6;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 7) //【7--L形】梁
                                {
                                    // The L section fills the same fields as the T section, and
                                    // only the code 7 written at the end tells them apart.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 7;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 8) //【8--正方形】梁
                                {
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // For a square, H becomes half of the difference between the
                                    // outer size and fH. For example, fB = 400 and fH = 300 give
                                    // 0.5 × (0.4 − 0.3) = 0.05 m.
                                    GSIOParam.Column.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                                 m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    // If fB equals fH, the derived H above is zero, and if fH is
                                    // larger than fB, it becomes negative. The value is passed on
                                    // as computed.
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = 0;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = 0;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 8;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 9) //【9--空心形】梁
                                {
                                    // Code 9 takes the full six-field pattern. Its record differs
                                    // from the other six-field types only in chSectType.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 9;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 10) //【10--箱形】梁
                                {
                                    // A box section passes only B, H, T and F. U and D are zeroed.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // T and F carry fT and fF after scaling. For example, 10 and
                                    // 16 give 0.01 and 0.016, while any fU or fD in the entry is
                                    // dropped.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 10;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 11) //【11--槽形】梁
                                {
                                    // A channel uses the same four fields as the box section.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // Codes 10 and 11 send identical fields and differ only in the
                                    // code written at the end.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 11;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 12) //【12--空心正方形】梁
                                {
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // A hollow square uses the same half-difference rule as the
                                    // square. For example, fB = 300 and fH = 260 give 0.02 m.
                                    GSIOParam.Column.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                                 m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    // As with the square, only B and the derived H are non-zero
                                    // for this code.
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = 0;
                                    GSIOParam.Column.D = 0;
                                    GSIOParam.Column.F = 0;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 12;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 13) //【13--空心矩形】梁
                                {
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 13;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 14) //【14--H形】梁
                                {
                                    // The H shape sends the same six scaled fields as the
                                    // I-section.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 14;

                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 15) //【15--双槽钢组合形】梁
                                {
                                    // Only the double-channel section fills the second set of
                                    // sizes, U1 to F1. All other types zero them.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Column.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    // For example, fU1 = 100 and fT1 = 10 become 0.1 and 0.01.
                                    // They are set alongside the first six sizes and sent in the
                                    // same record.
                                    GSIOParam.Column.U1 = m_BeamGsSectData[iBeamIndex].fU1 * 0.001f;
                                    GSIOParam.Column.T1 = m_BeamGsSectData[iBeamIndex].fT1 * 0.001f;
                                    GSIOParam.Column.D1 = m_BeamGsSectData[iBeamIndex].fD1 * 0.001f;
                                    GSIOParam.Column.F1 = m_BeamGsSectData[iBeamIndex].fF1 * 0.001f;
                                    GSIOParam.Column.chSectType = 15;
                                    // The 3D-member record is sent under the name "三维杆". Level
                                    // beams use "梁" and arcs use "圆弧梁".
                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 16) //【16--双角钢组合T形】梁
                                {
                                    // The double-angle T section passes B, H and T directly. F is
                                    // derived from the table values.
                                    GSIOParam.Column.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // U and D are zeroed for this code, although fU is still read
                                    // below to derive F.
                                    GSIOParam.Column.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Column.U = 0;
                                    GSIOParam.Column.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Column.D = 0;
                                    // F is half of the difference between fT and fU. For example,
                                    // fT = 10 and fU = 6 give 0.5 × (0.010 − 0.006) = 0.002 m.
                                    GSIOParam.Column.F = 0.5f * (m_BeamGsSectData[iBeamIndex].fT * 0.001f -
                                                                 m_BeamGsSectData[iBeamIndex].fU * 0.001f);
                                    // If fU is larger than fT, the derived F is negative. It is
                                    // passed on unchanged.
                                    GSIOParam.Column.U1 = 0;
                                    GSIOParam.Column.T1 = 0;
                                    GSIOParam.Column.D1 = 0;
                                    GSIOParam.Column.F1 = 0;
                                    GSIOParam.Column.chSectType = 16;
                                    // This is the last code tested. A code below 0 or above 16
                                    // matches no branch, so the beam gets no 3D-member record and
                                    // the loop moves on.
                                    CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                }
                            }
                            else
                            {
                                // Only the X and Y of these points are used below. Their Z values
                                // are not read for level beams.
                                if (locationCurve != null)
                                {
                                    // The curve's start becomes point 1 of the level beam, and its
                                    // end becomes point 2.
                                    c1 = locationCurve.Curve.GetEndPoint(0);
                                    c2 = locationCurve.Curve.GetEndPoint(1);
                                }

                                // Plan position is in absolute metres, while height uses the
                                // relative values computed above.
                                GSIOParam.Beam.x1 = (float)Utils.FeetTom(c1.X); //梁起点x坐标
                                GSIOParam.Beam.y1 = (float)Utils.FeetTom(c1.Y); //梁起点y坐标
                                // z1 and z2 can differ by a small amount for level beams, because
                                // they come from the two elevation parameters rather than from the
                                // geometry.
                                GSIOParam.Beam.z1 = absoluteZS; //梁起点相对z坐标(/m)
                                // Point 2 is the curve end. For example, an end at y = 16.404 ft
                                // becomes about 5.0 m.
                                GSIOParam.Beam.x2 = (float)Utils.FeetTom(c2.X); //梁终点x坐标
                                GSIOParam.Beam.y2 = (float)Utils.FeetTom(c2.Y); //梁终点y坐标
                                // With the earlier values, a start at 12.4 and an end at 12.6,
                                // measured against a layer top of 12.6 with an offset of 0, give
                                // z1 = -0.2 and z2 = 0.
                                GSIOParam.Beam.z2 = absoluteZE; //梁终点相对z坐标(/m)

                                // 截面旋转角度
                                if (Angle != null)
                                {
                                    // Level beams get the negated degree angle without the 90°
                                    // shift used for 3D members.
                                    GSIOParam.Beam.fAngle = - (float)Utils.huDuToDu(Angle.AsDouble());
                                }
                                else
                                {
                                    // The fallback from the section table is converted and negated
                                    // just like the parameter. Both sources therefore give the
                                    // same sign convention in the Beam record.
                                    GSIOParam.Beam.fAngle = -(float)Utils.huDuToDu(m_BeamGsSectData[iBeamIndex].fAngle);
                                }
                                // Type 0 is again written as a default 200 × 400 mm rectangle with
                                // type code 1.
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 0) //【1--矩形】梁
                                {
                                    // The defaults match the 3D-member branch: 0.2 m and 0.4 m,
                                    // whatever sizes the table entry holds.
                                    GSIOParam.Beam.B = 200 * 0.001f;
                                    GSIOParam.Beam.H = 400 * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    // The stored code stays 0 here too, so none of the tests after
                                    // this block matches and this default is the only Beam record
                                    // written for the beam.
                                    GSIOParam.Beam.chSectType = 1;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }

                                // From here, each code fills the Beam part field by field, as the
                                // matching 3D-member branch fills Column. The record is then sent
                                // under "梁".
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 1) //【1--矩形】梁
                                {
                                    // Rectangle sizes come from the table in millimetres and are
                                    // stored in metres.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 1;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 2) //【2--工字形】梁
                                {
                                    // For example, fB = 150, fH = 300, fU = 6.5 and fT = 9 give
                                    // 0.15, 0.3, 0.0065 and 0.009.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 2;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 3) //【3--圆形】梁
                                {
                                    // A circle passes only its diameter.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = 0;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 3;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 4) //【4--环形】梁
                                {
                                    // B and H are only scaled, and the eight remaining fields are
                                    // zero.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 4;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 5) //【5--空心圆形】梁
                                {
                                    // The end points are written again here with the same values
                                    // set before the angle. The record therefore holds the same
                                    // coordinates as in every other branch.
                                    GSIOParam.Beam.x1 = (float)Utils.FeetTom(c1.X); //梁起点x坐标
                                    GSIOParam.Beam.y1 = (float)Utils.FeetTom(c1.Y); //梁起点y坐标
                                    GSIOParam.Beam.z1 = absoluteZS; ////梁起点相对z坐标
                                    GSIOParam.Beam.x2 = (float)Utils.FeetTom(c2.X); //梁终点x坐标
                                    GSIOParam.Beam.y2 = (float)Utils.FeetTom(c2.Y); //梁终点y坐标
                                    GSIOParam.Beam.z2 = absoluteZE; ////梁终点相对z坐标
                                    // After the coordinates, the section fields follow the
                                    // six-field pattern with the second set zeroed.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 5;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 6) //【6--T形】梁
                                {
                                    // The T section passes six sizes and no second set.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 6;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 7) //【7--L形】梁
                                {
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 7;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 8) //【8--正方形】梁
                                {
                                    // The square's H uses the same half-difference rule as in the
                                    // 3D-member branch.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // For example, fB = 250 and fH = 210 give 0.5 × (0.25 − 0.21)
                                    // = 0.02 m.
                                    GSIOParam.Beam.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                               m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 8;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 9) //【9--空心形】梁
                                {
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 9;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 10) //【10--箱形】梁
                                {
                                    // The box section passes only B, H, T and F.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // U and D are zeroed even when the table entry has values in
                                    // fU or fD.
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 10;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 11) //【11--槽形】梁
                                {
                                    // The channel sends the same fields as the box section, and
                                    // only the code 11 differs.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 11;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 12) //【12--空心正方形】梁
                                {
                                    // The hollow square's H is half of (fB − fH) in metres.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // For example, fB = 200 and fH = 200 give H = 0, and a larger
                                    // fH gives a negative H.
                                    GSIOParam.Beam.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                               m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = 0;
                                    GSIOParam.Beam.D = 0;
                                    GSIOParam.Beam.F = 0;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 12;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 13) //【13--空心矩形】梁
                                {
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 13;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 14) //【14--H形】梁
                                {
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 14;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 15) //【15--双槽钢组合形】梁
                                {
                                    // Only this type fills U1, T1, D1 and F1.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.Beam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    // For example, fD1 = 50 becomes 0.05. The four second-set
                                    // values are scaled like the first six.
                                    GSIOParam.Beam.U1 = m_BeamGsSectData[iBeamIndex].fU1 * 0.001f;
                                    GSIOParam.Beam.T1 = m_BeamGsSectData[iBeamIndex].fT1 * 0.001f;
                                    GSIOParam.Beam.D1 = m_BeamGsSectData[iBeamIndex].fD1 * 0.001f;
                                    GSIOParam.Beam.F1 = m_BeamGsSectData[iBeamIndex].fF1 * 0.001f;
                                    GSIOParam.Beam.chSectType = 15;

                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 16) //【16--双角钢组合T形】梁
                                {
                                    // F is half of (fT − fU) in metres, as for 3D members.
                                    GSIOParam.Beam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // B, H and T are copied with scaling, while U and D stay zero.
                                    GSIOParam.Beam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.Beam.U = 0;
                                    GSIOParam.Beam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.Beam.D = 0;
                                    // For example, fT = 14 and fU = 10 give 0.5 × (0.014 − 0.010)
                                    // = 0.002 m.
                                    GSIOParam.Beam.F = 0.5f * (m_BeamGsSectData[iBeamIndex].fT * 0.001f -
                                                               m_BeamGsSectData[iBeamIndex].fU * 0.001f);
                                    GSIOParam.Beam.U1 = 0;
                                    GSIOParam.Beam.T1 = 0;
                                    GSIOParam.Beam.D1 = 0;
                                    GSIOParam.Beam.F1 = 0;
                                    GSIOParam.Beam.chSectType = 16;

                                    // A code below 0 or above 16 reaches none of these branches,
                                    // so no Beam record is sent for that beam.
                                    CssCadInterface.SetGSData("梁", ref GSIOParam);
                                }
                            }
                        }
                        else if (arc != null) //是弧线段
                        {
                            // The arc's end points are read here without the null guard used for
                            // lines. locationCurve cannot be null at this point because of the
                            // earlier check.
                            c1 = locationCurve.Curve.GetEndPoint(0);
                            // The arc's end points are used only for their plan angles around the
                            // centre. Their Z values are not read.
                            c2 = locationCurve.Curve.GetEndPoint(1);

                            // Centre and radius are in feet until they are converted below.
                            XYZ centerPoint = arc.Center; //圆心
                            XYZ xVector = arc.XDirection; //X轴方向
                            // The Y direction is read only for the plan test below.
                            XYZ yVector = arc.YDirection; //Y轴方向
                            // The radius stays in feet here and is converted once, when it is
                            // stored.
                            double radius = arc.Radius; //半径
                            // Only arcs whose Y direction has no vertical component are written,
                            // meaning arcs lying in a plan plane. Arcs tilted out of plan produce
                            // no record.
                            if (yVector.Z == 0)
                            {
                                // The arc centre is stored as absolute plan coordinates in metres.
                                GSIOParam.ArcBeam.xcenter = (float)Utils.FeetTom(centerPoint.X); //圆心的x坐标/m
                                // The centre's Z value is not exported. The arc's height reaches
                                // the record only through fH below.
                                GSIOParam.ArcBeam.ycenter = (float)Utils.FeetTom(centerPoint.Y); //圆心的y坐标/m
                                // For example, a radius of 32.8 ft gives about 10.0 m.
                                GSIOParam.ArcBeam.radius = (float)Utils.FeetTom(radius); //圆弧半径/m
                                // getAngle returns the direction from the centre to each end point
                                // in plan. It reads the raw feet values, which is enough because
                                // only the direction matters.
                                double stand1 = Utils.getAngle(centerPoint.X, centerPoint.Y, c1.X, c1.Y);
                                // Both angles use the same centre and only the X and Y values.
                                // Arcs with the same plan shape at different heights therefore
                                // give the same pair of angles.
                                double stand2 = Utils.getAngle(centerPoint.X, centerPoint.Y, c2.X, c2.Y);
                                // angle1 takes the angle of the curve end and angle2 takes the
                                // angle of the curve start, so the arc runs from end to start in
                                // the export.
                                GSIOParam.ArcBeam.angle1 = (float)(stand2); //沿榀面内方向，直接面向圆心圆心角的起点角度(正数和负数都可，好像都代表夹角比180度小的那个角)/°
                                GSIOParam.ArcBeam.angle2 = (float)stand1; //沿榀面内方向，直接面向圆心圆心角的终点角度(正数负数都可，一般要跟起点角度形成夹角比180度小的弧线)/°
                                // A single height is written for the whole arc, taken from the
                                // start elevation relative to the layer top. A different end
                                // elevation does not reach the export.
                                GSIOParam.ArcBeam.fH = absoluteZS; //距层底距离/m

                                // An arc whose section entry has code 0 is skipped with continue.
                                // Unlike straight beams, it gets no default 200 × 400 record, and
                                // nothing is sent for it.
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 0) //【1--矩形】梁
                                {
                                    continue;
                                }
                                // From here, each code fills the ArcBeam part with the same field
                                // pattern that straight members use for that code.
                                if (m_BeamGsSectData[iBeamIndex].chSectType == 1) //【1--矩形】梁
                                {
                                    // Arc section sizes follow the same millimetre-to-metre rule
                                    // as straight beams.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // For example, fB = 300 and fH = 700 give 0.3 and 0.7.
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = 0;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = 0;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 1;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 2) //【2--工字形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 2;

                                    // Each arc call comes after the centre, radius, angles, height
                                    // and all section fields are set, so the whole ArcBeam part
                                    // belongs to this beam.
                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 3) //【3--圆形】梁
                                {
                                    // A circle on an arc passes only its diameter.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = 0;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = 0;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = 0;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 3;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 4) //【4--环形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = 0;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = 0;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 4;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 5) //【5--空心圆形】梁
                                {
                                    // Code 5 on an arc sends the six scaled primary sizes with the
                                    // second set zeroed, as on straight members.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 5;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 6) //【6--T形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 6;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 7) //【7--L形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 7;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 8) //【8--正方形】梁
                                {
                                    // The square's H on an arc uses half of (fB − fH). For
                                    // example, 400 and 300 give 0.05 m.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                                  m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = 0;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = 0;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 8;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 9) //【9--空心形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 9;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 10) //【10--箱形】梁
                                {
                                    // The box on an arc passes B, H, T and F only.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 10;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 11) //【11--槽形】梁
                                {
                                    // The channel on an arc zeroes U and D in the same way as the
                                    // box section.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 11;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 12) //【12--空心正方形】梁
                                {
                                    // The hollow square on an arc uses the same half-difference H.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    // If fH is larger than fB, the derived H here is negative as
                                    // well, and it is passed on as computed.
                                    GSIOParam.ArcBeam.H = 0.5f * (m_BeamGsSectData[iBeamIndex].fB * 0.001f -
                                                                  m_BeamGsSectData[iBeamIndex].fH * 0.001f);
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = 0;
                                    GSIOParam.ArcBeam.D = 0;
                                    GSIOParam.ArcBeam.F = 0;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 12;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 13) //【13--空心矩形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 13;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 14) //【14--H形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    GSIOParam.ArcBeam.chSectType = 14;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 15) //【15--双槽钢组合形】梁
                                {
                                    // The double-channel section on an arc also carries the second
                                    // set of sizes.
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = m_BeamGsSectData[iBeamIndex].fU * 0.001f;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = m_BeamGsSectData[iBeamIndex].fD * 0.001f;
                                    GSIOParam.ArcBeam.F = m_BeamGsSectData[iBeamIndex].fF * 0.001f;
                                    // For example, fU1 = 80 becomes 0.08, sent together with the
                                    // first six sizes.
                                    GSIOParam.ArcBeam.U1 = m_BeamGsSectData[iBeamIndex].fU1 * 0.001f;
                                    GSIOParam.ArcBeam.T1 = m_BeamGsSectData[iBeamIndex].fT1 * 0.001f;
                                    GSIOParam.ArcBeam.D1 = m_BeamGsSectData[iBeamIndex].fD1 * 0.001f;
                                    GSIOParam.ArcBeam.F1 = m_BeamGsSectData[iBeamIndex].fF1 * 0.001f;
                                    GSIOParam.ArcBeam.chSectType = 15;

                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                                else if (m_BeamGsSectData[iBeamIndex].chSectType == 16) //【16--双角钢组合T形】梁
                                {
                                    GSIOParam.ArcBeam.B = m_BeamGsSectData[iBeamIndex].fB * 0.001f;
                                    GSIOParam.ArcBeam.H = m_BeamGsSectData[iBeamIndex].fH * 0.001f;
                                    GSIOParam.ArcBeam.U = 0;
                                    GSIOParam.ArcBeam.T = m_BeamGsSectData[iBeamIndex].fT * 0.001f;
                                    GSIOParam.ArcBeam.D = 0;
                                    // F on an arc is half of (fT − fU). For example, 12 and 8 give
                                    // 0.002 m.
                                    GSIOParam.ArcBeam.F = 0.5f * (m_BeamGsSectData[iBeamIndex].fT * 0.001f -
                                                                  m_BeamGsSectData[iBeamIndex].fU * 0.001f);
                                    GSIOParam.ArcBeam.U1 = 0;
                                    GSIOParam.ArcBeam.T1 = 0;
                                    GSIOParam.ArcBeam.D1 = 0;
                                    GSIOParam.ArcBeam.F1 = 0;
                                    // A code above 16 or below 0 falls through every test, so no
                                    // arc record is written for that beam.
                                    GSIOParam.ArcBeam.chSectType = 16;

                                    // The arc record is sent under the name "圆弧梁" and uses the
                                    // ArcBeam part of the shared parameter block.
                                    CssCadInterface.SetGSData("圆弧梁", ref GSIOParam);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
