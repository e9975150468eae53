/*
 * Holds the construction-drawing state as public fields: parameter table, drawing window, graph
 * group, display and font settings, table widths, rebar series, colours and flags, most created
 * empty at construction so callers can write into them directly. The habit settings (display
 * parameters, font heights, two width groups, habit name) go to and from splot.ini in matching
 * order, each structure mapped field by field through TIniFields with upper-cased keys. Habit
 * import routes single entries to steelize or splot ini files, and export copies chosen ini
 * sections into a habit file. The remaining methods format rebar notations and test fill-pattern
 * scales against their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.Revit.DB;
using CyriLin;

namespace PrivoNia
{
    /// <summary>
    /// 施工图绘图状态：参数表、绘图窗口、图形组、出图习惯、颜色、字高等
    /// </summary>
    public class TWStates
    {
        public enum TCellType { Steel = 8, Density = 9 }

        public TParameter Parameter = NewParameter();
        public TDrawWindow DrawWindow = new TDrawWindow();
        public TWGraphGroup GraphGroup = new TWGraphGroup();
        public TShowParameter ShowParameter = new TShowParameter();
        public TWGeneralInform GeneralInform = new TWGeneralInform();
        public TShowFont ShowFont = new TShowFont();
        public TWorkDrawCtrl WorkDrawCtrl = new TWorkDrawCtrl();
        public TGraphColor GraphColor = new TGraphColor();
        public TWidth Width;
        public TStockGLayer cStockGLayer = new TStockGLayer();
        public TGBRatio GBRatio = new TGBRatio();
        public TPageInform pPageInform = new TPageInform();
        public TFromNumber FromNumber = new TFromNumber();
        public TGraphFamily pGraphFamily = new TGraphFamily();
        /// <summary>
        /// Starts as an empty array, not null, so its Length can be read before anything is loaded.
        /// </summary>
        public TJJRelation[] JJRelation = new TJJRelation[0];
        public TPrj Prj;
        public TPath Path;
        public TTableRange TableRange;
        public TGraphRange GraphRange;
        public TSreinSort SreinSort = new TSreinSort { diameter = new List<sbyte>(), interval = new List<short>(), length = new List<short>() };
        public TSreinSort BreinSort = new TSreinSort { diameter = new List<sbyte>(), interval = new List<short>(), length = new List<short>() };
        public TReinfSort ReinfSort = new TReinfSort { diameter = new List<sbyte>(), interval = new List<short>() };
        public TSlabSort SlabSort = new TSlabSort { diameter = new List<sbyte>(), length = new List<short>() };
        public TSteelClass SteelClass = new TSteelClass { clss = new sbyte[10] };
        public TSteelClass SteelClass1 = new TSteelClass { clss = new sbyte[10] };   //第4类(冷轧带肋等)钢筋直径系列
        public TConcreteMat cConcreteMat = new TConcreteMat();
        public TSteelDiam[] BeamSteelDiam = new TSteelDiam[20];
        public TSteelDiam[] SecondSteelDiam = new TSteelDiam[20];
        public CStartNumber m_sStartNumber = new CStartNumber();
        public GsNetControlLibrary.CColGraphInfo m_sColGraphInfo = new GsNetControlLibrary.CColGraphInfo();
        public float[] jianheigh = new float[0];
        public short numjian;
        public sbyte heighshow = 1;
        public sbyte chColConcrete = 30;
        public sbyte minmajordiam = 12;
        public float fErr = 0.05f;
        public bool bShowFoundSteel;
        public bool bShowAColTip;
        public bool bJudgeBeamNoLineOverLap = true;
        public bool bDensityAsForNum;
        public bool bAutoCompDensityDelt = true;
        public bool bShowLLBeam = true;

        public Color BLACK = new Color(0, 0, 0);
        public Color WHITE = new Color(255, 255, 255);
        public Color RED = new Color(255, 0, 0);
        public Color GREEN = new Color(0, 255, 0);
        public Color BLUE = new Color(0, 0, 255);
        public Color YELLOW = new Color(255, 255, 0);
        public Color PINK = new Color(255, 0, 255);
        public Color PURPLE = new Color(128, 0, 128);
        public Color GRAY = new Color(128, 128, 128);
        public Color GRAYWHITE = new Color(192, 192, 192);

        private const string SPLOT_INI = "splot.ini";
        private const string HABIT_SECTION = "施工图习惯";
        private const string HABIT_KEY = "文件名";
        /// <summary>
        /// The index is the steel type: 1 gives "d", 2 "D", 3 "F", 4 "f"; slot 0 is never picked,
        /// because SteelTypeChar maps 0 and any out-of-range type to "d".
        /// </summary>
        private static readonly string[] m_sSteelTypeChars = { "", "d", "D", "F", "f" };

        /// <summary>
        /// 参数表：各单元参数对象都先建好，供 SizeToStates 等直接写入
        /// </summary>
        private static TParameter NewParameter()
        {
            // Held as object so FieldInfo.SetValue writes into this one instance; were TParameter
            // a value type, the boxed copy is what gets filled and then unboxed.
            object parameter = new TParameter();
            foreach (FieldInfo fi in typeof(TParameter).GetFields())
            {
                // Only class-typed fields with a public parameterless constructor are filled;
                // value types, strings and arrays keep their defaults.
                if (fi.FieldType.IsClass && fi.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    fi.SetValue(parameter, Activator.CreateInstance(fi.FieldType));
            }
            return (TParameter)parameter;
        }

        /// <summary>
        /// 打印比例与绘图比例之比
        /// </summary>
        public float GetPrintAndDrawRatio()
        {
            // Falls back to 1 when there is no canvas window or when the drawing proportion is
            // zero or negative, which also avoids a division by zero; e.g. canvas 100 over drawing
            // 50 gives 2.
            if (GraphRange.WorkDraw.proportion <= 0 || DrawWindow.CanvasWin == null) return 1.0f;
            return DrawWindow.CanvasWin.proportion / GraphRange.WorkDraw.proportion;
        }

        /// <summary>
        /// 从 splot.ini 读入出图习惯：显示参数、字高、表格宽度及习惯名
        /// </summary>
        public void ReadHabitFromIni()
        {
            StringBuilder sb = new StringBuilder(512);
            ShowParameter.ReadFromIni(SPLOT_INI);
            // ShowFont is filled in place (the return value is dropped), whereas each width group
            // is assigned back from the value Read returns.
            TIniFields.Read(ShowFont, "SHOWFONT", SPLOT_INI, TIniFields.SimpleFields(typeof(TShowFont)), UpperKey);
            Width.DDWidth = (TWidth.TDDWidth)TIniFields.Read(Width.DDWidth, "DDWIDTH", SPLOT_INI, TIniFields.SimpleFields(typeof(TWidth.TDDWidth)), UpperKey);
            Width.CDWidth = (TWidth.TCDWidth)TIniFields.Read(Width.CDWidth, "CDWIDTH", SPLOT_INI, TIniFields.SimpleFields(typeof(TWidth.TCDWidth)), UpperKey);
            // The habit name is replaced only when the call reports a non-zero length, so an
            // absent key keeps the previous name.
            if (OS.SysGSGetPrivateProfileString(HABIT_SECTION, HABIT_KEY, null, sb, 511, SPLOT_INI) != 0)
                ShowParameter.sHabitName = sb.ToString();
        }

        /// <summary>
        /// Maps each field name to its ini key by upper-casing, e.g. a field dimText is keyed
        /// DIMTEXT; reading and writing must use the same mapping.
        /// </summary>
        private static string UpperKey(string sFieldName)
        {
            return sFieldName.ToUpper();
        }

        /// <summary>
        /// 把出图习惯写回 splot.ini
        /// </summary>
        public void WriteHabitFromIni()
        {
            // Mirrors ReadHabitFromIni section by section with the same key mapping, so what is
            // written here reads back there; a null habit name is written as an empty string.
            ShowParameter.WriteToIni(SPLOT_INI);
            TIniFields.Write(ShowFont, "SHOWFONT", SPLOT_INI, TIniFields.SimpleFields(typeof(TShowFont)), UpperKey);
            TIniFields.Write(Width.DDWidth, "DDWIDTH", SPLOT_INI, TIniFields.SimpleFields(typeof(TWidth.TDDWidth)), UpperKey);
            TIniFields.Write(Width.CDWidth, "CDWIDTH", SPLOT_INI, TIniFields.SimpleFields(typeof(TWidth.TCDWidth)), UpperKey);
            OS.SysGSWritePrivateProfileString(HABIT_SECTION, HABIT_KEY, ShowParameter.sHabitName ?? "", SPLOT_INI);
        }

        /// <summary>
        /// 导入习惯文件的一项：steelize 节写入 steelize.ini（属施工图控制参数的同时写入工程 ini），其余写入 splot.ini
        /// </summary>
        public void WriteHabitToIni(string sSection, string sKey, string sValue, List<string> steelizeSections, List<string> workDrawParamNames,
            string appdataSteelizeIni, string appdataSplotIni, string winLocalSplotIni, string winLocalSteelizeIni, string projectIni)
        {
            List<string> files = new List<string>();
            // Membership is tested on the upper-cased section, so steelizeSections must hold
            // upper-case names, while keys are matched to workDrawParamNames case-sensitively;
            // e.g. section WorkDrawCtrl with a listed key goes to both steelize files and the
            // project ini.
            if (steelizeSections.Contains(sSection.ToUpper()))
            {
                files.Add(appdataSteelizeIni);
                files.Add(winLocalSteelizeIni);
                if (string.Compare(sSection, "WORKDRAWCTRL", true) == 0 && workDrawParamNames.Contains(sKey)) files.Add(projectIni);
            }
            else
            {
                files.Add(appdataSplotIni);
                files.Add(winLocalSplotIni);
            }
            foreach (string sFile in files)
            {
                // Empty paths are skipped, so a caller may pass an empty string for a target it
                // lacks.
                if (!string.IsNullOrEmpty(sFile)) OS.SysGSWritePrivateProfileString(sSection, sKey, sValue, sFile);
            }
        }

        /// <summary>
        /// 把 ini 文件中指定各节的内容追加到习惯文件
        /// </summary>
        public void WriteIniFileToHabit(string sHabitFile, string sIniFile, List<string> sections)
        {
            if (string.IsNullOrEmpty(sIniFile) || !File.Exists(sIniFile)) return;
            StringBuilder sbOut = new StringBuilder();
            bool bCopy = false;
            // Read and written with Encoding.Default, the system ANSI code page on .NET Framework,
            // so non-ASCII text keeps its bytes in that code page.
            foreach (string sRawLine in File.ReadAllLines(sIniFile, Encoding.Default))
            {
                string sLine = sRawLine.Trim();
                // Each header switches copying on or off for the lines below it until the next
                // header; lines before the first header are never copied.
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    bCopy = sections.Any(s => string.Compare(s, sLine.Substring(1, sLine.Length - 2), true) == 0);
                    if (bCopy) sbOut.AppendLine(sLine);
                }
                else if (bCopy && sLine.IndexOf('=') > 0) sbOut.AppendLine(sLine);
            }
            // Appends, creating the file if needed, so calling twice with the same sections writes
            // them twice.
            File.AppendAllText(sHabitFile, sbOut.ToString(), Encoding.Default);
        }

        /// <summary>
        /// 填充图案的比例是否为默认值：AR-CONC、AR-SAND 为 100，其它为 25
        /// </summary>
        public bool IsDefaultFillScale(string sFillName, short oScale)
        {
            return oScale == DefaultFillScale(sFillName);
        }

        public bool IsDefaultSlabFillScale(string sFillName, short oScale)
        {
            return oScale == DefaultFillScale(sFillName);
        }

        private static short DefaultFillScale(string sFillName)
        {
            // Names compare case-insensitively; a null or unknown name gets 25.
            if (string.Compare(sFillName, "AR-CONC", true) == 0 || string.Compare(sFillName, "AR-SAND", true) == 0) return 100;
            return 25;
        }

        /// <summary>
        /// 箍筋字符串，如 d8@100/200；两间距相同时只写一个
        /// </summary>
        public string GetAHoopSteelString(sbyte chType, sbyte chDiam, short oInter1, short oInter2)
        {
            // A zero or negative diameter means no hoop and gives an empty string.
            if (chDiam <= 0) return "";
            // E.g. type 1, diameter 8, spacings 100 and 200 give d8@100/200; with both spacings
            // 100 it is d8@100.
            string s = SteelTypeChar(chType) + chDiam + "@" + oInter1;
            if (oInter2 != oInter1) s += "/" + oInter2;
            return s;
        }

        /// <summary>
        /// 分布筋字符串，如 d8@200,D10@150；类型为 0 的项不写
        /// </summary>
        public string GetDistributeSteelString(int number, sbyte[] chTypes, sbyte[] chDiams, short[] oIntervals)
        {
            List<string> items = new List<string>();
            // Stops at number or at the length of chTypes, whichever is smaller; chDiams and
            // oIntervals must be at least that long or indexing throws.
            for (int i = 0; i < number && i < chTypes.Length; i++)
            {
                if (chTypes[i] == 0) continue;
                items.Add(SteelTypeChar(chTypes[i]) + chDiams[i] + "@" + oIntervals[i]);
            }
            return string.Join(",", items);
        }

        private static string SteelTypeChar(sbyte chType)
        {
            return (chType > 0 && chType < m_sSteelTypeChars.Length) ? m_sSteelTypeChars[chType] : "d";
        }
    }
}
