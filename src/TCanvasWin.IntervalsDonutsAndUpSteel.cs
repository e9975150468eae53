/*
 * Draws Revit annotations for a drawing canvas: interval dimensions between two points, polylines,
 * "diameter@spacing" labels, solid or hollow dots, and reinforcement-bar count labels. Plan points
 * pass through UserToDevice and then Utils.mmToFeet before they become Revit XYZ values, and every
 * draw returns early when m_pView is null. ShowSteels walks an array of cells and calls each
 * cell's SizeToStates before reading its values from the shared TGsGlobal.WStates.Parameter
 * blocks. It sums counts and diameters per row and hands the totals to a label builder picked by
 * flag1 and bShowFoundSteel. DrawUpSteel and DrawUpSteelForFound compose the label text, place it
 * through a DrawOn* anchor method and write the text height and width back into strpos.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Windows;
using GsNetTools;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        #region 公用函数
        /// <summary>
        /// Creates a Revit dimension between (x1,y1,z1) and (x2,y2,z2), with its text placed at
        /// charpos. If a reference is null, a short helper line is drawn and that line's geometry
        /// reference is used instead. Both a view and a dimension type must exist, or nothing is
        /// created.
        /// </summary>
        public void DrawLineInterval(Reference pRef1, Reference pRef2, float fLineX1, float fLineY1, float fLineZ1, float fLineX2, float fLineY2, float fLineZ2, float x1, float y1, float z1, float x2, float y2, float z2, TStrPos charpos, string interval, sbyte chType = 1, float fScaler = 1, bool bShowStr = false)
        {
            if (m_pView == null)
            {
                return;
            }
            if (m_pDimElementType == null)
            {
                return;
            }

            // Dimension end points take the same plan transform as other canvas drawing, then
            // change from millimetres to feet, the internal unit of the Revit API.
            float xx1, yy1;
            UserToDevice(x1, y1, out xx1, out yy1);
            float xx2, yy2;
            UserToDevice(x2, y2, out xx2, out yy2);

            float zz1, zz2;
            // Heights take only the scale; the plan offsets, rotation and mirror act on x and y.
            zz1 = z1 * scaler;
            zz2 = z2 * scaler;

            double wxx1, wyy1, wzz1, wxx2, wyy2, wzz2;
            wxx1 = Utils.mmToFeet(xx1);
            wyy1 = Utils.mmToFeet(yy1);
            wzz1 = Utils.mmToFeet(zz1);
            wxx2 = Utils.mmToFeet(xx2);
            wyy2 = Utils.mmToFeet(yy2);
            wzz2 = Utils.mmToFeet(zz2);

            XYZ pt1 = new XYZ(wxx1, wyy1, wzz1);
            XYZ pt2 = new XYZ(wxx2, wyy2, wzz2);
            // The helper line runs from the midpoint between the dimension point and the line
            // point to the line point, in user coordinates with colour 256. For example, x1 = 0
            // and fLineX1 = 100 gives a segment from 50 to 100.
            if (pRef1 == null)
            {
                var lineID1 = Line(0.5f * (x1 + fLineX1), 0.5f * (y1 + fLineY1), 0.5f * (z1 + fLineZ1), fLineX1, fLineY1, fLineZ1, 256);
                // The cast assumes Line returns a curve element; GeometryCurve.Reference is what
                // FormADim needs as an attachment.
                CurveElement leLine1 = (CurveElement)lineID1;
                pRef1 = leLine1.GeometryCurve.Reference;
            }
            if (pRef2 == null)
            {
                var lineID2 = Line(0.5f * (x2 + fLineX2), 0.5f * (y2 + fLineY2), 0.5f * (z2 + fLineZ2), fLineX2, fLineY2, fLineZ2, 256);
                CurveElement leLine2 = (CurveElement)lineID2;
                pRef2 = leLine2.GeometryCurve.Reference;
            }

            // Both references must be set by this point; the two branches above ensure that for
            // null arguments.
            var dim = TGsGlobal.States.GraphGroup.FormADim(m_pView, pt1, pt2, pRef1, pRef2);

            // The interval text replaces the measured value only when the scale is below 0.99,
            // when the text contains "Lc", "加密" or "x", or when bShowStr is set. In every other
            // case the dimension shows the length Revit measures.
            if (fScaler < 0.99f || interval.Contains("Lc") || interval.Contains("加密") || interval.Contains("x") || bShowStr)
            {
                dim.ValueOverride = interval;
            }
            float xx, yy;
            // The text sits at charpos in plan, converted the same way as the end points, and at
            // the mean height of the two end points. For example, heights of 0 and 3000 mm place
            // it at 1500 mm, expressed in feet.
            UserToDevice(charpos.x, charpos.y, out xx, out yy);
            double wx, wy;
            wx = Utils.mmToFeet(xx);
            wy = Utils.mmToFeet(yy);
            dim.TextPosition = new XYZ(wx, wy, 0.5 * (wzz1 + wzz2));

            // The type is set only when it differs from m_pDimElementType, so a dimension that
            // already has that type is not reassigned.
            if (m_pDimElementType != null && dim.DimensionType.Id != m_pDimElementType.Id)
            {
                dim.DimensionType = m_pDimElementType as Autodesk.Revit.DB.DimensionType;
            }
            TGsGlobal.States.GraphGroup.ModEleProperty(dim, "引线", false);
        }
        /// <summary>
        /// This overload draws nothing. It only measures the interval text and writes its extent
        /// into charpos.h and charpos.l.
        /// </summary>
        public void DrawLineInterval(float fLineX1, float fLineY1, float fLineX2, float fLineY2, float x1, float y1, float x2, float y2, TStrPos charpos, string interval, sbyte chType = 1, float fScaler = 1)
        {
            getGsTextStrWidth(interval, out charpos.h, out charpos.l);
        }
        /// <summary>
        /// Draws number − 1 straight segments that join consecutive corners in order. For example,
        /// number = 3 gives the segments 0→1 and 1→2. Fewer than two corners draws nothing, and
        /// corner must hold at least number entries.
        /// </summary>
        public void DrawAPolyline(TCoord[] corner, short number, int ColorIndex = 256)
        {
            if (m_pView == null)
            {
                return;
            }

            if (number < 2)
            {
                return;
            }
            for (short i = 1; i < number; i++)
            {
                // Each segment uses colour 256.
                Line(corner[i - 1].x, corner[i - 1].y, corner[i].x, corner[i].y, 256);
            }

        }
        // type:1..5 一级.., 6: 一级印
        // type:7..11 二级不印.., 12: 二级印
        // type:13..17 三级冷拔.., 18: 三级冷拔印
        // type:19..23 三级不印.., 24: 三级印
        // type:25..29 热扎余热..，30: 余热印
        public void DrawDensityOnDMiddle(float x, float y, float angle, sbyte type, float diameter, int interval, out float h, out float l)
        {
            // Only types 1, 2, 3, 4 and 6 are labelled here with a grade symbol from GetSteelNo;
            // every other type goes to DrawDensityOnDMiddle1, which applies the angle offset.
            if (type != 1 && type != 2 && type != 3 && type != 4 && type != 6)
            {
                DrawDensityOnDMiddle1(x, y, angle, type, diameter, interval, out h, out l);
                return;
            }
            string sstr = "";
            // The small epsilon keeps a float such as 5.9999 from truncating to 5. A diameter of
            // 6.5 truncates to 6, which the next test catches.
            sbyte dia = (sbyte)(diameter + 0.0001f);
            // 如果是一级线网
            // 仅排板模块可以使用直径6.5的线网，并在制图中的钢筋报表中按6.5统计
            if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && dia == 6)
            {
                // The label is grade symbol, diameter, "@", spacing. For example, diameter 8 and
                // interval 200 give "<symbol>8@200".
                sstr = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(type), 6.5f, interval);
            }
            else
            {
                sstr = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(type), dia, interval);
            }

            // The text is centred on (x, y); h and l receive the extent reported by DrawOnDMiddle.
            DrawOnDMiddle(x, y, sstr, out h, out l, 256);
        }
        /// <summary>
        /// Writes an angled "diameter@spacing" label whose middle falls near (x, y) along the given
        /// angle in degrees. It returns the text height in h and an adjusted width in l.
        /// </summary>
        public void DrawDensityOnDMiddle1(float x, float y, float angle, sbyte type, float diameter, int interval, out float h, out float l)
        {
            float w, w1, cosv, sinv;
            string sstr;
            // When this method is reached through DrawDensityOnDMiddle, types 1–4 never arrive, so
            // the diameter is printed as a float through the else branch.
            if (type == 1 || type == 2 || type == 3 || type == 4)
            {
                sbyte dia = (sbyte)(diameter + 0.001f);
                sstr = string.Format("{0}@{1}", dia, interval);
            }
            else
            {
                // The float diameter prints without trailing zeros, so 6.5 gives "6.5@150" and 8.0
                // gives "8@150". No grade symbol is added.
                sstr = string.Format("{0}@{1}", diameter, interval);
            }

            // The measured width l is used only to compute the start offset below; it is
            // overwritten at the end.
            GetTextExtent(sstr, sstr.Length, out h, out l);
            float ang = angle * 3.1415926f / 180;
            cosv = (float)Math.Cos(ang);
            sinv = (float)Math.Sin(ang);
            // w1 is half the font size scaled by proportion. It shortens the offset and is added
            // back to the reported width.
            w1 = 0.5f * fsize * proportion;
            float xx, yy;
            // Moves the start point back along the text direction by half of (l − w1/2). For
            // example, l = 100, w1 = 10 and angle 0 give xx = x − 47.5 and yy = y. At 90° the same
            // shift applies to y instead.
            xx = x - 0.5f * (l - 0.5f * w1) * cosv;
            yy = y - 0.5f * (l - 0.5f * w1) * sinv;
            // Only the anchor point depends on the angle. The text itself is drawn left-anchored
            // through DrawOnDLeft, whose width goes to w.
            DrawOnDLeft(xx, yy, sstr, out h, out w, 256);
            // The reported width is the drawn width plus w1.
            l = w1 + w;
        }
        public void GetTextExtent(string str, int len, out float hh, out float ll)
        {
            // Delegates to getGsTextStrWidth, which does the measuring.
            getGsTextStrWidth(str, out hh, out ll);
        }
        //绘制文字，
        public void DrawCircleStr(float x1, float y1, string str)
        {
            float w, h;
            // Draws middle-anchored text through the global canvas instance in
            // TGsGlobal.WStates.DrawWindow, not through this instance. The returned extent is
            // discarded.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(x1, y1, str, out w, out h, 256);
        }
        /// <summary>
        /// Draws a dot of radius fRadius2 × proportion at (x, y). The hollow-corner-steel flag
        /// together with two ShowParameter switches decides its colour and whether it is filled.
        /// </summary>
        public void Donut(float fRadius1, float fRadius2, float x, float y, bool bHollowCornerSteel = false)
        {
            if (m_pView == null)
            {
                return;
            }

            fRadius2 *= proportion;
            // The pen style in force is saved so it can be put back after the temporary pen and
            // brush are deleted below.
            GraphicsStyle OldStyle = m_pPenStyle;
            // Pink is used only when chCornerSteelDisColor is 1 and the dot is marked hollow
            // corner steel. Otherwise the current pcolor is used for both pen and brush.
            if (TGsGlobal.WStates.ShowParameter.chCornerSteelDisColor == 1 && bHollowCornerSteel == true)
            {
                SetPen(1, 0, TGsGlobal.WStates.PINK);
                SetBrush(TGsGlobal.WStates.PINK);
            }
            else
            {
                SetPen(1, 0, pcolor);
                SetBrush(pcolor);
            }
            
            //用于施一独基角钢不空心及条基小柱筋绘制时的圆面填充功能 2015-11-16
            if (TGsGlobal.WStates.ShowParameter.chHollowAColCornerSteel == 1 && bHollowCornerSteel == true)
            {
                // An outline alone is drawn only when chHollowAColCornerSteel is 1 and the hollow
                // flag is set. Every other combination draws a filled circle.
                YHEllipse(fRadius2, x, y);
            }
            else
            {
                YHEllipseFill(fRadius2, x, y);
            }
            // The pen and brush go first, and then m_pPenStyle is set back to the saved value, so
            // the caller's style survives the call.
            DelPen(true);
            m_pPenStyle = OldStyle;
            DelBrush();
        }
        //为了填充而专门的圆
        public void PDonut(float fRadius2, float x, float y)
        {
            // Unlike Donut, the radius is not multiplied by proportion, and pen and brush are left
            // as they are.
            YHEllipse(fRadius2, x, y);
        }
        //绘制钢筋标注
        //strpos 是文字的左上角，也就是钢筋标注的前方文字标注
        //对于两个钢筋，从右向左写
        //flag 3 位于钢筋的右边,文字写左边
        //flag 1 位于钢筋的左边，文字写右边
        // flag1 ==1 上部钢筋  flag == 2 底部钢筋
        public void ShowSteels(TCell[] cell, int numcell, TStrPos strpos,sbyte flag,sbyte flag1)
        {
            // Zero cells draws nothing. The loop trusts numcell rather than cell.Length, so the
            // array must hold at least numcell entries.
            if (numcell == 0)
            {
                return;
            }

            // The four counters sum the per-row m_chNum values of the cells and are passed on only
            // to the down and waist builders.
            sbyte waiSteelNum = (sbyte)0, waiSteelNum1 = (sbyte)0, waiSteelNum2 = (sbyte)0, waiSteelNum3 = (sbyte)0;
            // Running totals, in the order they are passed on as n11/d11, n12/d12, n2/d2, n3/d3.
            // num1_1/dia1_1 is the first row's main group, num2_1_1/dia2_1_1 is a first-row group
            // with another diameter, num2_1/dia2_1 is the second row and num3_1/dia3_1 is the
            // third row.
            sbyte type, type1, num1, num2, num3, dia, dia1, dia2, dia3, num, num2_1, dia2_1;
            sbyte num4, dia4;
            // If no cell sets type, the label uses type 2.
            type = 2;
            sbyte num1_1, num2_1_1, num3_1;
            num1_1 = 0;
            num2_1_1 = 0;
            num2_1 = 0;
            num3_1 = 0;
            sbyte dia1_1, dia2_1_1, dia3_1;
            // Diameters start at 16, so a slot that no cell fills still carries 16. Its count of 0
            // keeps it out of the label.
            dia1_1 = 16;
            dia2_1_1 = 16;
            dia2_1 = 16;
            dia3_1 = 16;
            // ss carries the single-bar text that only the waist builders receive; it stays empty
            // unless the branch below builds it.
            string ss = "";
            for (int i = 0; i < numcell; i++)
            {
                // Null entries are skipped and do not stop the loop.
                if (cell[i] == null)
                {
                    continue;
                }

                // SizeToStates must run before the switch, because each case reads the shared
                // TGsGlobal.WStates.Parameter block that matches the cell type.
                cell[i].SizeToStates();
                switch (cell[i].GetCellType())
                {
                    //双层交叉
                    case CellType.PLUS_DOUBLE_STEEL_CELL:
                        dia1 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                        type1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                        num1 = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                        dia2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                        sbyte type2 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                        num2 = TGsGlobal.WStates.Parameter.PlusSteel.number2;
                        // Counts add up across cells, but each diameter slot takes the last cell's
                        // value.
                        num1_1 += num1;
                        num2_1_1 += num2;
                        dia1_1 = dia1;
                        dia2_1_1 = dia2;
                        type = type1;
                        waiSteelNum += TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1;
                        waiSteelNum1 += TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2;
                        break;
                    case CellType.SINGLE_STEEL_CELL:
                        dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                        num = TGsGlobal.WStates.Parameter.Steel.number;
                        // For flag1 == 3 and the second cell (or a single cell), the bar becomes
                        // the separate text ss and is not added to the totals.
                        if (i == 1 || numcell == 1)
                        {
                            if (flag1 == 3)
                            {
                                sbyte steelType = TGsGlobal.WStates.Parameter.Steel.type;
                                // A non-negative count gives the " G" prefix and a negative one
                                // gives " N", followed by the absolute count, grade symbol and
                                // diameter. For example, num = −4 and dia = 12 give "
                                // N4<symbol>12".
                                if (num >= 0)
                                {
                                    ss = " G";
                                }
                                else
                                {
                                ss = " N";
                                }
                                
                                string ss1 = string.Format("{0}{1}{2}", Math.Abs(num), TGsGlobal.WStates.GraphGroup.GetSteelNo(steelType), dia);
                                ss += ss1;

                                // With chNoMarkWaist set, " G" text is blanked while " N" text is
                                // kept.
                                if (num >= 0 && TGsGlobal.WStates.ShowParameter.chNoMarkWaist == 1)
                                {
                                    ss = "";
                                }
                                // This break leaves the switch, so the cell adds nothing to the
                                // counters.
                                break;
                            }
                        }
                        type = TGsGlobal.WStates.Parameter.Steel.type;
                        // The first single cell opens the main group, and later cells with the
                        // same diameter join it. A cell with another diameter adds to the second
                        // group and overwrites its diameter. For example, 2Φ20, 2Φ20 and 1Φ18 give
                        // n11 = 4, d11 = 20, n12 = 1 and d12 = 18.
                        if (num1_1 == 0)
                        {
                            num1_1 = num;
                            dia1_1 = dia;
                            // The first cell assigns waiSteelNum instead of adding, so any value
                            // from an earlier cell type is replaced.
                            waiSteelNum = TGsGlobal.WStates.Parameter.Steel.m_chNum;
                        }
                        else if (dia == dia1_1)
                        {
                            num1_1 += num;
                            waiSteelNum += TGsGlobal.WStates.Parameter.Steel.m_chNum;
                        }
                        else
                        {
                            num2_1_1 += num;
                            dia2_1_1 = dia;
                            waiSteelNum1 += TGsGlobal.WStates.Parameter.Steel.m_chNum;
                        }
                        break;
                    case CellType.DOUBLE_STEEL_CELL:
                        dia1 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        sbyte type1_1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        num1 = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        dia2 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        sbyte type2_1 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        num2 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        num = TGsGlobal.WStates.Parameter.TwoRowSteel.number;
                        // The first row merges into the main or second group by the same diameter
                        // rule as single cells. The second row always adds to the second-row
                        // total.
                        if (num1_1 == 0)
                        {
                            num1_1 = num1;
                            dia1_1 = dia1;
                            waiSteelNum = TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1;
                        }
                        else if (dia1 == dia1_1)
                        {
                            num1_1 += num1;
                            waiSteelNum += TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1;
                        }
                        else
                        {
                            num2_1_1 += num1;
                            dia2_1_1 = dia1;
                            waiSteelNum1 += TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1;
                        }
                        num2_1 += num2;
                        dia2_1 = dia2;
                        type = type1_1;
                        waiSteelNum2 += TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2;
                        break;
                    case CellType.PLUS_TWO_ROW_STEEL_CELL:
                        dia1 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        sbyte type1_2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        num1 = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        dia2 = (sbyte)TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                        sbyte type2_2 = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                        num2 = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        dia3 = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        sbyte type3 = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        num3 = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        num = TGsGlobal.WStates.Parameter.PlusTwoRow.number;
                        // number1 goes to the main group, number2 to the second row, and number3
                        // to the first-row second group.
                        num1_1 += num1;
                        dia1_1 = dia1;
                        num2_1 += num2;
                        dia2_1 = dia2;
                        num2_1_1 += num3;
                        dia2_1_1 = dia3;
                        type = type1_2;
                        waiSteelNum += TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum1;
                        waiSteelNum2 += TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum2;
                        waiSteelNum1 += TGsGlobal.WStates.Parameter.PlusTwoRow.m_chNum3;
                        break;
                    case CellType.PLUS_THREE_ROW_STEEL_CELL:
                        dia1 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        sbyte type1_3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        num1 = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        dia2 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        sbyte type2_3 = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                        num2 = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        dia3 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                        sbyte type3_1 = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                        num3 = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        dia4 = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        sbyte type4 = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        num4 = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        num = TGsGlobal.WStates.Parameter.PlusThreeRow.number;
                        // As in the two-row case, with number4 added as the third row.
                        num1_1 += num1;
                        dia1_1 = dia1;
                        num2_1 += num2;
                        dia2_1 = dia2;
                        num2_1_1 += num3;
                        dia2_1_1 = dia3;
                        num3_1 += num4;
                        dia3_1 = dia4;
                        type = type1_3;
                        waiSteelNum += TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum1;
                        waiSteelNum2 += TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum2;
                        waiSteelNum1 += TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum3;
                        waiSteelNum3 += TGsGlobal.WStates.Parameter.PlusThreeRow.m_chNum4;
                        break;
                    case CellType.UP_DOWN_STEEL_CELL:
                        dia1 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter1;
                        sbyte type1_5 = TGsGlobal.WStates.Parameter.UpDownSteel.type1;
                        num1 = TGsGlobal.WStates.Parameter.UpDownSteel.number1;
                        dia2 = TGsGlobal.WStates.Parameter.UpDownSteel.diameter2;
                        sbyte type2_5 = TGsGlobal.WStates.Parameter.UpDownSteel.type2;
                        num2 = TGsGlobal.WStates.Parameter.UpDownSteel.number2;
                        // The upper bars fill the main group and the lower bars fill the first-row
                        // second group. This case adds nothing to the m_chNum counters.
                        num1_1 += num1;
                        dia1_1 = dia1;
                        num2_1_1 += num2;
                        dia2_1_1 = dia2;
                        type = type1_5;
                        break;
                    case CellType.ROW_STEEL_CELL:
                        dia = TGsGlobal.WStates.Parameter.RowSteel.diameter;
                        type = TGsGlobal.WStates.Parameter.RowSteel.type;
                        num = TGsGlobal.WStates.Parameter.RowSteel.number;
                        ss = string.Format("{0}{1}{2}", num, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), dia);

                        // flag picks the left, middle or right anchor. flag1 == 1 uses the
                        // DrawOnD* family and any other flag1 uses DrawOnU*. The text drawn is the
                        // shared MyString.str.
                        if(flag1==1)
                        {
                            if (flag == 1)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        else if (flag == 2)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        else if (flag == 3)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        }
                        else
                        {
                            if (flag == 1)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        else if (flag == 2)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        else if (flag == 3)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        }
                        
                        // The method returns here, so later cells are not read and no total label
                        // is drawn. The same happens for a string cell.
                        return;
                    case CellType.STRING_CELL:
                        if (flag1 == 1)
                        {
                            if (flag == 1)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                            else if (flag == 2)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                            else if (flag == 3)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        }
                        else
                        {
                            if (flag == 1)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                            else if (flag == 2)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                            else if (flag == 3)
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, TGsGlobal.WStates.Parameter.MyString.str, out strpos.h, out strpos.l);
                        }
                        return;
                }//	end of switch
            }
            //
            if (!TGsGlobal.WStates.bShowFoundSteel)
            {
                if (flag1 == 1)
                {
                    DrawUpSteel(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, strpos, flag, type);
                }
                else if (flag1 == 2)
                {
                    DrawDownSteel(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, waiSteelNum, waiSteelNum1, waiSteelNum2, waiSteelNum3, strpos, flag, type);
                }
                else if (flag1 == 3)
                {
                    DrawDownWaistSteel(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, waiSteelNum, waiSteelNum1, waiSteelNum2, waiSteelNum3, ss, strpos, flag, type);
                }
            }
            else
            {
                if (flag1 == 1)
                {
                    DrawUpSteelForFound(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, strpos, flag, type);
                }
                else if (flag1 == 2)
                {
                    DrawDownSteelForFound(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, waiSteelNum, waiSteelNum1, waiSteelNum2, waiSteelNum3, strpos, flag, type);
                }
                else if (flag1 == 3)
                {
                    DrawDownWaistSteelForFound(num1_1, dia1_1, num2_1_1, dia2_1_1, num2_1, dia2_1, num3_1, dia3_1, waiSteelNum, waiSteelNum1, waiSteelNum2, waiSteelNum3, ss, strpos, flag, type);
                }
            }
        }
        //flag1 ==1 上部钢筋  flag == 2 底部钢筋
        // 从右向左开始标注
        public void DrawUpSteel(sbyte n11, sbyte d11, sbyte n12, sbyte d12, sbyte n2, sbyte d2, sbyte n3, sbyte d3, TStrPos strpos, sbyte flag, sbyte type)
        {
            string s, s1;
            // No main-group bars means no label and no change to strpos.
            if (n11 == 0)
            {
                return;
            }
            float fstrInterval = TGsGlobal.WStates.ShowParameter.fStringLineInter;

            // n3 == 0 selects the two-row forms; the else branch adds the third row.
            if (n3 == 0)
            {
                // One diameter over both rows collapses to the total with the split. For example,
                // n11 = 4, n2 = 2 and d = 20 give "6<symbol>20 4/2".
                if (n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2)
                {
                    s = string.Format("{0}{1}{2} {3}/{4}", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2);
                }
                else
                {
                    s = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);

                    bool b11 = false;
                    if (n12 != 0)
                    {
                        s += ("+");
                        // When the second row matches the first row's second diameter, both merge
                        // into one term with a first/second-row split. For example, 2Φ25 with 2Φ20
                        // and a second row of 2Φ20 gives "2<symbol>25+4<symbol>20 4/2".
                        if (n2 != 0 && d2 == d12)
                        {
                            b11 = true;
                            s1 = string.Format("{0}{1}{2} {3}/{4}", (n12 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, (n11 + n12), n2);
                            s += s1;
                        }
                        else
                        {
                            s1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);

                            s += s1;
                        }
                    }
                    // Otherwise the second row follows after "/", as in
                    // "2<symbol>25+2<symbol>20/3<symbol>18".
                    if (!b11 && n2 != 0)
                    {
                        s += ("/");
                        s1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                        s += s1;
                    }
                }
            }
            else
            {										// 三层钢筋
                // Three rows of one diameter collapse the same way. For example, 4/2/2 of Φ20
                // gives "8<symbol>20 4/2/2".
                if (n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2 && d11 == d3)
                {
                    s = string.Format("{0}{1}{2} {3}/{4}/{5}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, n3);
                }
                else
                {
                    s = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);
                    bool b11 = false;
                    if (n12 != 0)
                    {
                        s += ("+");
                        if (n2 != 0 && d2 == d12 && d3 == d12)
                        {
                            b11 = true;
                            s1 = string.Format("{0}{1}{2} {3}/{4}/{5}", (n12 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, n11 + n12, n2, n3);
                            s += s1;
                        }
                        else
                        {
                            s1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);
                            s += s1;
                        }
                    }
                    if (!b11 && n2 != 0)
                    {
                        s += ("/");
                        s1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                        s += s1;
                        // The third row is appended only inside this branch, so it appears only
                        // when the second row is listed separately.
                        if (n3 > 0)
                        { 
                            s += ("/");
                            s1 = string.Format("{0}{1}{2}", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d3);
                            s += s1;
                        }
                    }
                }
            }
            // A flag other than 1–3 draws nothing and leaves strpos.h and strpos.l unchanged, but
            // the padding below is still added.
            if (flag == 1)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, s, out strpos.h, out strpos.l);
            else if (flag == 2)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, s, out strpos.h, out strpos.l);
            else if (flag == 3)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, s, out strpos.h, out strpos.l);


            // Pads the reported height by half the configured line spacing times proportion. For
            // example, fStringLineInter = 4 and proportion = 1 add 2.
            strpos.h += 0.5f * fstrInterval * proportion;
        }
        // 从右向左开始标注
        public void DrawUpSteelForFound(sbyte n11, sbyte d11, sbyte n12, sbyte d12, sbyte n2, sbyte d2, sbyte n3, sbyte d3, TStrPos strpos, sbyte flag, sbyte type)
        {
            string s, s1;

            if (n11 == 0)
            {
                return;
            }

            float fstrInterval = TGsGlobal.WStates.ShowParameter.fStringLineInter;

            if (n3 == 0)
            {
                if (n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2)
                {
                    // The split is written second row first. For example, n11 = 4 and n2 = 2 of
                    // Φ20 give "6<symbol>20 2/4".
                    s = string.Format("{0}{1}{2} {3}/{4}", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n2, n11);
                }
                else
                {
                    s = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);

                    bool b11 = false;
                    if (n12 != 0)
                    {
                        s += ("+");
                        if (n2 != 0 && d2 == d12)
                        {
                            b11 = true;
                            s1 = string.Format("{0}{1}{2} {3}/{4}", (n12 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, (n11 + n12), n2);
                            s += s1;
                        }
                        else
                        {
                            s1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);

                            s += s1;
                        }
                    }
                    if (!b11 && n2 != 0)
                    {
                        // A separate second row is put in front of the first-row text, as in
                        // "3<symbol>18/2<symbol>25+2<symbol>20".
                        s1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                        s1 += ("/");
                        s1 += s;
                        s = s1;
                    }
                }
            }
            else
            {										// 三层钢筋
                if (n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2 && d11 == d3)
                {
                    // The three-row split is written bottom-up as n3/n2/n11.
                    s = string.Format("{0}{1}{2} {3}/{4}/{5}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n3, n2, n11);
                }
                else
                {
                    s = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);
                    bool b11 = false;
                    if (n12 != 0)
                    {
                        s += ("+");
                        if (n2 != 0 && d2 == d12 && d3 == d12)
                        {
                            b11 = true;
                            s1 = string.Format("{0}{1}{2} {3}/{4}/{5}", (n12 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, n3, n2, (n11 + n12));
                            s += s1;
                        }
                        else
                        {
                            s1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);
                            s += s1;
                        }
                    }
                    if (!b11 && n2 != 0)
                    {
                        s1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                        s1 += ("/");
                        s1 += s;
                        s = s1;
                        // The third row is put in front of the second row, so the order reads
                        // third/second/first.
                        if (n3 > 0)
                        {
                            s1 = string.Format("{0}{1}{2}", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d3);
                            s1 += ("/");
                            s1 += s;
                            s = s1;
                        }
                    }
                }
            }

            // The DrawOnU* anchors are used here where DrawUpSteel uses DrawOnD*. An unmatched
            // flag again leaves strpos.h and strpos.l unchanged before the padding is added.
            if (flag == 1)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, s, out strpos.h, out strpos.l);
            else if (flag == 2)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, s, out strpos.h, out strpos.l);
            else if (flag == 3)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, s, out strpos.h, out strpos.l);

            strpos.h += 0.5f * fstrInterval * proportion;
        }
        #endregion
    }
}
