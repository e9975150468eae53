/*
 * Maps user drawing coordinates into a Revit view and draws detail lines, arcs, circles, ellipses
 * and filled regions there. Each point passes through UserToDevice, which applies an optional
 * mirror, then an optional rotation, then scaling and two offsets; the result goes through
 * Utils.mmToFeet before it reaches the Revit API. Pen, brush and font state lives on the instance:
 * SetBrush and SetFont fill the cached Revit types, and the drawing calls read them. Helper
 * lookups find a Revit element by name and create it only when it is absent, so repeated calls
 * with the same name reuse the first element. When m_pView is null, the drawing calls return early
 * or clear the cached types.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using GsNetTools;
using PrivoNiaTools;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = Autodesk.Revit.DB.Color;


namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /// <summary>
        /// GDI+ font used for text measurement by callers; nothing in this part assigns it.
        /// </summary>
        public Font m_pFont;					/* 字体 */
        public SizeF m_displayDpi;				/* 显示器dpi大小 */
        /// <summary>
        /// Second show number, separate from m_oShowNo, which is the one the drawing calls here
        /// pass to SetEleUseType.
        /// </summary>
        public Int16 m_oShowNo2;			    //绘制图元在重绘使用类型

        /// <summary>
        /// SetFont moves the current angle into oldfangle before storing the new one, so one level
        /// of undo is available.
        /// </summary>
        public float fangle, oldfangle;			// 字体角度
        public float ratio = 1.0f;              // 文字大小比例

        /// <summary>
        /// Target view for every element created here; when it is null, the drawing methods return
        /// null or do nothing.
        /// </summary>
        public View m_pView;				/* Revit绘制区 */
        /* 旋转和镜象标志 */
        public sbyte m_chRot;
        /// <summary>
        /// Flags read by UserToDevice: only the value 1 turns mirroring or rotation on, and any
        /// other value leaves points unchanged.
        /// </summary>
        public sbyte m_chMirr;

        /// <summary>
        /// Rotation centre (xrot, yrot), angle arot in degrees, and a shift (delxrot, delyrot)
        /// added after rotating; see RotCoord.
        /// </summary>
        public float xrot, yrot, arot, delxrot, delyrot;		/* 旋转中心及角度 */
        /// <summary>
        /// A point on the mirror axis (xmirror, ymirror) and the axis direction amirror in degrees;
        /// see MirrorCoord.
        /// </summary>
        public float xmirror, ymirror, amirror;				/* 镜象轴和角度 */
        public sbyte m_chQuantWin;

        /// <summary>
        /// Both offset pairs are subtracted after scaling in UserToDevice and added back in
        /// DeviceToUser, so only their sum matters to the mapping.
        /// </summary>
        public float offset_x, offset_y;				/* 平移量 Recored_1*/ 
        public float offset_x0, offset_y0;			/* 平移量 Record_0 */
        /// <summary>
        /// Multiplier applied to user coordinates before the offsets. DeviceToUser divides by it,
        /// so it must not be zero.
        /// </summary>
        public float scaler;						/* 缩放比例 */

        public int pstyle, oldpstyle;					/* 画图线型 */
        public int pwide, oldpwide;					/* 画图线宽 */
        public Color pcolor, oldpcolor;				    /* 画图线色*/
        /// <summary>
        /// Applied to each new detail line, arc and ellipse when it is non-null.
        /// </summary>
        public GraphicsStyle m_pPenStyle, m_pOldPenStyle;					/* 画笔类型 */

        public Color bcolor, oldbcolor;	                /* 画刷色*/
        /// <summary>
        /// Filled-region type made by SetBrush and required by YHEllipseFill, which draws nothing
        /// while it is null.
        /// </summary>
        public FilledRegionType m_pBrushType;	/* 画刷类型 */
        public TextNoteType m_pTextNoteType;
        public ElementType m_pDimElementType;
        /// <summary>
        /// Current and previous text size; SetFont compares a new size to fsize to decide whether
        /// to fetch a new text type.
        /// </summary>
        public float fsize = 0.0025f, oldfsize = 0.0025f;				/* 字体大小 */
        /// <summary>
        /// When greater than zero, each new detail line and filled region is tagged with this value
        /// through SetEleUseType.
        /// </summary>
        public Int16 m_oShowNo;

        public float x_maxsize, x_minsize, y_maxsize, y_minsize;	/* 图形最大和最小 */

        /// <summary>
        /// When non-null, the 2D Line overload appends a TLineSeg for each call that passes the
        /// zero-length check. The record holds the original user coordinates and the created
        /// element.
        /// </summary>
        public TLinkedList<TGraph> m_pGraphHead;

        /// <summary>
        /// Empty virtual hook; a derived canvas can override it to take steel data.
        /// </summary>
        public virtual void SetSteelInform(sbyte chSteelType, sbyte chSteelDiam)
        {

        }

        /// <summary>
        /// Empty virtual hook; a derived canvas can override it to take density and interval data.
        /// </summary>
        public virtual void SetDensityInform(sbyte chDensityType, sbyte chDensityDiam, short oDensityJMInterval, short oDensityNonJMInterval)
        {

        }



        public short proportion = 100;          // 制图比例

        public float LINEOFF = 0.0007f;         // 画图线略减 0.7mm

        public double m_textWidthScale = 1;

        /// <summary>
        /// Starts with the identity mapping: mirror and rotation off, zero offsets and scaler 1.
        /// Pen, brush, text and dimension types are null until the setters run, and xrot and yrot
        /// keep their default of zero.
        /// </summary>
        public TCanvasWin()
        {
            arot = 0;
            delxrot = 0;
            delyrot = 0;

            xmirror = 0;
            ymirror = 0;
            amirror = 0;

            m_chRot = 0;
            m_chMirr = 0;
            m_chQuantWin = 0;

            offset_x0 = 0;
            offset_y0 = 0;

            offset_x = 0;
            offset_y = 0;
            scaler = 1.0f;

            pstyle = oldpstyle = 1;
            pwide = oldpwide = 0;

            pcolor = oldpcolor = null;
            m_pPenStyle = null;
            m_pBrushType = null;
            m_pTextNoteType = null;
            m_pDimElementType = null;
        }

        /// <summary>
        /// Mirror is applied before rotation, and swapping the two steps changes the result. Worked
        /// example with both flags off, scaler 2, offset_x 10 and offset_x0 5: x = 20 gives 20*2 -
        /// 10 - 5 = 25.
        /// </summary>
        public void UserToDevice(float x, float y, out float xx, out float yy)
        {
            if (m_chMirr == 1)
            {
                float x1, y1;
                MirrorCoord(x, y, out x1, out y1);
                x = x1;
                y = y1;
            }
            if (m_chRot == 1)
            {
                float x1, y1;
                RotCoord(x, y, out x1, out y1);
                x = x1;
                y = y1;
            }
            xx = x * scaler - offset_x - offset_x0;
            yy = y * scaler - offset_y - offset_y0;
        }

        /// <summary>
        /// Undoes only the scale and offsets, not mirror or rotation, so it is the exact inverse of
        /// UserToDevice only while both flags are 0. Continuing the example: (25 + 10 + 5) / 2 =
        /// 20.
        /// </summary>
        public void DeviceToUser(out float x, out float y, float xx, float yy)
        {
            x = (xx + offset_x + offset_x0) / scaler;
            y = (yy + offset_y + offset_y0) / scaler;
        }

        /// <summary>
        /// Rotates a point counter-clockwise by arot degrees about (xrot, yrot), then shifts it by
        /// (delxrot, delyrot). Example: arot 90, centre (0,0), no shift, point (1,0): cos ≈ 0 and
        /// sin = 1, so the result is about (0,1).
        /// </summary>
        public void RotCoord(float xxx, float yyy, out float xx, out float yy)
        {
            float pai = arot * 3.1415925f / 180;
            float a = (float)Math.Cos(pai);
            float b = (float)Math.Sin(pai);

            xx = (xxx - xrot) * a - (yyy - yrot) * b + xrot + delxrot;
            yy = (xxx - xrot) * b + (yyy - yrot) * a + yrot + delyrot;
        }

        /// <summary>
        /// Moves the point into the axis frame: xT runs along the axis and yT across it. It then
        /// negates yT and rotates back, which reflects the point across the line through (xmirror,
        /// ymirror) at amirror degrees. Example: amirror 0 and axis point (0,0) map (3,4) to
        /// (3,-4).
        /// </summary>
        public void MirrorCoord(float xxx, float yyy, out float xx, out float yy)
        {
            float pai = amirror * 3.1415925f / 180;
            float a = (float)Math.Cos(pai);
            float b = (float)Math.Sin(pai);

            float xT = (xxx - xmirror) * a + (yyy - ymirror) * b;
            float yT = -(xxx - xmirror) * b + (yyy - ymirror) * a;
            xx = xT * a + yT * b + xmirror;
            yy = xT * b - yT * a + ymirror;
        }
        /// <summary>
        /// Draws a closed filled polygon in the view. The pattern is chosen by matching keywords in
        /// chShadowMode, and the region type is fetched for that pattern and colour. Returns null
        /// when there is no view, fewer than two corners, the literal mode "null", no region type,
        /// fewer than three distinct corners, or a failed create.
        /// </summary>
        public Autodesk.Revit.DB.FilledRegion ShadowPoly(float fAn, Int16 oNum, TCoord[] pCorner,
            string chShadowMode = "SOLID", float fScale = 25.0f,
            Autodesk.Revit.DB.Color ColorIndex = null)
        {
            if (m_pView == null)
            {
                return null;
            }

            if (oNum < 2)
            {
                return null;
            }
            if (chShadowMode == "null")
            {
                return null;
            }
            // A null colour falls back to the global black.
            if (ColorIndex == null)
            {
                ColorIndex = TGsGlobal.WStates.BLACK;
            }

            string colorName = GetColorName(ColorIndex);
            if (colorName == null || colorName.Length <= 0)
            {
                colorName = "纯黑色";
            }
            // Appending the colour name makes the type name unique per pattern and colour, so the
            // same pattern in two colours does not share one type.
            chShadowMode += " " + colorName;

            Autodesk.Revit.DB.FilledRegionType pFilledRegionType;
            // Checks are made in order and the first keyword found decides the hatch. Modes that
            // match none of them go to GetFilledRegionType.
            if (chShadowMode.Contains("上对角线") || chShadowMode.Contains("ANSI31"))
            {
                /*
                        上对角线（ANSI31）：45，1，0
                        对角线交叉（ANSI37）：45，1，1
                        正交交叉（NET）：0，1.5，1.5
                 */

                pFilledRegionType = GetLinearFilledRegionType(
                     TGsGlobal.GetDocument(),
                     chShadowMode,
                     ColorIndex,
                     true,
                     45.0f,
                     1.0,
                     0.0
                    );
            }
            else if (chShadowMode.Contains("对角线交叉") || chShadowMode.Contains("ANSI37"))
            {
                pFilledRegionType = GetLinearFilledRegionType(
                    TGsGlobal.GetDocument(),
                    chShadowMode,
                    ColorIndex,
                    false,
                    45.0f,
                    1.0,
                    1.0
                   );
            }
            else if (chShadowMode.Contains("正交交叉") || chShadowMode.Contains("NET"))
            {
                pFilledRegionType = GetLinearFilledRegionType(
                    TGsGlobal.GetDocument(),
                    chShadowMode,
                    ColorIndex,
                    false,
                    0.0f,
                    1.5,
                    1.5
                   );
            }
            else
            {
                pFilledRegionType = GetFilledRegionType(TGsGlobal.GetDocument(), chShadowMode, ColorIndex);
            }

            if (pFilledRegionType == null) return null;

            TCoord[] pCorners = new TCoord[oNum];
            Int16 i; Int16 j;
            Int16 oValidNum = 0;
            // Compares each corner with the one before it, and corner 0 with the last corner. A
            // corner within 0.002 of its neighbour in both x and y is dropped. Survivors are
            // mapped to device space and packed at the front of pCorners. Example: corners A, A,
            // B, C keep A, B and C, giving oValidNum 3.
            for (i = 0; i < oNum; i++)
            {
                j = (Int16)(i - 1);
                if (j < 0) j = (Int16)(oNum - 1);
                if (Math.Abs(pCorner[i].x - pCorner[j].x) <= 0.002
                    && Math.Abs(pCorner[i].y - pCorner[j].y) <= 0.002)
                    continue;
                UserToDevice(pCorner[i].x, pCorner[i].y, out pCorners[oValidNum].x, out pCorners[oValidNum].y);
                oValidNum++;
            }
            // A loop needs at least three vertices, so oNum 2 always ends here.
            if (oValidNum < 3) return null;

            CurveLoop shadowCurveLoop = TGsGlobal.States.GraphGroup.GetACurveLoop(oValidNum, pCorners);
            List<CurveLoop> shadowCurveloops = new List<CurveLoop>();
            shadowCurveloops.Add(shadowCurveLoop);
            FilledRegion pFilledRegion = null;
            // If Create throws, the exception is dropped, pFilledRegion stays null and the method
            // returns null.
            try
            {
                pFilledRegion = FilledRegion.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pFilledRegionType.Id, m_pView.Id, shadowCurveloops);

                if (m_oShowNo > 0)
                {
                    TGsGlobal.States.GraphGroup.SetEleUseType(pFilledRegion, m_oShowNo);
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }

            return pFilledRegion;
        }
        /// <summary>
        /// Compares only the red, green and blue channels; both colours must be non-null.
        /// </summary>
        public static bool RevitColorIsEqual(Autodesk.Revit.DB.Color color1, Autodesk.Revit.DB.Color color2)
        {
            if (color1.Red == color2.Red
                && color1.Green == color2.Green
                && color1.Blue == color2.Blue)
                return true;
            return false;
        }
        /// <summary>
        /// Fetches a filled-region type only when no type is cached or the colour differs from
        /// bcolor. bcolor and oldbcolor are updated before the view check, so the colour is kept
        /// even when the view is null.
        /// </summary>
        public virtual void SetBrush(Autodesk.Revit.DB.Color color)
        {
            bool bSetChanged = true;
            if (m_pBrushType != null && RevitColorIsEqual(bcolor, color))
                bSetChanged = false;
            oldbcolor = bcolor;
            bcolor = color;

            if (m_pView == null)
            {
                m_pBrushType = null;
                return;
            }
            if (bSetChanged) {
                string colorName = GetColorName(color);
                if (colorName == null || colorName.Length <= 0) {
                    // Fallback name for a colour that has no name, so the lookup always gets a
                    // non-empty type name.
                    colorName = "红色";
                }
                m_pBrushType = GetFilledRegionType(TGsGlobal.GetDocument(), colorName, color);
            }

        }

        public virtual void DelBrush()
        {
        }

        /// <summary>
        /// Only the size decides whether a new text type is fetched. Angle and size are stored,
        /// with their previous values saved, before the view check.
        /// </summary>
        public void SetFont(string fontname, sbyte style, float size, float angle, Autodesk.Revit.DB.Color color, string szTextStyleName = "GS_Rein")
        {
            bool bSetChanged = true;
            // The cached type is kept only when both cached types exist and the size changes by
            // less than 0.0001.
            if (m_pTextNoteType != null
                && m_pDimElementType != null
                && Math.Abs(fsize - size) < 0.0001) bSetChanged = false;

            oldfangle = fangle;
            fangle = angle;
            oldfsize = fsize;
            fsize = size;

            if (m_pView == null)
            {
                m_pTextNoteType = null;
                return;
            }
            if (bSetChanged)
            {
                m_pTextNoteType = GetRevitTextNodeType(fsize);
            }

            return;

        }

        public void DelFont()
        {
        }

        /// <summary>
        /// Draws a 2D detail line from user coordinates and applies the current pen style. When
        /// m_pGraphHead is set, it also records the segment. Returns null when there is no view or
        /// the segment is shorter than 0.002 on both axes in user units.
        /// </summary>
        public virtual DetailLine Line(
            float x1, float y1,
            float x2, float y2, int iColorIndex = 256)
        {
            if (m_pView == null)
            {
                return null;
            }
            // The length test uses user coordinates, before scaling, so the cut-off does not
            // depend on scaler.
            if (Math.Abs(x1 - x2) < 0.002 && Math.Abs(y1 - y2) < 0.002)
            {
                return null;
            }

            float xx1, yy1, xx2, yy2;
            UserToDevice(x1, y1, out xx1, out yy1);
            UserToDevice(x2, y2, out xx2, out yy2);

            double dx1 = Utils.mmToFeet(xx1);
            double dy1 = Utils.mmToFeet(yy1);
            double dx2 = Utils.mmToFeet(xx2);
            double dy2 = Utils.mmToFeet(yy2);

            DetailLine pDetailLine = TGsGlobal.States.GraphGroup.FormADetailLine(dx1, dy1, dx2, dy2, m_pView);

            if (pDetailLine != null && m_pPenStyle != null)
            {
                // The style is reassigned only when it differs, which avoids setting a style the
                // line already has.
                if (pDetailLine.LineStyle.Id != m_pPenStyle.Id)
                {
                    pDetailLine.LineStyle = m_pPenStyle;
                }
            }
            if (m_oShowNo > 0) {
                TGsGlobal.States.GraphGroup.SetEleUseType(pDetailLine, m_oShowNo);
            }


            // The stored ends are the untransformed user coordinates, not the device coordinates.
            if (m_pGraphHead != null)
            {
                TLineSeg pLineSeg = new TLineSeg();
                pLineSeg.m_End1.x = x1;
                pLineSeg.m_End1.y = y1;
                pLineSeg.m_End2.x = x2;
                pLineSeg.m_End2.y = y2;
                pLineSeg.m_ele = pDetailLine;
                m_pGraphHead.AddLast(pLineSeg);
            }
            return pDetailLine;
        }

        /// <summary>
        /// 3D version of Line with a smaller zero-length tolerance of 0.0002 on all three axes. z
        /// is only multiplied by scaler; mirror, rotation and offsets act on x and y alone. This
        /// overload does not add to m_pGraphHead and does not check for a null line before tagging.
        /// </summary>
        public virtual DetailLine Line(
            float x1, float y1, float z1,
            float x2, float y2, float z2, int iColorIndex = 256)
        {
            if (m_pView == null)
            {
                return null;
            }
            if (Math.Abs(x1 - x2) < 0.0002 &&
                Math.Abs(y1 - y2) < 0.0002 &&
                Math.Abs(z1 - z2) < 0.0002)
            {
                return null;
            }

            float xx1, yy1, zz1, xx2, yy2, zz2;
            UserToDevice(x1, y1, out xx1, out yy1);
            UserToDevice(x2, y2, out xx2, out yy2);
            zz1 = z1 * scaler;
            zz2 = z2 * scaler;

            double dx1 = Utils.mmToFeet(xx1);
            double dy1 = Utils.mmToFeet(yy1);
            double dx2 = Utils.mmToFeet(xx2);
            double dy2 = Utils.mmToFeet(yy2);

            double dz1 = Utils.mmToFeet(zz1);
            double dz2 = Utils.mmToFeet(zz2);

            DetailLine pDetailLine = TGsGlobal.States.GraphGroup.FormADetailLine(dx1, dy1, dz1, dx2, dy2, dz2, m_pView);

            if (pDetailLine != null && m_pPenStyle != null)
            {
                if (pDetailLine.LineStyle.Id != m_pPenStyle.Id)
                {
                    pDetailLine.LineStyle = m_pPenStyle;
                }
            }

            if (m_oShowNo > 0) {
                TGsGlobal.States.GraphGroup.SetEleUseType(pDetailLine, m_oShowNo);
            }

            return pDetailLine;
        }

        /// <summary>
        /// Draws a detail arc that starts at xangle and sweeps deltangle, both in degrees, around
        /// (x0, y0). Nothing is drawn for a radius under 0.0002 or a sweep under 0.001.
        /// </summary>
        public virtual void YHArc(float xangle, float deltangle,
                                                float r0, float x0, float y0)
        {
            if (m_pView == null)
            {
                return;
            }
            if (r0 < 0.0002)
            {
                return;
            }
            if (deltangle < 0.001)
            {
                return;
            }
            float xx1, yy1;
            // Rotating the centre and a point one unit away along xangle, then measuring the angle
            // between them, turns the start angle by the same rotation that UserToDevice applies
            // to the centre. Example: arot 90 with xangle 0 gives a start angle of about 90.
            if (m_chRot == 1)
            {
                RotCoord(x0, y0, out xx1, out yy1);
                float x1, y1;
                RotCoord(x0 + (float)Math.Cos(xangle * Math.PI / 180.0),
                    y0 + (float)Math.Sin(xangle * Math.PI / 180.0), out x1, out y1);
                xangle = TGsGlobal.GetAngle(xx1, yy1, x1, y1);
            }

            UserToDevice(x0, y0, out xx1, out yy1);
            // The radius is not multiplied by scaler. It is multiplied by 1000 and by the global
            // print-to-draw ratio, then converted like the coordinates.
            float r1 = r0 * 1000 * TGsGlobal.WStates.GetPrintAndDrawRatio();

            double x1_sd, y1_sd;
            x1_sd = Utils.mmToFeet(xx1);
            y1_sd = Utils.mmToFeet(yy1);
            double r2 = Utils.mmToFeet(r1);

            DetailArc pDetailArc = TGsGlobal.States.GraphGroup.FormADetailArc(x1_sd, y1_sd, r2, Utils.dToHudu(xangle), Utils.dToHudu(deltangle), m_pView);

            if (pDetailArc != null && m_pPenStyle != null)
            {
                pDetailArc.LineStyle = m_pPenStyle;
            }

        }

        /// <summary>
        /// Draws a filled circle with the current brush type, then gives its outline a thin line
        /// style in the current pen colour. It returns without drawing for a radius under 0.002, no
        /// view, or no brush from SetBrush.
        /// </summary>
        public virtual void YHEllipseFill(float r0, float x0, float y0)
        {
            if (r0 < 0.002) // 2mm
            {
                return;
            }
            if (m_pView == null)
            {
                return;
            }
            if (m_pBrushType == null)
            {
                return;
            }

            float r1 = r0 * 1000 * TGsGlobal.WStates.GetPrintAndDrawRatio();

            float xx1, yy1;
            UserToDevice(x0, y0, out xx1, out yy1);
            double x1_sd, y1_sd, r2;
            x1_sd = Utils.mmToFeet(xx1);
            y1_sd = Utils.mmToFeet(yy1);
            r2 = Utils.mmToFeet(r1);

            XYZ pXYZ = new XYZ(x1_sd, y1_sd, 0);
            XYZ bV = new XYZ(1, 0, 0);
            XYZ pV = new XYZ(0, 1, 0);

            // Two half arcs in the XY plane, 0 to π and π to 2π, are joined into one closed loop
            // that becomes the region boundary.
            Arc arc1 = Arc.Create(pXYZ, r2, 0, Math.PI, bV, pV);
            Arc arc2 = Arc.Create(pXYZ, r2, Math.PI, Math.PI * 2.0, bV, pV);

            CurveLoop pCurveLoop = new CurveLoop();
            pCurveLoop.Append(arc1);
            pCurveLoop.Append(arc2);

            List<CurveLoop> ss = new List<CurveLoop>();
            ss.Add(pCurveLoop);
            FilledRegion pFilledRegion = FilledRegion.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, m_pBrushType.Id, m_pView.Id, ss);

            int iLineWidth = 1;
            // The sub-category name gets the pen colour name appended, so each colour gets its own
            // outline style. GetLineGraphType creates that sub-category the first time and reuses
            // it afterwards.
            string strCategoryName = "GS-细线";
            string colorName = GetColorName(pcolor);
            if (colorName.Length > 0)
            {
                strCategoryName += " " + colorName;
            }
            Category pGsLineSubCategory = GetLineGraphType(TGsGlobal.GetDocument(), strCategoryName, pcolor);
            pGsLineSubCategory.SetLineWeight(iLineWidth, GraphicsStyleType.Projection);
            GraphicsStyle pGS = pGsLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
            pFilledRegion.SetLineStyleId(pGS.Id);
        }
        /// <summary>
        /// Returns the arrowhead type named sName and creates it when absent. It duplicates the
        /// first type whose strike-through value string matches the fixed value, using it as a
        /// template. The size comes from the text between "GS_ArrowHead_" and "mm" in sName.
        /// Returns null when no template exists.
        /// </summary>
        public ElementType GetGsArrowHeadType(string sName)
        {
            FilteredElementCollector curseCollector = new FilteredElementCollector(TGsGlobal.GetDocument());
            FilteredElementCollector elements = curseCollector.WhereElementIsElementType();
            List<ElementType> tempElementCollector = new List<ElementType>();
            // Each element from WhereElementIsElementType is an ElementType, so the cast yields a
            // type whose family name can be tested.
            foreach (Element element in elements)
            {
                ElementType pElementType = element as ElementType;
                if (pElementType.FamilyName == "箭头")
                {
                    tempElementCollector.Add(pElementType);
                }
            }

            foreach (ElementType element in tempElementCollector)
            {
                if (element.Name == sName)
                {
                    return element;
                }
            }

            ElementType pSampleType = null; ;
            foreach (ElementType element in tempElementCollector)
            {
                var p1 = element.get_Parameter(BuiltInParameter.TICK_MARK_STRIKE_THROUGH);
                if (p1 != null)
                {
                    string sValue = p1.AsValueString();
                    if (sValue == "对角线")
                    {
                        pSampleType = element;
                        break;
                    }
                }
            }

            if (pSampleType == null)
            {
                return null;
            }
            // Example: "GS_ArrowHead_2.5mm" yields "2.5", which is divided by 1000 to 0.0025 and
            // then converted with CyriLin.MToFt_d. The name must contain both markers for
            // Substring to work.
            int iStartIndex = sName.IndexOf("GS_ArrowHead_");
            iStartIndex += "GS_ArrowHead_".Length;
            int iEndIndex = sName.IndexOf("mm", iStartIndex);
            double len = CyriLin.StringToDouble(sName.Substring(iStartIndex, iEndIndex - iStartIndex)) / 1000.0;
            len = CyriLin.MToFt_d(len);
            // The duplicate carries sName, so the next call finds it in the first loop instead of
            // creating another.
            ElementType pElementType1 = pSampleType.Duplicate(sName);
            var p = pElementType1.get_Parameter(BuiltInParameter.TICK_MARK_DISPLAY_SIZE);
            p.Set(len);
            return pElementType1;
        }

        /// <summary>
        /// Duplicates the types in list order under sName and returns the first copy whose name
        /// equals sName; an empty list gives null.
        /// </summary>
        private DimensionType DuplicateBestMatchDimensionType(List<DimensionType> types, string sName)
        {
            foreach (DimensionType currentElementType in types)
            {
                DimensionType currentType = currentElementType.Duplicate(sName) as DimensionType;
                if (currentType.Name == sName)
                {
                    return currentType;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the linear dimension type named sName if it exists. Otherwise it duplicates one
        /// and sets its arrowhead, line, text, colour and unit parameters from the arguments and
        /// fixed values, returning null when duplication fails. Parameters read with ?. are allowed
        /// to be absent; every other parameter read here is assumed to exist on the type.
        /// </summary>
        public ElementType GetGsDimStyle(string sName,
            // 箭头大小，用于尺寸标注，用毫米做单位 
            double arrowheadLen,
            // 箭头宽度
            int arrowheadWidth,
            //尺寸界线，用于尺寸标注，用毫米做单位
            int lineWidth,
            // 延伸线，用于表示距离，用mm做单位
            double lineExtensionBelow,
            // 在尺寸标注和应用的标注点之间生成的尺寸界线的长度，用毫米做单位
            double witnsLineExtension,
            string fontName,
            double fontSize,
            Color lineColor,
            double dAccuracy = 5.0
            )
        {
            FilteredElementCollector curseCollector = new FilteredElementCollector(TGsGlobal.GetDocument());
            FilteredElementCollector elements = curseCollector.WhereElementIsElementType();

            List<DimensionType> dimensionTypes = new List<DimensionType>();
            foreach (var element in elements)
            {
                DimensionType pDimensionType = element as DimensionType;
                if (pDimensionType != null
                    && pDimensionType.FamilyName == "线性尺寸标注样式")
                {
                    dimensionTypes.Add((DimensionType)element);
                }
            }
            foreach (DimensionType dimensionType in dimensionTypes)
            {
                if (dimensionType.Name == sName)
                {
                    return dimensionType;
                }
                var p = dimensionType.get_Parameter(BuiltInParameter.TEXT_TAB_SIZE);
            }

            DimensionType gsDimensionType = DuplicateBestMatchDimensionType(dimensionTypes, sName);
            if (gsDimensionType == null)
            {
                return null;
            }

            // 设置参数

            // 箭头样式 = 箭头_斜
            string sArrowHeadFamilyName = "GS_ArrowHead_" + arrowheadLen.ToString() + "mm";
            ElementType gArrowHeadType = GetGsArrowHeadType(sArrowHeadFamilyName);
            if (gArrowHeadType != null)
            {
                gsDimensionType.get_Parameter(BuiltInParameter.TICK_MARK).Set(gArrowHeadType.Id);
            }

            //箭头大小_用于尺寸标注
            gsDimensionType.get_Parameter(BuiltInParameter.TEXT_TAB_SIZE).Set(arrowheadWidth);

            //尺寸界线宽度，用于尺寸标注，用毫米做单位
            gsDimensionType.get_Parameter(BuiltInParameter.LINE_PEN).Set(lineWidth);

            // 尺寸界线OH.
            gsDimensionType.get_Parameter(BuiltInParameter.DIM_LINE_STYLE).Set("连续");

            // 尺寸界线描图
            gsDimensionType.get_Parameter(BuiltInParameter.DIM_LINE_TICK).Set(0);

            // 尺寸界线材质
            gsDimensionType.get_Parameter(BuiltInParameter.DIM_ELIMINATE_DUP_TICKS_MAT).Set("无");

            // 尺寸界线末端
            gsDimensionType.get_Parameter(BuiltInParameter.VIEW_SHAPE_TYPE).Set("无");

            // 子类别
            gsDimensionType.get_Parameter(BuiltInParameter.CHAMFER_ANGLE)?.Set("无");

            // 显示记录线
            gsDimensionType.get_Parameter(BuiltInParameter.DIM_NOTE_LINE_STYLE).Set("实线");

            // 覆盖记事线样式
            gsDimensionType.get_Parameter(BuiltInParameter.DIM_TO_DIM_INTERSECTION_MASK).Set("默认");

            // 记事线的长度
            var n1 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_SINGLE_OFFSET_COMMON_MULTICATEGORY);
            // The same derived length is used again below for the leader tail tick.
            double value1 = CyriLin.MToFt_d(10) * 0.001;
            n1.Set(value1);

            // 文字颜色
            var n2 = gsDimensionType.get_Parameter(BuiltInParameter.TEXT_COLOR_1);
            // The Revit colour is packed into a Win32 colour integer, red in the low byte and then
            // green and blue, so pure red (255,0,0) becomes 255.
            var lColor = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(lineColor.Red, lineColor.Green, lineColor.Blue));
            n2.Set(lColor);

            // 文字字体（注释）
            var n3 = gsDimensionType.get_Parameter(BuiltInParameter.TEXT_FONT);
            n3.Set(fontName);

            //文字大小
            var n4 = gsDimensionType.get_Parameter(BuiltInParameter.TEXT_SIZE);
            double value2 = fontSize;
            n4.Set(value2);

            // 背景
            var n5 = gsDimensionType.get_Parameter(BuiltInParameter.COLUMN_AUTOMATIC_HEIGHT_TOPLEVEL);
            n5.Set(0);

            // 文字偏移
            var n6 = gsDimensionType.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
            n6.Set(0.7);

            // 衬线
            var n7 = gsDimensionType.get_Parameter(BuiltInParameter.STAIRS_RISER_NUMBER);
            n7.Set(0);

            // 内部轴网末段显示
            var n8 = gsDimensionType.get_Parameter(BuiltInParameter.COLUMN_AUTOMATIC_HEIGHT_BASELEVEL);
            n8.Set(0);

            // , 外部轴网末段显示
            var n9 = gsDimensionType.get_Parameter(BuiltInParameter.STAIRS_RISER_OFFSET_FROM_FLOOR);
            n9.Set(0);

            // 单位格式
            var n12 = gsDimensionType.GetUnitsFormatOptions();
            n12.UseDefault = false;
            // Shows values in millimetres, rounded to dAccuracy, which defaults to 5.0.
            n12.DisplayUnits = DisplayUnitType.DUT_MILLIMETERS;
            n12.Accuracy = dAccuracy;
            gsDimensionType.SetUnitsFormatOptions(n12);

            // 文字移动时
            var n13 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_TEXT_POSITION_MODE);
            n13.Set("向上，然后向左");

            // 下标
            var n14 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_TEXT_CRAWL_AMOUNT_BELOW);
            n14.Set(1);

            // 文字背景
            var n15 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_BACKGROUND);
            n15.Set(0);

            // 临时尺寸标注文字拆断
            var n16 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_LEADER_TEXT_POSITION);
            n16.Set(0);

            // 添加引线时
            var n17 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_LEADER_MODE);
            // 强制导线符号
            var n18 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_FORCE_CENTERED_LEADER_CONDITION);
            n18.Set("EQ");
            // 拆断
            var n19 = gsDimensionType.get_Parameter(BuiltInParameter.SYSTEM_PANEL_AREA);
            n19?.Set("记号和线");

            // 记事线符号
            var n1233 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_LEADER_SYMBOL);

            // The leader symbol is set to 1 only when it is 0; any other existing value is kept.
            if (n1233.AsInteger() == 0)
            {
                n1233.Set(1);
            }

            // 记事线折断
            var n20 = gsDimensionType.get_Parameter(BuiltInParameter.DIM_LEADER_TAIL_TICK);
            double value3 = CyriLin.MToFt_d(10) * 0.001;
            n20.Set(value3);


            return gsDimensionType;
        }


        /// <summary>
        /// Draws an outline circle of radius r0 at (x0, y0) in the current pen style. Unlike
        /// YHEllipseFill it has no minimum radius and needs no brush.
        /// </summary>
        public virtual void YHEllipse(float r0, float x0, float y0)
        {
            if (m_pView == null)
            {
                return;
            }

            float r1 = r0 * 1000 * TGsGlobal.WStates.GetPrintAndDrawRatio();

            float xx1, yy1;
            UserToDevice(x0, y0, out xx1, out yy1);
            double x1_sd, y1_sd, r2;
            x1_sd = Utils.mmToFeet(xx1);
            y1_sd = Utils.mmToFeet(yy1);
            r2 = Utils.mmToFeet(r1);
            DetailEllipse pDetailEllipse = TGsGlobal.States.GraphGroup.FormADetailEllipse(x1_sd, y1_sd, r2, m_pView);
            if (pDetailEllipse != null && m_pPenStyle != null)
            {
                pDetailEllipse.LineStyle = m_pPenStyle;
            }
        }

        /// <summary>
        /// Draws an ellipse with semi-axes a and b, scaled like the circle radius. Axes under 0.001
        /// draw nothing. angle is passed on as given, so canvas rotation moves only the centre.
        /// </summary>
        public void YHEllipse(float a, float b, float angle, float x0, float y0)
        {
            if (m_pView == null)
            {
                return;
            }

            if (a < 0.001 || b < 0.001)
            {
                return;
            }
            float x1, y1;

            float aw = a * 1000 * TGsGlobal.WStates.GetPrintAndDrawRatio();
            float bw = b * 1000 * TGsGlobal.WStates.GetPrintAndDrawRatio();

            UserToDevice(x0, y0, out x1, out y1);
            double x1_sd, y1_sd, aw1, bw1;
            x1_sd = Utils.mmToFeet(x1);
            y1_sd = Utils.mmToFeet(y1);
            aw1 = Utils.mmToFeet(aw);
            bw1 = Utils.mmToFeet(bw);


            DetailEllipse pDetailEllipse = TGsGlobal.States.GraphGroup.FormADetailEllipse(x1_sd, y1_sd, aw1, bw1, angle, m_pView);
            if (pDetailEllipse != null && m_pPenStyle != null)
            {
                pDetailEllipse.LineStyle = m_pPenStyle;
            }
        }


        /// <summary>
        /// Reads the screen DPI through a device context for the desktop. The Graphics object is
        /// disposed inside the using block before ReleaseDC runs, so the handle is not released
        /// while GDI+ still holds it.
        /// </summary>
        private static SizeF GetDpiFromGDI()
        {
            SizeF result = new SizeF();

            var desktop = System.IntPtr.Zero;
            using (var g = Graphics.FromHdc(CyriLin.WinAPI.GetDC(desktop)))
            {
                result.Width = g.DpiX;
                result.Height = g.DpiY;
            }
            CyriLin.WinAPI.ReleaseDC(desktop);
            return result;
        }

        /// <summary>
        /// Reads the DPI from a GDI+ Graphics made for window handle zero, the desktop.
        /// </summary>
        private static SizeF GetDpiFromGDI_PLUS()
        {
            SizeF result = new SizeF();

            var desktop = System.IntPtr.Zero;

            using (var g = Graphics.FromHwnd(desktop))
            {
                result.Width = g.DpiX;
                result.Height = g.DpiY;
            }
            return result;
        }

        /// <summary>
        /// TextRenderer returns a whole-pixel Size, which is copied into a SizeF.
        /// </summary>
        private static SizeF GetStringWidthFromGDI(string text, Font font)
        {
            SizeF sf = new SizeF();

            Size size1 = System.Windows.Forms.TextRenderer.MeasureText(text,
                font);
            sf.Width = size1.Width;
            sf.Height = size1.Height;
            return sf;
        }

        /// <summary>
        /// The GDI+ measurement returns fractional sizes, unlike the TextRenderer version above.
        /// </summary>
        private static SizeF GetStringWidthFromGDI_PLUS(string text, Font font)
        {
            SizeF sf = new SizeF();

            var desktop = System.IntPtr.Zero;

            using (var g = Graphics.FromHwnd(desktop))
            {
                sf = g.MeasureString(text, font);
            }
            return sf;
        }


        /// <summary>
        /// Finds a sub-category by name under the detail-group category and creates it when absent.
        /// The colour is applied only on creation, so an existing sub-category keeps its colour
        /// even when another is passed.
        /// </summary>
        private Category GetDetailLineGraphType(Document document, string patternName, Autodesk.Revit.DB.Color color)
        {
            Categories Revit模型文件 = document.Settings.Categories;
            var def = document.Settings.Categories.get_Item(BuiltInCategory.OST_IOSDetailGroups);
            Category category = null;
            if (!def.SubCategories.Contains(patternName))
            {
                category = Revit模型文件.NewSubcategory(def, patternName);
                category.LineColor = color;
            }
            else
            {
                category = def.SubCategories[patternName];
            }
            return category;
        }


        /// <summary>
        /// Same get-or-create rule as GetDetailLineGraphType, but under the Lines category. A later
        /// call with the same name and a new colour returns the first colour.
        /// </summary>
        private Category GetLineGraphType(Document document, string patternName, Autodesk.Revit.DB.Color color)
        {
            Categories Revit模型文件 = document.Settings.Categories;
            var def = document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            Category category = null;
            if (!def.SubCategories.Contains(patternName))
            {
                category = Revit模型文件.NewSubcategory(def, patternName);
                category.LineColor = color;
            }
            else
            {
                category = def.SubCategories[patternName];
            }
            return category;
        }
    }
}
