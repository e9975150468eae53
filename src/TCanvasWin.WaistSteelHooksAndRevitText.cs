/*
 * Formats reinforcement count labels from up to four bar groups plus a waist suffix and passes
 * them to the canvas's DrawOnD* text routines. The label goes either on one line or on a steel
 * line and a waist line, with each line's height and width stored in the TStrPos. The same partial
 * class draws straight segments, closed polygons and open polylines through Line with colour index
 * 256, and turns an integer line-width code into a scaled, truncated thickness. Its Revit text
 * methods share one sequence: measure the string with getGsTextStrWidth, shift the anchor by font
 * size and LINEOFF according to fangle, map it through UserToDevice and mmToFeet, create a
 * TextNote in m_pView, switch it to m_pTextNoteType, then rotate it by fangle. The fields fsize,
 * proportion, fangle, LINEOFF, m_pView and m_pTextNoteType are shared instance state read across
 * these methods, so they must be set before any drawing call.
 */
using System;
using PrivoNiaTools;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;


namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /* 钢筋绘制：n1#d≥1，n2=0   直钢筋 waist:筋号
                   n1#d≥1，n2#d≥1,d1,d2相同  直钢筋 waist:筋号 + 根数*直径

         *          n1#d≥1，n2#d≥1,d1,d2相同   直钢筋 分2行填写 waist:筋号
         *          n1#d≥1，n2#d≥1,d1,d2不同   直钢筋 分2行填写 waist:筋号
         */
        public void DrawDownWaistSteelForFound(SByte n11, SByte d11, SByte n12, SByte d12,
                                 SByte n2, SByte d2, SByte n3, SByte d3,
                                 SByte nn11, SByte nn12, SByte nn2, SByte nn3,
                                 string waist, TStrPos strpos, SByte flag, SByte type)
        {
            // Vertical gap used when the waist text is split onto a second line; it is scaled by
            // proportion wherever it is applied.
            float MINH = TGsGlobal.WStates.ShowParameter.fStringLineInter;   // 两行文字的最小水平间距
            string str = "";
            string strTemp = "";
            // When n11 is zero no steel text is built, str stays empty, and the one-line branch
            // below then draws the waist text alone.
            if ( n11 != 0 )
            {
                // n3 of zero means there is no third bar group, so only the n11/n12 and n2 groups
                // are formatted.
                if ( 0 == n3 )            // 只有多位钢筋
                {
                    // The merged form is used only when there is a single first group and a second
                    // group with the same diameter; the leading count is their sum. Example with
                    // n11=4, d11=20, n2=2, d2=20 and no nn values: "6S20 4/2", where S is whatever
                    // GetSteelNo(type) returns.
                    if ( n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2 )// 当钢筋  n1*d1 + n2*d2
                    {
                        // Each nn value is shown as "(-nn)" directly after its own partial count,
                        // and only when it is positive. Example with n11=4, nn11=1, n2=2, nn2=0:
                        // "6S20 4(-1)/2".
                        if ( nn2 > 0 && nn11 > 0 )
                        {
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2, nn2);
                        }
                        else if ( nn2 > 0 )
                        {
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, nn2);
                        }
                        else if ( nn11 > 0 )
                        {
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2);
                        }
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}", (n11 + n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2);
                    }
                    else    /* 当钢筋 n1#d1+n2#d2/n3#d3 */
                    {
                        // Separate form: each group is written as count, steel symbol and
                        // diameter, with an optional "(-nn)"; the n12 group is joined with "+" and
                        // the n2 group with "/". Example with n11=2, d11=25, n12=2, d12=22, n2=4,
                        // d2=20: "2S25+2S22/4S20".
                        str = "";
                        if ( nn11 > 0 )
                        {
                            strTemp = string.Format("{0}{1}{2}(-{3})", (n11), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, nn11);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1}{2}", (n11), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);
                        }
                        str += strTemp;
                        // The n12 group is appended only when its count is nonzero.
                        if ( n12 != 0 )
                        {
                            str += "+";
                            if ( nn12 > 0 )
                            {
                                strTemp = string.Format("{0}{1}{2}(-{3})", (n12), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, nn12);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1}{2}", (n12), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);
                            }
                            str += strTemp;
                        }
                        // A zero n2 leaves the label with only the top groups and no "/".
                        if ( n2 != 0 )
                        {
                            if ( nn2 > 0 )
                            {
                                strTemp = string.Format("{0}{1}{2}(-{3})", (n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2, nn2);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1}{2}", (n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                            }
                            str += "/";
                            str += strTemp;
                        }
                    }
                }
                else   /* 当钢筋含括号 */
                {
                    // With a third group, the merged form needs n12 to be zero and all three
                    // diameters equal; otherwise the separate form below is used. The leading
                    // count becomes n11+n2+n3, e.g. 4+2+2 gives "8S20 4/2/2".
                    if ( n12 == 0 && n11 != 0 && n2 != 0 && d11 == d2 && d11 == d3 )  // 当钢筋  n1*d1 + n2*d2
                    {
                        // When nn3 is not positive the third count carries no suffix; the four
                        // sub-branches mirror the nn11/nn2 combinations of the two-group case.
                        if ( nn3 <= 0 )
                        {
                            if ( nn2 > 0 && nn11 > 0 )
                            {
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2, nn2, n3);
                            }
                            else if ( nn2 > 0 )
                            {
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, nn2, n3);
                            }
                            else if ( nn11 > 0 )
                            {
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2, n3);
                            }
                            else
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, n3);
                        }
                        else
                        if ( nn2 > 0 && nn11 > 0 )
                        {
                            // In this branch nn3 is positive, so "(-nn3)" follows the third count
                            // in addition to any nn11 or nn2 suffix.
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2, nn2, n3, nn3);
                        }
                        else if ( nn2 > 0 )
                        {
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, nn2, n3, nn3);
                        }
                        else if ( nn11 > 0 )
                        {
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, nn11, n2, n3, nn3);
                        }
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", (n11 + n2 + n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, n11, n2, n3, nn3);
                    }
                    else    /* 当钢筋 n1#d1+n2#d2/n3#d3 */
                    {
                        // Separate form with a third group: the n3 group is appended after "/"
                        // whatever n2 is, so n11=2, d11=25, n2=0, n3=2, d3=20 yields "2S25/2S20".
                        str = "";
                        if ( nn11 > 0 )
                        {
                            strTemp = string.Format("{0}{1}{2}(-{3})", (n11), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11, nn11);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1}{2}", (n11), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d11);
                        }
                        str += strTemp;
                        if ( n12 != 0 )
                        {
                            str += "+";
                            if ( nn12 > 0 )
                            {
                                strTemp = string.Format("{0}{1}{2}(-{3})", (n12), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12, nn12);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1}{2}", (n12), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d12);
                            }
                            str += strTemp;
                        }
                        if ( n2 != 0 )
                        {
                            if ( nn2 > 0 )
                            {
                                strTemp = string.Format("{0}{1}{2}(-{3})", (n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2, nn2);
                            }
                            else
                            {
                                strTemp = string.Format("{0}{1}{2}", (n2), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d2);
                            }
                            str += "/";
                            str += strTemp;
                        }
                        // The third group's suffix follows the same rule as the others: "(-nn3)"
                        // only when nn3 is positive.
                        if ( nn3 > 0 )
                        {
                            strTemp = string.Format("{0}{1}{2}(-{3})", (n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d3, nn3);
                        }
                        else
                        {
                            strTemp = string.Format("{0}{1}{2}", (n3), TGsGlobal.WStates.GraphGroup.GetSteelNo(type), d3);
                        }
                        str += "/";
                        str += strTemp;
                    }
                }
            }

            /* 判断是否分行书写剪力墙筋 */
            if ( TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0 || str.Length <= 0 )
            {
                // One-line path, taken when line splitting is switched off or no steel text was
                // built: the waist text is appended straight onto the steel text. A flag other
                // than 1, 2 or 3 draws nothing, and strpos.h and strpos.l keep their previous
                // values.
                str += waist;
                if ( flag == 1 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                }
                else if ( flag == 2 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                }
                else if ( flag == 3 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                }

                // The early return leaves m_chLineNum and the per-line arrays untouched in the
                // one-line case.
                return;
            }

            // Two-line path: the first line holds only the steel text, and its measured height and
            // width are written into strpos.h and strpos.l.
            if ( flag == 1 )
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            }
            else if ( flag == 2 )
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            }
            else if ( flag == 3 )
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            }

            // The first line's metrics go into slot 0; m_pfHs and m_pfLs need at least two slots
            // for the waist line stored below.
            strpos.m_chLineNum = 1;
            strpos.m_pfHs[strpos.m_chLineNum - 1] = strpos.h;
            strpos.m_pfLs[strpos.m_chLineNum - 1] = strpos.l;

            // An empty waist string leaves the record at a single line.
            if ( waist.Length > 0 )
            {
                float xx, yy;
                float hh = 0, ww = 0;

                // The second line's anchor is moved (MINH + fsize) * proportion along the
                // direction fangle - 90 degrees, which is perpendicular to the text. At fangle 0
                // this gives cos = 0 and sin = -1, so xx = x and yy = y - (MINH + fsize) *
                // proportion.
                xx = strpos.x + (MINH + fsize) * proportion * (float)Math.Cos((fangle - 90) * 3.1415926f / 180);
                yy = strpos.y + (MINH + fsize) * proportion * (float)Math.Sin((fangle - 90) * 3.1415926f / 180);
                m_oShowNo2 += 50;

                if ( flag == 1 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(xx, yy, waist, out hh, out ww, 256);
                }
                else if ( flag == 2 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(xx, yy, waist, out hh, out ww, 256);
                }
                else if ( flag == 3 )
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(xx, yy, waist, out hh, out ww, 256);
                }

                // The total height grows by the waist line's height plus the scaled gap, while the
                // total width becomes the larger of the two line widths.
                strpos.h += hh + MINH * proportion;
                if ( strpos.l < ww )
                {
                    strpos.l = ww;
                }

                // The waist line's own height and width are recorded in slot 1, after the line
                // count is raised to 2.
                strpos.m_chLineNum++;
                strpos.m_pfHs[strpos.m_chLineNum - 1] = hh;
                strpos.m_pfLs[strpos.m_chLineNum - 1] = ww;
            }
        }


        /* 绘制PS型钢筋 */
        public void PSLine(float x1, float y1, float x2, float y2,
                          float x3, float y3, float x4, float y4,
                          float x5, float y5, float x6, float y6)
        {
            if ( null == m_pView )
                return;
        }



        /* 绘制钢筋一个135度PB型加密区钢筋*/
        public void Hook135PBLine(float an, float rr, float x1, float y1, float x2, float y2,
                           float x3, float y3, float x4, float y4,
                           float x5, float y5, float x6, float y6, SByte type)
        {
            // Only the three straight segments (x1,y1)-(x2,y2), (x3,y3)-(x4,y4) and
            // (x5,y5)-(x6,y6) are drawn; nothing is drawn when there is no view.
            if ( null == m_pView )
                return;

            this.Line(x1, y1, x2, y2, 256);
            this.Line(x3, y3, x4, y4, 256);
            this.Line(x5, y5, x6, y6, 256);
        }

        public void PAHook(float x1, float y1, float x2, float y2, float x3, float y3, bool bArcFirst)
        {
            return;
        }

        /* 指定颜色绘制2维多边形 */
        public void DrawHollowPolygon(TCoord[] corner, short number)
        {
            if ( null == m_pView )
                return;

            // Draws number edges, and the final iteration closes the outline from the last corner
            // back to corner[0]. number must not exceed the array length; zero draws nothing, and
            // one draws a zero-length line from corner[0] to itself.
            for ( short i = 0; i < number; i++ )
            {
                if ( i == (number - 1) )
                {
                    this.Line(corner[number - 1].x, corner[number - 1].y, corner[0].x, corner[0].y, 256);
                }
                else
                {
                    this.Line(corner[i].x, corner[i].y, corner[i + 1].x, corner[i + 1].y, 256);
                }
            }
        }

        /* 绘制用户坐标系中的多段线(空心)*/
        public void DrawAPolyline(TCoord3D[] corner, short number, int ColorIndex = 256)
        {
            if ( null == m_pView )
                return;

            // Draws number - 1 segments between consecutive points with no closing edge. Only the
            // x and y of each 3D point are passed to Line.
            for ( short i = 1; i < number; i++ )
            {
                this.Line(corner[i - 1].x, corner[i - 1].y, corner[i].x, corner[i].y, 256);
            }
        }

        /* 绘制绘制闭合密度区域 */
        public virtual void DrawADensity(TCoord[] corner, short number)
        {
        }
        /// <summary>
        /// Maps a line-width code to a drawing thickness: fixed factors apply for codes up to 1, 2,
        /// 3, 4 and 10, and above 10 the factor grows with the code. Each factor is scaled by ratio
        /// * proportion * 1000 * GetPrintAndDrawRatio(). Example: code 3 with ratio * proportion *
        /// print ratio = 10 gives 0.0005 * 10 * 1000 = 5.
        /// </summary>
        public float GetLineWidth(int iLineWidth)
        {
            float rlt;

            if ( iLineWidth <= 1 )
            {
                rlt = 0.0001f * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }
            else
                if ( iLineWidth <= 2 )
            {
                rlt = 0.0003f * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }
            else
                    if ( iLineWidth <= 3 )
            {
                rlt = 0.0005f * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }
            else
                        if ( iLineWidth <= 4 )
            {
                rlt = 0.0006f * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }
            else if ( iLineWidth <= 10 )
            {
                rlt = 0.00009f * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }
            else
            {
                rlt = 0.00001f * iLineWidth * ratio * proportion * 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
            }

            // The cast to short drops the fraction toward zero, so a computed 4.9 becomes 4 and
            // anything below 1 becomes 0.
            rlt = (float)((short)rlt);

            return rlt;
        }

        #region revit
        /// <summary>
        /// Places left-aligned text on one side of the point. The anchor moves (fsize + LINEOFF) *
        /// proportion along the normal (-sin, cos) of the text angle; at fangle 0 this gives xx = x
        /// and yy = y + (fsize + LINEOFF) * proportion.
        /// </summary>
        public void DrawRevitOnDLeft(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            // Null or empty text returns zero height and width without creating any element.
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )
                return;

            // Measurement happens before the view check, so callers still receive the text size
            // when m_pView is null and nothing is created.
            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView )
                return;

            // Angle is in degrees and converted to radians for the anchor offset.
            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x - (fsize + LINEOFF) * proportion * sin;
            yy = y + (fsize + LINEOFF) * proportion * cos;
            
            float xxx, yyy;
            // The shifted user point becomes device coordinates, then goes through mmToFeet before
            // the XYZ is built, since Revit model coordinates are in feet.
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Left;
            // The note is first created with the document's default text note type and is switched
            // afterwards to the canvas's own type.
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            // TextNote.Create modifies the document, so the caller must already have a Revit
            // transaction open.
            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }
            // Angles within 0.1 degree of zero skip rotation; otherwise the note is rotated by
            // fangle about its insertion point at z 0.
            if (Math.Abs(fangle) > 0.1)
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Same placement as DrawRevitOnDLeft, with the offset to the normal side of the point, but
        /// the text is centred horizontally on the anchor.
        /// </summary>
        public void DrawRevitOnDMiddle(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x - (fsize + LINEOFF) * proportion * sin;
            yy = y + (fsize + LINEOFF) * proportion * cos;
            
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Center;            // 居中
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }
            if (Math.Abs(fangle) > 0.1)
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// 3D variant: x and y are not offset, and z is raised by (fsize + LINEOFF) * proportion
        /// and multiplied by scaler instead of going through UserToDevice. Example: z 0 with fsize
        /// 3, LINEOFF 1 and proportion 1 gives zz 4, then zzz = 4 * scaler.
        /// </summary>
        public void DrawRevitOnDMiddle(float x, float y, float z, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy, zz;
            xx = x;
            yy = y;
            zz = z + (fsize + LINEOFF) * proportion;

            float xxx, yyy, zzz;
            zzz = zz * scaler;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();
            double z3d = zzz.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, z3d);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Center;            // 居中
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            // Unlike the other text methods, a null m_pTextNoteType is checked here, and in that
            // case the note keeps the document's default type.
            if ( m_pTextNoteType != null && note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            // The rotation centre uses z 0 rather than z3d, so a raised note is rotated about an
            // axis through its x and y only.
            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Same offset as the other D methods, with the text's right edge at the anchor.
        /// </summary>
        public void DrawRevitOnDRight(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x - (fsize + LINEOFF) * proportion * sin;
            yy = y + (fsize + LINEOFF) * proportion * cos;

            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Right;
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }
            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }

        /// <summary>
        /// U variants move the anchor only LINEOFF * proportion toward the opposite side from the D
        /// variants, with no font-size term. At fangle 0 this gives xx = x and yy = y - LINEOFF *
        /// proportion. This one left-aligns.
        /// </summary>
        public void DrawRevitOnULeft(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x + LINEOFF * proportion * sin;
            yy = y - LINEOFF * proportion * cos;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Left;
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Same LINEOFF-only offset as DrawRevitOnULeft, with the text centred on the anchor.
        /// </summary>
        public void DrawRevitOnUMiddle(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x + LINEOFF * proportion * sin;
            yy = y - LINEOFF * proportion * cos;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Center;            // 居中
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Same LINEOFF-only offset as DrawRevitOnULeft, with the text's right edge on the anchor.
        /// </summary>
        public void DrawRevitOnURight(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);

            float xx, yy;
            xx = x + LINEOFF * proportion * sin;
            yy = y - LINEOFF * proportion * cos;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Right;
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }

        /// <summary>
        /// M variants move the anchor half a text height along the normal, which centres the text
        /// across the point. At fangle 90 this gives sin = 1 and cos = 0, so xx = x - 0.5 * fsize *
        /// proportion and yy = y.
        /// </summary>
        public void DrawRevitOnMMiddle(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);
            float xx, yy;
            xx = x - 0.5f * fsize * proportion * sin;
            yy = y + 0.5f * fsize * proportion * cos;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Center;            // 居中
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }
            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Adds the half-height normal shift, then moves the anchor LINEOFF * proportion forward
        /// along the text direction (cos, sin), so left-aligned text starts a gap past the point.
        /// At fangle 0 this gives xx = x + LINEOFF * proportion and yy = y + 0.5 * fsize *
        /// proportion.
        /// </summary>
        public void DrawRevitOnMLeft(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);
            float xx, yy;
            xx = x - 0.5f * fsize * proportion * sin + LINEOFF * proportion * cos;
            yy = y + 0.5f * fsize * proportion * cos + LINEOFF * proportion * sin;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Left;
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        /// <summary>
        /// Mirror of DrawRevitOnMLeft: the anchor moves LINEOFF * proportion backward along the
        /// text direction, so right-aligned text ends a gap before the point.
        /// </summary>
        public void DrawRevitOnMRight(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0.0f;
            if ( str == null || str.Length <= 0 )  return;

            this.getGsTextStrWidth(str, out h, out l);
            if ( null == m_pView ) return;

            float cos = (float)System.Math.Cos(fangle * System.Math.PI / 180.0);
            float sin = (float)System.Math.Sin(fangle * System.Math.PI / 180.0);
            float xx, yy;
            xx = x - 0.5f * fsize * proportion * sin - LINEOFF * proportion * cos;
            yy = y + 0.5f * fsize * proportion * cos - LINEOFF * proportion * sin;
            float xxx, yyy;
            UserToDevice(xx, yy, out xxx, out yyy);
            double x3d = xxx.mmToFeet();
            double y3d = yyy.mmToFeet();

            XYZ vect = new XYZ(x3d, y3d, 0.0f);
            TextNoteOptions opts = new TextNoteOptions();

            opts.HorizontalAlignment = HorizontalTextAlignment.Right;
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);

            TextNote note = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id, vect, str, opts);
            if ( note.TextNoteType.Id != m_pTextNoteType.Id )
            {
                note.TextNoteType = m_pTextNoteType;
            }

            if ( Math.Abs(fangle) > 0.1 )
            {
                TGsGlobal.States.GraphGroup.RotateElement(x3d, y3d, 0, note, fangle);
            }
        }
        #endregion
    }
}
