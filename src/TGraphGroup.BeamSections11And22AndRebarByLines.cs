/*
 * Creates annotated Revit section views of a precast beam and turns lists of coordinates into
 * rebar. DrawBeamSect22 and DrawBeamSect11 each read the beam size from the picked family instance
 * and build a section box whose axes come from the instance transform. Each then creates the view
 * with FormPartSectView, points the canvas's m_pView at it so that MarkInter draws there, and sets
 * m_pView back to null at the end. Bar layouts are parsed from the static strings on
 * TEleSteelBeam, and each parsed cell writes its values into TGsGlobal.WStates.Parameter through
 * SizeToStates, so Parameter must be read right after that call. The two Create_reber_Bylines
 * overloads move the points into model space and pass them to the overload that takes a list of
 * XYZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using GsNetObjects;
using PrivoNiaTools;
using View = Autodesk.Revit.DB.View;
using Window = System.Windows.Window;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the 2-2 cross-section at the point where the densified stirrup zone ends. It
        /// dimensions the cover, the bottom bar spacing and the vertical positions of every bar
        /// row. It returns without drawing if the element's runtime type is not exactly
        /// FamilyInstance or if the beam size cannot be read.
        /// </summary>
        public void DrawBeamSect22(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))return;
            FamilyInstance pFlyInstance = (FamilyInstance)pEle;

            float fBeamW = 0, fBeamH = 0, fLength = 0;

            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(pFlyInstance, ref fBeamW, ref fBeamH, ref fLength)) return;//得到梁尺寸

            string sSymbol = "";



            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;


            sSymbol = "2";//2-2剖断面

            BoundingBoxXYZ bBox = new BoundingBoxXYZ();
            Transform tfIns = pFlyInstance.GetTransform();

            Autodesk.Revit.DB.Transform tfNew = Autodesk.Revit.DB.Transform.Identity;
            // The view looks back along the reversed beam X axis, with beam Z as up and reversed
            // beam Y as right. The cross product of -Y and Z is -X, so the basis stays
            // right-handed.
            tfNew.BasisZ = new XYZ(-tfIns.BasisX.X, -tfIns.BasisX.Y, -tfIns.BasisX.Z);
            tfNew.BasisY = new XYZ(tfIns.BasisZ.X, tfIns.BasisZ.Y, tfIns.BasisZ.Z);
            tfNew.BasisX = new XYZ(-tfIns.BasisY.X, -tfIns.BasisY.Y, -tfIns.BasisY.Z);
            //上述为2-2图的

            float footh = TEleSteelBeam.m_fProtect;
            // The stirrup-zone length and the top cover dimension use this static height, while
            // the section box uses fBeamH read from the instance.
            float beamh = TEleSteelBeam.m_fBeamH;

            // These defaults, 100 spacing and 8 diameter, stay in effect when the density string
            // cannot be parsed.
            short intv = 100;

            sbyte dia1 = 8;
            short nDensity = 2;

            //从构件参数中得到对应的密筋形式,并求得其直径及间距
            TCell pCellJ = null, pCellZ = null;
            // Only the first density cell of type 9 supplies the stirrup diameter and spacing. The
            // second cell is sized too, but its values are not read in this method.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeam.m_sDensitySteel, ref pCellJ, ref pCellZ, ref nDensity))
            {
                if (pCellJ != null && pCellJ.GetCellType() == 9)
                {
                    pCellJ.SizeToStates();
                    dia1 = TGsGlobal.WStates.Parameter.Density.diameter;
                    intv = TGsGlobal.WStates.Parameter.Density.interval;
                }
                if (pCellZ != null && pCellZ.GetCellType() == 9)
                {
                    pCellZ.SizeToStates();
                }

            }



            string str = "";


            // Example: beamh 0.6 gives 0.9. On a 1.6 beam that is clamped to 0.8, so the two dense
            // zones never overlap.
            float fVW = 1.5f * beamh;//箍筋宽度
            if (fVW > 0.5f * fLength)
            {
                fVW = 0.5f * fLength;
            }

            // X is measured from the beam centre. For example, fLength 6 and fVW 0.9 give fZ =
            // 2.1, so the cut falls where the dense zone at the +X end begins.
            float fZ = 0.5f * fLength - fVW;//非加密区域长度

            float fCentreZ_Y = 0f;
            double tx = 0, ty = 0;
            double tz = 0;
            // The cut point is converted with UserToDevice, then placed in model space by the
            // instance transform, and becomes the view origin.
            UserToDevice(fZ, fCentreZ_Y, ref tx, ref ty);
            XYZ pt = new XYZ(tx, ty, 0);
            if (tfIns != null)
            {
                pt = tfIns.OfPoint(pt);
            }

            tfNew.Origin = pt;
            bBox.Transform = tfNew;

            float R = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box depth along the view direction is one stirrup interval centred on the cut. A
            // spacing of 100 gives ±0.05, so only one stirrup set shows.
            float tmpZ = 0.5f * intv * 0.001f;
            UserToDevice(0.5f * fBeamW + 5 * R, tmpZ, ref tx, ref tz);
            // The box is symmetric about an origin at the top face. Its half-height of fBeamH + 5R
            // covers the beam, which lies between 0 and -fBeamH, plus room for the dimensions.
            UserToDevice(fBeamH + 5 * R, ref ty);
            bBox.Min = new XYZ(-tx, -ty, -tz);  // 剖断面
            bBox.Max = new XYZ(tx, ty, tz);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁剖面图", sSymbol, bBox);

            // While this is set, MarkInter draws into the new view. It is cleared at the end so
            // later drawing does not reach this view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Autodesk.Revit.DB.Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_REFERENCING_DETAIL);
            if (pParam != null)
            {
                // Writes the 2-2 label into the view's referencing-detail parameter when that
                // parameter exists.
                pParam.Set("2-2");
            }

            // Section coordinates: X is along the beam and held at fZ, Y runs across the width,
            // and Z is vertical, with the top face at 0 and the bottom face at -fBeamH.
            float fX1, fY1, fZ1, fX2, fY2, fZ2;

            //左侧保护层标注
            fX1 = fZ; fY1 = -(0.5f * fBeamW + 2 * R); fZ1 = -fBeamH;
            fX2 = fX1; fY2 = fY1; fZ2 = -fBeamH + footh;
            // The last six values are the same two points pushed 6R further out to the left, where
            // the dimension line is drawn.
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * R, fZ1, fX2, fY2 - 6 * R, fZ2);

            // This chains on from the cover dimension up to beamh - footh. fY1 and fY2 keep their
            // values from the line above, so the two dimensions share one line.
            fX1 = fZ; fZ1 = -fBeamH + footh;
            fX2 = fZ; fZ2 = -fBeamH + beamh - footh;
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 - 6 * R, fZ1, fX2, fY2 - 6 * R, fZ2);

            //上标注
            fX1 = fZ; fY1 = -0.5f * fBeamW; fZ1 = -fBeamH + beamh - footh + R;
            fX2 = fZ; fY2 = -0.5f * fBeamW + footh; fZ2 = fZ1;
            // These three calls form a chain across the top, one R above the point beamh - footh
            // from the bottom: left cover, inner width, right cover.
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, false);

            fY1 = -0.5f * fBeamW + footh;
            fY2 = 0.5f * fBeamW - footh;
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, false);

            fY1 = 0.5f * fBeamW - footh;
            fY2 = 0.5f * fBeamW;
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, false);


            // num1 to num4 hold bar counts per row and m1 to m3 hold diameters. The 12 default
            // applies to any row the parsed cell does not describe.
            sbyte num1 = 0, num2 = 0, num3 = 0, num4 = 0;

            sbyte m1 = 12;
            sbyte m2 = 12;
            sbyte m3 = 12;

            //下层主筋
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeam.m_sBottomSteel, ref pCellJ, true) && pCellJ != null)
            {
                pCellJ.SizeToStates();
                // The cell type picks which Parameter block holds the counts. For types 30 and 32,
                // num4 is an extra count that joins num1 in the first row.
                sbyte type = pCellJ.GetCellType();
                if (type == 8)
                {
                    num1 = TGsGlobal.WStates.Parameter.Steel.number;
                    m1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (type == 16)
                {
                    num1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    num2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    m1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (type == 30)
                {
                    num1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    num4 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    num2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    m1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (type == 32)
                {
                    num1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    num4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    num2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    num3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    m1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    m3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }

            // Number of bars in the first bottom row. For example, 3 + 2 gives 5.
            sbyte n5 = (sbyte)(num1 + num4);

            float fStirDia = GetSteelDiam(dia1, 3);

            // fL2 is the span between the outer bar centres, which is the beam width less the
            // cover, one stirrup diameter and half a bar diameter on each side. Diameters are in
            // millimetres, and 0.001 converts them to metres.
            float fDia = GetSteelDiam(m1, 3);
            // Worked example, assuming GetSteelDiam returns 8 and 20: 0.3 - 0.05 - 0.016 - 0.02 =
            // 0.214.
            float fL2 = fBeamW - 2 * footh - 2 * fStirDia * 0.001f - fDia * 0.001f;    //下筋线最大宽度

            //下层主筋水平间距
            fX1 = fZ; fY1 = -0.5f * fBeamW; fZ1 = -fBeamH - R;
            fX2 = fZ; fY2 = -0.5f * fBeamW + footh + fStirDia * 0.001f + 0.5f * fDia * 0.001f; fZ2 = fZ1;
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, true);
            MarkInter(tfIns, pEle, fX2, -fY2, fZ2, fX1, -fY1, fZ1, true);

            if (n5 > 1)
            {
                if (n5 - 1 == 1)
                {
                    MarkInter(tfIns, pEle, fX2, fY2, fZ2, fX2, -fY2, fZ2, true);
                }
                else
                {
                    // The +0.5 rounds to the nearest millimetre. For example, 0.214 / 4 × 1000 +
                    // 0.5 gives 54, which is labelled "54x4". Two bars get a single dimension with
                    // no label.
                    int nSpace = (int)(fL2 / (n5 - 1) * 1000f + 0.5f);
                    str = nSpace.ToString() + "x" + (n5 - 1).ToString();
                    MarkInter(tfIns, pEle, fX2, fY2, fZ2, fX2, -fY2, fZ2, true, str);
                }
            }

            //下层各排钢筋的竖向位置
            float fPos = -fBeamH + footh + fStirDia * 0.001f + 0.5f * fDia * 0.001f;
            float fBottomTop = -fBeamH;
            if (num1 > 1)
            {
                fBottomTop = fPos;
            }
            fPos += 0.5f * m1 * 0.001f;
            // The clear gap between rows is the larger diameter when either exceeds 25, and 25
            // otherwise. For example, with m1 = m2 = 20 the centre-to-centre step is 10 + 25 + 10
            // = 45 mm.
            if (m2 > 25 || m1 > 25)
            {
                if (m1 > m2)
                {
                    fPos += m1 * 0.001f;
                }
                else
                {
                    fPos += m2 * 0.001f;
                }
            }
            else
            {
                fPos += 25 * 0.001f;
            }
            fPos += 0.5f * m2 * 0.001f;
            if (num2 > 1)
            {
                fBottomTop = fPos;
            }
            // The step from the second row to the third row uses the same gap rule.
            fPos += 0.5f * m2 * 0.001f;
            if (m2 > 25 || m3 > 25)
            {
                if (m2 > m3)
                {
                    fPos += m2 * 0.001f;
                }
                else
                {
                    fPos += m3 * 0.001f;
                }
            }
            else
            {
                fPos += 25 * 0.001f;
            }
            fPos += 0.5f * m3 * 0.001f;
            if (num3 > 1)
            {
                fBottomTop = fPos;
            }

            //右侧竖向标注
            fX1 = fZ; fY1 = 0.5f * fBeamW + R; fZ1 = -fBeamH;
            fX2 = fX1; fY2 = fY1; fZ2 = -fBeamH + footh + fStirDia * 0.001f + 0.5f * fDia * 0.001f;
            // The right-hand vertical chain starts at the bottom face and ends at the first bottom
            // row. fZ1 then takes fZ2, so each later segment starts where the previous one ended.
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * R, fZ1, fX2, fY2 + 6 * R, fZ2);
            fZ1 = fZ2;

            // The counts and diameters are reset so that values from the bottom layout cannot
            // carry over into a top layout that parses fewer rows.
            num1 = 0; num2 = 0; num3 = 0; num4 = 0;
            m1 = 12; m2 = 12; m3 = 12;

            //上层主筋
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeam.m_sUpSteel, ref pCellJ, false) && pCellJ != null)
            {
                pCellJ.SizeToStates();
                sbyte type = pCellJ.GetCellType();
                if (type == 8)
                {
                    num1 = TGsGlobal.WStates.Parameter.Steel.number;
                    m1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (type == 16)
                {
                    num1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    num2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                    m1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                }
                else if (type == 30)
                {
                    num1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                    num4 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                    num2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                    m1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                }
                else if (type == 32)
                {
                    num1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                    num4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                    num2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                    num3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                    m1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                    m2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                    m3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                }
            }

            sbyte nTop = (sbyte)(num1 + num4);
            fDia = GetSteelDiam(m1, 3);

            //上层各排钢筋的竖向位置
            fPos = -footh - 0.5f * fDia * 0.001f;
            float fTopFirst = fPos;
            float fTopBottom = 0f;
            if (num1 > 1)
            {
                fTopBottom = fPos;
            }
            // The row gap here follows the bottom-row rule, but is subtracted.
            fPos -= 0.5f * m1 * 0.001f;
            if (m2 > 25 || m1 > 25)
            {
                if (m1 > m2)
                {
                    fPos -= m1 * 0.001f;
                }
                else
                {
                    fPos -= m2 * 0.001f;
                }
            }
            else
            {
                fPos -= 25 * 0.001f;
            }
            fPos -= 0.5f * m2 * 0.001f;
            if (num2 > 1)
            {
                fTopBottom = fPos;
            }
            fPos -= 0.5f * m2 * 0.001f;
            if (m2 > 25 || m3 > 25)
            {
                if (m2 > m3)
                {
                    fPos -= m2 * 0.001f;
                }
                else
                {
                    fPos -= m3 * 0.001f;
                }
            }
            else
            {
                fPos -= 25 * 0.001f;
            }
            fPos -= 0.5f * m3 * 0.001f;
            if (num3 > 1)
            {
                fTopBottom = fPos;
            }

            //腰筋
            num1 = 0;
            m1 = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeam.m_sWaistSteel, ref pCellJ, true) && pCellJ != null)
            {
                pCellJ.SizeToStates();
                if (pCellJ.GetCellType() == 8)
                {
                    // Only a type 8 cell is read for the waist bars. The count is taken as an
                    // absolute value before it is halved.
                    num1 = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                    m1 = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }

            // Half the total count gives the number of levels, one bar per side at each level. For
            // example, 4 bars give 2 levels.
            int nWaist = num1 / 2;
            if (nWaist > 0)
            {
                // The band lies between the bottom and top multi-bar rows and is at least 0.1.
                // With a band of 0.4 and 2 levels, the levels sit 0.133 and 0.267 above
                // fBottomTop.
                float fWaistH = fTopBottom - fBottomTop;
                if (fWaistH < 0.1f)
                {
                    fWaistH = 0.1f;
                }
                fPos = 0.5f * (fTopBottom + fBottomTop);
                for (int ii = 0; ii < nWaist; ii++)
                {
                    fZ2 = fPos - 0.5f * fWaistH + fWaistH / (nWaist + 1) * (ii + 1);
                    MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * R, fZ1, fX2, fY2 + 6 * R, fZ2);
                    fZ1 = fZ2;
                }
            }

            // The chain ends at the first top row only when the top layer has more than one bar.
            if (nTop > 1)
            {
                fZ2 = fTopFirst;
                MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, fX1, fY1 + 6 * R, fZ1, fX2, fY2 + 6 * R, fZ2);
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;


        }


        /// <summary>
        /// Draws the 1-1 longitudinal section. It dimensions the bar projections, the dense and
        /// normal stirrup zones, and places the rough-surface and smooth-surface symbols. It has
        /// the same early returns as the 2-2 method.
        /// </summary>
        public void DrawBeamSect11(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))return;
            FamilyInstance pFlyInstance = (FamilyInstance)pEle;

            float fBeamW = 0, fBeamH = 0, fLength = 0;

            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(pFlyInstance, ref fBeamW, ref fBeamH, ref fLength)) return;//得到梁尺寸

            string sSymbol = "";



            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;

            sSymbol = "1";//1-1 楼层剖面


            BoundingBoxXYZ bBox = new BoundingBoxXYZ();
            Transform tfIns = pFlyInstance.GetTransform();

            Autodesk.Revit.DB.Transform tfNew = Autodesk.Revit.DB.Transform.Identity;
            // The view looks along beam Y, with beam Z as up and reversed beam X as right. The
            // cross product of -X and Z is Y, so the basis stays right-handed.
            tfNew.BasisZ = new XYZ(tfIns.BasisY.X, tfIns.BasisY.Y, tfIns.BasisY.Z);
            tfNew.BasisY = new XYZ(tfIns.BasisZ.X, tfIns.BasisZ.Y, tfIns.BasisZ.Z);
            tfNew.BasisX = new XYZ(-tfIns.BasisX.X, -tfIns.BasisX.Y, -tfIns.BasisX.Z);
            //上述为1-1图的

            double tx = 0, ty = 0, tz = 0;
            // The origin sits at half the beam width along Y from the insertion point. The box is
            // then centred on that offset.
            UserToDevice(0, 0.5f * fBeamW, ref tx, ref ty);
            XYZ pt = new XYZ(tx, ty, 0);
            if (tfIns != null)
            {
                pt = tfIns.OfPoint(pt);
            }

            tfNew.Origin = pt;          // 使用插入点的变换矩阵
            bBox.Transform = tfNew;


            float fMX = TEleSteelBeam.m_fBottomStretchLen;

            float K = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box half-length adds fMX at each end so the projecting bars are included. Its
            // half-depth is half the beam width, and its height adds 10K for the dimensions below
            // the beam.
            UserToDevice(0.5f * fLength + fMX + 5 * K, 0.5f * fBeamW, ref tx, ref tz);
            UserToDevice(fBeamH + 10 * K, ref ty);
            bBox.Min = new XYZ(-tx, -ty, -tz);  // 剖断面
            bBox.Max = new XYZ(tx, ty, tz);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁剖面图", sSymbol, bBox);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Autodesk.Revit.DB.Parameter pParam = pView.get_Parameter(BuiltInParameter.VIEW_REFERENCING_DETAIL);
            if (pParam != null)
            {
                pParam.Set("1-1");
            }


            float fX1, fY1, fZ1, fX2, fY2, fZ2;

            // 剖断面


            //  标长度
            fX1 = -0.5f * fLength - fMX; fY1 = 0f; fZ1 = -fBeamH - 3 * K;
            fX2 = -0.5f * fLength; fY2 = 0f; fZ2 = -fBeamH - 3 * K;
            MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, true);
            MarkInter(tfIns, pEle, -fX2, fY2, fZ2, -fX1, fY1, fZ1, true);
            MarkInter(tfIns, pEle, fX2, fY2, fZ2, fX2 + 0.05f, fY2, fZ2, true);
            MarkInter(tfIns, pEle, -(fX2 + 0.05f), fY2, fZ2, -fX2, fY2, fZ2, true);

            float beamh = TEleSteelBeam.m_fBeamH;

            short intv = 100;
            // These defaults of 100 for dense spacing and 200 for normal spacing stay in effect
            // when parsing fails.
            short intv1 = 200;
            short nDensity = 2;


            //从构件参数中得到对应的密筋形式,并求得其间距

            TCell pCellJ = null, pCellZ = null;
            // Both cells write into the same Density block, so each interval is copied immediately
            // after its own SizeToStates call, before the next call overwrites it.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeam.m_sDensitySteel, ref pCellJ, ref pCellZ, ref nDensity))
            {
                if (pCellJ != null && pCellJ.GetCellType() == 9)
                {
                    pCellJ.SizeToStates();
                    intv = TGsGlobal.WStates.Parameter.Density.interval;
                }
                if (pCellZ != null && pCellZ.GetCellType() == 9)
                {
                    pCellZ.SizeToStates();
                    intv1 = TGsGlobal.WStates.Parameter.Density.interval;
                }

            }



            string str = "";


            float fVW = 1.5f * beamh;//箍筋宽度
            if (fVW > 0.5f * fLength)
            {
                fVW = 0.5f * fLength;
            }

            // The count is rounded up, and at least 2. Example: fVW 0.9 with a spacing of 100
            // gives (0.85 / 0.1) + 0.99 = 9.49, which truncates to 9.
            int n = (int)((fVW - 0.05f) / (intv * 0.001f) + 0.99f);//得到加密区域箍筋数量
            if (n < 2)
            {
                n = 2;
            }

            //先画左侧部分

            fX1 = -0.5f * fLength + 0.05f;
            fX2 = fX1 + n * intv * 0.001f;

            // n is at least 2 here, so the labelled branch is taken.
            if (n == 1)
            {
                MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, true);
            }
            else
            {
                str = intv.ToString() + "x" + n.ToString();
                MarkInter(tfIns, pEle, fX1, fY1, fZ1, fX2, fY2, fZ2, true, str);
            }

            // 第二部分
            int i;
            int nTemp = 0;

            // Steps left from 0.05 inside the right end, one interval per step, for at most n + 1
            // steps. Example: length 6, spacing 0.1 and n = 9 give nTemp = 10 and fTemp = 1.95.
            // The dense zone then runs from 2.05 to 2.95, which is labelled "100x9".
            float fTemp = 0.5f * fLength - 0.05f;
            for (i = 0; i <= n; i++)
            {
                nTemp = nTemp + 1;
                fTemp = fTemp - intv * 0.001f;
                if (fTemp < intv * 0.001f)
                {
                    break;
                }
            }

            // The left edge of the right dense zone, which is where the right end of the normal
            // zone is dimensioned.
            float fRightX = fTemp + intv * 0.001f;

            if (nTemp == 2)
            {
                MarkInter(tfIns, pEle, fTemp + intv * 0.001f, fY2, fZ2, -fX1, fY1, fZ1, true);
            }
            else
            {
                str = intv.ToString() + "x" + (nTemp - 1).ToString();
                MarkInter(tfIns, pEle, fTemp + intv * 0.001f, fY2, fZ2, 0.5f * fLength - 0.05f, fY1, fZ1, true, str);
            }



            // Example: 6 - 1.8 = 4.2. With a normal spacing of 200, n = 21 - 1 = 20 and fMidX =
            // 0.2 × 19 × 0.5 = 1.9, so the centre dimension runs from -1.9 to 1.9 and is labelled
            // "200x19".
            float cutfVW = fLength - fVW * 2;//非加密区域长度
            if (cutfVW > 0.001f * intv1)
            {
                n = (int)(cutfVW / (0.001f * intv1)) - 1;
                if (n < 1)
                {
                    n = 1;
                }

                float fMidX;
                fMidX = 0;

                if (n > 1)
                {
                    fMidX = 0.001f * intv1 * (n - 1) * 0.5f;

                    if (n == 2)
                    {
                        MarkInter(tfIns, pEle, -fMidX, fY2, fZ2, fMidX, fY1, fZ1, true);
                    }
                    else
                    {
                        str = intv1.ToString() + "x" + (n - 1).ToString();
                        MarkInter(tfIns, pEle, -fMidX, fY2, fZ2, fMidX, fY1, fZ1, true, str);
                    }
                }

                if (n > 0)
                {
                    // Two unlabelled filler dimensions close the gaps between the dense zones and
                    // the centred normal run, here from -2.05 to -1.9 and from 1.9 to 2.05.
                    MarkInter(tfIns, pEle, fX2, fY2, fZ2, -fMidX, fY1, fZ1, true);
                    MarkInter(tfIns, pEle, fMidX, fY2, fZ2, fRightX, fY1, fZ1, true);
                }
            }
            else
            {
                // With no normal zone, one dimension spans from the end of the left dense zone to
                // the start of the right one.
                MarkInter(tfIns, pEle, fX2, fY1, fZ1, fTemp + intv * 0.001f, fY2, fZ2, true);
            }


            //   0 相当于自定义坐标系都是 垂直    X,0.07 相当于是 Z
            if (cutfVW > 0.001f * intv1)
            {
                // The symbols go half a normal interval past the end of the left dense zone, or
                // half a dense interval before it when there is no normal zone.
                fX1 = -0.5f * fLength + fVW + 0.5f * intv1 * 0.001f;
            }
            else
            {
                fX1 = -0.5f * fLength + fVW - 0.5f * intv * 0.001f;
            }
            fZ1 = 0.07f;

            Autodesk.Revit.DB.FamilySymbol pFlySymbol;
            // 粗面
            pFlySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");

            // fY1 is still 0 from the length dimensions. The point goes through the same
            // UserToDevice and instance-transform path as the view origin.
            UserToDevice(fX1, fY1, ref tx, ref ty);
            UserToDevice(fZ1, ref tz);
            pt = new XYZ(tx, ty, tz);
            if (tfIns != null)
            {
                pt = tfIns.OfPoint(pt);
            }

            // This is a view-specific detail instance in the new section view. Revit only accepts
            // it inside an open transaction.
            FamilyInstance pFlyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(
                                               pt, pFlySymbol, pView);

            // Exactly one of the four direction parameters is switched on. For the rough symbol it
            // is "180度方向".
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "-90度方向", false);



            // 光面


            pFlySymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-光面符号");

            // The smooth symbol uses the same X, but sits 0.07 below the bottom face. It has
            // "0度方向" switched on.
            fZ1 = -fBeamH - 0.07f;

            UserToDevice(fX1, fY1, ref tx, ref ty);
            UserToDevice(fZ1, ref tz);
            pt = new XYZ(tx, ty, tz);
            if (tfIns != null)
            {
                pt = tfIns.OfPoint(pt);
            }

            pFlyInst = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(
                                   pt, pFlySymbol, pView);

            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pFlyInst, "-90度方向", false);

            // Clears the target view so that later MarkInter calls do not draw into this section.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;


        }






        //根据用户选择创建梁钢筋
        //里面包括钢筋标准码的设置过程！
        public Autodesk.Revit.DB.Structure.Rebar Create_reber_Bylines(Autodesk.Revit.DB.Transform tf, List<XYZ> pSteelCoord3D, Autodesk.Revit.DB.Element ele,
            Autodesk.Revit.DB.Document doc, RebarBarType bartype, string name, string sSteelNo = "")
        {

            // Returns null for fewer than two points. Otherwise each point is moved by tf and the
            // rebar is built from the resulting model-space list.
            if (pSteelCoord3D.Count < 2)
            {
                return null;
            }
            List<XYZ> pTempSteelCoord3D = new List<XYZ>();
            foreach (XYZ pSteelCoordEach in pSteelCoord3D)
            {
                var pCurTemp = tf.OfPoint(pSteelCoordEach);
                pTempSteelCoord3D.Add(pCurTemp);
            }
            Autodesk.Revit.DB.Structure.Rebar cur_rebar = Create_reber_Bylines(pTempSteelCoord3D, ele, doc, bartype, name, sSteelNo);


            pTempSteelCoord3D.Clear();

            return cur_rebar;

        }

        //根据用户选择创建梁钢筋
        //里面包括钢筋标准码的设置过程！
        public Autodesk.Revit.DB.Structure.Rebar Create_reber_Bylines(Autodesk.Revit.DB.Transform tf, List<TCoord3D> pSteelCoord3D, Autodesk.Revit.DB.Element ele,
            Autodesk.Revit.DB.Document doc, RebarBarType bartype, string name, string sSteelNo = "")
        {

            // Same as the XYZ overload, except that each TCoord3D is first converted with
            // UserToDevice, x and y together and z on its own, before tf is applied.
            if (pSteelCoord3D.Count < 2)
            {
                return null;
            }
            List<XYZ> pTempSteelCoord3D = new List<XYZ>();

            double R = 0, R0 = 0, R1 = 0;
            foreach (TCoord3D pSteelCoordEach in pSteelCoord3D)
            {
                UserToDevice(pSteelCoordEach.x, pSteelCoordEach.y, ref R0, ref R1);
                UserToDevice(pSteelCoordEach.z, ref R);
                var pCurTemp = new XYZ(R0, R1, R);
                var pOffSetCur = tf.OfPoint(pCurTemp);

                pTempSteelCoord3D.Add(pOffSetCur);
            }
            Autodesk.Revit.DB.Structure.Rebar cur_rebar = Create_reber_Bylines(pTempSteelCoord3D, ele, doc, bartype, name, sSteelNo);

            pTempSteelCoord3D.Clear();

            return cur_rebar;

        }



    }  // end of class
}  // end of namespace
