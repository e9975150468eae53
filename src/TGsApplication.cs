/*
 * Holds the add-in's process-wide settings: folders derived from the add-in folder, the loaded
 * configuration, the host main window handle and the active document. The window handle is wrapped
 * as an IWin32Window so it can own dialogs. Initialize must run first, because every other path
 * here is built from AddinDir. Prefabricated-part library folders are read from and written to an
 * INI file in the add-in folder, with one key per member kind.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CyriLin;

namespace PrivoNia
{
    /// <summary>
    /// 插件的应用对象：各目录、配置、当前文档、主窗口句柄及模块购买标志
    /// </summary>
    public class TGsApplication
    {
        public string AddinDir = "";
        public string FamilyLibDir = "";
        public string RenveVelDir = "";
        public string PartsLibDir = "";
        public string ShareParamLibPath = "";
        public string Editor = "notepad.exe";                      //打开计算书等文本的编辑程序
        public GsConfig GsConfig = new GsConfig();
        public TWindowHandle MdiClientWindowHandle = new TWindowHandle(IntPtr.Zero);
        public CSectionFamilyDataManager DefaultSectionFamilyDataMangager = new CSectionFamilyDataManager();
        public CPrecastParamFamilyDataManager DefaultPrecastParamFamilyDataMangager = new CPrecastParamFamilyDataManager();
        public Document Document;
        public bool m_RG = false;                                   //是否购买加工图模块
        public bool m_RW = false;                                   //是否购买施工图模块

        private const string PARTSLIB_SECTION = "PARTSLIBDIR";
        /// <summary>
        /// The key order matches the parameter order slab, beam, column, wall, stair, other, and
        /// both INI methods rely on it to map array slots to parameters.
        /// </summary>
        private static readonly string[] m_sPartsLibKeys = { "SLAB", "BEAM", "COLUMN", "WALL", "STAIR", "OTHER" };

        public void Initialize(string sAddinDir, IntPtr hMainWnd)
        {
            AddinDir = sAddinDir;
            FamilyLibDir = Path.Combine(sAddinDir, "FamilyLib");
            RenveVelDir = Path.Combine(sAddinDir, "RenveVel");
            PartsLibDir = Path.Combine(sAddinDir, "PartsLib");
            ShareParamLibPath = Path.Combine(sAddinDir, "SharedParams.txt");
            MdiClientWindowHandle = new TWindowHandle(hMainWnd);
            string sConfig = Path.Combine(sAddinDir, "GsConfig.xml");
            // When the configuration file cannot be loaded, a new default configuration is created
            // instead.
            if (!GsConfig.Initialize(sConfig))
            {
                GsConfig.NewConfig();
            }
        }

        public void SetDocument(Document doc)
        {
            Document = doc;
        }

        /// <summary>
        /// 当前广厦工程的全名（不含扩展名），取自 c:\renvevel\renvevel.pat 的第一行
        /// </summary>
        public string GsPrjFullName()
        {
            // Any read failure gives an empty name. The extension is cut only when the last dot
            // comes after the last slash or backslash. So "a.b\prj.gs" gives "a.b\prj", while
            // "a.b\prj" stays whole because its dot belongs to a folder name.
            string sFileName = "";
            try
            {
                using (StreamReader reader = new StreamReader("c:\\renvevel\\renvevel.pat", Encoding.Default))
                {
                    sFileName = reader.ReadLine() ?? "";
                }
            }
            catch (Exception) { return ""; }
            sFileName = sFileName.Trim();
            int iDot = sFileName.LastIndexOf('.');
            if (iDot > sFileName.LastIndexOfAny(new char[] { '\\', '/' })) sFileName = sFileName.Substring(0, iDot);
            return sFileName;
        }

        private string PartsLibIni { get { return Path.Combine(AddinDir, "PrivoNia.ini"); } }

        /// <summary>
        /// 预制构件库目录：板、梁、柱、墙、楼梯、其它；bDefault 时取默认目录
        /// </summary>
        public void GetPartsLibDir(ref string sSlab, ref string sBeam, ref string sColumn, ref string sWall, ref string sStair, ref string sOther, bool bDefault)
        {
            // Every slot starts at PartsLibDir, and with bDefault the INI file is not read at all.
            // A key overrides its slot only when the read returns a non-zero count and the trimmed
            // text is not empty, so a key saved as "" falls back to PartsLibDir.
            string[] sDirs = new string[m_sPartsLibKeys.Length];
            StringBuilder sb = new StringBuilder(512);
            for (int i = 0; i < sDirs.Length; i++)
            {
                sDirs[i] = PartsLibDir;
                // The shared buffer is emptied before each key's read.
                sb.Length = 0;
                if (!bDefault && OS.SysGSGetPrivateProfileString(PARTSLIB_SECTION, m_sPartsLibKeys[i], null, sb, 511, PartsLibIni) != 0
                    && sb.ToString().Trim().Length > 0)
                    sDirs[i] = sb.ToString().Trim();
            }
            sSlab = sDirs[0]; sBeam = sDirs[1]; sColumn = sDirs[2]; sWall = sDirs[3]; sStair = sDirs[4]; sOther = sDirs[5];
        }

        public void SetPartsLibDirToINI(string sSlab, string sBeam, string sColumn, string sWall, string sStair, string sOther)
        {
            // A null folder is written as an empty value, which GetPartsLibDir later reads back as
            // PartsLibDir.
            string[] sDirs = { sSlab, sBeam, sColumn, sWall, sStair, sOther };
            for (int i = 0; i < sDirs.Length; i++)
                OS.SysGSWritePrivateProfileString(PARTSLIB_SECTION, m_sPartsLibKeys[i], sDirs[i] ?? "", PartsLibIni);
        }
    }

    /// <summary>
    /// 窗口句柄包装，作为对话框的父窗口
    /// </summary>
    public class TWindowHandle : IWin32Window
    {
        private readonly IntPtr m_pHandle;

        public TWindowHandle(IntPtr handle) { m_pHandle = handle; }

        public IntPtr Handle { get { return m_pHandle; } }
    }
}
