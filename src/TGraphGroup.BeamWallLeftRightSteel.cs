/*
 * Places the reinforcement for one end of a beam-wall family instance, using two mirror-image
 * methods: the left one works at negative offsets across the thickness and the right one at
 * positive offsets. Each reads the wall sizes first. It then turns the stirrup and vertical-bar
 * density strings held in TEleSteelBeamWall into diameter, spacing and bar type through
 * TransDensity and SizeToStates, and falls back to built-in defaults. chDrawFlag selects stirrups
 * with an optional horizontal edge bar (0 or 2), vertical distribution bars (0 or 1), or both (0).
 * All points are built in the element's local frame and passed with its transform to the creation
 * helpers. Chosen bars are recorded in the shared TEleSteelBeamWall.m_pHornSteels and
 * m_pVertSteels arrays, and the two sides use different slots.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Architecture;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI.Selection;
using System.Net.Mail;
using HtmlAgilityPack;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Windows.Media;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the left end zone. fDL1 sets how far the stirrups and vertical bars reach in from
        /// the left face, and fDH1 + fH1 - 0.040 is the height of the top stirrup. An fDH1 below
        /// 0.001 is treated as the case without top L steel. bMirror and bAnotherWallBranch only
        /// affect the mark suffix, sName is embedded in the stirrup mark, and chUpDownFlag selects
        /// which stirrup is recorded.
        /// </summary>
        public void DrawWallLeftSteelForBeamWall(Element pEle, float fDL1, float fDH1, float fH1, bool bMirror, bool bAnotherWallBranch, sbyte chDrawFlag = 0, string sName = "a", sbyte chUpDownFlag = 0)
        {
            // The cast throws InvalidCastException if pEle is not a FamilyInstance.
            FamilyInstance ele = (FamilyInstance)pEle;
            float hi = 0.0f;
            float fThickness, fLen, fH;
            fH = fThickness = fLen = hi;
            // Nothing is drawn when the size lookup fails. Otherwise half of fThickness gives the
            // face offsets, fLen sets where vertical bars end, and half of fH sets their z offset.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(ele, ref fH, ref fLen, ref fThickness)) return;

            float fLeftRight1 = 0.1f;
            float fConcrete1 = 0.06f;
            float fUpDown1 = 0.1f;
            float fLeftRight2 = 0.1f;
            float fUpDown2 = 0.1f;
            float fLeftRight3 = 0.37f;
            // The literals are kept if GetPreBeamWallOtherSize does not overwrite them. fUpDown2
            // later acts as the minimum reserve below the stirrups and as the extra start offset
            // of the 2b vertical bars.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(ele, ref fLeftRight1, ref fConcrete1, ref fUpDown1, ref fLeftRight2, ref fUpDown2, ref fLeftRight3);

            Rebar rebar;
            float fStirrup;
            float my, z1, z2;
            float mx, mz;
            int i, j;

            // 获取墙定位信息
            Autodesk.Revit.DB.Transform BasisZ = ele.GetTransform();

            RebarBarType rebarBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault(t => t.Name == "8 HPB300") as RebarBarType;
            // Shape "01" is used only for the straight horizontal edge bar.
            RebarShape rebarShapes = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            // Stirrup defaults: spacing 200, diameter 8, type 3. Spacing is multiplied by 0.001
            // wherever it is compared with lengths.
            short interval = 200;
            sbyte iDiameter = 8;
            sbyte iType = 3;

            short modeType = 2;
            TCell sValue1;
            TCell sValue2 = null;
            sValue1 = null;

            // SizeToStates writes the parsed cell into the shared
            // TGsGlobal.WStates.Parameter.Density. The three fields must therefore be read right
            // after it, before the vertical-steel parse below overwrites the same state.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref sValue1, ref sValue2, ref modeType))
            {
                if (sValue1 != null && sValue1.GetCellType() == (byte)m_ECellType.DENSITY)
                {
                    sValue1.SizeToStates();
                    iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                    iType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            // Half of this value, times 0.001, shifts bar centre lines clear of neighbouring bars.
            float hornSteelDiam = GetSteelDiam(iDiameter, 3);

            //垂直分布筋
            short vertInterval = 300;
            // Vertical-bar defaults: spacing 300, diameter 16, type 3. They are replaced only by a
            // successful DENSITY parse of m_sVertSteel.
            sbyte vdiameter = 16;
            sbyte vdensityType = 3;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref sValue1, ref sValue2, ref modeType))
            {
                if (sValue1 != null && sValue1.GetCellType() == (byte)m_ECellType.DENSITY)
                {
                    sValue1.SizeToStates();
                    vdiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    vertInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    vdensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float vertSteelDiam = GetSteelDiam(vdiameter, 3);

            //绘制箍筋
            if (chDrawFlag == 0 || chDrawFlag == 2)
            {
                // deltatmp is the larger of fUpDown2 and fDH1. It is kept free below the stirrup
                // run, so the lowest stirrup lands at height deltatmp + 0.025 without top L steel,
                // or deltatmp + 0.050 with it.
                float deltatmp = fUpDown2;
                if (deltatmp < fDH1) deltatmp = fDH1;
                float delta;
                if (fDH1 < 0.001f)  //顶上没有L钢时
                {
                    // 垂直间距计算
                    delta = (fDH1 + fH1 - 0.040f) + (-0.025f) - deltatmp;
                }
                else//顶上有L钢时
                {
                    // 垂直间距计算
                    delta = (fDH1 + fH1 - 0.040f) + (-0.050f) - deltatmp;
                }
                // n9 counts whole intervals in delta. The 0.001 keeps an exact multiple from
                // adding one. For example, delta 1.0 with interval 200 gives 1.0 / 0.2 - 0.001 =
                // 4.999, so n9 = 4. The floor of 1 keeps the gap table valid for short or negative
                // delta.
                int n9 = (int)(delta / (interval * 0.001f) - 0.001f);
                if (n9 < 1) n9 = 1;

                float dongshu;
                // dongshuval holds the drop from each stirrup to the next, and its used entries
                // always sum to delta. The first entry is half of what remains of delta after n9 -
                // 1 whole intervals: with delta 1.0 and interval 0.2 it is 0.5 × (1.0 - 0.6) =
                // 0.2.
                float[] dongshuval = new float[n9 + 1];
                dongshuval[0] = 0.5f * (delta - (interval * 0.001f) * (n9 - 1));
                // This branch is taken when delta is no more than one interval. The half remainder
                // is doubled into a single gap and n9 drops by one, so the loop below runs once
                // less. Example: delta 0.15, interval 0.2 gives n9 = 1 and dongshuval[0] = 0.075,
                // which becomes 0.15 with n9 = 0, so two stirrups are drawn 0.15 apart.
                if (dongshuval[0] <= 0.5f * (interval * 0.001f))
                {
                    dongshuval[0] *= 2.0f; n9 -= 1;
                    for (i = 1; i < n9 - 1 + 2; ++i)
                    {
                        dongshuval[i] = (interval * 0.001f);
                    }
                }
                else
                {
                    // Otherwise the two top gaps both take the half remainder and the rest are
                    // whole intervals. Delta 1.1 with interval 0.2 gives n9 = 5 and gaps 0.15,
                    // 0.15, 0.2, 0.2, 0.2, 0.2.
                    dongshuval[1] = dongshuval[0];
                    for (i = 2; i < n9 - 1 + 2; ++i)
                    {
                        dongshuval[i] = (interval * 0.001f);
                    }
                }

                // dongshu starts at the top stirrup height and is lowered by one gap after each
                // stirrup is drawn.
                dongshu = fDH1 + fH1 - 0.040f;
                // mx is the midpoint between the stirrup's two ends. The inner end is fDL1 in from
                // the left face, less 0.050, plus half of each bar diameter. The outer end is
                // m_fLeftRightLen beyond the left face at -0.5 × fThickness.
                mx = 0.5f * (-0.5f * fThickness + fDL1 - 0.050f +
                    0.5f * vertSteelDiam * 0.001f +
                    0.5f * hornSteelDiam * 0.001f +
                    (-0.5f * fThickness - TEleSteelBeamWall.m_fLeftRightLen));
                mz = 0.0f;

                rebarBarType = GetRebarBarType(iType, iDiameter);

                // fLen1 is the distance between the same two ends, so each stirrup is centred on
                // mx.
                float fLen1 = (-0.5f * fThickness + fDL1 - 0.050f +
                    0.5f * vertSteelDiam * 0.001f +
                    0.5f * hornSteelDiam * 0.001f)
                    - (-0.5f * fThickness - TEleSteelBeamWall.m_fLeftRightLen);

                float cover = fH - 0.06f;
                // bLeft tells Draw3DBeamWallCloseDensity that the left side is being drawn; cover
                // is passed to every stirrup unchanged.
                bool bLeft = true;
                string str = "";
                // The mark gets an "L" suffix only for a wall that is neither mirrored nor another
                // wall's branch. Otherwise it is just "2G" + sName.
                if (bAnotherWallBranch == false && bMirror == false)
                {
                    str = "L";
                }

                // The loop draws n9 + 2 stirrups from the top down, indices 0 to n9 + 1. With
                // delta 1.0 and interval 0.2 that is six stirrups 0.2 apart, spanning exactly
                // delta.
                for (i = 0; i <= n9 - 1 + 2; ++i)
                {
                    rebar = Draw3DBeamWallCloseDensity(
                        BasisZ,
                        mx,
                        mz,
                        dongshu,
                        fLen1,
                        cover,
                        pEle,
                        m_activeUIDocument.Document,
                        rebarBarType,
                        "箍筋",
                        "2G" + sName + str,
                        bLeft);

                    if (rebar != null)
                    {
                        // 左分割线 is set to the string of mTomm(m_fLeftRightLen) only when the
                        // stirrup extends past the face by more than 0.001 and the created bar
                        // exposes that parameter.
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            Parameter parameter = rebar.LookupParameter("左分割线");

                            if (parameter != null)
                            {
                                parameter.Set(TGsGlobal.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                            }
                        }
                    }
                    // chUpDownFlag picks the stirrup kept in m_pHornSteels: 0 keeps the middle
                    // one, at index (n9 + 1) / 2 with integer division, in slot 2; 1 keeps the
                    // lowest in slot 7; 2 keeps the top one in slot 8. Other values keep none. The
                    // stored reference can be null when creation returned null.
                    if (chUpDownFlag == 0)
                    {
                        if (i == (n9 - 1 + 2) / 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[2] = rebar;
                        }
                    }
                    else if (chUpDownFlag == 1)
                    {
                        if (i == n9 - 1 + 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[7] = rebar;
                        }
                    }
                    else if (chUpDownFlag == 2)
                    {
                        if (i == 0)
                        {
                            TEleSteelBeamWall.m_pHornSteels[8] = rebar;
                        }
                    }
                    // When delta is at most half an interval, including a negative delta, only the
                    // top stirrup is drawn. It is stored in the flag's slot whatever the position
                    // rule above says, and the loop stops.
                    if (delta <= 0.5f * (interval * 0.001f))
                    {
                        if (chUpDownFlag == 0)
                        {
                            TEleSteelBeamWall.m_pHornSteels[2] = rebar;
                            break;
                        }
                        else if (chUpDownFlag == 1)
                        {
                            TEleSteelBeamWall.m_pHornSteels[7] = rebar;
                            break;
                        }
                        else if (chUpDownFlag == 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[8] = rebar;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // The last pass subtracts nothing, so indices 0 to n9 are read. These stay
                    // inside the n9 + 1 entries allocated before any reduction of n9.
                    if (i != n9 - 1 + 2)
                    {
                        dongshu -= dongshuval[i];
                    }
                }

                //左右水平边筋
                fStirrup = 0.025f;
                // The edge bar spans the stirrups' width, from m_fLeftRightLen outside the left
                // face to fDL1 - 0.025 inside it, at z1 = -0.5 × fH + 0.03 and offset fStirrup.
                mx = -0.5f * fThickness - TEleSteelBeamWall.m_fLeftRightLen;
                my = -0.5f * fThickness + fDL1 - 0.025f;
                z1 = -0.5f * fH + 0.03f;
                z2 = z1;

                if (fDH1 < 0.001f)  //顶上没有L钢时
                {
                    // It uses the stirrup bar type chosen above and is drawn only when there is no
                    // top L steel. Its reference goes to slot 0.
                    rebar = Create_reber_Byline(BasisZ, mx, z1, fStirrup, my, z2, fStirrup, pEle, BasisZ.BasisY, m_activeUIDocument.Document, rebarShapes, rebarBarType, null, null, "水平筋", "2g" + str);
                    TEleSteelBeamWall.m_pHornSteels[0] = rebar;
                }
            }

            //绘制垂直分布筋1个 6根
            if (chDrawFlag == 0 || chDrawFlag == 1)
            {
                // Each vertical position gets a pair of bars: a "2a" bar at z1 and a "2b" bar
                // mirrored to -z1.
                RebarBarType rVertType = GetRebarBarType(vdensityType, vdiameter);

                // j is the number of evenly spaced interior positions across fDL1 - 0.075. For
                // example, fDL1 0.7 with spacing 300 gives 0.625 / 0.3 - 0.001 ≈ 2.08, so j = 2.
                // At least one position is always placed.
                j = (int)((fDL1 - 0.025f - 0.05f) / (0.001f * vertInterval) - 0.001f);
                if (j < 1) j = 1;

                fStirrup = 0.025f;
                // z1 sits past the edge bar line at -0.5 × fH + 0.03 by half of each bar diameter,
                // so the two centre lines are one combined half-diameter apart.
                z1 = -0.5f * fH + 0.03f + 0.5f * hornSteelDiam * 0.001f + 0.5f * vertSteelDiam * 0.001f;
                z2 = z1;

                double xRes, yRes, zRes;
                xRes = yRes = zRes = 0.0;
                // polyctrls is refilled for every bar and cleared after each creation call, so no
                // points carry over into the next bar.
                List<XYZ> polyctrls = new List<XYZ>();
                for (i = 0; i < j; ++i)
                {
                    // Interior positions are centred on the midpoint of [-0.5 × fThickness +
                    // 0.025, -0.5 × fThickness + fDL1 - 0.05] and stepped by the spacing. With
                    // fThickness 0.2, fDL1 0.7 and j = 2, the midpoint is 0.2375 and the bars sit
                    // at 0.3875 and 0.0875.
                    my = 0.5f * (-0.5f * fThickness + 0.025f - 0.5f * fThickness + fDL1 - 0.05f) + 0.5f * (j - 1) * 0.001f * vertInterval - 0.001f * vertInterval * i;
                    mx = my;
                    // Each bar has four points. It runs straight from fStirrup to fLen - 0.070,
                    // steps 0.035 in z over the next 0.100, then runs 0.170 straight. XYZ takes
                    // the converted (my, z) pair first and the converted length last.
                    UserToDevice(my, z1, ref yRes, ref zRes);
                    UserToDevice(fStirrup, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen - 0.070f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                    UserToDevice(fLen + 0.030f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");
                    polyctrls.Clear();

                    // The 2b bar mirrors the 2a bar to -z1 and -(z1 + 0.035) and starts at
                    // fStirrup + fUpDown2. When z1 is negative, both bars step toward zero.
                    UserToDevice(my, -z1, ref yRes, ref zRes);
                    UserToDevice(fStirrup + fUpDown2, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen - 0.070f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                    UserToDevice(fLen + 0.030f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                    polyctrls.Clear();
                }

                // After the interior positions, one pair is placed 0.025 inside the left face.
                my = -0.5f * fThickness + 0.025f;
                mx = my;

                //顶面
                UserToDevice(my, z1, ref yRes, ref zRes);
                UserToDevice(fStirrup, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");
                polyctrls.Clear();
                //底面
                UserToDevice(my, -z1, ref yRes, ref zRes);
                UserToDevice(fStirrup + fUpDown2, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                polyctrls.Clear();

                // A last pair is placed at the inner end of the zone, fDL1 - 0.05 from the face,
                // so the method creates 2 × (j + 2) vertical bars in all.
                my = -0.5f * fThickness + fDL1 - 0.05f;
                mx = my;

                //顶面
                UserToDevice(my, z1, ref yRes, ref zRes);
                UserToDevice(fStirrup, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");
                polyctrls.Clear();
                // Only this inner-end pair is recorded: the 2a bar in m_pVertSteels[0] here and
                // the 2b bar in slot 1 below. The other bars are created without being stored.
                TEleSteelBeamWall.m_pVertSteels[0] = rebar;
                //底面
                UserToDevice(my, -z1, ref yRes, ref zRes);
                UserToDevice(fStirrup + fUpDown2, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                polyctrls.Clear();
                TEleSteelBeamWall.m_pVertSteels[1] = rebar;
            }
        }

        /// <summary>
        /// Mirror of DrawWallLeftSteelForBeamWall for the right end. Every across-thickness offset
        /// changes sign, the mark suffix is "R" and bLeft is false. Results go to m_pHornSteels
        /// slots 3, 9, 10 and 4 and to m_pVertSteels slots 5 and 6, so calling both sides for one
        /// wall keeps both sets of references.
        /// </summary>
        public void DrawWallRightSteelForBeamWall(Element pEle, float fDL1, float fDH1, float fH1, bool bMirror, bool bAnotherWallBranch, sbyte chDrawFlag = 0, string sName = "a", sbyte chUpDownFlag = 0)
        {
            FamilyInstance ele = (FamilyInstance)pEle;
            float hi = 0.0f;
            float fThickness, fLen, fH;
            fH = fThickness = fLen = hi;
            // As on the left, a failed size lookup ends the method before anything is created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(ele, ref fH, ref fLen, ref fThickness)) return;

            float fLeftRight1 = 0.1f;
            float fConcrete1 = 0.06f;
            float fUpDown1 = 0.1f;
            float fLeftRight2 = 0.1f;
            float fUpDown2 = 0.1f;
            float fLeftRight3 = 0.37f;
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(ele, ref fLeftRight1, ref fConcrete1, ref fUpDown1, ref fLeftRight2, ref fUpDown2, ref fLeftRight3);

            Rebar rebar;
            float fStirrup;
            float my, z1, z2;
            float mx, mz;
            int i, j;
            // 获取墙定位信息
            Autodesk.Revit.DB.Transform BasisZ = ele.GetTransform();

            RebarBarType rebarBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault(t => t.Name == "8 HPB300") as RebarBarType;
            RebarShape rebarShapes = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            short interval = 200;
            sbyte iDiameter = 8;
            sbyte iType = 3;

            short modeType = 2;
            TCell sValue1;
            TCell sValue2 = null;
            sValue1 = null;

            // Each density's fields are read straight after its SizeToStates call, because the
            // vertical-steel parse overwrites the same shared Density state.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref sValue1, ref sValue2, ref modeType))
            {
                if (sValue1 != null && sValue1.GetCellType() == (byte)m_ECellType.DENSITY)
                {
                    sValue1.SizeToStates();
                    iDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                    iType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float hornSteelDiam = GetSteelDiam(iDiameter, 3);

            //垂直分布筋
            short vertInterval = 300;
            sbyte vdiameter = 16;
            sbyte vdensityType = 3;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref sValue1, ref sValue2, ref modeType))
            {
                if (sValue1 != null && sValue1.GetCellType() == (byte)m_ECellType.DENSITY)
                {
                    sValue1.SizeToStates();
                    vdiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    vertInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    vdensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float vertSteelDiam = GetSteelDiam(vdiameter, 3);

            //绘制箍筋
            if (chDrawFlag == 0 || chDrawFlag == 2)
            {
                float deltatmp = fUpDown2;
                if (deltatmp < fDH1) deltatmp = fDH1;
                float delta;
                if (fDH1 < 0.001f)  //顶上没有L钢时
                {
                    // 垂直间距计算
                    delta = (fDH1 + fH1 - 0.040f) + (-0.025f) - deltatmp;
                }
                else//顶上有L钢时
                {
                    // 垂直间距计算
                    delta = (fDH1 + fH1 - 0.040f) + (-0.050f) - deltatmp;
                }
                // The stirrup count and gap table are built exactly as on the left, so the same
                // worked spacings apply.
                int n9 = (int)(delta / (interval * 0.001f) - 0.001f);
                if (n9 < 1) n9 = 1;

                float dongshu;
                float[] dongshuval = new float[n9 + 1];
                dongshuval[0] = 0.5f * (delta - (interval * 0.001f) * (n9 - 1));
                if (dongshuval[0] <= 0.5f * (interval * 0.001f))
                {
                    dongshuval[0] *= 2.0f; n9 -= 1;
                    for (i = 1; i < n9 - 1 + 2; ++i)
                    {
                        dongshuval[i] = (interval * 0.001f);
                    }
                }
                else
                {
                    dongshuval[1] = dongshuval[0];
                    for (i = 2; i < n9 - 1 + 2; ++i)
                    {
                        dongshuval[i] = (interval * 0.001f);
                    }
                }

                dongshu = fDH1 + fH1 - 0.040f;
                // mx is the midpoint between the inner end at 0.5 × fThickness - fDL1 + 0.050,
                // less half of each diameter, and the outer end m_fLeftRightLen past the right
                // face.
                mx = 0.5f * (0.5f * fThickness - fDL1 + 0.050f -
                        0.5f * vertSteelDiam * 0.001f -
                        0.5f * hornSteelDiam * 0.001f +
                        (0.5f * fThickness + TEleSteelBeamWall.m_fLeftRightLen));
                mz = 0.0f;

                rebarBarType = GetRebarBarType(iType, iDiameter);

                // fLen1 is outer minus inner, giving the same positive span as the left side for
                // equal inputs.
                float fLen1 = (0.5f * fThickness + TEleSteelBeamWall.m_fLeftRightLen) - (0.5f * fThickness - fDL1 + 0.050f -
                    0.5f * vertSteelDiam * 0.001f -
                    0.5f * hornSteelDiam * 0.001f);

                float cover = fH - 0.06f;
                // false selects the right-hand form in Draw3DBeamWallCloseDensity.
                bool bLeft = false;
                string str = "";
                // The "R" suffix follows the same rule as the left side's "L".
                if (bAnotherWallBranch == false && bMirror == false)
                {
                    str = "R";
                }

                for (i = 0; i <= n9 - 1 + 2; ++i)
                {
                    rebar = Draw3DBeamWallCloseDensity(
                        BasisZ,
                        mx,
                        mz,
                        dongshu,
                        fLen1,
                        cover,
                        pEle,
                        m_activeUIDocument.Document,
                        rebarBarType,
                        "箍筋",
                        "2G" + sName + str,
                        bLeft);

                    if (rebar != null)
                    {
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            // The right stirrups are given the same 左分割线 parameter name and value
                            // as the left ones.
                            Parameter parameter = rebar.LookupParameter("左分割线");

                            if (parameter != null)
                            {
                                parameter.Set(TGsGlobal.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                            }
                        }
                    }
                    // Slot choice mirrors the left: 3 for the middle stirrup, 9 for the lowest, 10
                    // for the top one.
                    if (chUpDownFlag == 0)
                    {
                        if (i == (n9 - 1 + 2) / 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[3] = rebar;
                        }
                    }
                    else if (chUpDownFlag == 1)
                    {
                        if (i == n9 - 1 + 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[9] = rebar;
                        }
                    }
                    else if (chUpDownFlag == 2)
                    {
                        if (i == 0)
                        {
                            TEleSteelBeamWall.m_pHornSteels[10] = rebar;
                        }
                    }
                    // A delta of at most half an interval again yields one top stirrup, stored in
                    // the flag's slot before the loop ends.
                    if (delta <= 0.5f * (interval * 0.001f))
                    {
                        if (chUpDownFlag == 0)
                        {
                            TEleSteelBeamWall.m_pHornSteels[3] = rebar;
                            break;
                        }
                        else if (chUpDownFlag == 1)
                        {
                            TEleSteelBeamWall.m_pHornSteels[9] = rebar;
                            break;
                        }
                        else if (chUpDownFlag == 2)
                        {
                            TEleSteelBeamWall.m_pHornSteels[10] = rebar;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Gap indices stay within 0 to n9, matching the allocation made before n9
                    // could shrink.
                    if (i != n9 - 1 + 2)
                    {
                        dongshu -= dongshuval[i];
                    }
                }

                //左右水平边筋
                fStirrup = 0.025f;

                // The edge bar runs from m_fLeftRightLen outside the right face to 0.5 ×
                // fThickness - fDL1 + 0.025.
                mx = 0.5f * fThickness + TEleSteelBeamWall.m_fLeftRightLen;
                my = 0.5f * fThickness - fDL1 + 0.025f;

                z1 = -0.5f * fH + 0.03f;
                z2 = z1;

                if (fDH1 < 0.001f)  //顶上没有L钢时
                {
                    // Drawn only without top L steel, and recorded in slot 4.
                    rebar = Create_reber_Byline(BasisZ, mx, z1, fStirrup, my, z2, fStirrup, pEle, BasisZ.BasisY, m_activeUIDocument.Document, rebarShapes, rebarBarType, null, null, "水平筋", "2g" + str);
                    TEleSteelBeamWall.m_pHornSteels[4] = rebar;
                }
            }

            //绘制垂直分布筋1个 6根
            if (chDrawFlag == 0 || chDrawFlag == 1)
            {
                RebarBarType rVertType = GetRebarBarType(vdensityType, vdiameter);

                // Same interior count as on the left, at least one.
                j = (int)((fDL1 - 0.025f - 0.05f) / (0.001f * vertInterval) - 0.001f);
                if (j < 1) j = 1;

                fStirrup = 0.025f;
                z1 = -0.5f * fH + 0.03f + 0.5f * hornSteelDiam * 0.001f + 0.5f * vertSteelDiam * 0.001f;
                z2 = z1;

                double xRes, yRes, zRes;
                xRes = yRes = zRes = 0.0;
                List<XYZ> polyctrls = new List<XYZ>();
                for (i = 0; i < j; ++i)
                {
                    // Positions are centred on the midpoint of [0.5 × fThickness - fDL1 + 0.05,
                    // 0.5 × fThickness - 0.025]. With fThickness 0.2 and fDL1 0.7 that midpoint is
                    // -0.2375, giving -0.0875 and -0.3875 for j = 2.
                    my = 0.5f * (0.5f * fThickness - 0.025f + 0.5f * fThickness - fDL1 + 0.05f) + 0.5f * (j - 1) * 0.001f * vertInterval - 0.001f * vertInterval * i;
                    mx = my;
                    UserToDevice(my, z1, ref yRes, ref zRes);
                    UserToDevice(fStirrup, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen - 0.070f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                    UserToDevice(fLen + 0.030f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");

                    // Cleared before the mirrored 2b bar so its points start fresh.
                    polyctrls.Clear();
                    UserToDevice(my, -z1, ref yRes, ref zRes);
                    UserToDevice(fStirrup + fUpDown2, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen - 0.070f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                    UserToDevice(fLen + 0.030f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                    polyctrls.Add(new XYZ(yRes, zRes, xRes));
                    rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                    polyctrls.Clear();
                }

                // Pair placed 0.025 inside the right face.
                my = 0.5f * fThickness - 0.025f;
                mx = my;

                //顶面
                UserToDevice(my, z1, ref yRes, ref zRes);
                UserToDevice(fStirrup, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");
                polyctrls.Clear();
                //底面
                UserToDevice(my, -z1, ref yRes, ref zRes);
                UserToDevice(fStirrup + fUpDown2, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                polyctrls.Clear();

                // Pair at the inner end of the right zone, fDL1 - 0.05 in from the face.
                my = 0.5f * fThickness - fDL1 + 0.05f;
                mx = my;

                //顶面
                UserToDevice(my, z1, ref yRes, ref zRes);
                UserToDevice(fStirrup, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, z1 + 0.035f, ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2a");
                polyctrls.Clear();
                // Inner-end 2a bar is recorded in slot 5.
                TEleSteelBeamWall.m_pVertSteels[5] = rebar;
                //底面
                UserToDevice(my, -z1, ref yRes, ref zRes);
                UserToDevice(fStirrup + fUpDown2, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen - 0.070f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(my, -(z1 + 0.035f), ref yRes, ref zRes);
                UserToDevice(fLen + 0.030f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                UserToDevice(fLen + 0.030f + 0.170f, ref xRes);
                polyctrls.Add(new XYZ(yRes, zRes, xRes));
                rebar = Create_reber_Bylines(BasisZ, polyctrls, pEle, m_activeUIDocument.Document, rVertType, "垂直分布筋", "2b");
                polyctrls.Clear();
                // Inner-end 2b bar is recorded in slot 6.
                TEleSteelBeamWall.m_pVertSteels[6] = rebar;
            }
        }
    }
}
