/*
 * Converts the framing members of one storey of a Revit model into records for a structural design
 * program, making at most one CssCadInterface.SetGSData call per member. Each member's level and
 * end offsets give absolute and ceiling-relative end heights, measured against the storey bounds
 * in m_LayerInfo. Those heights and the curve type route the member as a floor beam, an arc beam
 * or an inclined three-dimensional bar. The family and type names select a row of m_BeamGsSectData
 * through GetSymbolsListIndex. That row's section code picks which millimetre dimensions are
 * scaled into the Column, Beam or ArcBeam part of the shared GSIOParam.
 */
#region Namespaces

using static PrivoNia.CssCadInterface;
using HtmlAgilityPack;
using System.Data.SQLite;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.Forms.MessageBox;
using Newtonsoft.Json.Converters;
using Point = System.Drawing.Point;
using Brushes = System.Windows.Media.Brushes;
using Brush = System.Windows.Media.Brush;

#endregion

namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        /// <summary>
        /// Sends each framing member in collectorBeam for one storey to the structural design
        /// program. The storey index iStdLayerId must satisfy 0 &lt;= iStdLayerId &lt; m_FloorNum,
        /// because m_LayerInfo is read at iStdLayerId and, below the top storey, at iStdLayerId +
        /// 1. GSIOParam is shared across the whole loop and is not reset between elements, so any
        /// field a branch leaves unwritten keeps its value from the previous member.
        /// </summary>
        public void AddGsBeam(FilteredElementCollector collectorBeam, ref CGSIOParam GSIOParam, int iStdLayerId)
        {
            // Because GSIOParam is passed by ref, the caller gets it back holding whatever the
            // last processed member wrote into it. Some elements reach no SetGSData call at all:
            // those that are not family instances, those without a location curve, and those whose
            // curve is neither a Line nor an Arc. Members are handled in collector order, and no
            // member's result depends on any other member's result.
            foreach (Element item in collectorBeam)
            {
                // All six heights start at 0 on every pass, so unlike the GSIOParam fields they
                // never carry a value from the previous member. They are read only inside the
                // parameter check below, after that block has computed them.
                float col_H1 = 0f;
                float col_H2 = 0f;
                // col_z1 and col_z2 are used only to classify the member and are never written
                // into GSIOParam. The heights that are actually sent come from other sources:
                // col_H1, col_H2, the raw end-0 offset, or the curve's own end points.
                float col_z1 = 0f;
                float col_z2 = 0f;
                // beam_z1 and beam_z2 are the storey base and ceiling in metres, both taken from
                // m_LayerInfo. beam_z2 is also the reference from which every height sent to the
                // program is measured.
                float beam_z1 = 0f;
                float beam_z2 = 0f;

                // This flag decides the branch below: 1 means a floor beam or an arc beam, chosen
                // by curve type, and 2 means an inclined member sent as a three-dimensional bar.
                // It is set again for each element before it is read.
                int bArc = 1;

                // Only a family instance has the Symbol that the section lookup later reads. An
                // element that fails this cast is therefore passed over without any output.
                var fmInstance = item as FamilyInstance;

                // The whole body sits inside this check, so the collector may hold elements of any
                // class, and those that are not family instances are simply ignored.
                if (fmInstance != null)
                {
                    // The reference level and the two end elevations are offsets in Revit internal
                    // units (feet). Each is converted to metres later with Utils.FeetTom.
                    Parameter beamFrom_Top_s = fmInstance.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
                    // beamFrom_Shang reads the end-0 elevation and beamTo_Shang reads the end-1
                    // elevation. Below, beamFrom_Shang feeds col_z2, col_H2 and Beam.z1, while
                    // beamTo_Shang feeds col_z1 and col_H1. The numeric suffixes of the col_
                    // variables therefore run opposite to the end numbers.
                    Parameter beamFrom_Shang = fmInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
                    // Each offset is combined with the level elevation in the same way every time
                    // it is used: both are converted from feet separately and then added as
                    // floats. Repeating this identical expression gives identical floats, and that
                    // keeps Beam.z1 equal to the col_H2 value from before the clamp.
                    Parameter beamTo_Shang = fmInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
                    // This is the cross-section rotation in radians. When the parameter is
                    // missing, the angle stored in the section table is used instead.
                    Parameter beamScience = fmInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                    // A member placed by a single point has a location of another kind, so this
                    // cast gives null and the member is skipped.
                    var curve = item.Location as LocationCurve;
                    // Without a LocationCurve the member ends here, and the four parameter handles
                    // read above are discarded unused.
                    if (curve != null)
                    {
                        // At most one of beamLine and beamArc is non-null. A curve of any other
                        // kind leaves both null. Such a member may still pass the height tests and
                        // the section lookup, but it matches neither export branch, so nothing is
                        // sent for it.
                        var beamLine = curve.Curve as Line;
                        // beamArc is used twice: to send arcs at any height to the arc route, and
                        // later to read the centre, radius and plane direction in the arc branch.
                        var beamArc = curve.Curve as Arc;

                        // A member that lacks any of the three level or offset parameters is
                        // skipped silently. The bend-direction angle is not required here.
                        if (beamFrom_Top_s != null && beamTo_Shang != null && beamFrom_Shang != null)
                        {
                            // This assumes the reference level parameter names a Level. lv is
                            // dereferenced below without a null check.
                            Level lv = m_Doc.GetElement(beamFrom_Top_s.AsElementId()) as Level;

                            // On the top storey there is no next storey to read, so the ceiling is
                            // this storey's base plus its height. The next storey's base is used
                            // for every other storey.
                            if (iStdLayerId == m_FloorNum - 1)
                            {
                                // fLayerZ is in millimetres and fLayerHeight is used as metres.
                                // For example, fLayerZ 3000 with height 3.3 gives 3.0 + 3.3 = 6.3
                                // m.
                                beam_z2 = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f + m_LayerInfo[iStdLayerId].fLayerHeight;
                            }
                            else
                            {
                                // Below the top storey, the ceiling is the next storey's base, so
                                // this storey's own fLayerHeight is not read. For example, a
                                // next-storey fLayerZ of 6300 gives beam_z2 = 6.3 m.
                                beam_z2 = m_LayerInfo[iStdLayerId + 1].fLayerZ * 0.001f;
                            }

                            // This is the storey base in metres. It is the lower bound used in the
                            // inclined-member test below.
                            beam_z1 = m_LayerInfo[iStdLayerId].fLayerZ * 0.001f;

                            // The name order is crossed: col_z1 takes the end-1 offset and col_z2
                            // takes the end-0 offset. Both are absolute elevations in metres.
                            col_z1 = (float)Utils.FeetTom(lv.Elevation) + (float)Utils.FeetTom(beamTo_Shang.AsDouble());

                            // Example: a level at 3.0 m with an end-1 offset of 3.3 m and an end-0
                            // offset of 3.15 m gives col_z1 = 6.3 and col_z2 = 6.15 before the
                            // sort below.
                            col_z2 = (float)Utils.FeetTom(lv.Elevation) + (float)Utils.FeetTom(beamFrom_Shang.AsDouble());

                            // These are the end heights relative to the storey ceiling, so a beam
                            // flush with the ceiling gives 0. col_H2 belongs to end 0 and col_H1
                            // to end 1.
                            col_H2 = (float)Utils.FeetTom(lv.Elevation) + (float)Utils.FeetTom(beamFrom_Shang.AsDouble()) - beam_z2;
                            // Continuing the example with beam_z2 = 6.3, col_H2 = 6.15 − 6.3 =
                            // −0.15 and col_H1 = 0.0. A negative value means the end sits below
                            // the ceiling, and a positive value means it sits above.
                            col_H1 = (float)Utils.FeetTom(lv.Elevation) + (float)Utils.FeetTom(beamTo_Shang.AsDouble()) - beam_z2;

                            // After this step col_z1 holds the higher end's absolute elevation.
                            // col_z2 holds the lower end's value.
                            if (col_z2 > col_z1)
                            {
                                // The swap through zTmp matters only for the inclined test, which
                                // reads col_z1 alone as the higher end. The ceiling test checks
                                // both ends against the same band, so it gives the same answer in
                                // either order.
                                float zTmp = col_z1;
                                col_z1 = col_z2;
                                col_z2 = zTmp;
                            }

                            // After this step col_H2 holds the lower of the two relative heights.
                            // Straight floor beams below recompute the raw end-0 height and use
                            // col_H1 for end 1.
                            if (col_H2 > col_H1)
                            {
                                // Only col_H2 is overwritten, so col_H1 always keeps end 1's own
                                // height. If end 1 is the lower end, both variables end up holding
                                // end 1's height. In the running example nothing changes, because
                                // −0.15 is not greater than 0.0.
                                col_H2 = col_H1;
                            }

                            // Both ends must lie within 0.2 m below to 0.01 m above the storey
                            // ceiling for the member to count as a floor beam at ceiling level.
                            // For example, with a ceiling of 6.3, ends at 6.15 and 6.30 both pass.
                            if (col_z1 - beam_z2 >= -0.2f && col_z1 - beam_z2 <= 0.01f && col_z2 - beam_z2 >= -0.2f && col_z2 - beam_z2 <= 0.01f)
                            {
                                // A member that fails the band falls through to the arc and
                                // inclined tests. Example: ends at 6.0 and 6.3 under a 6.3 ceiling
                                // give 6.0 − 6.3 = −0.3, which is below −0.2. The member is
                                // therefore not treated as a ceiling beam, even though one end
                                // touches the ceiling.
                                bArc = 1;
                            }
                            else
                            {
                                // An arc that is not at ceiling level still goes through the
                                // arc-beam path. Only straight members can become inclined
                                // members.
                                if (beamArc != null)
                                {
                                    // bArc already holds 1 from its initialisation, so this branch
                                    // mainly keeps arcs away from the inclined band below. As a
                                    // result, an arc at any height is routed to the arc-beam
                                    // export.
                                    bArc = 1;
                                }
                                else
                                {
                                    // The higher end must lie strictly between 1 mm above the
                                    // storey base and 1 mm above the top level returned for this
                                    // standard storey. A straight member outside that band is
                                    // skipped, because `continue` moves on to the next element.
                                    var topLZ = GetTopLayerZOfSameStdLayer(iStdLayerId);

                                    // Example: take a storey base of 3.0 and a top level of 6.3. A
                                    // brace whose higher end is at 5.0 passes, since 5.0 > 3.001
                                    // and 5.0 < 6.301. One whose higher end is at exactly 3.0 or
                                    // at 7.0 is skipped. The lower end is not tested, so it may
                                    // lie below the storey base.
                                    if (col_z1 < topLZ + 0.001f && col_z1 > beam_z1 + 0.001f)
                                    {
                                        // Any non-arc curve can reach this value, but only a Line
                                        // is then exported as a bar. Other curve kinds that end up
                                        // with bArc 2 produce no output.
                                        bArc = 2;
                                    }
                                    else
                                    {
                                        // This continue also bypasses the section lookup, so a
                                        // member rejected here needs no row in m_BeamGsSectData.
                                        continue;
                                    }
                                }
                            }

                            // -1 means the family and type pair is not in the section table, and
                            // such a member is skipped. Every read of m_BeamGsSectData below
                            // relies on selRow being a valid index.
                            int selRow = GetSymbolsListIndex(fmInstance.Symbol.Family.Name, fmInstance.Symbol.Name);
                            // The lookup uses the instance type's family name and type name. It
                            // runs only after the height classification has accepted the member.
                            // When no row is found, nothing in GSIOParam is touched for this
                            // member.
                            if (selRow != -1)
                            {

                                // Every branch that reads p1 and p2 first replaces them with the
                                // curve's end points, because curve is known to be non-null
                                // throughout this block. The zero start value is therefore never
                                // sent.
                                XYZ p1 = XYZ.Zero;
                                XYZ p2 = XYZ.Zero;


                                // The export branch is picked by curve type first and bArc second.
                                // A Line with bArc 2 becomes a bar in Column, and a Line with bArc
                                // 1 becomes a floor beam in Beam. An Arc, which always has bArc 1,
                                // becomes an arc beam in ArcBeam.
                                if (beamLine != null)
                                {
                                    // Inclined members keep the true 3D endpoints. Both z values
                                    // are made relative to the storey ceiling.
                                    if (bArc == 2)
                                    {
                                        // curve was already checked as non-null above, so this
                                        // test always passes here.
                                        if (curve != null)
                                        {
                                            // GetEndPoint(0) and GetEndPoint(1) give the curve's
                                            // start and end in internal feet, including their
                                            // absolute Z. The bar's heights come from these
                                            // points, not from the level and offset parameters
                                            // that were used for classification.
                                            p1 = curve.Curve.GetEndPoint(0);
                                            p2 = curve.Curve.GetEndPoint(1);
                                        }

                                        // Plan coordinates are converted from feet to metres with
                                        // no offset added. The program therefore receives x and y
                                        // in the model's own coordinate frame.
                                        GSIOParam.Column.x1 = (float)(Utils.FeetTom(p1.X));
                                        GSIOParam.Column.y1 = (float)(Utils.FeetTom(p1.Y));
                                        // Example: an end point at Z = 16.4042 ft converts to 5.0
                                        // m, and with beam_z2 = 6.3 this gives z1 = −1.3.
                                        GSIOParam.Column.z1 = (float)(Utils.FeetTom(p1.Z)) - beam_z2;
                                        GSIOParam.Column.x2 = (float)(Utils.FeetTom(p2.X));
                                        GSIOParam.Column.y2 = (float)(Utils.FeetTom(p2.Y));
                                        // Example, using the values from the band example: a brace
                                        // whose curve rises from 3.0 m to 6.3 m under a 6.3 m
                                        // ceiling is sent with z1 = −3.3 and z2 = 0.
                                        GSIOParam.Column.z2 = (float)(Utils.FeetTom(p2.Z)) - beam_z2;


                                        // When the instance parameter is present, it takes
                                        // priority over the table angle. Both values go through
                                        // the same radian-to-degree conversion and sign flip. For
                                        // the fallback to match, the table's fAngle therefore has
                                        // to be stored in radians.
                                        if (beamScience != null)
                                        {
                                            // The sign is flipped because the rotation convention
                                            // differs between the two programs. Utils.huDuToDu
                                            // turns radians into degrees.
                                            GSIOParam.Column.fAngle = (float)-Utils.huDuToDu(beamScience.AsDouble());
                                        }
                                        else
                                        {
                                            // Example: a table fAngle of 0.5236 rad becomes about
                                            // 30 degrees. fAngle is set to −30 here and then to 60
                                            // after the quarter-turn added below.
                                            GSIOParam.Column.fAngle = (float)-Utils.huDuToDu(m_BeamGsSectData[selRow].fAngle);
                                        }


                                        // A column's local axes are turned a quarter turn from a
                                        // beam's. The floor-beam branch below does not add 90.
                                        GSIOParam.Column.fAngle += 90;

                                        // Type 0 means no section is defined. The member is sent
                                        // once with a default 0.2 x 0.4 m rectangle and is
                                        // labelled as type 1. The range check further down
                                        // excludes 0, so it is not sent a second time.
                                        if (m_BeamGsSectData[selRow].chSectType == 0)
                                        {
                                            // These defaults overwrite whatever dimensions the
                                            // previous member left in Column, and every secondary
                                            // field is cleared. The record sent below therefore
                                            // carries only this member's geometry and the default
                                            // section.
                                            GSIOParam.Column.B = 0.2f;
                                            GSIOParam.Column.H = 0.4f;
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            // The default is labelled with code 1, the same code
                                            // that table type 1 uses for a plain B by H section.
                                            // The record therefore looks like a 200 by 400 type 1
                                            // row.
                                            GSIOParam.Column.chSectType = 1;
                                            // Position and rotation, including the 90-degree
                                            // offset, are already in Column at this point, so this
                                            // call sends a complete record for the default
                                            // section.
                                            CssCadInterface.SetGSData("三维杆", ref GSIOParam);

                                        }


                                        // This chain starts with a plain if because type 0 was
                                        // handled separately above. For a code from 1 to 16
                                        // exactly one block below runs, and for any other code
                                        // none does.
                                        if (m_BeamGsSectData[selRow].chSectType == 1)
                                        {
                                            // Table dimensions are in millimetres and the program
                                            // expects metres. For example, fB 300 gives B = 0.3.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // fH is scaled the same way as fB, so a 300 by 600 row
                                            // sends B = 0.3 and H = 0.6.
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            // Type 1 carries only B and H. The remaining primary
                                            // and secondary dimensions are written as 0, so values
                                            // left by an earlier member of another type are not
                                            // sent with this one.
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            // Each block sets chSectType to the table's own code.
                                            // For types 1 to 16 the program therefore receives the
                                            // same code that m_BeamGsSectData holds, and type 0 is
                                            // the only relabelled case.
                                            GSIOParam.Column.chSectType = 1;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 2)
                                        {
                                            // Types 2, 5, 6, 7, 9, 13 and 14 all pass the six
                                            // primary dimensions B, H, U, T, D and F, scaled from
                                            // millimetres. They all clear the secondary set and
                                            // differ only in the code written to chSectType.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            // U, T, D and F follow the same millimetre-to-metre
                                            // rule, so for example an fT of 12 becomes 0.012.
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 2;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 3)
                                        {
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // Type 3 uses only B, with H forced to 0. This is
                                            // consistent with a single-dimension section, such as
                                            // a diameter.
                                            GSIOParam.Column.H = 0.0f;
                                            // Type 3 clears every field except B. For example, an
                                            // fB of 219 sends B = 0.219 and H = 0.
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 3;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 4)
                                        {
                                            // Type 4 sends exactly the same fields as type 1, B
                                            // and H only, and differs from it only in the code
                                            // passed on.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 4;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 5)
                                        {
                                            // Type 5 follows the six-dimension pattern given at
                                            // type 2, with code 5.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 5;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 6)
                                        {
                                            // Type 6 follows the same six-dimension pattern, with
                                            // code 6.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 6;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 7)
                                        {
                                            // Type 7 follows the same six-dimension pattern, with
                                            // code 7.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 7;


                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 8)
                                        {
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // For types 8 and 12, H is half the difference between
                                            // fB and fH. For example, fB 500 and fH 400 give 0.5 ×
                                            // (0.5 − 0.4) = 0.05 m. The shape of this matches a
                                            // wall thickness taken from the outer and inner sizes.
                                            GSIOParam.Column.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            // If fH exceeds fB, the derived H comes out negative.
                                            // For example, fB 400 and fH 500 give 0.5 × (0.4 −
                                            // 0.5) = −0.05. All other dimensions are cleared, so
                                            // only B and this derived value reach the program.
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 8;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 9)
                                        {
                                            // Type 9 follows the six-dimension pattern given at
                                            // type 2, with code 9.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 9;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 10)
                                        {
                                            // Types 10 and 11 send B, H, T and F from the table,
                                            // and set U and D to 0 whatever the row holds for
                                            // them.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = 0f;
                                            // For types 10 and 11, F is copied straight from fF.
                                            // Type 16 instead derives F from fT and fU.
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 10;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 11)
                                        {
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 11;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 12)
                                        {
                                            // Type 12 uses the same half-difference rule for H as
                                            // type 8, so fB 500 and fH 400 again give 0.05 m. Like
                                            // type 8, it sends only B and H.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = 0f;
                                            GSIOParam.Column.D = 0f;
                                            GSIOParam.Column.F = 0f;

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 12;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 13)
                                        {
                                            // Types 13 and 14 follow the six-dimension pattern
                                            // given at type 2, with their own codes.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 13;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 14)
                                        {
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            GSIOParam.Column.chSectType = 14;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 15)
                                        {
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Column.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);
                                            // Type 15 is the only section type that fills the
                                            // second dimension set U1 to F1. Every other type
                                            // clears it to 0.
                                            GSIOParam.Column.U1 = (float)(m_BeamGsSectData[selRow].fU1 * 0.001);
                                            GSIOParam.Column.T1 = (float)(m_BeamGsSectData[selRow].fT1 * 0.001);
                                            GSIOParam.Column.D1 = (float)(m_BeamGsSectData[selRow].fD1 * 0.001);
                                            GSIOParam.Column.F1 = (float)(m_BeamGsSectData[selRow].fF1 * 0.001);

                                            GSIOParam.Column.chSectType = 15;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 16)
                                        {
                                            // Type 16 sends B, H and T straight from the table and
                                            // clears U and D. It derives F from fT and fU as
                                            // described below, and fU is read only for that
                                            // derivation.
                                            GSIOParam.Column.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Column.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Column.U = 0f;
                                            GSIOParam.Column.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Column.D = 0f;
                                            // For type 16, F is half of (fT − fU) in metres. For
                                            // example, fT 300 and fU 200 give 0.05.
                                            GSIOParam.Column.F = (float)(0.5 * (m_BeamGsSectData[selRow].fT * 0.001 - m_BeamGsSectData[selRow].fU * 0.001));

                                            GSIOParam.Column.U1 = 0f;
                                            GSIOParam.Column.T1 = 0f;
                                            GSIOParam.Column.D1 = 0f;
                                            GSIOParam.Column.F1 = 0f;

                                            // Type 16 is the highest code handled, which matches
                                            // the upper bound of the range test that follows.
                                            GSIOParam.Column.chSectType = 16;
                                        }

                                        // Only types 1 to 16 are sent here. Any other type code
                                        // sends nothing, and the fields set above simply stay in
                                        // GSIOParam.
                                        if (m_BeamGsSectData[selRow].chSectType >= 1 && m_BeamGsSectData[selRow].chSectType <= 16)
                                        {
                                            // Because GSIOParam is passed by ref, any field that
                                            // SetGSData changes stays changed for the members that
                                            // follow in this loop and for the caller.
                                            CssCadInterface.SetGSData("三维杆", ref GSIOParam);
                                        }

                                    }
                                    else
                                    {
                                        // curve is never null here, so both end points are always
                                        // read. For a floor beam only their X and Y are used.
                                        if (curve != null)
                                        {
                                            p1 = curve.Curve.GetEndPoint(0);
                                            p2 = curve.Curve.GetEndPoint(1);
                                        }

                                        // The floor-beam plan position comes from the curve
                                        // endpoints. The heights come from the ceiling-relative
                                        // values, not from the curve's Z.
                                        GSIOParam.Beam.x1 = (float)(Utils.FeetTom(p1.X));
                                        GSIOParam.Beam.y1 = (float)(Utils.FeetTom(p1.Y));
                                        // Beam.z1 recomputes end 0's raw ceiling-relative height
                                        // instead of reusing col_H2, which the clamp above may
                                        // have replaced with end 1's value. Example: level 3.0 m,
                                        // end-0 offset 3.15 m and ceiling 6.3 m give z1 = −0.15.
                                        GSIOParam.Beam.z1 = (float)Utils.FeetTom(lv.Elevation) + (float)Utils.FeetTom(beamFrom_Shang.AsDouble()) - beam_z2;

                                        GSIOParam.Beam.x2 = (float)(Utils.FeetTom(p2.X));
                                        GSIOParam.Beam.y2 = (float)(Utils.FeetTom(p2.Y));
                                        // The clamp never changes col_H1, so z2 is end 1's own
                                        // height and the pair z1, z2 follows the curve's start and
                                        // end. Only straight members that passed the ceiling band
                                        // reach this branch, so both values lie between −0.2 and
                                        // 0.01.
                                        GSIOParam.Beam.z2 = col_H1;

                                        if (beamScience != null)
                                        {
                                            // Beams get the same sign flip as columns but no 90°
                                            // offset.
                                            GSIOParam.Beam.fAngle = (float)-Utils.huDuToDu(beamScience.AsDouble());
                                        }
                                        else
                                        {
                                            // The fallback uses the same table angle and
                                            // conversion as the bar branch. For 0.5236 rad the
                                            // beam receives −30 degrees, with no quarter-turn
                                            // added.
                                            GSIOParam.Beam.fAngle = (float)-Utils.huDuToDu(m_BeamGsSectData[selRow].fAngle);
                                        }

                                        // Straight beams with section type 0 are still exported
                                        // with the 0.2 by 0.4 default. Arc beams with type 0, by
                                        // contrast, are skipped further down.
                                        if (m_BeamGsSectData[selRow].chSectType == 0)
                                        {
                                            // These are the same defaults as for bars: 0.2 m wide
                                            // and 0.4 m deep, with every other dimension cleared.
                                            GSIOParam.Beam.B = 0.2f;
                                            GSIOParam.Beam.H = 0.4f;
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 1;
                                            // The default-section beam is sent here. The range
                                            // check at the end skips type 0, so it is not sent
                                            // twice.
                                            CssCadInterface.SetGSData("梁", ref GSIOParam);
                                        }

                                        // From here the Beam blocks mirror the Column blocks field
                                        // for field. They use the same dimensions, the same
                                        // derived values for types 8, 12 and 16, and the same
                                        // codes. A change to one branch has to be repeated in the
                                        // other two to keep them aligned.
                                        if (m_BeamGsSectData[selRow].chSectType == 1)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 1;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 2)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 2;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 3)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // As in the bar branch, a type 3 beam sends only B,
                                            // with H forced to 0.
                                            GSIOParam.Beam.H = 0.0f;
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 3;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 4)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 4;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 5)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 5;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 6)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 6;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 7)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 7;


                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 8)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // This is the same half-difference rule as for bars.
                                            // For example, fB 600 and fH 500 give 0.05 m.
                                            GSIOParam.Beam.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 8;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 9)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;
                                            GSIOParam.Beam.chSectType = 9;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 10)
                                        {
                                            // As for bars, type 10 clears U and D and sends B, H,
                                            // T and F from the table.
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 10;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 11)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 11;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 12)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = 0f;
                                            GSIOParam.Beam.D = 0f;
                                            GSIOParam.Beam.F = 0f;

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 12;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 13)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 13;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 14)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 14;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 15)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.Beam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);
                                            // Type 15 beams also carry the secondary dimension
                                            // set, scaled from millimetres like the primary set.
                                            // For example, an fU1 of 150 becomes 0.15.
                                            GSIOParam.Beam.U1 = (float)(m_BeamGsSectData[selRow].fU1 * 0.001);
                                            GSIOParam.Beam.T1 = (float)(m_BeamGsSectData[selRow].fT1 * 0.001);
                                            GSIOParam.Beam.D1 = (float)(m_BeamGsSectData[selRow].fD1 * 0.001);
                                            GSIOParam.Beam.F1 = (float)(m_BeamGsSectData[selRow].fF1 * 0.001);

                                            GSIOParam.Beam.chSectType = 15;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 16)
                                        {
                                            GSIOParam.Beam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.Beam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.Beam.U = 0f;
                                            GSIOParam.Beam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.Beam.D = 0f;
                                            // If fU is larger than fT, the derived F is negative.
                                            // For example, fT 200 and fU 300 give −0.05.
                                            GSIOParam.Beam.F = (float)(0.5 * (m_BeamGsSectData[selRow].fT * 0.001 - m_BeamGsSectData[selRow].fU * 0.001));

                                            GSIOParam.Beam.U1 = 0f;
                                            GSIOParam.Beam.T1 = 0f;
                                            GSIOParam.Beam.D1 = 0f;
                                            GSIOParam.Beam.F1 = 0f;

                                            GSIOParam.Beam.chSectType = 16;
                                        }

                                        // As for columns, only types 1 to 16 are sent. A beam that
                                        // has been reoriented must be sent after all of its
                                        // section fields are set.
                                        if (m_BeamGsSectData[selRow].chSectType >= 1 && m_BeamGsSectData[selRow].chSectType <= 16)
                                        {
                                            // A straight beam is sent at most once per pass: type
                                            // 0 through the default block, types 1 to 16 here, and
                                            // any other code not at all.
                                            CssCadInterface.SetGSData("梁", ref GSIOParam);
                                        }
                                    }
                                }
                                else if (beamArc != null)
                                {
                                    // This branch is reached both for arcs at ceiling level and
                                    // for arcs anywhere else. That follows from bArc staying 1 in
                                    // both cases.
                                    p1 = curve.Curve.GetEndPoint(0);
                                    p2 = curve.Curve.GetEndPoint(1);


                                    // Center, YDirection and Radius are read in internal feet.
                                    // Centre and radius are converted to metres, while YDirection
                                    // serves only to test whether the arc lies in a horizontal
                                    // plane.
                                    XYZ centerOff = beamArc.Center;
                                    XYZ yOff = beamArc.YDirection;
                                    double r = beamArc.Radius;

                                    // Only arcs lying in a horizontal plane are handled. An arc
                                    // whose YDirection has a Z component is dropped without
                                    // notice. The exact test against 0 means that a tiny float
                                    // tilt also drops it.
                                    if (yOff.Z == 0)
                                    {
                                        // No rotation angle is written for arc beams. ArcBeam
                                        // receives only the plan centre, the radius, the two end
                                        // angles, one height and the section. An arc lying 1.5 m
                                        // below a 6.3 m ceiling is still exported, with fH = −1.5.
                                        GSIOParam.ArcBeam.xcenter = (float)(Utils.FeetTom(centerOff.X));
                                        GSIOParam.ArcBeam.ycenter = (float)(Utils.FeetTom(centerOff.Y));
                                        // Example: a radius of 32.8084 ft is sent as 10.0 m.
                                        GSIOParam.ArcBeam.radius = (float)(Utils.FeetTom(r));
                                        // Utils.getAngle measures each endpoint's angle about the
                                        // centre in plan. Centre and endpoints are both in feet,
                                        // so the angle does not depend on the units.
                                        double iAnglePoint1 = Utils.getAngle(centerOff.X, centerOff.Y, p1.X, p1.Y);
                                        // Only X and Y of the end points are used, so the arc's
                                        // endpoint heights play no part in the angles.
                                        double iAnglePoint2 = Utils.getAngle(centerOff.X, centerOff.Y, p2.X, p2.Y);

                                        // The endpoints are stored swapped, end 1 as angle1 and
                                        // end 0 as angle2, which reverses the sweep direction the
                                        // program receives.
                                        GSIOParam.ArcBeam.angle1 = (float)iAnglePoint2;
                                        GSIOParam.ArcBeam.angle2 = (float)iAnglePoint1;
                                        // A single height applies to the whole arc, namely the
                                        // lower relative end height from the clamping above.
                                        GSIOParam.ArcBeam.fH = col_H2;

                                        // An arc beam with section type 0 is skipped, and the
                                        // loop moves on to the next member.
                                        if (m_BeamGsSectData[selRow].chSectType == 0)
                                        {
                                            // Nothing is sent for this member, but the centre,
                                            // radius, angles and height written just above stay in
                                            // GSIOParam.ArcBeam after this continue.
                                            continue;
                                        }

                                        // Type 0 has already left the loop, so no default send
                                        // comes before this chain. Arc members without a defined
                                        // section therefore never reach the program, while
                                        // straight beams and bars with type 0 do.
                                        if (m_BeamGsSectData[selRow].chSectType == 1)
                                        {
                                            // Type 1 arc beams send only B and H. For example, fB
                                            // 250 and fH 500 give 0.25 and 0.5.
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = 0f;
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = 0f;

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 1;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 2)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 2;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 3)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // Type 3 arc beams also send only B, with H set to 0.
                                            GSIOParam.ArcBeam.H = 0f;
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = 0f;
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = 0f;

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 3;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 4)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = 0f;
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = 0f;

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 4;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 5)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 5;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 6)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 6;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 7)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 7;


                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 8)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            // The half-difference rule for H applies to arc beams
                                            // as well. For example, fB 500 and fH 400 give 0.05 m.
                                            GSIOParam.ArcBeam.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = 0f;
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = 0f;

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 8;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 9)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 9;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 10)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            // As for bars and beams, type 10 clears U and D and
                                            // sends B, H, T and F.
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 10;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 11)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 11;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 12)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(0.5 * (m_BeamGsSectData[selRow].fB * 0.001 - m_BeamGsSectData[selRow].fH * 0.001));
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = 0f;
                                            GSIOParam.ArcBeam.D = 0f;
                                            GSIOParam.ArcBeam.F = 0f;

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 12;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 13)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 13;

                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 14)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 14;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 15)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = (float)(m_BeamGsSectData[selRow].fU * 0.001);
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = (float)(m_BeamGsSectData[selRow].fD * 0.001);
                                            GSIOParam.ArcBeam.F = (float)(m_BeamGsSectData[selRow].fF * 0.001);
                                            // Arc beams are the third place where type 15 fills
                                            // the secondary dimensions U1 to F1.
                                            GSIOParam.ArcBeam.U1 = (float)(m_BeamGsSectData[selRow].fU1 * 0.001);
                                            GSIOParam.ArcBeam.T1 = (float)(m_BeamGsSectData[selRow].fT1 * 0.001);
                                            GSIOParam.ArcBeam.D1 = (float)(m_BeamGsSectData[selRow].fD1 * 0.001);
                                            GSIOParam.ArcBeam.F1 = (float)(m_BeamGsSectData[selRow].fF1 * 0.001);

                                            GSIOParam.ArcBeam.chSectType = 15;
                                        }
                                        else if (m_BeamGsSectData[selRow].chSectType == 16)
                                        {
                                            GSIOParam.ArcBeam.B = (float)(m_BeamGsSectData[selRow].fB * 0.001);
                                            GSIOParam.ArcBeam.H = (float)(m_BeamGsSectData[selRow].fH * 0.001);
                                            GSIOParam.ArcBeam.U = 0f;
                                            GSIOParam.ArcBeam.T = (float)(m_BeamGsSectData[selRow].fT * 0.001);
                                            GSIOParam.ArcBeam.D = 0f;
                                            // The derived F matches the bar and beam branches, so
                                            // fT 300 and fU 200 give 0.05 m.
                                            GSIOParam.ArcBeam.F = (float)(0.5 * (m_BeamGsSectData[selRow].fT * 0.001 - m_BeamGsSectData[selRow].fU * 0.001));

                                            GSIOParam.ArcBeam.U1 = 0f;
                                            GSIOParam.ArcBeam.T1 = 0f;
                                            GSIOParam.ArcBeam.D1 = 0f;
                                            GSIOParam.ArcBeam.F1 = 0f;

                                            GSIOParam.ArcBeam.chSectType = 16;
                                        }

                                        // Arc beams go through the same 1-to-16 range check. Type
                                        // 0 has already been skipped above.
                                        if (m_BeamGsSectData[selRow].chSectType >= 1 && m_BeamGsSectData[selRow].chSectType <= 16)
                                        {
                                            // At most one arc record is sent per member. It
                                            // carries the horizontal centre, the radius, the end
                                            // angles, the single height col_H2 and the section set
                                            // by the chain above.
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
    }
}
