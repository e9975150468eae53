/*
 * Creates or reuses Revit filled region types, fill patterns, line graphics styles and dimensions
 * for the canvas, and measures text extents for layout. Filled region types are looked up by name
 * first. A new one is made only by duplicating a built-in solid or diagonal type when the name is
 * absent, so repeated calls with one name yield one type. GetRevitFont must run before text
 * measurement, because it sets m_pFont, m_textWidthScale and m_displayDpi, which getGsTextStrWidth
 * reads and the DrawOn* and circle-string methods rely on. SetPen and DelPen share the current and
 * previous pen fields, giving a one-level restore of the pen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using System.IO;
using GsNetTools;
using System.Drawing;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /// <summary>
        /// Tries three things in order. It returns the type named patternName if one exists.
        /// Otherwise it duplicates the first solid type found under either built-in name, renames
        /// the copy to patternName and recolors it. If neither is found, it returns the first
        /// filled region type in collector order, or null when the document has none.
        /// </summary>
        private FilledRegionType GetFilledRegionType(Document document, string patternName, Autodesk.Revit.DB.Color color)
        {
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document);
            // ToElements materializes the elements once, but the Cast/Select chain is lazy, so
            // each foreach below re-enumerates that same list through the identity projection.
            IEnumerable<FilledRegionType> filledRegionTypes = filteredElementCollector.OfClass(typeof(FilledRegionType)).ToElements().Cast<FilledRegionType>().Select(pattern => {
                return pattern;
            });

            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == patternName)
                {
                    return filledRegionType;
                }
            }

            foreach (var filledRegionType in filledRegionTypes)
            {
                // Names are compared exactly, so a template whose solid type has another name
                // skips this loop and reaches the generic fallback below.
                if (filledRegionType.Name == "纯黑色" || filledRegionType.Name == "实体填充")
                {
                    FilledRegionType pFilledRegionType = filledRegionType.Duplicate(patternName) as FilledRegionType;
                    // When the requested color equals the global BLACK, the duplicate keeps the
                    // color it inherited from the source type.
                    if (!RevitColorIsEqual(color, TGsGlobal.WStates.BLACK)) pFilledRegionType.Color = color;
                    return pFilledRegionType;
                }
            }

            // This loop returns on its first item, so it yields the first filled region type in
            // collector order.
            foreach (var filledRegionType in filledRegionTypes)
            {
                return filledRegionType;
            }

            return null;
        }

        /// <summary>
        /// Name-only lookup: unlike the overload above, it never creates a type and returns null
        /// when patternName is absent.
        /// </summary>
        private FilledRegionType GetFilledRegionType(Document document, string patternName)
        {
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document);
            IEnumerable<FilledRegionType> filledRegionTypes = filteredElementCollector.OfClass(typeof(FilledRegionType)).ToElements().Cast<FilledRegionType>().Select(pattern => {
                return pattern;
            });

            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == patternName)
                {
                    return filledRegionType;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds an in-memory drafting FillPattern and does not add it to the document;
        /// FillPatternElement.Create does that later. Spacings arrive scaled by 0.001 before
        /// CyriLin.MToFt_d, e.g. 100 becomes 0.1 before conversion, and angle goes through
        /// CyriLin.AngleToArc.
        /// </summary>
        public FillPattern CreateSimpleCrossHatchFillPattern(Document document, string patternName, bool isParallel, float angle, double spacing1, double spacing2)
        {
            double angleinArc = CyriLin.AngleToArc(angle);
            double spacing1M = CyriLin.MToFt_d(spacing1 * 0.001);
            double spacing2M = CyriLin.MToFt_d(spacing2 * 0.001);
            FillPattern pFillPattern = null;

            if (isParallel)
            {
                // The single-spacing constructor gives one family of parallel lines; spacing2 is
                // ignored in this branch.
                pFillPattern = new FillPattern(patternName, FillPatternTarget.Drafting, FillPatternHostOrientation.ToHost,
                            angleinArc, spacing1M);
            }
            else
            {
                // The two-spacing constructor gives a crosshatch: a second line family at right
                // angles to the first, spaced by spacing2.
                pFillPattern = new FillPattern(patternName, FillPatternTarget.Drafting, FillPatternHostOrientation.ToHost,
                          angleinArc, spacing1M, spacing2M);
            }
            return pFillPattern;
        }

        /// <summary>
        /// Returns an existing type named patternName, if any. Otherwise it duplicates the
        /// diagonal-up type (Chinese or English name), creates a fill pattern element with the same
        /// name, and sets the copy's pattern, color and foreground flag. A message box and a null
        /// return result when no diagonal-up type exists.
        /// </summary>
        public FilledRegionType GetLinearFilledRegionType(Document document, string patternName, Autodesk.Revit.DB.Color color, bool isParallel, float angle, double spacing1, double spacing2)
        {
            // 得到所有已有的填充样式
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document);
            // ToList fixes the element list so both loops below walk the same materialized
            // collection.
            List<FilledRegionType> filledRegionTypes = filteredElementCollector.OfClass(typeof(FilledRegionType)).ToElements().Cast<FilledRegionType>().Select(pattern => {
                return pattern;
            }).ToList();

            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == patternName) return filledRegionType; // 如果已经存在这种样式则不再重新创建一种
            }

            // 找一个样式来复制
            FilledRegionType currentFilledRegionType = null;
            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == "上对角线" || (filledRegionType.Name == "Diagonal Up"))
                {
                    currentFilledRegionType = filledRegionType;
                    break;
                }

            }
            if (currentFilledRegionType == null)
            {
                MessageBox.Show("找不到缺省填充样式-上对角线");
                return null;
            }

            // The copy carries patternName, so a later call with the same name is answered by the
            // first loop instead of creating another type.
            FilledRegionType pFilledRegionType = currentFilledRegionType.Duplicate(patternName) as FilledRegionType; // 复制并重命名

            // The pattern is given patternName as well, so the type and its pattern share one
            // name.
            FillPattern pFillPattern = CreateSimpleCrossHatchFillPattern(document, patternName, isParallel, angle,
                                                                        spacing1, spacing2);
            // 创建填充图案
            FillPatternElement pFillPatternElement = FillPatternElement.Create(document, pFillPattern);

            // 设置填充图案、颜色、前景=1
            Autodesk.Revit.DB.Parameter pPara = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_ID_PARAM); // 图案
            if (pPara != null)
            {
                pPara.Set(pFillPatternElement.Id);
            }
            Autodesk.Revit.DB.Parameter pPara1 = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_COLOR_PARAM); // 颜色
            // ToWin32 packs the RGB into an integer with red in the low byte, the form this
            // parameter is set with; e.g. Color(128, 128, 128) gives 0x808080.
            int color2 = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb((int)color.Red, (int)color.Green, (int)color.Blue));
            pPara1.Set(color2);
            Autodesk.Revit.DB.Parameter pPara2 = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_FOREGROUND_PARAM); // 前景=1
            if (pPara2 != null)
            {
                pPara2.Set(1);
            }
            return pFilledRegionType;
        }

        /// <summary>
        /// Follows the same lookup-or-duplicate flow as GetLinearFilledRegionType, but clones a
        /// solid type (three accepted names). The pattern comes from entry patName in the .pat file
        /// at sPatFilePath, via PatParser.CreateFillPattern with the given scale and angle. A
        /// message box and a null return result when no solid type exists.
        /// </summary>
        public FilledRegionType GetComplexFilledRegionType(Document document, string patternName, Autodesk.Revit.DB.Color color, string sPatFilePath, string patName, double scale, double angle)
        {
            // 得到所有已有的填充样式
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document);
            // Lazy sequence over the materialized element list; both loops below enumerate it
            // again.
            IEnumerable<FilledRegionType> filledRegionTypes = filteredElementCollector.OfClass(typeof(FilledRegionType)).ToElements().Cast<FilledRegionType>().Select(pattern => {
                return pattern;
            });

            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == patternName) return filledRegionType; // 如果已经存在这种样式则不再重新创建一种
            }

            // 找一个样式来复制
            FilledRegionType currentFilledRegionType = null;
            foreach (var filledRegionType in filledRegionTypes)
            {
                if (filledRegionType.Name == "纯黑色" || filledRegionType.Name == "实体填充" || filledRegionType.Name == "Solid Black")
                {
                    currentFilledRegionType = filledRegionType;
                    break;
                }

            }
            if (currentFilledRegionType == null)
            {
                MessageBox.Show("找不到缺省填充样式-实体填充");
                return null;
            }

            FilledRegionType pFilledRegionType = currentFilledRegionType.Duplicate(patternName) as FilledRegionType; // 复制并重命名

            // patternName becomes the new pattern's name, while patName selects which entry of the
            // pattern file is read.
            FillPattern pFillPattern = PatParser.CreateFillPattern(sPatFilePath, patName, patternName, scale, angle);

            // 创建填充图案
            FillPatternElement pFillPatternElement = FillPatternElement.Create(document, pFillPattern);

            // 设置填充图案、颜色、前景=1
            Autodesk.Revit.DB.Parameter pPara = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_ID_PARAM); // 图案
            if (pPara != null)
            {
                pPara.Set(pFillPatternElement.Id);
            }
            Autodesk.Revit.DB.Parameter pPara1 = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_COLOR_PARAM);
            // Same Win32 packing as in the linear variant, e.g. black Color(0, 0, 0) gives 0.
            int color2 = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.FromArgb((int)color.Red, (int)color.Green, (int)color.Blue));
            if (pPara1 != null)
            {
                pPara1.Set(color2);
            }
            Autodesk.Revit.DB.Parameter pPara2 = pFilledRegionType.get_Parameter(BuiltInParameter.MODELPATTERN_FOREGROUND_PARAM); // 前景=1
            if (pPara2 != null)
            {
                pPara2.Set(1);
            }
            return pFilledRegionType;
        }

        /// <summary>
        /// Ensures a fixed set of named filled region types exists: two solids, two single diagonal
        /// hatches, two crosshatches, then five types taken from acad.pat in the add-in directory.
        /// Each helper returns the existing type when the name is already present, so rerunning
        /// creates nothing new. The list gathers the results, and these can include null when a
        /// helper finds no source type.
        /// </summary>
        public void AddFillRegionType(Document document)
        {
            List<FilledRegionType> list = new List<FilledRegionType>();

            // 所有平面上都能看的颜色、纯黑色与纯灰色
            FilledRegionType pFilledRegionType = GetFilledRegionType(document, "纯黑色", new Autodesk.Revit.DB.Color(0, 0, 0));
            list.Add(pFilledRegionType);
            pFilledRegionType = GetFilledRegionType(document, "纯灰色", new Autodesk.Revit.DB.Color(128, 128, 128));
            list.Add(pFilledRegionType);

            // 其它颜色的上对角线
            pFilledRegionType = GetLinearFilledRegionType(document, "上对角线-黑色-45度-100-0", new Autodesk.Revit.DB.Color(0, 0, 0), true, 45, 100, 0);
            list.Add(pFilledRegionType);
            pFilledRegionType = GetLinearFilledRegionType(document, "上对角线-灰色-45度-100-0", new Autodesk.Revit.DB.Color(128, 128, 128), true, 45, 100, 0);
            list.Add(pFilledRegionType);

            // 交叉的                    
            pFilledRegionType = GetLinearFilledRegionType(document, "对角线交叉-黑色-45度-100-100", new Autodesk.Revit.DB.Color(0, 0, 0), false, 45, 100, 100);
            list.Add(pFilledRegionType);
            // Angle 0 with two spacings of 150 gives a horizontal-and-vertical grid.
            pFilledRegionType = GetLinearFilledRegionType(document, "正交线交叉-黑色-45度-150-150", new Autodesk.Revit.DB.Color(0, 0, 0), false, 0, 150, 150);
            list.Add(pFilledRegionType);

            // 点状
            string sPatternFilePath = TGsGlobal.Application.AddinDir + "\\acad.pat";
            // A missing pattern file stops the method here, after the six solid and linear types
            // are ensured; the dot, cross, concrete and sand types are then not created.
            if (!File.Exists(sPatternFilePath))
            {
                MessageBox.Show("填充图案文件:" + sPatternFilePath + "不存在，不能载入缺省的填充图案！");
                return;
            }
            pFilledRegionType = GetComplexFilledRegionType(document, "黑色点-1.0", new Autodesk.Revit.DB.Color(0, 0, 0), sPatternFilePath, "DOTS", 1, 0);
            list.Add(pFilledRegionType);
            pFilledRegionType = GetComplexFilledRegionType(document, "灰色点-1.0", new Autodesk.Revit.DB.Color(128, 128, 128), sPatternFilePath, "DOTS", 1, 0);
            list.Add(pFilledRegionType);
            pFilledRegionType = GetComplexFilledRegionType(document, "十字-1.0", new Autodesk.Revit.DB.Color(0, 0, 0), sPatternFilePath, "CROSS", 1, 0);
            list.Add(pFilledRegionType);

            // 与原有画法相同的都用库里的现成的
            pFilledRegionType = GetComplexFilledRegionType(document, "混凝土-0.01", new Autodesk.Revit.DB.Color(0, 0, 0), sPatternFilePath, "AR-CONC", 1, 0);
            list.Add(pFilledRegionType);
            pFilledRegionType = GetComplexFilledRegionType(document, "沙-0.01", new Autodesk.Revit.DB.Color(0, 0, 0), sPatternFilePath, "AR-SAND", 1, 0);
            list.Add(pFilledRegionType);
        }

        public void AddLineTypeToRevit()
        {
        }

        //增加文字样式
        public void AddAllTextStyleToRevit()
        {
        }

        public void AddDimStyle()
        { }

        // Initialize the font
        public void GetRevitFont()
        {
            // Collects every TextNoteType in the active document held by the graph group.
            List<TextNoteType> list = new FilteredElementCollector(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();

            // The first element is taken before sorting, so the sort below does not change which
            // type's parameters are read. ElementAt(0) throws when the document has no text note
            // types.
            TextNoteType textNoteType = list.ElementAt(0);

            BuiltInParameter bipTextSize = BuiltInParameter.TEXT_SIZE;

            // Sorts ascending by TEXT_SIZE, compared as the raw double values.
            list.Sort(delegate (TextNoteType a, TextNoteType b)
            {
                return a.get_Parameter(bipTextSize).AsDouble().CompareTo(b.get_Parameter(bipTextSize).AsDouble());
            });

            #region  获取参数值

            Autodesk.Revit.DB.Parameter param_font = textNoteType.get_Parameter(BuiltInParameter.TEXT_FONT);
            Autodesk.Revit.DB.Parameter param_width = textNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE); //矮胖
            Autodesk.Revit.DB.Parameter param_size = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE); //大小
            Autodesk.Revit.DB.Parameter param_bold = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_BOLD); //粗体
            Autodesk.Revit.DB.Parameter param_italic = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_ITALIC); //斜体
            Autodesk.Revit.DB.Parameter param_underline = textNoteType.get_Parameter(BuiltInParameter.TEXT_STYLE_UNDERLINE); //下划线
            Autodesk.Revit.DB.Parameter param_jianju = textNoteType.get_Parameter(BuiltInParameter.TEXT_BACKGROUND_GAP);

            string mFace = param_font.AsString();
            // TEXT_SIZE comes back in Revit's internal length unit, feet.
            double mHeight = param_size.AsDouble();
            int mBold = param_bold.AsInteger() == 1 ? 1 : 0;
            bool mItalic = param_italic.AsInteger() == 1 ? true : false;
            bool mUnderLine = param_underline.AsInteger() == 1 ? true : false;
            double gap = param_jianju.AsDouble();

            m_textWidthScale = param_width.AsDouble();
            // The type's width factor is inverted against 0.77: a factor of 1.0 gives 0.77, and a
            // factor of 0.7 gives 1.1.
            m_textWidthScale = (0.77 / m_textWidthScale);  //加空格时的矮胖

            #endregion

            FontStyle style = FontStyle.Regular;
            if (mBold != 0) style |= FontStyle.Bold;
            if (mItalic) style |= FontStyle.Italic;
            if (mUnderLine) style |= FontStyle.Underline;

            float dpiY = 96;
            // Feet × 12 × 96 becomes the Font em-size in its default unit, points. E.g. a 2.5 mm
            // text type, about 0.0082 ft, gives about 9.45.
            float nFontSize = (float)(mHeight * 12 * dpiY);
            m_pFont = new Font(mFace, nFontSize, style);

            // getGsTextStrWidth divides measured sizes by this DPI, so it must be set before any
            // measurement.
            m_displayDpi = GetDpiFromGDI_PLUS();
        }

        /// <summary>
        /// Measures str with m_pFont, then divides by m_displayDpi and by 12, undoing the ×96×12
        /// applied in GetRevitFont. The width is then rescaled so the height matches fsize ×
        /// proportion. Since proportion cancels in the ratio, l = h × m_textWidthScale ×
        /// measuredWidth / measuredHeight. E.g. a width 3 times the height, scale 0.77 and h 2 give
        /// l = 4.62.
        /// </summary>
        public float getGsTextStrWidth(string str, out float h, out float l)
        {
            h = l = 0;

            SizeF size1 = GetStringWidthFromGDI_PLUS(str, m_pFont);

            
            SizeF size = new SizeF(size1.Width / m_displayDpi.Width, size1.Height / m_displayDpi.Height);
            SizeF sizeMM = new SizeF(size.Width / 12, size.Height / 12);

            float wid = (float)(sizeMM.Width * m_textWidthScale * proportion);//矮胖0.77, 如果加空格则无效
            float hei = (float)(sizeMM.Height * proportion);
            // Scale factor that maps the measured height onto the target height fsize ×
            // proportion; it is then applied to the width.
            float scaler = fsize * proportion / hei;

            h = fsize * proportion;
            l = wid * scaler;

            return l;
        }

        //返回字符串宽度-mm
        //x = 长度(单位mm)
        public float getTextStrWidth(string str, string chTextStyleName, float fTextHeigth, float fStrWidthFactor)
        {
            float h, l;
            // The style name, height and width factor arguments do not enter the result; only the
            // canvas font and fsize do.
            getGsTextStrWidth(str, out h, out l);

            return l;
        }

        #region 绘制文字处理

        /// <summary>
        /// Null or empty strings leave h and l at 0. Otherwise both come from getGsTextStrWidth,
        /// and the same pattern holds for the other out-parameter DrawOn* overloads below.
        /// </summary>
        public void DrawOnULeft(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnURight(float x , float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnUMiddle(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnMMiddle(float x, float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnDMiddle(float x , float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnDLeft(float x , float y, string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnDLeft(float x1, float y1, float x2, float y2, string str)
        {
            if (str == null || str.Length <= 0) return;

            return;  // 未实现
        }

        public void DrawOnDRight(float x , float y , string str, out float h, out float l, int iColorIndex = 256)
        {
            h = l = 0;

            if (str == null || str.Length <= 0) return;

            getGsTextStrWidth(str, out h, out l);
        }

        public void DrawOnDRight(float x1, float y1, float x2, float y2, string str, int iColorIndex = 256)
        {
            if (str == null || str.Length <= 0) return;

            return;  // 未实现
        }

        public void DrawOnULeft(float x1, float y1, float x2, float y2, string str)
        {
            if (str == null || str.Length <= 0) return;

            return;  // 未实现
        }

        public void DrawOnMMiddle(float x1, float y1, float x2, float y2, string str)
        {
            if (str == null || str.Length <= 0) return;

            return;  //未实现
        }

        public void DrawOnDMiddle(float x1, float y1, float x2, float y2, string str)
        {
            if (str == null || str.Length <= 0) return;

            return;  // 未实现
        }

        public void DrawOnURight(float x1, float y1, float x2, float y2, string str)
        {
            if (str == null || str.Length <= 0) return;

            return;  // 未实现
        }

        // 构件TSymbol中GroupClass = "CircleStr"的 (x1, y1)是右下角
        public void DrawCircleStr(float x1, float y1, string str, out float h, out float l)
        {
            // Unlike the DrawOn* methods, there is no null or empty check here, so str goes
            // straight to measurement.
            getGsTextStrWidth(str, out h, out l);
        }

        // 构件TSymbol中GroupClass = "RevitCircleStr"的 (x1, y1)是左下角
        public void DrawRevitCircleStr(float x1, float y1, string str, out float h, out float l)
        {
            float x, y, cosa, sina;
            // The 0.003 is added to fsize before halving, so the circle is slightly larger than
            // the text height.
            float len = 0.5f * (fsize + 0.003f) * proportion;

            // fangle is in degrees and is converted with a literal approximation of pi.
            cosa = (float)(Math.Cos(fangle * 3.1415925f / 180f));
            sina = (float)(Math.Sin(fangle * 3.1415925f / 180f));

            // The centre is shifted by len along the text's rotated up direction (−sin, cos). At
            // fangle 0 this puts it at (x1, y1 + len).
            x = x1 - len * sina;
            y = y1 + len * cosa;              
            YHEllipse(1.1f*len, x, y);

            getGsTextStrWidth(str, out h, out l);
            // h and l are raised to at least 1.1 × len, the size passed to YHEllipse, so a short
            // string still reports the circle's extent.
            if (h < 1.1f * len) h = 1.1f * len;
            if (l < 1.1f * len) l = 1.1f * len;
        }

        public void DrawRevitCircleStr(float x1, float y1, string str)
        {
            float x, y, cosa, sina;
            // Here len has no 0.003 pad, unlike the measuring overload above.
            float len = 0.5f * fsize * proportion;

            cosa = (float)(Math.Cos(fangle * 3.1415925f / 180f));
            sina = (float)(Math.Sin(fangle * 3.1415925f / 180f));

            x = x1 - len * sina;
            y = y1 + len * cosa;
            // The centre is pushed further along the same up direction by LINEOFF scaled by the
            // drawing window canvas's proportion.
            x -= LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sina;
            y += LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosa;
            YHEllipse(len + 0.0005f * proportion, x, y);
        }

        public void DrawRevitCircle(float x1, float y1, float fErr = 0.001f)
        {
            // E.g. fsize 0.005, fErr 0.001 and proportion 100 give r = 0.3, centred directly on
            // (x1, y1).
            float r = 0.5f * (fsize + fErr) * proportion;
            YHEllipse(r, x1, y1);
        }

        #endregion

        #region PEN处理

        public void SetPen(int style, int wide, Autodesk.Revit.DB.Color color)
        {
            bool bSetted = true;
            // The line style is rebuilt only when style, width or color changed, or when no style
            // exists yet. The old values and style are saved on every call, so DelPen(true)
            // restores the previous pen.
            if (m_pPenStyle != null && style == pstyle && wide == pwide && RevitColorIsEqual(color, pcolor)) bSetted = false;

            oldpstyle = pstyle;
            oldpwide = pwide;
            oldpcolor = pcolor;
            m_pOldPenStyle = m_pPenStyle;

            pstyle = style;
            pwide = wide;
            pcolor = color;

            // With no view, m_pPenStyle becomes null; the next SetPen then rebuilds even if style,
            // width and color are unchanged.
            if (m_pView == null)
            {
                m_pPenStyle = null; return;
            }

            if (bSetted)
            {
                int weight;
                string name;

                // The width maps to a weight and a style name: 1 gives weight 1, 2 gives 3, 3
                // gives 4, 4 gives 5, and 5 to 10 pass through as the weight.
                if (pwide <= 1) { weight = 1; name = "GS-细线"; }
                else if (pwide <= 2) { weight = 3; name = "GS-中粗线"; }
                else if (pwide <= 3) { weight = 4; name = "GS-中粗线1"; }
                else if (pwide <= 4) { weight = 5; name = "GS-中粗线2"; }
                else if (pwide <= 10) { weight = pwide; name = "GS-粗线"; }
                else { 
                    // Widths above 10 are named by 0.001 × pwide. E.g. 30 gives "中粗线0.03mm" and 80
                    // gives "粗线0.08mm".
                    if(pwide < 50) name = string.Format("中粗线{0}mm", 0.001f * pwide);
                    else name = string.Format("粗线{0}mm", 0.001f * pwide);

                    // The +0.001 nudges the value before int truncation; e.g. 30 gives 3.001, so
                    // weight 3, and 80 gives weight 8.
                    weight = (int)(0.1f * pwide + 0.001f); 
                }

                string colorName = GetColorName(pcolor);
                // Colors missing from the GetColorName table add no suffix, so for one width they
                // all pass the same name to GetDetailLineGraphType.
                if (colorName.Length > 0) name = name + " " + colorName;
                Category category = GetDetailLineGraphType(TGsGlobal.GetDocument(), name, pcolor);
                // The weight is reapplied to the projection style on every rebuild, so the named
                // category takes the weight of its latest use.
                category.SetLineWeight(weight, GraphicsStyleType.Projection);
                m_pPenStyle = category.GetGraphicsStyle(GraphicsStyleType.Projection);
            }
        }

        /// <summary>
        /// Checks the global palette in order with RevitColorIsEqual; the first match wins, and an
        /// unmatched color gives an empty string, not null.
        /// </summary>
        public string GetColorName(Autodesk.Revit.DB.Color color)
        {
            string name;
            if (RevitColorIsEqual(color, TGsGlobal.WStates.RED)) name = "红色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.BLACK)) name = "黑色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.PURPLE)) name = "紫色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.WHITE)) name = "白色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.PINK)) name = "洋红色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.GRAY)) name = "灰色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.GRAYWHITE)) name = "浅灰色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.BLUE)) name = "蓝色";
            else if (RevitColorIsEqual(color, TGsGlobal.WStates.YELLOW)) name = "黄色";
            else name = "";

            return name;
        }

        /// <summary>
        /// DelPen(false) does nothing. DelPen(true) restores the single state saved by the last
        /// SetPen, so calling it twice restores the same values again.
        /// </summary>
        public void DelPen(bool exist = false)
        {
            if (exist == true)
            {
                pstyle = oldpstyle;
                pwide = oldpwide;
                pcolor = oldpcolor;
                m_pPenStyle = m_pOldPenStyle;
            }
        }

        public void DelGroupName()
        {
        }

        #endregion

        #region 画弯曲筋 2015-11-11

        //循环箍
        public void PULine(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
        }

        //注：若有箍筋，则 x1 y1, x6 y6不是弯钩的角点；若无箍筋，则其为弯钩的角点。
        public void PBLine(float an, float rr, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float x5, float y5, float x6, float y6, sbyte type)
        {
            // Revit效果

            if (m_pView == null) return;
            // Type 1 draws the straight middle segment (x3, y3)–(x4, y4) and two 180-degree arcs
            // of 0.5 × rr. The arcs are centred on the midpoints of (x2, y2)–(x3, y3) and (x4,
            // y4)–(x5, y5), with start angles an + 90 and an − 90. It then adds the end legs (x1,
            // y1)–(x2, y2) and (x5, y5)–(x6, y6).
            if (type == 1)                    
            {
                Line(x3, y3, x4, y4);
                YHArc(an + 90, 180, 0.5f * rr, 0.5f * (x3 + x2), 0.5f * (y3 + y2));
                YHArc(an - 90 , 180, 0.5f * rr, 0.5f * (x4 + x5), 0.5f * (y4 + y5));

                Line(x1, y1, x2, y2);
                Line(x5, y5, x6, y6);
            }
            else
            {
                float l1, r;
                float an2;
                float x, y;
                // The hook length is chZXHookLen × 0.001 × 0.01, scaled by the drawing window
                // canvas's proportion.
                l1 = TGsGlobal.WStates.ShowParameter.chZXHookLen * 0.001f * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                // The segment angle is offset by 45 and converted from degrees to radians.
                an2 = (45 + TGsGlobal.GetAngle(x3, y3, x4, y4)) * 3.1415925f / 180f;
                x = l1 * (float)Math.Cos(an2);
                y = l1 * (float)Math.Sin(an2);

                // The incoming x1, y1, x6 and y6 are replaced. Hook one adds (x, y) at the start,
                // and hook two adds the same vector rotated +90°, (−y, x), at the end. For a
                // horizontal segment, the first points up-right and the second up-left.
                x1 = x3 + x;
                y1 = y3 + y;
                x6 = x4 - y;
                y6 = y4 + x;

                Line(x1, y1, x3, y3);
                Line(x3, y3, x4, y4);
                Line(x4, y4, x6, y6);
            }
        }

        #endregion 

        #region Draw Interval 
        
        //画尺寸标注
        //fScaler：比例因子
        //pRef1：线头1对于的构件面的某条线的references
        //pRef2：线头2对于的构件面的某条线的references
        public void DrawLineInterval(Autodesk.Revit.DB.Reference pRef1, Autodesk.Revit.DB.Reference pRef2,
                                    float fLineX1, float fLineY1, float fLineX2, float fLineY2,
                                    float x1, float y1, float x2, float y2,
                                    TStrPos charpos, string interval, sbyte chType = 1, float fScaler = 1.0f)
        {
            if (m_pView == null) return;
            if (m_pDimElementType == null) return;

            #region 尺寸标注引线

            double z = 0;

            float x1f, y1f;
            // User coordinates are mapped to device values, then converted by Utils.mmToFeet into
            // points on the plane z = 0.
            UserToDevice(x1, y1, out x1f, out y1f);
            float x2f, y2f;
            UserToDevice(x2, y2, out x2f, out y2f);

            double mx1 = Utils.mmToFeet(x1f);
            double my1 = Utils.mmToFeet(y1f);
            double mx2 = Utils.mmToFeet(x2f);
            double my2 = Utils.mmToFeet(y2f);

            XYZ p1 = new XYZ(mx1, my1, z);
            XYZ p2 = new XYZ(mx2, my2, z);

            #region reference

            // When a reference is missing, a helper line is drawn from the midpoint between the
            // dimension point and the line end to that line end, and its curve reference is used.
            // This way FormADim always receives two references.
            if (pRef1 == null)
                pRef1 =
                    Line(0.5f * (x1 + fLineX1), 0.5f * (y1 + fLineY1), fLineX1, fLineY1).GeometryCurve.Reference;
            if (pRef2 == null)
                pRef2 =
                    Line(0.5f * (x2 + fLineX2), 0.5f * (y2 + fLineY2), fLineX2, fLineY2).GeometryCurve.Reference;

            #endregion  

            // The dimension is created through the graph group on this canvas's view, from p1 to
            // p2.
            Dimension pDim = TGsGlobal.States.GraphGroup.FormADim(this.m_pView, p1, p2, pRef1, pRef2);
            #endregion

            //格式化尺寸文字
            if (fScaler < 0.99 || interval.Contains("Lc") || interval.Contains("x") || interval.Contains("加密"))
            {
                pDim.ValueOverride = interval;
            }

            #region 设置Dim.TextPosition

            //Dim.TextPosition (x, y)
            float x3x, y3x;
            UserToDevice(charpos.x, charpos.y, out x3x, out y3x);
            // The text position is converted the same way as the end points: device mapping, then
            // feet, at z = 0.
            pDim.TextPosition = new XYZ(Utils.mmToFeet(x3x), Utils.mmToFeet(y3x), z);

            // The dimension type is reassigned only when it differs from m_pDimElementType,
            // avoiding a redundant change.
            if (m_pDimElementType != null && pDim.DimensionType.Id != m_pDimElementType.Id) pDim.DimensionType = (m_pDimElementType as DimensionType);

            TGsGlobal.States.GraphGroup.ModEleProperty(pDim, "引线", false);

            // The dimension line's user-space end points are also recorded as a segment in
            // m_pGraphHead, with no element attached.
            if (m_pGraphHead != null)
            {
                TLineSeg seg = new TLineSeg();
                seg.m_End1.x = x1;
                seg.m_End1.y = y1;
                seg.m_End2.x = x2;
                seg.m_End2.y = y2;

                seg.m_ele = null;
                m_pGraphHead.AddLast(seg);
            }

            #endregion
        }
        #endregion
    }
}
