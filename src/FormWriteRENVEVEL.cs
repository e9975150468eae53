/*
 * Dialog that gathers the settings for an export from a Revit model: the target project path,
 * which element kinds to export, which levels become rows and how they group into 标准层, and one
 * section description (GsSectData) for every beam and column family type. Initialize must run
 * before the form is shown. It reads the project path, builds m_LayerInfos from the
 * TGsGlobal.States level list corrected by per-level offsets from GetStructToArchH, derives one
 * GsSectData per type (from PrivoNiaSect.ini when keys exist, otherwise from family parameters)
 * and fills the family tree; the Load handler then copies the fields into the controls. On the
 * 截面匹配 tab, selecting a type node loads its data into dataGridView2 through the shared
 * m_currentGsSectData, m_iCurentIndex and m_iGJType, and leaving the node writes the grid back
 * into the same list slot. The 转换 button writes the grid back, saves every type to the INI, copies
 * options and level rows into the public fields and sets DialogResult.OK.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Linq;
using System.IO.Compression;

namespace PrivoNia
{
 
    public partial class FormWriteRENVEVEL : System.Windows.Forms.Form
    {

        /// <summary>
        /// Project file path. GetCurrentGsPrjPath fills it during Initialize from the first line of
        /// the path file. tbxPrjFileName_TextChanged replaces it only with an existing file whose
        /// path differs case-insensitively. btn_OK_Click overwrites it with the trimmed text box
        /// content, whether or not that file exists.
        /// </summary>
        public string m_sPrjFileName = "";
        public int  m_iLayerNo = 1;
        public int m_iNumJian = 1;

        /// <summary>
        /// Export switches for axis, column, beam, wall, wall opening and slab. ReflashData copies
        /// them into the six check boxes when the form loads, and btn_OK_Click copies the check
        /// boxes back after all level rows have parsed. A value set before the form is shown
        /// therefore becomes the initial tick state.
        /// </summary>
        public bool m_bReadCol = true;
        public bool m_bReadBeam = true;
        public bool m_bReadAxis = true;
        public bool m_bReadWall = true;
        public bool m_bReadWallHole = true;
        public bool m_bReadSlab = true;

        /// <summary>
        /// One entry per dgvLayerInfo row, in the same order. Every grid handler indexes both by
        /// the same row number, so a row must not be added to or removed from one without the
        /// other; 删除ToolStripMenuItem_Click removes from this list and then rebuilds the grid with
        /// ReflashData2. Entries are read, changed and assigned back by index rather than edited in
        /// place.
        /// </summary>
        public List<LayerInfo> m_LayerInfos = new List<LayerInfo>();
        public float m_fLayerZ;
        public Command_WriteToRevit m_FatherCommand;
        public UIApplication m_revit;
        /// <summary>
        /// m_document is used by GetStructToArchH to collect columns and walls and by
        /// ShowSymParamByFamilySym to resolve ElementId parameters, so it must be set before
        /// Initialize and before any type node is selected.
        /// </summary>
        public Document m_document;

        /// <summary>
        /// Family and type lists supplied from outside this code. Initialize reads them as they
        /// stand, so they must be filled before it runs. The two type lists fix the index order of
        /// m_beamGsSectData, m_colGsSectData and the type node arrays.
        /// </summary>
        public List<Family> m_colFamilyies = new List<Family>();
        public List<FamilySymbol> m_colFamilySymbols = new List<FamilySymbol>();
        public List<Family> m_beamFamilies = new List<Family>();
        public List<FamilySymbol> m_beamFamilySymbols = new List<FamilySymbol>();
        public List<GsSectData> m_colGsSectData = new List<GsSectData>();
        public List<GsSectData> m_beamGsSectData = new List<GsSectData>();
        /// <summary>
        /// Tree nodes built by AddFamilyTreeViewInfo. The family arrays let the tree handlers tell
        /// family nodes from type nodes with Contains. The type arrays are parallel to the type
        /// lists, and a slot stays null when that type's family had no node.
        /// </summary>
        private TreeNode[] m_tNBeamFamily = null;
        private TreeNode[] m_tNBeamFamilySymbols = null;
        private TreeNode[] m_tNColFamily = null;
        private TreeNode[] m_tNColFamilySymbols = null;

        /// <summary>
        /// Selection state shared by the section tab handlers. GetSymByNode sets the data, the
        /// index and the list code for the chosen type node; SectSetDataGridAddData and
        /// sectComboBox_SelectedIndexChanged build rows from m_currentGsSectData;
        /// WriteDataGridSectDataToGSSectData stores the grid into list m_iGJType (1 columns, 2
        /// beams) at m_iCurentIndex.
        /// </summary>
        private GsSectData m_currentGsSectData;
        /// <summary>
        /// Value handed to dataGridView2_RowsAdded. It must be set just before each AddDataGridRow
        /// call, because the RowsAdded handler reads it to add that value to the new row's combo
        /// cell and select it.
        /// </summary>
        private string m_currentArrComboxValue;
        private DataTable m_ComboxData = new DataTable();
        /// <summary>
        /// Dropdown choices for every section value row. ShowSymParamByFamilySym refills it with
        /// the selected type's numeric parameter values plus "0", and dataGridView2_RowsAdded
        /// copies it into each new row.
        /// </summary>
        private ArrayList m_ArrComboxItems = new ArrayList();
        private ArrayList m_arrParaName = new ArrayList();
        private int m_iCurentIndex;
        private int m_iGJType;


        /// <summary>
        /// While false, dgvLayerInfo_CellValueChanged returns at once. ReflashData2 clears it while
        /// it rebuilds the rows, so the cell assignments there do not trigger renumbering on a
        /// half-filled grid.
        /// </summary>
        private bool m_bOn = true;
        /// <summary>
        /// Adjusted elevation in mm of the last level read by GetLayerInfoFromRevit. That level
        /// gets no row of its own, so ReflashData2 uses this value to compute the height of the top
        /// row.
        /// </summary>
        private float m_fTopHeight = 0;

        //表示每一层相对于建筑的偏移值,为负数，单位是m
        private float[] m_fStructToArchHs = null;

        /// <summary>
        /// Only builds the controls. Initialize loads the path, levels and family data, and the
        /// Load handler shows whatever the fields hold at that moment.
        /// </summary>
        public FormWriteRENVEVEL()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 从广厦临时文件夹拿到当前激活广厦的工程名和路径名
        /// </summary>
        /// <returns></returns>
        private bool GetCurrentGsPrjPath(ref string sFileName)
        {
            // Reads the first line of a fixed path file, opened with Encoding.Default (the system
            // code page), into sFileName. When the file cannot be opened, a message is shown and
            // false is returned, which stops Initialize.
            StreamReader sr = null;
            try
            {
                sr = new System.IO.StreamReader("c:\\renvevel\\renvevel.pat", System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                MessageBox.Show("工程路径:c:\\renvevel\\renvevel.pat不存在，请先打开广厦主菜单并选择工程");
                return false;
            }
            // Only the first line is used; any further lines in the file are ignored.
            sFileName = sr.ReadLine();
            sr.Close();

            if (!File.Exists(sFileName))
            {
                // A named project that does not exist yet is passed to CssCadInterface.InitRENVEVEL,
                // and the method still returns true.
                CssCadInterface.InitRENVEVEL(sFileName);
            }
            return true;
        }



        /// <summary>
        /// 初始化所有的属性值(广厦工程路径)
        /// 获取楼层信息(层高,标高)
        /// 形成梁柱族的截面数据并填入族树
        /// </summary>
        public bool Initialize()
        {
            // The steps run in a fixed order: project path, level rows, one GsSectData per family
            // type, then the tree. The tree must come after the section data, because
            // AddFamilyTreeViewInfo colours each type node by checking its entry in the section
            // lists. A false from either of the first two steps returns before any family data is
            // built.
            if (!GetCurrentGsPrjPath(ref m_sPrjFileName))	//从广厦临时文件夹拿到当前激活广厦的工程名和路径名
            {
                return false;
            }
            if (!GetLayerInfoFromRevit())					//获取楼层信息(层高,标高)
            {
                return false;
            }

            // Its return value is not checked; the method returns true on every path.
            TorneNoSectDataByFamilyInfo();					//将Gs截面数据 写入 m_beamGsSectData和m_colGsSectData
            AddFamilyTreeViewInfo();						//将族树结构填入窗体

            return true;
        }


        /// <summary>
        /// 将Gs截面数据 写入 m_beamGsSectData和m_colGsSectData
        /// </summary>
        /// <returns></returns>
        private bool TorneNoSectDataByFamilyInfo()
        {
            bool bForm = false;
            GsSectData gsSectData = new GsSectData();

            // Both lists are rebuilt with exactly one entry per family type, in the same order as
            // m_beamFamilySymbols and m_colFamilySymbols. WriteFamilyINI, bHasTorneNoSectData,
            // GetSymByNode and WriteDataGridSectDataToGSSectData all index the two lists in
            // parallel with the type lists.
            m_beamGsSectData.RemoveRange(0, m_beamGsSectData.Count);
            m_colGsSectData.RemoveRange(0, m_colGsSectData.Count);
            for (int i = 0; i < m_beamFamilySymbols.Count(); i++)
            {
                // Data stored in PrivoNiaSect.ini takes priority. Only when none of the type's
                // keys is found there is the section derived from the family's own parameters.
                gsSectData = GetGsSectDataFromINIByFamSym(ref bForm, m_beamFamilySymbols.ElementAt(i));
                if (bForm)
                {
                    m_beamGsSectData.Add(gsSectData);
                    continue;
                } 

                // Fallback for a type with no INI keys. The derived data decides whether the tree
                // node starts red, and WriteFamilyINI saves it on 转换 so the next run reads it from
                // the INI instead.
                gsSectData = GetGSSectDataFromFamSym(m_beamFamilySymbols.ElementAt(i));
                m_beamGsSectData.Add(gsSectData);
            }

            for (int i = 0; i < m_colFamilySymbols.Count(); i++)
            {
                gsSectData = GetGsSectDataFromINIByFamSym(ref bForm, m_colFamilySymbols[i]);
                if (bForm)
                {
                    m_colGsSectData.Add(gsSectData);
                    continue;
                }

                gsSectData = GetGSSectDataFromFamSym(m_colFamilySymbols[i]);
                m_colGsSectData.Add(gsSectData);
            }
            return true;
        }


        /// <summary>
        /// Collects the names of all parameters of a family type except twelve identity-data names,
        /// such as 型号, 制造商 and URL, which are compared exactly and skipped. Names are stored
        /// trimmed, in the iterator's order, and duplicates are kept. ShowSymParamByFamilySym looks
        /// each name up again with GetParameters to build the parameter grid.
        /// </summary>
        private ArrayList GetParamNameFromFamSym(FamilySymbol familySym)
        {
            ArrayList arrParaName = new ArrayList();
            string faminame = familySym.Family.Name.ToString();
            string symname = familySym.Name.ToString();


            ParameterSetIterator paramIter = familySym.Parameters.ForwardIterator();
            while (paramIter.MoveNext())
            {
                Parameter param = paramIter.Current as Parameter;
                if (param.Definition.Name.Equals("注释记号") ||
                    param.Definition.Name.Equals("型号") ||
                    param.Definition.Name.Equals("制造商") ||
                    param.Definition.Name.Equals("类型注释") ||
                    param.Definition.Name.Equals("URL") ||
                    param.Definition.Name.Equals("说明") ||
                    param.Definition.Name.Equals("部件代码") ||
                    param.Definition.Name.Equals("类型标记") ||
                    param.Definition.Name.Equals("成本") ||
                    param.Definition.Name.Equals("部件说明") ||
                    param.Definition.Name.Equals("OmniClass 编号") ||
                    param.Definition.Name.Equals("OmniClass 标题"))
                {
                    continue;
                }
                arrParaName.Add(param.Definition.Name.Trim());
            }
            return arrParaName;
        }




        /// <summary>
        /// 从INI文件读出一个族类型的截面各项数据到gsSectData
        /// </summary>
        /// <param name="bForm">查到磁盘里有截面数据,则返回true</param>
        /// <param name="familySym"></param>
        /// <returns></returns>
        private GsSectData GetGsSectDataFromINIByFamSym(ref Boolean bForm, FamilySymbol familySym)
        {
            // The INI section name is the family name directly followed by the type name, so
            // family "A" with type "BC" and family "AB" with type "C" share section "ABC". Each of
            // the twelve keys is queried with an empty default into a 10-character buffer. A key
            // that returns text sets bForm and is parsed into its field; a key that returns
            // nothing leaves the field as constructed. Stored text that float.Parse cannot read
            // makes the call throw.
            bForm = false;
            string faminame = familySym.Family.Name.ToString();
            string symname = familySym.Name.ToString();
            GsSectData gsSectData = new GsSectData();
            int UILength = 10;
            StringBuilder UI = new StringBuilder(UILength);

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "b", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fB = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "h", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fH = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "u", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fU = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "d", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fD = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "f", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fF = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "t", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fT = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "u1", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fU1 = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "d1", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fD1 = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "f1", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fF1 = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "t1", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fT1 = float.Parse(UI.ToString());
            }

            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "fAngle", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.fAngle = float.Parse(UI.ToString());
            }

            // chSectType is parsed as int and narrowed to byte. It uses the same numbering as the
            // sectComboBox items, from 0 (未知) to 19 (十字形砼), which SectSetDataGridAddData uses
            // directly as the combo index.
            CyriLin.OS.SysGSGetPrivateProfileString(faminame + symname, "chSectType", "", UI, UILength, @"C:/Windows/PrivoNiaSect.ini");
            if (UI != null && UI.ToString() != "")
            {
                bForm = true;
                gsSectData.chSectType = (byte)int.Parse(UI.ToString());
            }
            return gsSectData;
        }

        /// <summary>
        /// 从族参数表 里到gsSectData的一个截面的各项数据
        /// </summary>
        /// <param name="familySym"></param>
        /// <returns></returns>
        private GsSectData GetGSSectDataFromFamSym(FamilySymbol familySym)
        {
            // The family name picks chSectType by substring match, and lengths are read from type
            // parameters with the listed names through Utils.FeetTomm. Every branch sets fAngle to
            // 0. Apart from the two rectangular and L型柱 lookups, each branch reads
            // GetParameters(name)[0] directly, so the family must define every parameter its
            // branch names or the call throws. A name that matches no branch returns the
            // GsSectData as constructed.
            string faminame = familySym.Family.Name.ToString();
            string symname = familySym.Name.ToString();

            GsSectData gsSecData = new GsSectData();
            // Branches are tried in order with Contains, and the first match wins, so a name
            // holding several keys is handled by the earliest one. Rectangular families with an
            // inner steel tube are kept out of the rectangular branch here.
            if ((faminame.Contains("GS-矩形柱") || faminame.Contains("GS-矩形框架") || faminame.Contains("正方形")||faminame.Contains("GS-矩形变截面柱")||faminame.Contains("GS-矩形变截面框架")) && !faminame.Contains("GS-矩形柱内圆钢管柱") && !faminame.Contains("GS-矩形内圆钢管框架"))
            {
                // Width is looked up as "b" first and as "B" only when no "b" parameter exists;
                // height likewise uses "h" then "H". When neither spelling exists, the field keeps
                // its constructed value.
                bool bFindPara=false;
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 1;

                //宽度

                IList<Parameter>paraLst= familySym.GetParameters("b");

                // GetParameters returns every parameter with that name; only the first is used,
                // and an empty list means the name is absent.
                if (paraLst.Count > 0)
                {
                    Parameter para = paraLst[0];
                    if (para != null)
                    {
                        gsSecData.fB = (float)Utils.FeetTomm(para.AsDouble());
                        bFindPara = true;
                    }
                }

                if (!bFindPara)
                {
                    paraLst = familySym.GetParameters("B");
                    if (paraLst.Count > 0)
                    {
                        Parameter para = paraLst[0];
                        if (para != null)
                        {
                            gsSecData.fB = (float)Utils.FeetTomm(para.AsDouble());
                            bFindPara = true;
                        }
                    }
                }

                //高度
                bool bFindPara2 = false;
                paraLst = familySym.GetParameters("h");
                if (paraLst.Count > 0)
                {
                    Parameter para = paraLst[0];
                    if (para != null)
                    {
                        gsSecData.fH = (float)Utils.FeetTomm(para.AsDouble());
                        bFindPara2 = true;
                    }
                }

                if (!bFindPara2)
                {
                    paraLst = familySym.GetParameters("H");
                    if (paraLst.Count > 0)
                    {
                        Parameter para = paraLst[0];
                        if (para != null)
                        {
                            gsSecData.fH = (float)Utils.FeetTomm(para.AsDouble());
                            bFindPara2 = true;
                        }
                    }
                }
                // Only B and H describe a rectangle, so the other eight lengths are zeroed.
                gsSecData.fD = gsSecData.fF = gsSecData.fT = gsSecData.fU = gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
                
                
            }

            else if (faminame.Contains("GS-工形柱") || faminame.Contains("GS-工形框架") )
            {
                gsSecData.fAngle = 0;
                // Codes follow the order of the sectComboBox items: 1 矩形, 2 工字形, 3 圆形, 5 槽形, 6
                // 十字形钢, 7 箱形, 8 圆管, and so on. The same number later selects the matching combo
                // entry and the matching set of grid rows.
                gsSecData.chSectType = 2;
                // The I-shaped branch requires b, h, d, f, t and u, which fill the six main
                // lengths; the four second-set lengths are zeroed. The channel, cross, box,
                // double-channel and cross-I branches below read the same six names.
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-圆形柱") || faminame.Contains("GS-圆形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 3;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                // A circle needs only its diameter in fB; all other lengths are zero.
                gsSecData.fH = 0;
                gsSecData.fD = 0;
                gsSecData.fF = 0;
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-槽形柱") || faminame.Contains("GS-槽形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 5;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-十字形柱") || faminame.Contains("GS-十字形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 6;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-箱形柱") || faminame.Contains("GS-箱形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 7;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-圆管柱") || faminame.Contains("GS-圆管框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 8;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                // Only b and h are read, into fB and fH; the grid shows them as 外圆直径B and 内圆直径H.
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = 0;
                gsSecData.fF = 0;
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-双槽形柱") || faminame.Contains("GS-双槽形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 9;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-十字工柱") || faminame.Contains("GS-十字工框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 10;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-梯形柱") || faminame.Contains("GS-梯形框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 11;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = 0;
                // The trapezoid uses b, h, f and t, while fD and fU stay zero. This matches the
                // four rows (底边宽度B, 截面总高度H, 左上边伸出T, 右上边伸出F) the grid shows for type 11.
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-钢管混凝土柱") || faminame.Contains("GS-钢管混凝土框架"))
            {
                gsSecData.fAngle = 0;
                // Like 圆管, only b and h are read; the grid shows the same two diameter labels for
                // type 12.
                gsSecData.chSectType = 12;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = 0;
                gsSecData.fF = 0;
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-工形劲柱") || faminame.Contains("GS-工形劲框架"))
            {
                gsSecData.fAngle = 0;
                // Types 13 and 14 read the same six parameters into the same six fields, and the
                // grid labels them with 钢骨 names.
                gsSecData.chSectType = 13;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-箱形劲柱") || faminame.Contains("GS-箱形劲框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 14;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-对称十字劲柱") || faminame.Contains("GS-对称十字劲框架"))
            {
                // Symmetric and asymmetric cross families share code 15. The symmetric family
                // reads only b, h, d, f, t and u: fU takes d, fU1 and fD1 both take u, fT1 takes
                // t, and fF1 takes f.
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 15;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fU1 = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fD1 = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fT1 = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fF1 = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
            }
            else if (faminame.Contains("GS-不对称十字劲柱") || faminame.Contains("GS-不对称十字劲框架"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 15;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                // The asymmetric family supplies its own u1, t1, d1 and f1 parameters for the four
                // extra lengths.
                gsSecData.fU1 = (float)Utils.FeetTomm(familySym.GetParameters("u1")[0].AsDouble());
                gsSecData.fT1 = (float)Utils.FeetTomm(familySym.GetParameters("t1")[0].AsDouble());
                gsSecData.fD1 = (float)Utils.FeetTomm(familySym.GetParameters("d1")[0].AsDouble());
                gsSecData.fF1 = (float)Utils.FeetTomm(familySym.GetParameters("f1")[0].AsDouble());
            }

            else if (faminame.Contains("GS-矩形柱内圆钢管柱") || faminame.Contains("GS-矩形内圆钢管框架"))
            {
                // The rectangular branch excludes these two names, so such families reach this
                // branch and get code 16, shown as 圆形劲 in the combo.
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 16;
                
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = 0;
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fF = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

            else if (faminame.Contains("GS-L形柱"))
            {
                // GS-L形柱 reads b, h, d and f, while fT and fU are zero. This matches the four rows
                // the grid shows for type 17.
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 17;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }
            else if (faminame.Contains("L型柱"))
            {
                // A second L-shape naming scheme with parameters B宽, B长, A宽 and A长 also maps to
                // code 17: fB = B宽, fH = B长, fD = A宽 − B宽 and fF = A长. For example, A宽 600 and B宽
                // 200 give fD 400. Each name is still indexed with [0], so all four parameters
                // must exist.
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 17;
                Parameter paraBW = familySym.GetParameters("B宽")[0];
                if (paraBW!=null)
                {
                    gsSecData.fB = (float)Utils.FeetTomm(paraBW.AsDouble());
                }

                Parameter paraBL = familySym.GetParameters("B长")[0];
                if (paraBL != null)
                {
                    gsSecData.fH = (float)Utils.FeetTomm(paraBL.AsDouble());
                }

                Parameter paraAW = familySym.GetParameters("A宽")[0];
                if (paraAW != null && paraBW !=null)
                {
                    gsSecData.fD = (float)(Utils.FeetTomm(paraAW.AsDouble())-Utils.FeetTomm(paraBW.AsDouble()));
                }
                Parameter paraAL = familySym.GetParameters("A长")[0];
                if (paraAW != null && paraBW != null)
                {
                    gsSecData.fF = (float)Utils.FeetTomm(paraAL.AsDouble());
                }
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }
            else if (faminame.Contains("GS-T形柱"))
            {
                // T-shaped columns use b, h, d and f, with fT and fU zero, matching the four rows
                // shown for type 18.
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 18;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = 0;
                gsSecData.fU = 0;
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }
            else if (faminame.Contains("GS-十字形柱"))
            {
                gsSecData.fAngle = 0;
                gsSecData.chSectType = 19;
                gsSecData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSecData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSecData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSecData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSecData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSecData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSecData.fU1 = gsSecData.fT1 = gsSecData.fD1 = gsSecData.fF1 = 0;
            }

           
            
            return gsSecData;
        }



        /// <summary>
        /// Saves every beam and column type's GsSectData under the section name used for reading
        /// (family name followed by type name) and with the same twelve keys. The next Initialize
        /// then finds them and skips the parameter fallback. Entries are taken from the section
        /// lists by type list position, so each section list must be as long as its type list.
        /// </summary>
        private bool WriteFamilyINI()
        {
            //Beam族
            for (int i = 0; i < m_beamFamilySymbols.Count; i++)
            {
                // Beams are written first, then columns. A family and type name pair present in
                // both lists is written twice, with the column data written last.
                string faminame = m_beamFamilySymbols.ElementAt(i).Family.Name;
                string symname = m_beamFamilySymbols.ElementAt(i).Name;
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "fAngle", m_beamGsSectData.ElementAt(i).fAngle.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "chSectType", m_beamGsSectData.ElementAt(i).chSectType.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "b", m_beamGsSectData.ElementAt(i).fB.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "h", m_beamGsSectData.ElementAt(i).fH.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "u", m_beamGsSectData.ElementAt(i).fU.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "d", m_beamGsSectData.ElementAt(i).fD.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "f", m_beamGsSectData.ElementAt(i).fF.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "t", m_beamGsSectData.ElementAt(i).fT.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "u1", m_beamGsSectData.ElementAt(i).fU1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "d1", m_beamGsSectData.ElementAt(i).fD1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "f1", m_beamGsSectData.ElementAt(i).fF1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "t1", m_beamGsSectData.ElementAt(i).fT1.ToString(), "PrivoNiaSect.ini");
            }

            //Col族
            for (int i = 0; i < m_colFamilySymbols.Count; i++)
            {
                string faminame = m_colFamilySymbols.ElementAt(i).Family.Name;
                string symname = m_colFamilySymbols.ElementAt(i).Name;
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "fAngle", m_colGsSectData.ElementAt(i).fAngle.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "chSectType", m_colGsSectData.ElementAt(i).chSectType.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "b", m_colGsSectData.ElementAt(i).fB.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "h", m_colGsSectData.ElementAt(i).fH.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "u", m_colGsSectData.ElementAt(i).fU.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "d", m_colGsSectData.ElementAt(i).fD.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "f", m_colGsSectData.ElementAt(i).fF.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "t", m_colGsSectData.ElementAt(i).fT.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "u1", m_colGsSectData.ElementAt(i).fU1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "d1", m_colGsSectData.ElementAt(i).fD1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "f1", m_colGsSectData.ElementAt(i).fF1.ToString(), "PrivoNiaSect.ini");
                CyriLin.OS.SysGSWritePrivateProfileString(faminame + symname, "t1", m_colGsSectData.ElementAt(i).fT1.ToString(), "PrivoNiaSect.ini");
            }
            return true;
        }




        //将收集到的Revit楼层信息填入楼层列表
        private bool GetLayerInfoFromRevit()
        {

            // Refreshes TGsGlobal.States.m_pLayerInformHead, the level list this method and
            // GetStructToArchH walk. The offsets from GetStructToArchH are indexed by position in
            // that list.
            TGsGlobal.States.GetLayerInformFromHeigh();

            m_LayerInfos.Clear();

            // Must run before the loop, because it fills m_fStructToArchHs, which the loop reads
            // for each level through the same position counter iLayerIndex.
            GetStructToArchH();

            // fguding holds the adjusted elevation (mm) of the previous level, and layerInfo is
            // the row being built for that level. A row is only completed and added when the next
            // level is reached.
            Autodesk.Revit.DB.Level curLevel = null;
            LayerInfo layerInfo = new LayerInfo();
            float fGsH = 0;
            float fguding = 0;
            bool bFirst = true;
            int iStdNo = -1;
            float fOffset = 0;
            int iLayerIndex = 0;
            foreach (TLayerInform layerInform in TGsGlobal.States.m_pLayerInformHead)
            {
                // m_ele is used as a Level; its Elevation and Name feed the rows.
                curLevel = layerInform.m_ele as Autodesk.Revit.DB.Level;

                if (m_fStructToArchHs != null)
                {
                    // The stored offset is converted to mm (−0.05 becomes −50) and added to both
                    // the row elevation and the height below.
                    fOffset = m_fStructToArchHs[iLayerIndex] * 1000.0f;
                }

                // Completes the row for the previous level. Its height is this level's adjusted
                // elevation minus the previous one's, rounded to whole mm. Example: previous level
                // at 0 with no offset, and this level where Utils.FeetTomm gives 3600 with an
                // offset of −50 mm: 3600 − 0 − 50 = 3550.
                if (!bFirst)
                {
                    fGsH = (float)Utils.FeetTomm(curLevel.Elevation) - fguding;
                    fGsH += fOffset;
                    fGsH = (float)Math.Round(fGsH, 0);
                    layerInfo.fLayerHeight = fGsH;

                    // The tick and 标准层 number come from the level above the row. A row is ticked
                    // when that level's m_iStdNo differs from the last one seen. For levels
                    // numbered 1, 1, 1, 2 the three rows are ticked, unticked, ticked and named
                    // 标准层1, 标准层1, 标准层2; the first level's own number is never consulted.
                    if (iStdNo != layerInform.m_iStdNo)
                    {
                        layerInfo.bChecked = true;
                        iStdNo = layerInform.m_iStdNo;
                    }
                    else
                    {
                        layerInfo.bChecked = false;
                    }
                    layerInfo.sStdLayerName = "标准层" + iStdNo.ToString();

                    m_LayerInfos.Add(layerInfo);
                    layerInfo = new LayerInfo();
                }

                // Starts the row for the current level; its height is filled in when the next
                // level is reached.
                layerInfo.sLayerName = curLevel.Name;
                layerInfo.bChecked = true;
                layerInfo.fLayerZ = (float)Utils.FeetTomm(curLevel.Elevation);
                // Adjusted elevation = Revit elevation in mm plus the offset, rounded to whole mm.
                // It becomes the row's Z and the base for the next row's height.
                layerInfo.fLayerZ += fOffset;
                layerInfo.fLayerZ = (float)Math.Round(layerInfo.fLayerZ, 0);
                fguding = layerInfo.fLayerZ;

                // Overwritten for every level, so after the loop it holds the adjusted elevation
                // of the last level. That level never gets a row, so n levels give n − 1 rows.
                m_fTopHeight = (float)Math.Round(((float)Utils.FeetTomm(curLevel.Elevation) + fOffset), 0);
                bFirst = false;
                iLayerIndex++;
            }
            return true;
        }

        //取得从结构专业楼层标高到建筑专业标高的差值
        public void GetStructToArchH()
        {
            // Estimates a small downward offset in metres for each level from the offsets of the
            // columns and walls attached to it, and stores it at the level's list position. With
            // no levels the array is left null, which GetLayerInfoFromRevit treats as no offset.
            if (TGsGlobal.States.m_pLayerInformHead.Count <= 0)
            {
                m_fStructToArchHs = null;
                return;
            }
            // A new float array starts at 0, so a level whose estimate is rejected keeps offset 0.
            m_fStructToArchHs = new float[TGsGlobal.States.m_pLayerInformHead.Count];

            FilteredElementCollector colCol = new FilteredElementCollector(this.m_document);
            colCol.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_StructuralColumns);

            FilteredElementCollector colWall = new FilteredElementCollector(this.m_document);

            colWall.OfClass(typeof(Wall)).OfCategory(BuiltInCategory.OST_Walls);


            float layerH;
            int iNum;
            int i = 0;
            // Per-level tally of distinct offsets: baseLayers holds up to 10 values and nums their
            // counts, with num the number of entries in use. i counts every member offset taken
            // into account.
            float[] baseLayers = new float[10];
            int[] nums = new int[10];
            int num = 0;

            float fStructToArchH;

            // Highest m_iStdNo seen; the second pass below walks standard numbers 1 through this
            // value.
            int maxStdLayerNO=0;
            foreach (TLayerInform tLayerInform in TGsGlobal.States.m_pLayerInformHead)
            {
                if (maxStdLayerNO < tLayerInform.m_iStdNo)
                {
                    maxStdLayerNO = tLayerInform.m_iStdNo;
                }

                Element curLevel = tLayerInform.m_ele;
                // The tally is reset for each level. With num at 0, the first sample overwrites
                // index 0, so the values set just below do not count.
                num = 0;

                baseLayers[0] = 0;
                nums[0] = 1;
                i = 0;
                foreach (FamilyInstance col in colCol)
                {

                    // Levels with m_iGeoNo > 0 are matched against each column's top level and top
                    // offset; other levels use the base level and base offset.
                    if (tLayerInform.m_iGeoNo > 0)
                    {
                        Parameter para = col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);

                        if (para != null)
                        {
                            // The level parameter is resolved in
                            // TGsGlobal.States.GraphGroup.m_activeUIDocument.Document rather than
                            // m_document. A column counts only when that element is this level.
                            Element lay = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId()) as Element;

                            if (lay != null && lay.Id == tLayerInform.m_ele.Id)
                            {
                                Parameter offsetPara = col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                                if (offsetPara != null)
                                {
                                    // Utils.FeetTom is used here, not FeetTomm.
                                    // GetLayerInfoFromRevit multiplies the stored result by 1000,
                                    // so this tally is kept in metres.
                                    layerH = (float)Utils.FeetTom(offsetPara.AsDouble());
                                    this.AddStructToArchH(layerH, baseLayers, nums, ref num);
                                    i++;
                                }
                            }
                        }
                    }
                    else
                    {
                        Parameter para = col.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);

                        if (para != null)
                        {
                            Element lay = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId()) as Element;

                            if (lay != null && lay.Id == tLayerInform.m_ele.Id)
                            {
                                Parameter offsetPara = col.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                                if (offsetPara != null)
                                {
                                    layerH = (float)Utils.FeetTom(offsetPara.AsDouble());
                                    this.AddStructToArchH(layerH, baseLayers, nums, ref num);
                                    i++;
                                }
                            }
                        }
                    }
                }

            

              

                // Walls follow the same scheme. For m_iGeoNo > 0 the wall's top constraint
                // (WALL_HEIGHT_TYPE) is matched and WALL_TOP_OFFSET is used; otherwise
                // WALL_BASE_CONSTRAINT and WALL_BASE_OFFSET are used. Column and wall offsets go
                // into the same tally.
                foreach (Wall col in colWall)
                {
                    if (tLayerInform.m_iGeoNo > 0)
                    {
                        Parameter para = col.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);

                        if (para != null)
                        {
                            Element lay = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId()) as Element;

                            if (lay != null && lay.Id == tLayerInform.m_ele.Id)
                            {
                                Parameter offsetPara = col.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                                if (offsetPara != null)
                                {
                                    layerH = (float)Utils.FeetTom(offsetPara.AsDouble());
                                    this.AddStructToArchH(layerH, baseLayers, nums, ref num);
                                    i++;
                                }
                            }
                        }
                    }
                    else
                    {
                        Parameter para = col.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);

                        if (para != null)
                        {
                            Element lay = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId()) as Element;
                        
                            if (lay!=null && lay.Id == tLayerInform.m_ele.Id)
                            {
                                Parameter offsetPara = col.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                                if (offsetPara != null)
                                {
                                    layerH = (float)Utils.FeetTom(offsetPara.AsDouble());
                                    this.AddStructToArchH(layerH, baseLayers, nums, ref num);
                                    i++;
                                }
                            }
                        }
                    }
                }

                // Picks the most frequent offset. A strict < keeps the earliest value when two
                // counts tie.
                if (num > 0)
                {
                    fStructToArchH = baseLayers[0];
                    iNum = nums[0];
                    for (int j = 1; j < num; j++)
                    {
                        if (iNum < nums[j])
                        {
                            fStructToArchH = baseLayers[j];
                            iNum = nums[j];
                        }
                    }

                    // The offset is accepted only when it covers at least a third of the matched
                    // members (integer division, so with i = 10 the bar is 3) and lies in [−0.1,
                    // 0) metres. Example: 6 members at −0.05 and 3 at 0 give mode −0.05 with 6 ≥
                    // 3, so −0.05 is stored. A mode of 0 or of −0.2 is rejected, and the level
                    // keeps 0.
                    if ((iNum >= i / 3) && (fStructToArchH >= -0.1) && (fStructToArchH < 0))
                    {
                        // The index is the level's position in m_pLayerInformHead, the same
                        // position GetLayerInfoFromRevit reads.
                        this.m_fStructToArchHs[TGsGlobal.States.m_pLayerInformHead.IndexOf(tLayerInform)] = fStructToArchH;
                    }
                }
            }


            
            //表示从结构标高到建筑标高的偏移。 比如结构的标高，就是建筑标高减去500.
            int iLayerNO = 0;
            // For each standard number, the offset of the first level in list order with that
            // number is copied to every level with m_iGeoNo == 0 and the same number, so those
            // levels share one offset. Levels with m_iGeoNo > 0 keep their own estimate.
            int curStdNo=1;
            int iIndex = 0;
            while (curStdNo <= maxStdLayerNO)
            {
                iIndex = 0;
                iLayerNO = 0;
                foreach (TLayerInform tLayerInform in TGsGlobal.States.m_pLayerInformHead)
                {
                    if (tLayerInform.m_iStdNo == curStdNo)
                    {
                        iLayerNO = iIndex;
                        break;
                    }

                    iIndex++;
                }
                float fOffset=m_fStructToArchHs[iLayerNO];

                iLayerNO = 0;

                foreach (TLayerInform tLayerInform in TGsGlobal.States.m_pLayerInformHead)
                {
                    if (tLayerInform.m_iGeoNo==0 && tLayerInform.m_iStdNo == curStdNo)
                    {
                        m_fStructToArchHs[iLayerNO] = fOffset;
                    }

                    iLayerNO++;
                }

                curStdNo++;
            }
        }


        public void AddStructToArchH(float fH, float[] H, int[] numH,ref int num2)
        {
            // Adds one sample fH to the tally. A value within 0.001 of an existing entry increases
            // that entry's count; otherwise a new entry with count 1 is appended. At most 10
            // distinct values are kept, and an 11th distinct value is dropped without a count,
            // although the caller's total still includes it. Example: samples −0.05, −0.0505 and 0
            // give entries −0.05 (count 2) and 0 (count 1).
            int i;
            bool bfinded = false;
            for (i = 0; i < num2; i++)
            {
                if (Math.Abs(H[i] - fH) < 0.001)
                {
                    bfinded = true;
                    numH[i]++;
                    break;
                }
            }
            if ((bfinded != true) && (num2 < 10))
            {
                H[num2] = fH;
                numH[num2] = 1;
                num2++;
            }
        }

        /// <summary>
        /// 将变量表的数据填入窗体
        /// </summary>
        /// <returns></returns>
        private void ReflashData()
        {
            // Handlers are detached while the controls are filled. Setting the text and cells
            // therefore does not run tbxPrjFileName_TextChanged or dgvLayerInfo_CellValueChanged,
            // and both are attached again at the end.
            tbxPrjFileName.TextChanged -= new EventHandler(tbxPrjFileName_TextChanged);
            dgvLayerInfo.CellValueChanged -= new DataGridViewCellEventHandler(dgvLayerInfo_CellValueChanged);


            tbxPrjFileName.Text = m_sPrjFileName;
            cbxGraphAxis.Checked = m_bReadAxis;
            cbxGraphCol.Checked = m_bReadCol;
            cbxGraphBeam.Checked = m_bReadBeam;
            cbxGraphWall.Checked = m_bReadWall;
            cbxGraphWallHole.Checked = m_bReadWallHole;
            cbxGraphSlab.Checked = m_bReadSlab;



            // All rows are created in one call and then filled by index, so row i always shows
            // m_LayerInfos[i].
            dgvLayerInfo.Rows.Clear();
            dgvLayerInfo.Rows.Add(m_LayerInfos.Count);
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                // Cell order follows the designer columns: tick, level name, 标准层 name, height in
                // mm, and bottom elevation in m.
                dgvLayerInfo.Rows[i].Cells[0].Value = m_LayerInfos[i].bChecked;
                dgvLayerInfo.Rows[i].Cells[1].Value = m_LayerInfos[i].sLayerName;
                dgvLayerInfo.Rows[i].Cells[2].Value = m_LayerInfos[i].sStdLayerName;
                dgvLayerInfo.Rows[i].Cells[3].Value = m_LayerInfos[i].fLayerHeight;
                // fLayerZ is kept in mm and shown in metres to three decimals, so 3550 is shown as
                // 3.55. btn_OK_Click multiplies this cell by 1000 to get mm back.
                dgvLayerInfo.Rows[i].Cells[4].Value = (float)Math.Round(m_LayerInfos[i].fLayerZ * 0.001f, 3);
            }


            tbxPrjFileName.TextChanged += new EventHandler(tbxPrjFileName_TextChanged);
            dgvLayerInfo.CellValueChanged += new DataGridViewCellEventHandler(dgvLayerInfo_CellValueChanged);
            // CellContentClick is routed to the same handler so that ticking a box takes effect at
            // once. The handler reads EditedFormattedValue, which already holds the new tick
            // before the cell leaves edit mode.
            dgvLayerInfo.CellContentClick += new DataGridViewCellEventHandler(dgvLayerInfo_CellValueChanged);

        }


        private void ReflashData2()
        {
            // Recomputes every row's height as the next row's Z minus its own, and the last row
            // uses m_fTopHeight. Example: rows at 0, 3550 and 7150 mm with top 10750. Deleting the
            // 3550 row leaves two rows with heights 7150 and 3600.
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                LayerInfo layerInfo = m_LayerInfos[i];
                if (i < m_LayerInfos.Count)
                {
                    if (i == m_LayerInfos.Count - 1)
                    {
                        layerInfo.fLayerHeight = m_fTopHeight - m_LayerInfos[i].fLayerZ;
                    }
                    else
                    {
                        layerInfo.fLayerHeight = m_LayerInfos[i + 1].fLayerZ - m_LayerInfos[i].fLayerZ;
                    }
                }
                m_LayerInfos[i] = layerInfo;

            }


            // m_bOn is cleared while the grid is rebuilt, so the CellValueChanged events raised by
            // these assignments are ignored. It is set back after renumbering.
            m_bOn = false;
            dgvLayerInfo.Rows.Clear();
            dgvLayerInfo.Rows.Add(m_LayerInfos.Count);
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = m_LayerInfos[i].bChecked;
                dgvLayerInfo.Rows[i].Cells[1].Value = m_LayerInfos[i].sLayerName;
                dgvLayerInfo.Rows[i].Cells[2].Value = m_LayerInfos[i].sStdLayerName;
                dgvLayerInfo.Rows[i].Cells[3].Value = m_LayerInfos[i].fLayerHeight;
                dgvLayerInfo.Rows[i].Cells[4].Value = (float)Math.Round(m_LayerInfos[i].fLayerZ * 0.001f, 3);
            }


            // 标准层 names are renumbered from the ticks. Each ticked row opens the next number and
            // unticked rows take the current one, so ticks T, F, T, F give 标准层1, 1, 2, 2, and
            // unticked rows before the first tick get 标准层0.
            int iStdLayerNo = 0;
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                LayerInfo layerInfo = m_LayerInfos[i];

                if ((bool)dgvLayerInfo.Rows[i].Cells[0].Value == true)
                {
                    layerInfo.sStdLayerName = "标准层" + (++iStdLayerNo).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = layerInfo.sStdLayerName;
                }
                else
                {
                    layerInfo.sStdLayerName = "标准层" + ((iStdLayerNo < 0 ? 0 : iStdLayerNo)).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = layerInfo.sStdLayerName;
                }
                m_LayerInfos[i] = layerInfo;
            }

            m_bOn = true;


        }

        /// <summary>
        /// 窗体的load事件
        /// </summary>
        private void FormWriteRENVEVEL_Load(object sender, EventArgs e)
        {
            // Runs when the form first shows, so the fields must already hold their values;
            // ReflashData copies them into the controls.
            dgvLayerInfo.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            ReflashData();

        }


        /// <summary>
        /// 编辑标准层信息事件
        /// </summary>
        private void dgvLayerInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped while ReflashData2 rebuilds the grid.
            if (m_bOn == false) return;
            // Only the tick column of data rows is handled; header events carry RowIndex −1.
            if (e.ColumnIndex != 0 || e.RowIndex == -1) return;
            // EditedFormattedValue is read because, when the call comes from CellContentClick, the
            // cell is still being edited and Value holds the old tick.
            bool bIsChecked = (bool)dgvLayerInfo.Rows[e.RowIndex].Cells[0].EditedFormattedValue;
            LayerInfo info = m_LayerInfos[e.RowIndex];
            info.bChecked = bIsChecked;
            m_LayerInfos[e.RowIndex] = info;

            int iStdLayerNo = 0;
            
            // Writing the tick into Value commits it, so the renumbering loop below, which reads
            // Value, sees the new state.
            dgvLayerInfo.Rows[e.RowIndex].Cells[0].Value = bIsChecked;
            // Same renumbering as in ReflashData2: a ticked row begins a new 标准层 number, and the
            // unticked rows below it share that number.
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                info = m_LayerInfos[i];

                if ((bool)dgvLayerInfo.Rows[i].Cells[0].Value == true)
                {
                    info.sStdLayerName = "标准层" + (++iStdLayerNo).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = info.sStdLayerName;
                }
                else
                {
                    info.sStdLayerName = "标准层" + ((iStdLayerNo<0?0:iStdLayerNo)).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = info.sStdLayerName;
                }
                m_LayerInfos[i] = info;
            }
        }




        /// <summary>
        /// 浏览按钮的事件
        /// </summary>
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            // The current text is split into folder and file name with CyriLin.OS helpers to seed
            // the save dialog.
            String szInitPath = tbxPrjFileName.Text.Trim();
            String DriName=CyriLin.OS.GetDirectoryOfFilePath(szInitPath);
            String ShortName = CyriLin.OS.GetShortPathOfFilePath(szInitPath);

            // Offers to create a missing folder. If creation fails, only a message is shown, and
            // the dialog still opens with that folder as its initial directory.
            if (szInitPath.Length > 0 && !System.IO.Directory.Exists(DriName))
            {
                if (MessageBox.Show("当前文件所在文件夹并不存在，需要创建吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(DriName);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("路径：" + szInitPath + " 不合法，将按缺省路径打开!", "提示");
                    }

                }
            }


            // A save dialog is used so that a .prj name that does not exist yet can be picked. The
            // chosen name goes into the text box, which raises tbxPrjFileName_TextChanged.
            SaveFileDialog SaveFileInfo = new SaveFileDialog();
            SaveFileInfo.InitialDirectory = DriName;
            SaveFileInfo.DefaultExt = "prj";
            SaveFileInfo.FileName = ShortName;
            SaveFileInfo.Filter = "广厦工程文件|*.prj";
            SaveFileInfo.RestoreDirectory = true;
            SaveFileInfo.FilterIndex = 1;
            if(SaveFileInfo.ShowDialog() == DialogResult.OK)
            {
                tbxPrjFileName.Text = SaveFileInfo.FileName;
            }

        }


        /// <summary>
        /// 点击转换按钮，保存截面数据、导出选项和楼层信息。
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {

            // The grid on the section tab is first stored into the current type's slot, and then
            // all types are written to the INI. Both happen before the path is checked, so an
            // empty path still saves the section data.
            WriteDataGridSectDataToGSSectData();

            WriteFamilyINI();
            string szPrjFileName = tbxPrjFileName.Text.Trim();
            bool bIsWriteCol = true;
            bool bIsWriteMainBeam = true;
            bool bIsWriteAxis = true;
            bool bIsWriteWall = true;
            bool bIsWriteWallHole = true;
            bool bIsWriteSlab = true;        

            // An empty path keeps the dialog open, with the text box selected for correction.
            if (szPrjFileName.Length == 0)
            {
                MessageBox.Show("广厦录入数据路径和工程名不能为空");
                tbxPrjFileName.SelectAll();
                tbxPrjFileName.Focus();
                return;
            }


            bIsWriteCol = cbxGraphCol.Checked;
            bIsWriteMainBeam = cbxGraphBeam.Checked;
            bIsWriteAxis = cbxGraphAxis.Checked;

            bIsWriteWall = cbxGraphWall.Checked;
            bIsWriteWallHole = cbxGraphWallHole.Checked;
            bIsWriteSlab = cbxGraphSlab.Checked;

            

            //标准层名称时按顺序排的
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                // Rebuilds every level row from the grid cells, so tick changes, menu edits and
                // 标准层 names are all taken from what is displayed.
                LayerInfo info = new LayerInfo();
                info.bChecked = (bool)dgvLayerInfo.Rows[i].Cells[0].Value;
                info.sLayerName = dgvLayerInfo.Rows[i].Cells[1].Value.ToString();
                info.sStdLayerName = dgvLayerInfo.Rows[i].Cells[2].Value.ToString();
                string sLayerZ = dgvLayerInfo.Rows[i].Cells[4].Value.ToString();
                float fLayerZ = 0.0f;
                // A cell that does not parse causes a return without setting DialogResult, so the
                // dialog stays open. Rows before it have already been replaced.
                if (float.TryParse(sLayerZ, out fLayerZ) == false)
                {
                    return;
                }
                // Z comes back from metres to mm, so 3.55 becomes 3550, the unit
                // GetLayerInfoFromRevit used.
                info.fLayerZ = fLayerZ * 1000;

                string sLayerHeight = dgvLayerInfo.Rows[i].Cells[3].Value.ToString();
                fLayerZ = 0.0f;
                if (float.TryParse(sLayerHeight, out fLayerZ) == false)
                {
                    return;
                }
                // The height goes from the mm shown in the grid to metres, so 3550 becomes 3.55.
                // After this loop fLayerHeight is in metres while fLayerZ is in mm.
                fLayerZ *= 0.001f;
                info.fLayerHeight = fLayerZ;
                // Assigned by index, so m_LayerInfos must still have as many entries as the grid
                // has rows.
                m_LayerInfos[i] = info;
            }




            //- 读取数据
            m_sPrjFileName = szPrjFileName;
            // The path and the six flags are stored only after every row has parsed; an early
            // return above leaves them unchanged.
            m_bReadCol = bIsWriteCol;
            m_bReadBeam = bIsWriteMainBeam;
            m_bReadAxis = bIsWriteAxis;
            m_bReadWall = bIsWriteWall;
            m_bReadWallHole = bIsWriteWallHole;
            m_bReadSlab = bIsWriteSlab;

            // Disabling the button blocks a second click. Setting DialogResult closes a form shown
            // modally.
            this.btn_OK.Enabled = false;
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// 点击退出按钮。
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without changing the public path, flag or level fields. Sections already
            // stored by BeforeSelect remain in the lists but are not written to the INI.
            this.Close();
        }



        private void tbxPrjFileName_TextChanged(object sender, EventArgs e)
        {
            // Only an existing file whose path differs from the stored one, compared
            // case-insensitively, replaces m_sPrjFileName. A typed path to a file that does not
            // exist yet leaves the field unchanged until btn_OK_Click takes the text.
            string sNewFilePath = tbxPrjFileName.Text.Trim();
            if (File.Exists(sNewFilePath) == false)
            {
                return;
            }

            string sCurentFilePath = m_sPrjFileName;

            if (sCurentFilePath.ToLower().CompareTo(sNewFilePath.ToLower()) == 0)
            {
                return;
            }
            m_sPrjFileName = sNewFilePath;
        }

        /// <summary>
        /// 菜单功能报表管理-全选按钮的动作事件
        /// </summary>
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ticks every row and mirrors the tick into m_LayerInfos. Each Value assignment raises
            // CellValueChanged, so the 标准层 names are renumbered as the loop goes. Focus then moves
            // to the exit button.
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = true;
                // InvalidateCell repaints the tick at once.
                dgvLayerInfo.InvalidateCell(0, i);


                LayerInfo info = m_LayerInfos[i];
                info.bChecked = true;
                m_LayerInfos[i] = info;
            }
            btn_Cancel.Focus();
        }

        /// <summary>
        /// 菜单功能报表管理-全清按钮的动作事件
        /// </summary>
        private void 全清ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Clears every tick. With all rows unticked, the renumbering names every row 标准层0.
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = false;
                dgvLayerInfo.InvalidateCell(0, i);


                LayerInfo info = m_LayerInfos[i];
                info.bChecked = false;
                m_LayerInfos[i] = info;
            }
            btn_Cancel.Focus();
        }

        /// <summary>
        /// 菜单功能报表管理-单数选按钮的动作事件
        /// </summary>
        private void 单数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Ticks rows 1, 3, 5 and so on, counted from one (even zero-based indexes), and clears
            // the rest, so four rows give T, F, T, F.
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                if (i % 2 == 0)
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = true;
                    LayerInfo info = m_LayerInfos[i];
                    info.bChecked = true;
                    m_LayerInfos[i] = info;
                }
                else
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = false;
                    LayerInfo info = m_LayerInfos[i];
                    info.bChecked = false;
                    m_LayerInfos[i] = info;
                }
                dgvLayerInfo.InvalidateCell(0, i);
            }
            btn_Cancel.Focus();

        }


        /// <summary>
        /// 菜单功能报表管理-双数选按钮的动作事件
        /// </summary>
        private void 双数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ticks rows 2, 4, 6 and so on, counted from one (odd zero-based indexes), so four
            // rows give F, T, F, T.
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                if (i % 2 == 1)
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = true;
                    LayerInfo info = m_LayerInfos[i];
                    info.bChecked = true;
                    m_LayerInfos[i] = info;
                }
                else
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = false;
                    LayerInfo info = m_LayerInfos[i];
                    info.bChecked = false;
                    m_LayerInfos[i] = info;
                }
                dgvLayerInfo.InvalidateCell(0, i);
            }
            btn_Cancel.Focus();
        }



        /// <summary>
        /// 菜单功能报表管理-范围选按钮的动作事件
        /// </summary>
        private void 范围选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs whole rows to be selected, which is done by clicking the row headers at the
            // left of the grid.
            if (dgvLayerInfo.SelectedRows.Count == 0)
            {
                MessageBox.Show("要先在表格左边的固定列中选中行", "提示");
                return;
            }

            // Finds the lowest and highest selected row index. Every row between them is included,
            // whether selected or not.
            int iMin = dgvLayerInfo.SelectedRows[0].Index;
            int iMax = dgvLayerInfo.SelectedRows[0].Index;

            for (int i = 1; i < dgvLayerInfo.SelectedRows.Count; i++)
            {
                if (iMin > dgvLayerInfo.SelectedRows[i].Index)
                {
                    iMin = dgvLayerInfo.SelectedRows[i].Index;
                }
                if (iMax < dgvLayerInfo.SelectedRows[i].Index)
                {
                    iMax = dgvLayerInfo.SelectedRows[i].Index;
                }
            }

            for (int i = iMin; i <= iMax; i++)
            {
                // Each row in the range has its tick inverted rather than set. With rows 2 and 4
                // selected and ticks T, F, T on rows 2 to 4, the result is F, T, F.
                bool bIsChecked = !bool.Parse(dgvLayerInfo.Rows[i].Cells[0].Value.ToString());
                dgvLayerInfo.Rows[i].Cells[0].Value = bIsChecked;

                LayerInfo info = m_LayerInfos[i];
                info.bChecked = bIsChecked;
                m_LayerInfos[i] = info;


                dgvLayerInfo.InvalidateCell(0, i);
            }
            btn_Cancel.Focus();
        }



        /// <summary>
        /// 菜单功能报表管理-删除按钮的动作事件
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvLayerInfo.SelectedRows.Count == 0)
            {
                MessageBox.Show("要先在表格左边的固定列中选中行", "提示");
                return;
            }
            // Indexes are sorted ascending, and the i-th removal subtracts i, because each earlier
            // removal shifts later entries down by one. Example: selected rows 5 and 2 become [2,
            // 5], so RemoveAt(2) runs and then RemoveAt(4).
            List<int> arr = new List<int>();
            for (int i = 0; i < dgvLayerInfo.SelectedRows.Count; i++)
            {
                arr.Add(dgvLayerInfo.SelectedRows[i].Index);
            }
            arr.Sort();
            for (int i = 0; i < dgvLayerInfo.SelectedRows.Count; i++)
            {
                m_LayerInfos.RemoveAt(arr.ElementAt(i) - i);
            }
             // The grid itself is not edited here. ReflashData2 rebuilds it from the shortened
             // list, recomputes the heights and renumbers the 标准层 names.
             ReflashData2();
            btn_Cancel.Focus();
        }



        /// <summary>
        /// 点击右键菜单,显示菜单功能报表管理
        /// </summary>
        private void dgvLayerInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a right click on a data row opens the menu, placed at the cursor's screen
            // position.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.RowIndex >= 0)
            {
                contextMenuStrip_DbGrid.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }




        /// <summary>
        /// 将搜集到的族信息放入窗口的treeview里
        /// </summary>
        private bool AddFamilyTreeViewInfo()
        {
            // Uses the designer's fixed 梁 and 柱 root nodes, which must exist. Family nodes go
            // under them, and type nodes go under their family node.
            TreeNode[] tNode = treeView1.Nodes.Find("梁", false);
            TreeNode[] tNode2 = treeView1.Nodes.Find("柱", false);
            TreeNode staticTN = tNode.ElementAt(0);
            TreeNode staticTN2 = tNode2.ElementAt(0);

            //单层梁族
            m_tNBeamFamily = new TreeNode[m_beamFamilies.Count()];
            // The type node arrays have one slot per type in list order, so
            // m_tNBeamFamilySymbols[i] is the node for m_beamFamilySymbols[i], and its section is
            // m_beamGsSectData[i].
            m_tNBeamFamilySymbols = new TreeNode[m_beamFamilySymbols.Count()];
            for (int i = 0; i < m_beamFamilies.Count(); i++)
            {
                m_tNBeamFamily[i] = new TreeNode();
                m_tNBeamFamily[i].Text = m_beamFamilies.ElementAt(i).Name;
                staticTN.Nodes.Add(m_tNBeamFamily[i]);
            }
            for (int i = 0; i < m_beamFamilySymbols.Count(); i++)
            {
                // The family node is found by name. A type whose family has no node gets no tree
                // node, and its slot stays null; when two families share a name, all their types
                // go under the first.
                TreeNode tn = GetTreeNodeBySymbolName(m_tNBeamFamily, m_beamFamilySymbols[i].Family.Name.ToString());
                if (tn != null)
                {
                    m_tNBeamFamilySymbols[i] = new TreeNode();
                    m_tNBeamFamilySymbols[i].Text = m_beamFamilySymbols.ElementAt(i).Name;
                    // Red marks a type with no usable section data, as judged by
                    // bHasTorneNoSectData.
                    if (!bHasTorneNoSectData(i, 2))
                    {
                        m_tNBeamFamilySymbols[i].ForeColor = System.Drawing.Color.Red;
                    }
                    tn.Nodes.Add(m_tNBeamFamilySymbols[i]);
                }
            }
            //单层柱族
            m_tNColFamily = new TreeNode[m_colFamilyies.Count()];
            m_tNColFamilySymbols = new TreeNode[m_colFamilySymbols.Count()];
            for (int i = 0; i < m_colFamilyies.Count(); i++)
            {
                m_tNColFamily[i] = new TreeNode();
                m_tNColFamily[i].Text = m_colFamilyies.ElementAt(i).Name;
                staticTN2.Nodes.Add(m_tNColFamily[i]);
            }
            for (int i = 0; i < m_colFamilySymbols.Count(); i++)
            {
                TreeNode tn = GetTreeNodeBySymbolName(m_tNColFamily, m_colFamilySymbols[i].Family.Name.ToString());
                if (tn != null)
                {
                    m_tNColFamilySymbols[i] = new TreeNode();
                    m_tNColFamilySymbols[i].Text = m_colFamilySymbols.ElementAt(i).Name;
                    // Same rule as for beams, with iGJType 1 selecting the column section list.
                    if (!bHasTorneNoSectData(i, 1))
                    {
                        m_tNColFamilySymbols[i].ForeColor = System.Drawing.Color.Red;
                    }
                    
                    tn.Nodes.Add(m_tNColFamilySymbols[i]);
                }
            }
            return true;
        }

        public TreeNode GetTreeNodeBySymbolName(TreeNode[] tNFamily, string familyName)
        {
            // Returns the first node whose text equals familyName exactly, or null.
            for (int i = 0; i < tNFamily.Count(); i++)
            {
                if (tNFamily[i].Text.Equals(familyName))
                {
                    return tNFamily[i];
                }
            }
            return null;
        }

        private bool bHasTorneNoSectData(int index, int iGJType)
        {
            // Returns false when the section type is 0, or when B, H, D, F, T and U are all 0. &&
            // binds tighter than ||, so either condition alone is enough. U1, T1, D1, F1 and
            // fAngle are not checked. iGJType 1 reads the column list and 2 the beam list; any
            // other value returns true.
            if (iGJType == 1)
            {
                if (m_colGsSectData[index].fB == 0.0 && m_colGsSectData[index].fH == 0.0 && m_colGsSectData[index].fD == 0.0 && m_colGsSectData[index].fF == 0.0 && m_colGsSectData[index].fT == 0.0 && m_colGsSectData[index].fU == 0.0 || m_colGsSectData[index].chSectType == 0)
                {
                    return false;
                }
            }
            else if (iGJType == 2)
            {
                if (m_beamGsSectData[index].fB == 0.0 && m_beamGsSectData[index].fH == 0.0 && m_beamGsSectData[index].fD == 0.0 && m_beamGsSectData[index].fF == 0.0 && m_beamGsSectData[index].fT == 0.0 && m_beamGsSectData[index].fU == 0.0 || m_beamGsSectData[index].chSectType == 0)
                {
                    return false;
                }
            }
            return true;
        }





        /// <summary>
        /// 离开当前族类型节点前，将表格中的截面数据写回截面数据表，并按是否有截面数据设置节点颜色
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // SelectedNode is still the node being left, since BeforeSelect runs before the
            // selection changes. Root and family nodes carry no section data, so nothing is saved
            // when leaving them.
            TreeNode treeNode = treeView1.SelectedNode;
            if (treeNode == null || m_tNColFamily.Contains(treeNode) || m_tNBeamFamily.Contains(treeNode) || treeNode.Parent == null)
            {
                return;
            }
            // Stores the grid into the slot GetSymByNode recorded for the node being left. This
            // must happen before AfterSelect calls GetSymByNode for the new node and overwrites
            // m_iCurentIndex and m_iGJType.
            WriteDataGridSectDataToGSSectData();

            // The node's colour is refreshed from the data just stored: black when it has usable
            // data, red otherwise.
            if (this.bHasTorneNoSectData(m_iCurentIndex, m_iGJType))
            {
                treeNode.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                treeNode.ForeColor = System.Drawing.Color.Red;
            }
        }



        public void WriteDataGridSectDataToGSSectData()
        {
            // Starts from a new GsSectData, so any field the current rows do not cover is left as
            // constructed rather than kept from the old data. The combo text selects chSectType
            // with the same codes as the combo index.
            m_currentGsSectData = new GsSectData();
            if (sectComboBox.Text.ToString() == "未知")
            {
                m_currentGsSectData.chSectType = 0;
            }


            else if (sectComboBox.Text.ToString() == "矩形")
            {
                m_currentGsSectData.chSectType = 1;
                // Row 0 holds the type combo box, so value rows start at 1. Each value is matched
                // by its label, which must equal the label SectSetDataGridAddData or
                // sectComboBox_SelectedIndexChanged gave the row; a row whose label a branch does
                // not test is ignored.
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总宽度B")
                    {
                        // A cell value that float.Parse cannot read makes the method throw before
                        // anything is stored.
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                }
            }


            else if (sectComboBox.Text.ToString() == "工字形")
            {
                // 工字形, 槽形, 十字形钢 and 十字形砼 use the same six labels, so only chSectType tells them
                // apart.
                m_currentGsSectData.chSectType = 2;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "圆形")
            {
                // Only the diameter row is read, and the other fields stay as constructed.
                m_currentGsSectData.chSectType = 3;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "圆形直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "正多边形")
            {
                // The row labelled 多边形边数H is stored in fH alongside the diameter in fB.
                m_currentGsSectData.chSectType = 4;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "外接圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "多边形边数H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "槽形")
            {
                m_currentGsSectData.chSectType = 5;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "十字形钢")
            {
                m_currentGsSectData.chSectType = 6;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "箱形")
            {
                // Box labels (上边缘厚度U, 左边缘厚度T, 下边缘厚度D, 右边缘厚度F) differ from the I-shape ones. Each
                // branch must therefore use exactly the labels its rows were created with.
                m_currentGsSectData.chSectType = 7;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上边缘厚度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "左边缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下边缘厚度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "右边缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "圆管")
            {
                // 圆管 and 钢管混凝土 read the same two labels into fB and fH.
                m_currentGsSectData.chSectType = 8;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "外圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "内圆直径H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "双槽")
            {
                m_currentGsSectData.chSectType = 9;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘宽厚度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "肢尖间距F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "十字工")
            {
                m_currentGsSectData.chSectType = 10;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    // For type 10 only six labels are read. The 横工翼缘厚L and 横工翼缘宽P rows, which show
                    // fT and fF again, are not read back.
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "纵工腹板厚B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "纵工截面高H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "横工腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "纵工翼缘厚T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "横工截面高D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "纵工翼缘宽F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "梯形")
            {
                m_currentGsSectData.chSectType = 11;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "底边宽度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "左上边伸出T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "右上边伸出F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "钢管混凝土")
            {
                // Same two labels as 圆管, stored with code 12.
                m_currentGsSectData.chSectType = 12;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "外圆直径B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "内圆直径H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "工形劲")
            {
                m_currentGsSectData.chSectType = 13;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨翼缘宽D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨翼缘厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "箱形劲")
            {
                m_currentGsSectData.chSectType = 14;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨总宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨上下壁厚D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨左右壁厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "十字劲")
            {
                // Only the first six rows are read. The rows labelled 钢骨腹板厚U1 through 钢骨翼缘宽F1 are
                // not, so fU1, fT1, fD1 and fF1 stay as constructed.
                m_currentGsSectData.chSectType = 15;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨腹板厚U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨总高度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨翼缘宽D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨翼缘厚F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "圆形劲")
            {
                // Type 16 reads four labels, and fD and fF stay as constructed.
                m_currentGsSectData.chSectType = 16;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总宽度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢管外径U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "钢骨内径T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "L形")
            {
                // L形 and T形 read the same four labels and differ only in chSectType.
                m_currentGsSectData.chSectType = 17;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {

                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }

            else if (sectComboBox.Text.ToString() == "T形")
            {
                m_currentGsSectData.chSectType = 18;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {

                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }
            else if (sectComboBox.Text.ToString() == "十字形砼")
            {
                m_currentGsSectData.chSectType = 19;
                for (int i = 1; i < dataGridView2.Rows.Count; i++)
                {
                    DataGridViewComboBoxCell sheetC = dataGridView2.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                    if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "腹板厚度B")
                    {
                        m_currentGsSectData.fB = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "截面总高度H")
                    {
                        m_currentGsSectData.fH = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘宽度U")
                    {
                        m_currentGsSectData.fU = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "上翼缘厚度T")
                    {
                        m_currentGsSectData.fT = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘宽度D")
                    {
                        m_currentGsSectData.fD = float.Parse(sheetC.Value.ToString());
                    }
                    else if (dataGridView2.Rows[i].Cells[0].Value.ToString() == "下翼缘厚度F")
                    {
                        m_currentGsSectData.fF = float.Parse(sheetC.Value.ToString());
                    }
                }
            }
            // A section whose six main lengths are all 0 is stored as type 0, whatever type was
            // chosen, and bHasTorneNoSectData then reports it as missing.
            if (m_currentGsSectData.fB == 0.0 && m_currentGsSectData.fH == 0.0 && m_currentGsSectData.fD == 0.0 && m_currentGsSectData.fF == 0.0 && m_currentGsSectData.fT == 0.0 && m_currentGsSectData.fU == 0.0)
            {
                m_currentGsSectData.chSectType = 0;
            }
            //将新值写入m_colGsSectData对应位置
            if (this.m_iGJType == 1)
            {
                // The entry is replaced by RemoveAt and Insert at the same index, which keeps the
                // list parallel with its type list. Before any type node has been selected,
                // m_iGJType is still 0, so neither branch runs and both lists stay as they are.
                this.m_colGsSectData.RemoveAt(this.m_iCurentIndex);
                this.m_colGsSectData.Insert(this.m_iCurentIndex, this.m_currentGsSectData);
            }
            else if (this.m_iGJType == 2)
            {
                this.m_beamGsSectData.RemoveAt(this.m_iCurentIndex);
                this.m_beamGsSectData.Insert(this.m_iCurentIndex, this.m_currentGsSectData);
            }

        }

        /// <summary>
        /// 选择树节点时切换表格数据
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root and family nodes leave the grids unchanged; only type nodes reload them.
            TreeNode treeNode = treeView1.SelectedNode;
            if (m_tNColFamily.Contains(treeNode) || m_tNBeamFamily.Contains(treeNode) || treeNode.Parent == null)
            {
                return;
            }
            // GetSymByNode must run before SectSetDataGridAddData, because it sets
            // m_currentGsSectData, m_iCurentIndex and m_iGJType for the new node.
            FamilySymbol familySym = this.GetSymByNode(treeNode);
            if (familySym == null)
            {
                return;
            }

            // Both grids are emptied by removing row 0 repeatedly, using the row count taken
            // before each loop.
            int trCount = this.dataGridView3.Rows.Count;
            for (int i = 0; i < trCount; i++)
            {
                dataGridView3.Rows.RemoveAt(0);
            }

            trCount = this.dataGridView2.Rows.Count;
            for (int i = 0; i < trCount; i++)
            {
                dataGridView2.Rows.RemoveAt(0);
            }
            // Order matters: ShowSymParamByFamilySym refills m_ArrComboxItems, which
            // dataGridView2_RowsAdded reads while SectSetDataGridAddData adds the section rows.
            ShowSymParamByFamilySym(familySym);
            SectSetDataGridAddData();
            // The section type combo box is laid over the value cell of row 0, the 截面类型 row.
            if (this.dataGridView2.Rows.Count > 0)
            {
                SectSetDataGridAddSectCobx(this.dataGridView2, this.sectComboBox, 0);
            }
            // The type's Revit preview image, at the picture box's 145×145 size.
            System.Drawing.Bitmap bitm = familySym.GetPreviewImage(new System.Drawing.Size(145, 145));
            pictureBox1.Image = bitm;

            //根据选择的类型族控制pictureBox2的界面图片
            String str = TGsGlobal.Application.FamilyLibDir + "\\截面类型";
            String famiName = familySym.Family.Name;

            // Unlike GetGSSectDataFromFamSym, the section picture is chosen by exact family names
            // with a -混凝土 or -钢 suffix. A name not in this list leaves the previous picture in
            // place. The file names are the same as those ShowFamSymImage uses.
            if ((famiName == @"GS-矩形柱-混凝土") || (famiName == @"GS-矩形框架-混凝土")||(famiName == @"GS-矩形柱-钢") || (famiName == @"GS-矩形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\矩形.png";
                return;
            }
            else if ((famiName == @"GS-工形柱-混凝土") || (famiName == @"GS-工形框架-混凝土") || (famiName == @"GS-工形柱-钢") || (famiName == @"GS-工形框架-钢") )
            {
                pictureBox2.ImageLocation = str + @"\工字形.png";
                return;
            }
            else if ((famiName == @"GS-圆形柱-混凝土") || (famiName == @"GS-圆形框架-混凝土")||(famiName == @"GS-圆形柱-钢") || (famiName == @"GS-圆形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\圆形.png";
                return;
            }
            else if ((famiName == @"GS-槽形柱-混凝土") || (famiName == @"GS-槽形框架-混凝土")||(famiName == @"GS-槽形柱-钢") || (famiName == @"GS-槽形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\槽形.png";
                return;
            }
            else if ((famiName == @"GS-十字形柱-混凝土") || (famiName == @"GS-十字形框架-混凝土")||(famiName == @"GS-十字形柱-钢") || (famiName == @"GS-十字形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\十字形.png";
                return;
            }
            else if ((famiName == @"GS-箱形柱-混凝土") || (famiName == @"GS-箱形框架-混凝土")||(famiName == @"GS-箱形柱-钢") || (famiName == @"GS-箱形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\箱形.png";
                return;
            }
            else if ((famiName == @"GS-圆管柱-混凝土") || (famiName == @"GS-圆管框架-混凝土")||(famiName == @"GS-圆管柱-钢") || (famiName == @"GS-圆管框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\圆管.png";
                return;
            }
            else if ((famiName == @"GS-双槽形柱-混凝土") || (famiName == @"GS-双槽框架-混凝土")||(famiName == @"GS-双槽形柱-钢") || (famiName == @"GS-双槽形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\双槽.png";
                return;
            }
            else if ((famiName == @"GS-十字工柱-混凝土") || (famiName == @"GS-十字工框架-混凝土")||(famiName == @"GS-十字工柱-钢") || (famiName == @"GS-十字工框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\十字工.png";
                return;
            }
            else if ((famiName == @"GS-梯形柱-混凝土") || (famiName == @"GS-梯形框架-混凝土")||(famiName == @"GS-梯形柱-钢") || (famiName == @"GS-梯形框架-钢"))
            {
                pictureBox2.ImageLocation = str + @"\梯形.png";
                return;
            }
            else if ((famiName == @"GS-钢管混凝土柱-混凝土") || (famiName == @"GS-钢管混凝土框架-混凝土"))
            {
                pictureBox2.ImageLocation = str + @"\钢管混凝土.png";
                return;
            }
            else if ((famiName == @"GS-工形劲柱-混凝土") || (famiName == @"GS-工形劲框架-混凝土"))
            {
                pictureBox2.ImageLocation = str + @"\工形劲.png";
                return;
            }
            else if ((famiName == @"GS-箱形劲柱-混凝土") || (famiName == @"GS-箱形劲框架-混凝土"))
            {
                pictureBox2.ImageLocation = str + @"\箱形劲.png";
                return;
            }
            else if ((famiName == @"GS-对称十字劲框架-混凝土") || (famiName == @"GS-对称十字劲柱-混凝土") || (famiName == @"GS-不对称十字劲框架-混凝土") || (famiName == @"GS-不对称十字劲柱-混凝土"))
            {
                pictureBox2.ImageLocation = str + @"\十字劲.png";
                return;
            }
            else if ((famiName == @"GS-矩形柱内圆钢管柱-混凝土") || (famiName == @"GS-矩形内圆钢管框架-混凝土"))
            {
                pictureBox2.ImageLocation = str + @"\圆形劲.png";
                return;
            }
            else if (famiName == @"GS-L形柱-混凝土")
            {
                pictureBox2.ImageLocation = str + @"\L形.png";
                return;
            }
            else if (famiName == @"GS-T形柱-混凝土")
            {
                pictureBox2.ImageLocation = str + @"\T形.png";
                return;
            }
            else if (famiName == @"GS-十字形柱-混凝土")
            {
                pictureBox2.ImageLocation = str + @"\十字形.png";
                return;
            }

        }
        /// <summary>
        /// 在窗体中显示即将写入的数据构件截面类型，并显示截面数据
        /// </summary>
        public void SectSetDataGridAddData()
        {
            // Adds the 截面类型 row, then removes everything after row 0, so only that row remains
            // before the value rows are added.
            AddDataGridRow(dataGridView2, "截面类型");
            int count = this.dataGridView2.Rows.Count;
            for (int i = 0; i < count - 1; i++)
            {
                dataGridView2.Rows.RemoveAt(1);
            }
            // Type 0 selects 未知 and adds no value rows.
            if (m_currentGsSectData.chSectType == 0)
            {
                this.sectComboBox.SelectedIndex = 0;
                return;
            }

            if (m_currentGsSectData.chSectType == 1)
            {
                // Setting SelectedIndex raises sectComboBox_SelectedIndexChanged when the index
                // changes, and that handler already adds value rows from m_currentGsSectData. The
                // loop below removes them again, so each label appears only once.
                this.sectComboBox.SelectedIndex = 1;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                // Each value is staged in m_currentArrComboxValue just before its row is added,
                // because dataGridView2_RowsAdded reads it to put that value into the new row's
                // combo cell and select it.
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "截面总宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
            }
            else if (m_currentGsSectData.chSectType == 2)
            {
                this.sectComboBox.SelectedIndex = 2;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 3)
            {
                this.sectComboBox.SelectedIndex = 3;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "圆形直径B");
            }
            else if (m_currentGsSectData.chSectType == 4)
            {
                this.sectComboBox.SelectedIndex = 4;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外接圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "多边形边数H");
            }
            else if (m_currentGsSectData.chSectType == 5)
            {
                this.sectComboBox.SelectedIndex = 5;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 6)
            {
                this.sectComboBox.SelectedIndex = 6;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 7)
            {
                this.sectComboBox.SelectedIndex = 7;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上边缘厚度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "左边缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下边缘厚度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右边缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 8)
            {
                this.sectComboBox.SelectedIndex = 8;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (m_currentGsSectData.chSectType == 9)
            {
                this.sectComboBox.SelectedIndex = 9;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽厚度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "肢尖间距F");
            }
            else if (m_currentGsSectData.chSectType == 10)
            {
                this.sectComboBox.SelectedIndex = 10;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                // Type 10 shows eight rows, with fT and fF each shown twice: under the 纵工 labels
                // and again as 横工翼缘厚L and 横工翼缘宽P.
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "纵工腹板厚B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "纵工截面高H");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘厚T");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘宽F");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "横工腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "横工截面高D");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "横工翼缘厚L");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "横工翼缘宽P");
            }
            else if (m_currentGsSectData.chSectType == 11)
            {
                this.sectComboBox.SelectedIndex = 11;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "底边宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "左上边伸出T");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右上边伸出F");
            }
            else if (m_currentGsSectData.chSectType == 12)
            {
                this.sectComboBox.SelectedIndex = 12;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (m_currentGsSectData.chSectType == 13)
            {
                this.sectComboBox.SelectedIndex = 13;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
            }
            else if (m_currentGsSectData.chSectType == 14)
            {
                this.sectComboBox.SelectedIndex = 14;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨总宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨上下壁厚D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨左右壁厚F");
            }
            else if (m_currentGsSectData.chSectType == 15)
            {
                this.sectComboBox.SelectedIndex = 15;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                // Type 15 shows ten rows. The last four repeat fU, fT, fD and fF rather than
                // showing fU1, fT1, fD1 and fF1.
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U1");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚T1");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚D1");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽F1");
            }
            else if (m_currentGsSectData.chSectType == 16)
            {
                this.sectComboBox.SelectedIndex = 16;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }

                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "截面总宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢管外径U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨内径T");
            }
            else if (m_currentGsSectData.chSectType == 17)
            {
                this.sectComboBox.SelectedIndex = 17;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 18)
            {
                this.sectComboBox.SelectedIndex = 18;
                count = this.dataGridView2.Rows.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    dataGridView2.Rows.RemoveAt(1);
                }
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (m_currentGsSectData.chSectType == 19)
            {
                // Type 19 adds its rows without the clearing loop.
                // sectComboBox_SelectedIndexChanged adds no rows for index 19, so only the rows
                // below appear.
                this.sectComboBox.SelectedIndex = 19;
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public void AddDataGridRow(DataGridView dataGridView, string szValue)
        {
            // Cells are always created from dataGridView2's columns, whatever grid is passed, and
            // only the label cell is set. Rows.Add raises RowsAdded, where the value cell gets its
            // choices and value.
            DataGridViewRow newDataGridViewRow = new DataGridViewRow();
            newDataGridViewRow.CreateCells(this.dataGridView2);
            newDataGridViewRow.Cells[0].Value = szValue;
            dataGridView.Rows.Add(newDataGridViewRow);
        }

        /// <summary>
        /// 将索引为iRowIndex的行的1列放置一个组合框，但这个组合框未向容器添加数据
        /// </summary>
        public static void SectSetDataGridAddSectCobx(DataGridView DataGD, System.Windows.Forms.ComboBox Cobx, int iRowIndex)
        {
            try
            {
                // The combo box becomes a child of the grid and is given the position and size of
                // the display rectangle of column 1 in row iRowIndex, so it covers that cell.
                DataGD.Controls.Add(Cobx);
                System.Drawing.Rectangle rect = DataGD.GetCellDisplayRectangle(1, iRowIndex, false);
                Cobx.Left = rect.Left;
                Cobx.Top = rect.Top;
                Cobx.Width = rect.Width;
                Cobx.Height = rect.Height;
                Cobx.Visible = true;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(ex.Message);
            }
        }



        public void GetData()
        {
            DataGridViewColumn dgvTc = this.dataGridView2.Columns[1];
            DataGridViewComboBoxCell cbc = new DataGridViewComboBoxCell();
            this.m_ArrComboxItems.RemoveRange(0, m_ArrComboxItems.Count);
            this.m_ArrComboxItems.Add("封面附件");
            this.m_ArrComboxItems.Add("课文附件");
            this.m_ArrComboxItems.Add("试题附件");
            DataGridViewRow dataGridViewRow1 = new DataGridViewRow();
            dataGridViewRow1.CreateCells(this.dataGridView2);
            dataGridViewRow1.Cells[0].Value = "b";
            this.dataGridView2.Rows.Add(dataGridViewRow1);
        }

        /// <summary>
        /// 将数组strTmp里面的内容赋予m_ComboxData表里，m_ComboxData表的值为一col，多row, col名为Value，
        /// 第二个col名为ID，
        /// 将数组strTmp里面的内容写入父窗口的显示在组合框的值，ID表示index
        /// </summary>
        /// <param name="strTmp"></param>
        public void FormComboxData(string[] strTmp)
        {

            m_ComboxData.Reset();
            DataColumn DC = new DataColumn("Value", typeof(string));
            m_ComboxData.Columns.Add(DC);
            m_ComboxData.Columns.Add(new DataColumn("ID", typeof(string)));

            DataRow DRow;


            for (int i = 0; i < strTmp.Length; i++)
            {
                DRow = m_ComboxData.NewRow();
                DRow["Value"] = strTmp[i];
                DRow["ID"] = i;

                m_ComboxData.Rows.Add(DRow);
            }

        }

        /// <summary>
        /// 从表column里得到由strTmp初始化的数据表格
        /// </summary>
        /// <param name="column"></param>
        /// <param name="strTmp"></param>
        public void DgvCombobox(ref DataGridViewComboBoxCell column, string[] strTmp)
        {
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("tmp", typeof(string));
            dt.Columns.Add(dc);
            dt.Columns.Add(new DataColumn("ID", typeof(string)));


            DataRow dr;

            for (int i = 0; i < strTmp.Length; i++)
            {
                dr = dt.NewRow();
                dr["tmp"] = strTmp[i];
                dr["id"] = i;
                dt.Rows.Add(dr);
            }
            column.DataSource = dt;
            column.DisplayMember = "tmp";
            column.ValueMember = dt.Columns[1].ToString();
        }
        /// <summary>
        /// 初始化梁柱界面信息:将截面数据写入表格
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            GetData();


        }


        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridView2.CurrentCell.OwningColumn.Name == "col2")
            {
                System.Windows.Forms.ComboBox cb = (System.Windows.Forms.ComboBox)e.Control;
                cb.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dataGridView2.CurrentCell.OwningColumn.Name == "col2")
            {
                string sID = ((System.Windows.Forms.ComboBox)sender).SelectedValue.ToString();
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("id"));
                dt.Columns.Add(new DataColumn("text"));
                for (int i = 0; i < 20; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = sID + i.ToString();
                    dr[1] = sID + i.ToString();
                    dt.Rows.Add(dr);
                }
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).DataSource = dt;
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).DisplayMember = "text";
                ((DataGridViewComboBoxCell)dataGridView2.CurrentRow.Cells[4]).ValueMember = "id";
                //事件委托要删除，否则会循环
                ((System.Windows.Forms.ComboBox)sender).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
            }
        }


        /// <summary>
        /// 按照树节点的内容，在m_colFamilySymbols和m_beamFamilySymbols里分别搜，找到则将相应的截面数据，m_iCurentIndex，m_iGJType记下并返回该族类型
        /// 如果为未知族类型，则不存在返回null
        /// </summary>
        private FamilySymbol GetSymByNode(TreeNode tNode)
        {
            // Matches the node by its parent's text as family name and its own text as type name,
            // checking columns first, so a pair present in both lists resolves to the column. On a
            // match it records the list (1 columns, 2 beams), the index and that entry's section
            // data. With no match it returns null; m_currentGsSectData is then a new GsSectData,
            // while the index and list code keep their old values.
            m_currentGsSectData = new GsSectData();
            for (int i = 0; i < m_colFamilySymbols.Count(); i++)
            {
                if (tNode.Parent.Text.Equals(m_colFamilySymbols.ElementAt(i).Family.Name) && tNode.Text.Equals(m_colFamilySymbols.ElementAt(i).Name))
                {
                    m_currentGsSectData = m_colGsSectData[i];
                    m_iCurentIndex = i;
                    m_iGJType = 1;//柱族
                    return m_colFamilySymbols.ElementAt(i);
                }
            }
            for (int i = 0; i < m_beamFamilySymbols.Count(); i++)
            {
                if (tNode.Parent.Text.Equals(m_beamFamilySymbols.ElementAt(i).Family.Name) && tNode.Text.Equals(m_beamFamilySymbols.ElementAt(i).Name))
                {
                    m_iCurentIndex = i;
                    m_iGJType = 2;
                    m_currentGsSectData = m_beamGsSectData[i];
                    return m_beamFamilySymbols.ElementAt(i);
                }
            }
            return null;
        }

        /// <summary>
        ///根据familySym取得参数名到m_arrParaName，数值型参数值到m_ArrComboxItems，参数名和参数值到表dataGridView3
        /// </summary>
        /// <param name="familySym"></param>
        private void ShowSymParamByFamilySym(FamilySymbol familySym)
        {
            // Fills dataGridView3 with one row per name from GetParamNameFromFamSym, taking the
            // first parameter with that name.
            Parameter P = null;
            m_arrParaName = GetParamNameFromFamSym(familySym);
            this.m_ArrComboxItems.RemoveRange(0, m_ArrComboxItems.Count);
            foreach (string i in m_arrParaName)
            {
                P = familySym.GetParameters(i).ElementAt(0);
                if (P != null)
                {
                    DataGridViewRow dataGridViewRow1 = new DataGridViewRow();
                    dataGridViewRow1.CreateCells(dataGridView3);
                    dataGridViewRow1.Cells[0].Value = i;
                    // Double parameters are shown through Utils.FeetTomm rounded to one decimal,
                    // and the same text is offered as a dropdown choice for the section rows.
                    // ElementId parameters show the referenced element's name, or stay blank when
                    // it does not resolve.
                    switch (P.StorageType.ToString())
                    {
                        case "Double":
                            float it = (float)Math.Round(Utils.FeetTomm(P.AsDouble()), 1);
                            dataGridViewRow1.Cells[1].Value = it.ToString();
                            this.m_ArrComboxItems.Add(dataGridViewRow1.Cells[1].Value);
                            break;
                        case "ElementId":
                            Autodesk.Revit.DB.Element e = this.m_document.GetElement(P.AsElementId());
                            if (e != null)
                            {
                                dataGridViewRow1.Cells[1].Value = e.Name;
                            }
                            break;
                        default:
                            dataGridViewRow1.Cells[1].Value = Utils.FeetTomm(P.AsDouble()).ToString();
                            break;
                    }
                    dataGridView3.Rows.Add(dataGridViewRow1);
                }
            }
            // "0" is always offered as well, so a length can be set to zero from the dropdown.
            // Example: a type with b 400 and h 600 offers 400, 600 and 0, in parameter order.
            this.m_ArrComboxItems.Add("0");
            // Rows are sorted by name after filling, so the displayed order does not follow the
            // parameter order.
            this.dataGridView3.Sort(dataGridView3.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }



        private void dataGridView2_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Row 0 is the 截面类型 row and gets no choices.
            if (e.RowIndex == 0) return;
            DataGridViewComboBoxCell sheetC = dataGridView2.Rows[e.RowIndex].Cells[1] as DataGridViewComboBoxCell;
            if (sheetC != null)
            {
                // Each new value cell receives every choice in m_ArrComboxItems, plus
                // m_currentArrComboxValue when it is not among them, and that value is selected.
                // Example: choices 400, 600 and 0 with staged value 550 give 400, 600, 0, 550,
                // with 550 selected.
                for (int i = 0; i < m_ArrComboxItems.Count; i++)
                {
                    sheetC.Items.Add(m_ArrComboxItems[i]);
                }
                if (!sheetC.Items.Contains(this.m_currentArrComboxValue))
                {
                    sheetC.Items.Add(this.m_currentArrComboxValue);
                }
            }
            if (sheetC.Items.Contains(this.m_currentArrComboxValue))
            {
                sheetC.Value = this.m_currentArrComboxValue;
            }
        }

        private void sectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs when the user picks another section type, and also when SectSetDataGridAddData
            // sets SelectedIndex. It keeps row 0, replaces all other rows with the labels of the
            // chosen type, and prefills them from m_currentGsSectData, the data stored for the
            // node, not from values edited in the grid.
            int trCount = this.dataGridView2.Rows.Count;
            int iSelectedIndex = this.sectComboBox.SelectedIndex;
            for (int i = 0; i < trCount - 1; i++)
            {
                dataGridView2.Rows.RemoveAt(1);
            }

            // The section picture follows the chosen index.
            ShowFamSymImage(iSelectedIndex);



            // Labels and field order match those in SectSetDataGridAddData for the same type.
            // WriteDataGridSectDataToGSSectData relies on this when it reads the rows back by
            // label.
            if (this.sectComboBox.SelectedIndex == 1)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "截面总宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");

            }
            else if (this.sectComboBox.SelectedIndex == 2)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");

            }
            else if (this.sectComboBox.SelectedIndex == 3)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "圆形直径B");
            }
            else if (this.sectComboBox.SelectedIndex == 4)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外接圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "多边形边数H");
            }
            else if (this.sectComboBox.SelectedIndex == 5)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");

            }
            else if (this.sectComboBox.SelectedIndex == 6)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "上翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }

            else if (this.sectComboBox.SelectedIndex == 7)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上边缘厚度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "左边缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下边缘厚度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右边缘厚度F");

            }
            else if (this.sectComboBox.SelectedIndex == 8)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "内圆直径H");

            }
            else if (this.sectComboBox.SelectedIndex == 9)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "上翼缘宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "下翼缘宽厚度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "肢尖间距F");

            }
            else if (this.sectComboBox.SelectedIndex == 10)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "纵工腹板厚B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "纵工截面高H");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘厚T");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "纵工翼缘宽F");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "横工腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "横工截面高D");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "横工翼缘厚L");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "横工翼缘宽P");
            }
            else if (this.sectComboBox.SelectedIndex == 11)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "底边宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "左上边伸出T");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "右上边伸出F");
            }
            else if (this.sectComboBox.SelectedIndex == 12)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "外圆直径B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (this.sectComboBox.SelectedIndex == 13)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 14)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨总宽度U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨上下壁厚D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨左右壁厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 15)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨总高度T");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 16)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "截面总宽度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                AddDataGridRow(dataGridView2, "钢管外径U");
                this.m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                AddDataGridRow(dataGridView2, "钢骨内径T");
            }
            else if (this.sectComboBox.SelectedIndex == 17)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (this.sectComboBox.SelectedIndex == 18)
            {
                this.m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                AddDataGridRow(dataGridView2, "腹板厚度B");
                this.m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                AddDataGridRow(dataGridView2, "截面总高度H");
                this.m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                AddDataGridRow(dataGridView2, "翼缘宽度D");
                this.m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
        }

        /// <summary>
        /// 根据不同的数据类型显示相应的构建图片
        /// </summary>
        /// <param name="iSelectedIndex"></param>
        private void ShowFamSymImage(int iSelectedIndex)
        {
            // Pictures are loaded by combo index from the 截面类型 folder under
            // TGsGlobal.Application.FamilyLibDir. Index 6 and index 19 both use 十字形.png, and index
            // 0 or 4 leaves the current picture.
            String str = TGsGlobal.Application.FamilyLibDir + "\\截面类型";
            if (iSelectedIndex == 1)
            {
                pictureBox2.ImageLocation = str + @"\矩形.png";
                return;
            }
            else if (iSelectedIndex == 2)
            {
                pictureBox2.ImageLocation = str + @"\工字形.png";
                return;
            }
            else if (iSelectedIndex == 3)
            {
                pictureBox2.ImageLocation = str + @"\圆形.png";
                return;
            }
            else if (iSelectedIndex == 5)
            {
                pictureBox2.ImageLocation = str + @"\槽形.png";
                return;
            }
            else if (iSelectedIndex == 6)
            {
                pictureBox2.ImageLocation = str + @"\十字形.png";
                return;
            }
            else if (iSelectedIndex == 7)
            {
                pictureBox2.ImageLocation = str + @"\箱形.png";
                return;
            }
            else if (iSelectedIndex == 8)
            {
                pictureBox2.ImageLocation = str + @"\圆管.png";
                return;
            }
            else if (iSelectedIndex == 9)
            {
                pictureBox2.ImageLocation = str + @"\双槽.png";
                return;
            }
            else if (iSelectedIndex == 10)
            {
                pictureBox2.ImageLocation = str + @"\十字工.png";
                return;
            }
            else if (iSelectedIndex == 11)
            {
                pictureBox2.ImageLocation = str + @"\梯形.png";
                return;
            }
            else if (iSelectedIndex == 12)
            {
                pictureBox2.ImageLocation = str + @"\钢管混凝土.png";
                return;
            }
            else if (iSelectedIndex == 13)
            {
                pictureBox2.ImageLocation = str + @"\工形劲.png";
                return;
            }
            else if (iSelectedIndex == 14)
            {
                pictureBox2.ImageLocation = str + @"\箱形劲.png";
                return;
            }
            else if (iSelectedIndex == 15)
            {
                pictureBox2.ImageLocation = str + @"\十字劲.png";
                return;
            }
            else if (iSelectedIndex == 16)
            {
                pictureBox2.ImageLocation = str + @"\圆形劲.png";
                return;
            }
            else if (iSelectedIndex == 17)
            {
                pictureBox2.ImageLocation = str + @"\L形.png";
                return;
            }
            else if (iSelectedIndex == 18)
            {
                pictureBox2.ImageLocation = str + @"\T形.png";
                return;
            }
            else if (iSelectedIndex == 19)
            {
                pictureBox2.ImageLocation = str + @"\十字形.png";
                return;
            }
        }

        private void dataGridView2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                if (((DataGridView)sender).CurrentCell.OwningColumn.Name == "Column2")
                {
                    ((DataGridViewComboBoxEditingControl)e.Control).DropDownStyle = ComboBoxStyle.DropDown;
                }
            }
        }
        public class NameComparer : IComparer<Autodesk.Revit.DB.Element>
        {
            /// <summary>
            /// Orders levels by ascending elevation. Both arguments are used as Level, so it is
            /// meant for lists that hold only Level elements.
            /// </summary>
            public int Compare(Autodesk.Revit.DB.Element x, Autodesk.Revit.DB.Element y)
            {
                Level lx = x as Level;
                Level ly = y as Level;
                return lx.Elevation.CompareTo(ly.Elevation);
            }

        }
    }
}
