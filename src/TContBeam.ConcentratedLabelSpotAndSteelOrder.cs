/*
 * Works out positions for items drawn beside a continuous beam, whose segments are the TWBeam
 * nodes in BeamHead, so that they clear other drawing items. GetConcentratePos scans a grid of
 * candidate points on both sides of a segment and keeps the first that passes a chain of overlap
 * tests on the shared TGsGlobal.WStates.GraphGroup. When bOverLapBeam is set, SameSectAndDensity
 * is an extra condition. OrderBottomSteel and OrderAbutSteel first filter by beam-number
 * substrings and by the beam angle against layer visibility, then either move simnumpos themselves
 * or pass the call on to each segment. GetBeamForShowContBeamNum picks the segment that lies under
 * the stored number position, and numshow (plus simshow there) decides whether simnumpos or
 * connumpos is the reference position given to FindAPosOnBeam.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TContBeam : TWGraph
    {
        // chFlag-1 上面 2 下面 3 梁中间
        public bool GetConcentratePos(TContBeam pContBeam, sbyte chFlag, TStrPos tempp, float xx1, float yy1,
            float xx2, float yy2, float h, float l, ref float xx3, ref float yy3, bool bOverLapBeam)
        {
            // Searches for the first point beside the segment from (xx1,yy1) to (xx2,yy2) that
            // clears every overlap test, writes it to xx3/yy3 and returns true. When no candidate
            // passes it returns false and leaves xx3/yy3 untouched. Candidates come from eight
            // scans run in a fixed order, each walking rows at a perpendicular offset and columns
            // along the segment, so the earlier scans take priority. chStep is passed unchanged to
            // ConcentrateOverLap and BeamNoLineOverLap.
            sbyte chStep = 4;
            float cosangle;
            float sinangle;
            float fTemp = 0;
            float ll;
            float llTemp;
            float xin;
            float fTempX;
            float fTempY;
            float fTempZ;
            float hh;
            float xCenter = 0, yCenter = 0;
            float hTemp;
            float hTempZ;
            float fX, fY;
            short sTempNum;
            short sMaxNum;
            sbyte chTemp1;
            sbyte chTemp;
            float hh1 = 0;
            float hh2 = 0;
            float ldist;
            float fl1;
            float fBAS;
            float fBBS;
            short sTotalLine;
            // wsW is the row pitch across the segment and wsW1 the column step along it. Both
            // scale with the beam-number font size times the canvas proportion: font 3 at
            // proportion 1 gives wsW = 1.53 and wsW1 = 1.5.
            float wsW = 0.51f * TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float wsW1 = 0.5f * TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // GetAngle's result is treated as degrees and converted to radians. cosangle and
            // sinangle then rotate local (along, across) offsets into drawing coordinates for the
            // rest of the method.
            float fA = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2) * 3.1415925f / 180.0f;
            cosangle = (float)Math.Cos(fA);
            sinangle = (float)Math.Sin(fA);
            // fl1 is the segment's projected length on its own direction minus an end margin
            // ldist. The margin is half a font unit for chFlag 1 and a full font unit otherwise,
            // so a length-20 segment with font 3 at proportion 1 gives fl1 = 18.5 or 17.
            if (chFlag == 1)
            {
                ldist = wsW1;
                fl1 = (xx2 - xx1) * cosangle + (yy2 - yy1) * sinangle - ldist;
            }
            else
            {
                ldist = TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                fl1 = (xx2 - xx1) * cosangle + (yy2 - yy1) * sinangle - ldist;
            }
            // fBAS and fBBS stay zero, so upper row offsets are measured from h and lower row
            // offsets from the line itself.
            fBAS = 0;//顶部钢筋y
            chTemp1 = 0;
            fBBS = 0;//底部钢筋y
            hTemp = 0;
            // chTemp starts as the caller's flag and is replaced only in the chFlag 3 branch, so
            // for flags 1 and 2 the overlap tests receive the flag as given.
            chTemp = chFlag;
            // fsl splits the usable run into a first part scanned before the second. For example,
            // fl1 = 17 and ldist = 3 give fsl = 7, so columns cover [0,7) and later [7,14). For
            // chFlag 3 the first part is capped at l, and the second-part loops then cover
            // everything from l up to fl1 - ldist.
            float fsl = 0.5f * (fl1 - ldist);
            if (chFlag == 3 && fsl > l)
            {
                fsl = l;
            }
            //连梁与墙
            float fAbutTE;
            float fAbutBE;
            // Extra clearance added to the upper and lower rows, taken from two display parameters
            // and scaled by the square of the proportion. A parameter of 50 at proportion 100
            // gives 0.00001 × 50 × 0.01 × 10000 = 0.05.
            fAbutTE = 0.00001f * (float)TGsGlobal.WStates.ShowParameter.chBeamAbutSteelDistToLine * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            fAbutBE = 0.00001f * (float)TGsGlobal.WStates.ShowParameter.chBeamBottomSteelDistToLine * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Row index limit for the first four scans: twice the line count plus four, but at
            // least eight. One line gives 8 and three lines give 10. Rows start at index 3, so a
            // limit of 8 tries five rows on each side.
            sTotalLine = (short)(tempp.m_chLineNum * 2 + 4);
            if (sTotalLine < 8)
            {
                sTotalLine = 8;
            }
            llTemp = wsW;
            // Scan 1 covers rows above the beam, from index 3 upward, over the first part of the
            // run. hTempZ is the perpendicular offset: h plus index × wsW plus the top clearance.
            for (sTempNum = 3; sTempNum < sTotalLine; sTempNum++)
            {
                hh = sTempNum * llTemp;
                hTempZ = fBAS + h + hh + fAbutTE;

                // Columns advance by wsW1 from 0 while below fsl. A non-positive fsl skips this
                // scan entirely.
                for (fTempZ = 0; fTempZ < fsl; fTempZ += wsW1)
                {
                    // chFlag 1 walks forward from the start point, offset by ldist. Other flags
                    // walk backward from fl1, so their first candidates sit near the far end.
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        // Rotates (ll, hTempZ) by the segment angle and translates by the start
                        // point. At angle 0 this reduces to (xx1 + ll, yy1 + hTempZ); at 90° it
                        // gives (xx1 − hTempZ, yy1 + ll).
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    // fX/fY are a working copy that FindAPosOnBeam may rewrite by ref for the
                    // chFlag 3 overlap tests. fTempX/fTempY keep the computed candidate, which is
                    // what gets returned and what BeamNoLineOverLap checks.
                    fX = fTempX;
                    fY = fTempY;
                    // For chFlag 3 the test kind depends on numshow (2 when it is zero, otherwise
                    // 1), and the reference length comes from simnumpos or connumpos to match.
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        // The result is kept in chTemp1, which persists between iterations and
                        // guards the restore of tempp below. It stays 0 for chFlag 1 and 2, so
                        // tempp is never moved in those cases.
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);

                        // When FindAPosOnBeam returns 1 and numshow is nonzero, tempp's own
                        // position is saved in hh1/hh2, overwriting what FindAPosOnBeam wrote
                        // there. tempp is then moved to the candidate and the test kind becomes 3,
                        // so the overlap tests see tempp at the trial spot.
                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    // A candidate is accepted only when all of these hold: ConcentrateOverLap,
                    // BeamNoLineOverLap and OverLapWall all report no overlap; with bOverLapBeam,
                    // OverLapBeam reports none; with a nonzero chLLBeamOnColWall,
                    // OverLapColWallAndInter reports none; and with bOverLapBeam,
                    // SameSectAndDensity agrees. Each condition short-circuits, so later tests run
                    // only after earlier ones pass.
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                        {
                            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                                !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    // tempp goes back to its saved position before returning, so
                                    // only xx3/yy3 carry the result out.
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    // The restore also runs on rejection, so every iteration starts from tempp's
                    // original position.
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }

            // Scan 2 covers rows below the beam over the first part. Offsets are negative (index ×
            // wsW plus the bottom clearance below the line) and have no h term.
            for (sTempNum = 3; sTempNum < sTotalLine; sTempNum++)
            {
                hh = sTempNum * llTemp;
                hTempZ = fBBS - hh - fAbutBE;

                for (fTempZ = 0; fTempZ < fsl; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);
                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                        {
                            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                                !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Scan 3 returns to the upper rows, now with columns from fsl up to fl1 − ldist. The
            // second part is reached only after both sides of the first part have failed.
            for (sTempNum = 3; sTempNum < sTotalLine; sTempNum++)
            {
                hh = sTempNum * llTemp;
                hTempZ = fBAS + h + hh + fAbutTE;

                for (fTempZ = fsl; fTempZ < fl1 - ldist; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }

                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);

                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                        {
                            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                                !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Scan 4 covers the lower rows over the second part.
            for (sTempNum = 3; sTempNum < sTotalLine; sTempNum++)
            {
                hh = sTempNum * llTemp;
                hTempZ = fBBS - hh - fAbutBE;

                for (fTempZ = fsl; fTempZ < fl1 - ldist; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);
                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                        {
                            if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                                !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Fallback scans closer to the beam. sMaxNum is 3, or 2 with bOverLapBeam, and rows
            // are indexed downward from that value instead of upward from 3.
            sMaxNum = 3;
            if (bOverLapBeam)
            {
                sMaxNum = 2;
            }
            // Upper fallback rows run sMaxNum + 4 indices, so hh is 3, 2, 1, 0, −1, −2, −3 (× wsW)
            // normally, or 2 down to −3 with bOverLapBeam. The negative values place candidates
            // below h, between the line and h.
            for (sTempNum = 0; sTempNum < sMaxNum + 4; sTempNum++)
            {
                if (bOverLapBeam)
                {
                    hh = (2 - sTempNum) * llTemp;
                }
                else
                {
                    hh = (3 - sTempNum) * llTemp;
                }
                hTempZ = fBAS + h + hh + fAbutTE;
                for (fTempZ = 0; fTempZ < fsl; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);

                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        // In the fallback scans the column/wall test runs before the beam overlap
                        // test. Both must still pass, as in the earlier scans.
                        if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                            !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                        {
                            if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Lower fallback rows take only sMaxNum indices, so hh is 3, 2, 1 or 2, 1 (× wsW)
            // below the line and never reaches the line itself.
            for (sTempNum = 0; sTempNum < sMaxNum; sTempNum++)
            {
                if (bOverLapBeam)
                {
                    hh = (2 - sTempNum) * llTemp;
                }
                else
                {
                    hh = (3 - sTempNum) * llTemp;
                }
                hTempZ = fBBS - hh - fAbutBE;
                for (fTempZ = 0; fTempZ < fsl; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);
                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                            !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                        {
                            if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Scan 7 covers the upper fallback rows over the second part of the run.
            for (sTempNum = 0; sTempNum < sMaxNum + 4; sTempNum++)
            {
                if (bOverLapBeam)
                {
                    hh = (2 - sTempNum) * llTemp;
                }
                else
                {
                    hh = (3 - sTempNum) * llTemp;
                }
                hTempZ = fBAS + h + hh + fAbutTE;
                for (fTempZ = fsl; fTempZ < fl1 - ldist; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);

                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                            !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                        {
                            if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }
            // Scan 8 covers the lower fallback rows over the second part; after it the search
            // ends.
            for (sTempNum = 0; sTempNum < sMaxNum; sTempNum++)
            {
                if (bOverLapBeam)
                {
                    hh = (2 - sTempNum) * llTemp;
                }
                else
                {
                    hh = (3 - sTempNum) * llTemp;
                }
                hTempZ = fBBS - hh - fAbutBE;
                for (fTempZ = fsl; fTempZ < fl1 - ldist; fTempZ += wsW1)
                {
                    if (chFlag == 1)
                    {
                        ll = fTempZ + ldist;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    else
                    {
                        ll = fl1 - fTempZ;
                        fTempX = ll * cosangle - hTempZ * sinangle + xx1;
                        fTempY = ll * sinangle + hTempZ * cosangle + yy1;
                    }
                    fX = fTempX;
                    fY = fTempY;
                    if (chFlag == 3)
                    {
                        chTemp = 1;
                        if (numshow == 0)
                        {
                            chTemp = 2;
                        }
                        if (numshow == 0)
                        {
                            xin = (float)simnumpos.l;
                        }
                        else
                        {
                            xin = (float)connumpos.l;
                        }
                        chTemp1 = (sbyte)pContBeam.FindAPosOnBeam(xin, ref fX, ref fY, ref hh1, ref hh2, ref fTemp, ref xCenter, ref yCenter, ref hTemp);
                        if (chTemp1 == 1 && numshow != 0)
                        {
                            hh1 = tempp.x;
                            hh2 = tempp.y;
                            tempp.x = fX;
                            tempp.y = fY;
                            chTemp = 3;
                        }
                    }
                    if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, tempp, fX, fY, h, l, cosangle, sinangle, chTemp, chStep) &&
                        !BeamNoLineOverLap(null, fTempX, fTempY, chStep) &&
                        !TGsGlobal.WStates.GraphGroup.OverLapWall(fX, fY, h, l, cosangle, sinangle, chTemp, true))
                    {
                        if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                            !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempp, fX, fY, h, l, cosangle, sinangle, chTemp))
                        {
                            if (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fX, fY, h, l, cosangle, sinangle, chTemp, false))
                            {
                                if (!bOverLapBeam || SameSectAndDensity(fX, fY, cosangle, sinangle))
                                {
                                    xx3 = fTempX;
                                    yy3 = fTempY;
                                    if (chTemp1 == 1 && numshow != 0)
                                    {
                                        tempp.x = hh1;
                                        tempp.y = hh2;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    if (chTemp1 == 1 && numshow != 0)
                    {
                        tempp.x = hh1;
                        tempp.y = hh2;
                    }
                }
            }

            // Reached only when all eight scans rejected every candidate, with xx3/yy3 still
            // holding their incoming values.
            return false;
        }

        /// <summary>
        /// Returns early in any of these cases: the first segment has no GBBeam, its first line is
        /// of type 3, the steel layer chosen below is hidden, or numshow is zero. Otherwise it
        /// calls OrderBottomSteel on every TWBeam in BeamHead in list order. The first lines
        /// dereference BeamHead.First, so the list must hold at least one node before this is
        /// called.
        /// </summary>
        public void OrderBottomSteel()
        {

            TLinkedListNode<TWBeam> tempNode;
            if (BeamHead.First.Value.GBBeam == null)
            {
                return;
            }
            if (BeamHead.First.Value.LineHead.First.Value.GetLineType() == 3)
            {
                return;
            }
            float x, y;
            float fX = 0;
            float fY = 0;
            float fA = 0;
            float fH;
            float fW = 0;
            float fXC = 0;
            float fYC = 0;
            // numshow selects which stored position feeds FindAPosOnBeam. Only the returned angle
            // fA is used afterwards.
            if (numshow == 0)
            {
                x = simnumpos.x;
                y = simnumpos.y;
                fH = (float)simnumpos.l;
            }
            else
            {
                x = connumpos.x;
                y = connumpos.y;
                fH = (float)connumpos.l;
            }
            FindAPosOnBeam(fH, ref x, ref y, ref fX, ref fY, ref fA, ref fW, ref fXC, ref fYC);

            // Beam numbers containing any of these substrings use the major layers and all others
            // the secondary layers. Because this is a substring test, "WKL2" also counts as major.
            string sBNumber = GetBeamNumber(0.0f);
            if (sBNumber.Contains("KL") || sBNumber.Contains("LL") || sBNumber.Contains("KZL") ||
                sBNumber.Contains("TZL") || sBNumber.Contains("XL"))
            {
                // fA is compared in degrees. Values strictly inside (45,135) or (225,315) select
                // the Y layer and all others the X layer, so 90 and 270 go to Y while 0, 180 and
                // exactly 45 or 135 go to X.
                if (fA > 45 && fA < 135 || fA > 225 && fA < 315)
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow)
                    {
                        return;
                    }
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (fA > 45 && fA < 135 || fA > 225 && fA < 315)
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow)
                    {
                        return;
                    }
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow)
                    {
                        return;
                    }
                }
            }

            // With numshow zero nothing is passed on to the segments, even after the visibility
            // gate has passed.
            if (numshow == 0)
            {
                return;
            }
            if (BeamHead != null && BeamHead.First != null)
            {
                tempNode = BeamHead.First;

                // The do/while handles the first node without a test; the null check just above
                // guarantees it exists.
                do
                {
                    tempNode.Value.OrderBottomSteel();
                    tempNode = tempNode.Next;

                } while (tempNode != null);
            }
        }

        /// <summary>
        /// Uses the same early returns and layer gate as OrderBottomSteel. With numshow zero it
        /// tries to move simnumpos to a spot where neither AbutSteelOverLap nor
        /// BeamNoLineAbutOverLap reports an overlap, and returns as soon as one is found. When that
        /// search fails, or when numshow is nonzero, it passes bMoveXBL on to each TWBeam's
        /// OrderAbutSteel; this is the only use of bMoveXBL.
        /// </summary>
        public void OrderAbutSteel(bool bMoveXBL)
        {
            TLinkedListNode<TWBeam> tempNode;
            if (BeamHead.First.Value.GBBeam == null)
            {
                return;
            }
            if (BeamHead.First.Value.LineHead.First.Value.GetLineType() == 3)
            {
                return;
            }
            float x, y;
            float fX = 0;
            float fY = 0;
            float fA = 0;
            float fH;
            float fW = 0;
            float fXC = 0;
            float fYC = 0;
            if (numshow == 0)
            {
                x = simnumpos.x;
                y = simnumpos.y;
                fH = (float)simnumpos.l;
            }
            else
            {
                x = connumpos.x;
                y = connumpos.y;
                fH = (float)connumpos.l;
            }
            FindAPosOnBeam(fH, ref x, ref y, ref fX, ref fY, ref fA, ref fW, ref fXC, ref fYC);
            string sBNumber = GetBeamNumber(0.0f);
            if (sBNumber.Contains("KL") || sBNumber.Contains("LL") || sBNumber.Contains("KZL") ||
                sBNumber.Contains("TZL") || sBNumber.Contains("XL"))
            {
                if (fA > 45 && fA < 135 || fA > 225 && fA < 315)
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow)
                    {
                        return;
                    }
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (fA > 45 && fA < 135 || fA > 225 && fA < 315)
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow)
                    {
                        return;
                    }
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow)
                    {
                        return;
                    }
                }
            }
            // fA from FindAPosOnBeam is in degrees, so it is converted to radians here for the
            // direction cosines.
            if (numshow == 0)
            {
                float cosangle = (float)Math.Cos(fA * 3.1415925f / 180);
                float sinangle = (float)Math.Sin(fA * 3.1415925f / 180);

                // If the current position already passes both tests, nothing moves. This early
                // return also skips the per-segment calls at the end.
                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, simnumpos.x,
                    simnumpos.y, simnumpos.h, simnumpos.l, cosangle,
                    sinangle, 2) && !BeamNoLineAbutOverLap(simnumpos.x, simnumpos.y))
                {
                    return;
                }
                // The step along the beam is a quarter of the font unit, so font 3 at proportion 1
                // gives 0.75. yy holds the step's x component and xx its y component.
                float sSpace = 0.25f * TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                float hTempZ, hTempX;
                float yy = sSpace * cosangle;
                float xx = sSpace * sinangle;
                // Tries offsets of 1 to 11 steps, forward then backward at each distance, nearest
                // first. The largest shift is 11 steps (8.25 with the numbers above), and the
                // first clear point wins.
                for (short i = 1; i < 12; i++)
                {
                    hTempX = simnumpos.x + i * yy;
                    hTempZ = simnumpos.y + i * xx;
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, hTempX,
                            hTempZ, simnumpos.h, simnumpos.l, cosangle,
                            sinangle, 2) && !BeamNoLineAbutOverLap(hTempX, hTempZ))
                    {
                        simnumpos.x = hTempX;
                        simnumpos.y = hTempZ;
                        return;
                    }
                    hTempX = simnumpos.x - i * yy;
                    hTempZ = simnumpos.y - i * xx;
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, hTempX,
                            hTempZ, simnumpos.h, simnumpos.l, cosangle,
                            sinangle, 2) && !BeamNoLineAbutOverLap(hTempX, hTempZ))
                    {
                        simnumpos.x = hTempX;
                        simnumpos.y = hTempZ;
                        return;
                    }
                }

                // The mirror parameters on the shared GraphGroup come from the seventh and eighth
                // outputs of FindAPosOnBeam and from the angle. They stay set after this method
                // returns and so apply to any later MirrorCoord call.
                TGsGlobal.WStates.GraphGroup.xmirror = fW;
                TGsGlobal.WStates.GraphGroup.ymirror = fXC;
                TGsGlobal.WStates.GraphGroup.amirror = fA;

                float xmove1, ymove1;
                TGsGlobal.WStates.GraphGroup.MirrorCoord(simnumpos.x, simnumpos.y, out xmove1, out ymove1);
                // Shifts the mirrored point by simnumpos.h against the normal (−sin, cos): x gains
                // h·sin and y loses h·cos. At angle 0 this simply lowers y by h.
                xmove1 -= -simnumpos.h * sinangle;
                ymove1 -= simnumpos.h * cosangle;

                hTempX = xmove1;
                hTempZ = ymove1;
                // The shifted mirror point is tried first, then the same ±11-step search is run
                // around it.
                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, hTempX,
                        hTempZ, simnumpos.h, simnumpos.l, cosangle,
                        sinangle, 2) && !BeamNoLineAbutOverLap(hTempX, hTempZ))
                {
                    simnumpos.x = hTempX;
                    simnumpos.y = hTempZ;
                    return;
                }
                for (short i = 1; i < 12; i++)
                {
                    hTempX = xmove1 + i * yy;
                    hTempZ = ymove1 + i * xx;
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, hTempX,
                            hTempZ, simnumpos.h, simnumpos.l, cosangle,
                            sinangle, 2) && !BeamNoLineAbutOverLap(hTempX, hTempZ))
                    {
                        simnumpos.x = hTempX;
                        simnumpos.y = hTempZ;
                        return;
                    }
                    hTempX = xmove1 - i * yy;
                    hTempZ = ymove1 - i * xx;
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(simnumpos, hTempX,
                            hTempZ, simnumpos.h, simnumpos.l, cosangle,
                            sinangle, 2) && !BeamNoLineAbutOverLap(hTempX, hTempZ))
                    {
                        simnumpos.x = hTempX;
                        simnumpos.y = hTempZ;
                        return;
                    }
                }
            }
            // Reached when numshow is nonzero, or when no clear spot was found for simnumpos. In
            // the second case simnumpos is left exactly as it was.
            if (BeamHead != null && BeamHead.First != null)
            {
                tempNode = BeamHead.First;

                do
                {
                    tempNode.Value.OrderAbutSteel(bMoveXBL);
                    tempNode = tempNode.Next;

                } while (tempNode != null);
            }
        }


        /// <summary>
        /// Projects the point onto the direction (cosangle, sinangle) and walks the segments that
        /// have a GBBeam and a first line type other than 3, comparing against each segment's
        /// projected span. The result is true when the list is null or empty, when the first
        /// segment lacks a GBBeam or GBContBeam, or when no examined span contains the point.
        /// </summary>
        public bool SameSectAndDensity(float fX, float fY, float cosangle, float sinangle)
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                if (BeamHead.First.Value.GBBeam == null)
                {
                    return true;
                }
                if (BeamHead.First.Value.GBBeam.GBContBeam == null)
                {
                    return true;
                }
                TLinkedListNode<TWBeam> tempNode;
                float xx1, yy1, yy2;
                // From here fX holds a scalar position along the direction, not an x coordinate.
                // With angle 0 it stays as x, and at 90° it becomes fY.
                fX = fX * cosangle + fY * sinangle;
                float fTempX, fTempY;
                tempNode = BeamHead.First;

                do
                {
                    if (tempNode.Value.GBBeam != null && tempNode.Value.LineHead.First.Value.GetLineType() != 3)
                    {
                        // Span ends are the midpoints between innerpoint1 and innerpoint2, at
                        // index 0 for one end and index 1 for the other.
                        xx1 = 0.5f * (tempNode.Value.innerpoint1[0].x + tempNode.Value.innerpoint2[0].x);
                        yy1 = 0.5f * (tempNode.Value.innerpoint1[0].y + tempNode.Value.innerpoint2[0].y);
                        float x;
                        x = 0.5f * (tempNode.Value.innerpoint1[1].x + tempNode.Value.innerpoint2[1].x);
                        yy2 = 0.5f * (tempNode.Value.innerpoint1[1].y + tempNode.Value.innerpoint2[1].y);
                        fTempX = xx1 * cosangle + yy1 * sinangle;
                        fTempY = x * cosangle + yy2 * sinangle;
                        if (fTempX > fTempY)
                        {
                            float t = fTempX;
                            fTempX = fTempY;
                            fTempX = t;
                        }
                        // The end-proximity check runs before containment, per segment in list
                        // order. A point within 0.3 of an end of an earlier segment is therefore
                        // rejected even if a later segment contains it. The 0.3 is an absolute
                        // distance and is not scaled by proportion.
                        if (Math.Abs(fX - fTempX) < 0.3 || Math.Abs(fX - fTempY) < 0.3)
                        {
                            return false;
                        }
                        // Both orderings of the ends are accepted, so the test does not depend on
                        // which end projects smaller. The first containing segment decides the
                        // result, and later segments are not examined.
                        if ((fX > fTempX && fX < fTempY) || (fX < fTempX && fX > fTempY))
                        {
                            // A single-segment beam accepts any interior point without comparing
                            // cells.
                            if (BeamHead.Count == 1)
                            {
                                return true;
                            }
                            // Cells are compared by index: continuous-beam cell 1 with segment
                            // cell 3, 2 with 39, 2 with 21 when 21 is present, 3 with 40, and 4
                            // with 41. The first mismatch returns false, and CompCell's third
                            // argument is false in every call.
                            if (!TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[1],
                                tempNode.Value.GBBeam.Cell[3], false))
                            {
                                return false;
                            }
                            if (!TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[2],
                                tempNode.Value.GBBeam.Cell[39], false))
                            {
                                return false;
                            }
                            if (tempNode.Value.GBBeam.Cell[21] != null &&
                                !TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[2],
                                tempNode.Value.GBBeam.Cell[21], false))
                            {
                                return false;
                            }
                            if (!TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[3],
                                tempNode.Value.GBBeam.Cell[40], false))
                            {
                                return false;
                            }
                            if (!TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[4],
                                tempNode.Value.GBBeam.Cell[41], false))
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                    // Segments without a GBBeam, or whose first line is of type 3, are passed over
                    // without any test.
                    tempNode = tempNode.Next;

                } while (tempNode != null);
            }
            return true;
        }

        /// <summary>
        /// Returns the first segment, in list order, whose projected upper end lies beyond the
        /// stored number position along the beam direction. If none does it returns the last
        /// segment, and it returns null when BeamHead is null or empty.
        /// </summary>
        public TWBeam GetBeamForShowContBeamNum()
        {
            if (BeamHead != null && BeamHead.First != null)
            {
                float fX, fY, fA = 0, fH = 0, cosangle, sinangle;
                float fTemp = 0;
                float fW = 0, fXC = 0, fYC = 0;
                float xx = 0, yy = 0;
                float hh = 0;
                float fxl, fyl;
                float xx1, yy1, xx2, yy2;

                // The simnumpos branch is taken whenever simshow is set, even with numshow
                // nonzero; the other methods here look only at numshow.
                if (TGsGlobal.WStates.ShowParameter.simshow || numshow == 0)
                {
                    fX = simnumpos.x;
                    fY = simnumpos.y;
                    fxl = (float)simnumpos.l;
                }
                else
                {
                    fX = connumpos.x;
                    fY = connumpos.y;
                    fxl = (float)connumpos.l;
                }

                // Here the sixth output serves as the angle in degrees and the seventh and eighth
                // as the point to project. The remaining outputs are not used.
                FindAPosOnBeam(fxl, ref fX, ref fY, ref fA, ref fH, ref fTemp,
                    ref fW, ref fXC, ref fYC);
                cosangle = (float)Math.Cos(fTemp * 3.1415925f / 180.0f);
                sinangle = (float)Math.Sin(fTemp * 3.1415925f / 180.0f);
                fTemp = fW;
                hh = fXC;
                // fW becomes that point's scalar position along the direction. hh is only scratch
                // here and is overwritten again for type-3 segments.
                fW = fTemp * cosangle + hh * sinangle;
                TLinkedListNode<TWBeam> tempNode;
                tempNode = BeamHead.First;

                do
                {
                    // Straight segments use the midpoints of the inner points as ends. For type-3
                    // segments the ends are points on a circle: the centre comes from GetCPara,
                    // the radius is the mean of the two index-0 x values, and innerpoint1's
                    // index-0 and index-1 y values are angles in degrees. For example, centre
                    // (0,0), radius 5 and angles 0 and 90 give ends (5,0) and (0,5).
                    if (tempNode.Value.LineHead.First.Value.GetLineType() != 3)
                    {
                        xx1 = 0.5f * (tempNode.Value.innerpoint1[0].x + tempNode.Value.innerpoint2[0].x);
                        yy1 = 0.5f * (tempNode.Value.innerpoint1[0].y + tempNode.Value.innerpoint2[0].y);
                        xx2 = 0.5f * (tempNode.Value.innerpoint1[1].x + tempNode.Value.innerpoint2[1].x);
                        yy2 = 0.5f * (tempNode.Value.innerpoint1[1].y + tempNode.Value.innerpoint2[1].y);
                    }
                    else
                    {
                        ((TCBeamSeg)tempNode.Value.LineHead.First.Value).GetCPara(out xx, out yy);
                        hh = 0.5f * (tempNode.Value.innerpoint1[0].x + tempNode.Value.innerpoint2[0].x);
                        fyl = tempNode.Value.innerpoint1[0].y * 3.1415925f / 180.0f;
                        xx1 = xx + hh * (float)Math.Cos(fyl);
                        yy1 = yy + hh * (float)Math.Sin(fyl);
                        fyl = tempNode.Value.innerpoint1[1].y * 3.1415925f / 180.0f;
                        xx2 = xx + hh * (float)Math.Cos(fyl);
                        yy2 = yy + hh * (float)Math.Sin(fyl);
                    }
                    // Both ends are projected on the one direction taken from the stored position,
                    // not on each segment's own angle.
                    fX = xx1 * cosangle + yy1 * sinangle;
                    fTemp = xx2 * cosangle + yy2 * sinangle;
                    // After ordering, fTemp holds the larger projection. Only that upper end is
                    // compared, so fX is not used past this point.
                    if (fX > fTemp)
                    {
                        float t = fX;
                        fX = fTemp;
                        fTemp = t;
                    }
                    // The first segment whose upper end lies beyond the position wins, so a
                    // position before the first segment still returns that segment. With spans
                    // [0,10] and [10,20] and position 12, the first span fails (12 < 10 is false)
                    // and the second is returned.
                    if (fW < fTemp)
                    {
                        return tempNode.Value;
                    }
                    tempNode = tempNode.Next;

                } while (tempNode != null);
                // A position at or beyond every span's upper end falls back to the last segment.
                return BeamHead.Last.Value;
            }
            return null;
        }

    }
}
