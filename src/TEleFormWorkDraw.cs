/*
 * Generates reinforcement construction drawings for each standard floor inside Revit. Do first
 * loads drawing options from splot.ini into the shared TGsGlobal state and opens the project data.
 * It then shows FormMakeSGT, which is handed this instance and its public fields, and writes the
 * accepted options back to the globals and to the ini file. Next it prepares shared parameters,
 * tag families, and default text and dimension types in the active document. Finally it runs one
 * pass per standard floor through TGsGlobal.WStates.GraphGroup: load, analyse, output slabs, beams
 * and walls/columns, save and clear, with a progress bar and a final retagging step.
 */
using System;
using System.Text;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using CyriLin;
using System.IO;
using Autodesk.Revit.UI.Selection;
using PrivoNiaTools;

namespace PrivoNia
{
    /// <summary>
    /// Revit external command whose entry point is the inherited Do override below. Manual
    /// transaction mode means Revit opens no transaction for it, so any document changes depend on
    /// the GraphGroup and CanvasWin calls it makes.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(JournalingMode.UsingCommandData)]
    public class TEleFormWorkDraw : TElementWorkDraw
    {
        /// <summary>
        /// 标准层是否生成
        /// </summary>
        public bool[] m_bStdLayerMods;
        /// <summary>
        /// 标准层比例
        /// </summary>
        public short[] m_oProportions;
        /// <summary>
        /// 标准层图幅
        /// </summary>
        public short[] m_oPageSizes;
        /// <summary>
        /// 存数据的建筑层名
        /// </summary>
        public string[] m_sSaveDataLayerNames;
        public int m_iReadType;
        /// <summary>
        /// 自动合并板
        /// </summary>
        public bool m_bAutoMergeSlab = true;
        /// <summary>
        /// 自动对齐板
        /// </summary>
        public bool m_bAutoThrough = true;
        /// <summary>
        /// 自动移动板注写
        /// </summary>
        public bool m_bAutoMoveSlabStr = true;
        /// <summary>
        /// 自动合并梁
        /// </summary>
        public bool m_bAutoMergeBeam = true;
        /// <summary>
        /// 自动移动梁注写
        /// </summary>
        public bool m_bAutoMoveBeamStr = true;
        /// <summary>
        /// 自动合并柱
        /// </summary>
        public bool m_bAutoMergeCol = true;
        /// <summary>
        /// 自动合并墙
        /// </summary>
        public bool m_bAutoMergeWall = true;
        /// <summary>
        /// 自动合并暗柱
        /// </summary>
        public bool m_bAutoMergeACol = true;
        /// <summary>
        /// 自动截取柱和墙
        /// </summary>
        public bool m_bAutoMarkColWall = true;
        /// <summary>
        /// 自动移动柱墙注写
        /// </summary>
        public bool m_bAutoMoveColWallStr = true;
        /// <summary>
        /// 梁比例
        /// </summary>
        public float m_fGbmajor = 0.1f;
        /// <summary>
        /// 柱比例
        /// </summary>
        public float m_fGbcol = 0.1f;
        /// <summary>
        /// 暗柱合并距离
        /// </summary>
        public float m_fAColDist = 0.2f;
        /// <summary>
        /// 柱平法施工图
        /// </summary>
        public bool m_bTypeCol = true;
        /// <summary>
        /// 梁平法施工图
        /// </summary>
        public bool m_bTypeBeam = true;
        /// <summary>
        /// 楼板平法施工图
        /// </summary>
        public bool m_bTypeSlab = true;
        /// <summary>
        /// 绘制梁柱模板图
        /// </summary>
        public bool m_bGraphTemplate = true;
        /// <summary>
        /// 绘制板梁墙柱钢筋图
        /// </summary>
        public bool m_bGraphSteelWorkingDrawing = true;
        /// <summary>
        /// 钢筋工程量计算书
        /// </summary>
        public bool m_bGraphCalcSteel = true;
        /// <summary>
        /// Sets only the command name; all per-run state is built inside Do.
        /// </summary>
        public TEleFormWorkDraw() : base()
        {
            /// 命令入口处
            m_sCommandName = "生成Revit施工图";           // 命令名
        }
        /// <summary>
        /// 生成revit施工图
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Do(ExternalCommandData commandData,
             ref string message, ElementSet elements)
        {
            // One shared 255-character buffer serves every ini read below, with at most 41
            // characters requested per key. A nonzero return is taken as the key being present;
            // otherwise the global value already in ShowParameter or GBRatio is left unchanged.
            System.Text.StringBuilder sTmp = new StringBuilder(255);
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMERGESLAB", null, sTmp, 41, "splot.ini") != 0)
            {
                // Only the exact text YES gives true. NO, yes or any other present value gives
                // false, so a key written in lowercase turns the option off.
                TGsGlobal.WStates.ShowParameter.bAutoMergeSlab = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOTHROUGH", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoThrough = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMOVESLABSTR", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMoveSlabStr = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMERGEBEAM", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMergeBeam = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMOVEBEAMSTR", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMERGECOL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMergeCol = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMERGEWALL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMergeWall = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMERGEACOL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMergeACol = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMARKCOLWALL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMarkColWall = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "AUTOMOVECOLWALLSTR", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bAutoMoveColWallStr = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "TYPECOL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bTypeCol = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "TYPEBEAM", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bTypeBeam = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "TYPESLAB", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bTypeSlab = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "GRAPHTEMPLATE", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bGraphTemplate = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "GRAPHSTEELWORKINGDRAWING", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bGraphSteelWorkingDrawing = (sTmp.ToString() == "YES") ? true : false;
            }
            if (OS.SysGSGetPrivateProfileString("DWGOUTINFO", "GRAPHCALCSTEEL", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.ShowParameter.bGraphCalcSteel = (sTmp.ToString() == "YES") ? true : false;
            }
            // The scale and distance values in the GBRATIO section are parsed with StringToFloat
            // into GBRatio. They are written back later with float.ToString, which formats using
            // the current culture.
            if (OS.SysGSGetPrivateProfileString("GBRATIO", "COLUMN", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.GBRatio.gbcol = CyriLin.CyriLin.StringToFloat(sTmp.ToString());
            }
            if (OS.SysGSGetPrivateProfileString("GBRATIO", "ACOLMERGEDIST", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.GBRatio.fAColMergeDist = CyriLin.CyriLin.StringToFloat(sTmp.ToString());
            }
            if (OS.SysGSGetPrivateProfileString("GBRATIO", "MAJOR", null, sTmp, 41, "splot.ini") != 0)
            {
                TGsGlobal.WStates.GBRatio.gbmajor = CyriLin.CyriLin.StringToFloat(sTmp.ToString());
            }

            // 得到项目文件
            string tmps = "";
            // If no project path is available, the command ends here, reporting Succeeded without
            // touching the document or the ini file.
            if (!TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref tmps)) { return Autodesk.Revit.UI.Result.Succeeded; }
            
            TGsGlobal.WStates.Path.FileName = tmps;
            // The project file name must be stored before ReadAnInform runs, because reading the
            // project information follows it. If the read fails, the command ends quietly with
            // Succeeded.
            if (!TGsGlobal.WStates.GraphGroup.ReadAnInform()) { return Autodesk.Revit.UI.Result.Succeeded; }
            TGsGlobal.WStates.ReadHabitFromIni();

            // The number of standard floors sizes every per-floor array. Zero or a negative count
            // ends the command before any dialog is shown.
            short layernum = TGsGlobal.WStates.GeneralInform.StdFloor.number;
            if (layernum <= 0) { return Autodesk.Revit.UI.Result.Succeeded; }

            m_bStdLayerMods = new bool[(int)layernum];
            m_oProportions = new short[(int)layernum];
            m_oPageSizes = new short[(int)layernum];
            m_sSaveDataLayerNames = new string[(int)layernum];

            // The short i is reused as the index for all three floor loops in this method.
            short i;
            for (i = 0; i < layernum; i++)
            {
                m_bStdLayerMods[i] = true;
                m_oProportions[i] = 100; m_oPageSizes[i] = 0;
                short layer;
                // Standard floor i begins one geometric layer after the last layer of floor i-1.
                // For example, with geostdfloor {3, 7}, floor 0 maps to layer 1, floor 1 to layer
                // 4 and floor 2 to layer 8.
                if (i == 0) { layer = (short)1; }
                else { layer = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 1] + 1); }
                TLayerInform item = TGsGlobal.States.GetLayerInformForLayerNo(layer);
                // The architectural name stored here is later used to look the layer up again by
                // name. An empty name makes that later lookup the only check, and a failed lookup
                // skips the floor with a message.
                if (item != null) { m_sSaveDataLayerNames[i] = item.m_sJianName; }
                else { m_sSaveDataLayerNames[i] = ""; }
            }

            // 输入比例，选择要生成的施工图
            bool tmp = true;
            // These locals receive the accepted dialog choices after OK and then drive every later
            // branch, so the per-floor loop depends on them rather than on the fields or globals.
            bool bTypeSlab = tmp, bTypeBeam = tmp, bTypeCol = tmp, bGraphTemplate = tmp, bGraphSteelWorkingDrawing = tmp, bGraphCalcSteel = tmp;
            // Runs after the defaults of 100 and 0 have been filled in, so any scales and sheet
            // sizes it reads replace those defaults.
            TGsGlobal.WStates.GraphGroup.ReadProportions(layernum, ref m_oProportions, ref m_oPageSizes);
            // The start number and column drawing information are loaded into WStates strings
            // before the dialog and stored back with SetStartNumber and SetColGraphInfo only after
            // OK.
            TGsGlobal.WStates.GraphGroup.GetStartNumber(TGsGlobal.WStates.m_sStartNumber);
            TGsGlobal.WStates.GraphGroup.GetColGraphInfo(TGsGlobal.WStates.m_sColGraphInfo);

            // The dialog receives this instance. The fields assigned next are set after
            // construction but before ShowDialog, and are read back only when the dialog returns
            // OK.
            FormMakeSGT dlg = new FormMakeSGT(this);
            ///更新信息
            m_bAutoMergeSlab = TGsGlobal.WStates.ShowParameter.bAutoMergeSlab;
            m_bAutoThrough = TGsGlobal.WStates.ShowParameter.bAutoThrough;
            m_bAutoMoveSlabStr = TGsGlobal.WStates.ShowParameter.bAutoMoveSlabStr;
            m_bAutoMergeBeam = TGsGlobal.WStates.ShowParameter.bAutoMergeBeam;
            m_bAutoMoveBeamStr = TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr;
            m_bAutoMergeCol = TGsGlobal.WStates.ShowParameter.bAutoMergeCol;
            m_bAutoMergeWall = TGsGlobal.WStates.ShowParameter.bAutoMergeWall;
            m_bAutoMergeACol = TGsGlobal.WStates.ShowParameter.bAutoMergeACol;
            m_bAutoMarkColWall = TGsGlobal.WStates.ShowParameter.bAutoMarkColWall;
            m_bAutoMoveColWallStr = TGsGlobal.WStates.ShowParameter.bAutoMoveColWallStr;
            m_fGbmajor = TGsGlobal.WStates.GBRatio.gbmajor;
            m_fGbcol = TGsGlobal.WStates.GBRatio.gbcol;
            m_fAColDist = TGsGlobal.WStates.GBRatio.fAColMergeDist;
            m_bTypeCol = TGsGlobal.WStates.ShowParameter.bTypeCol;
            m_bTypeBeam = TGsGlobal.WStates.ShowParameter.bTypeBeam;
            m_bTypeSlab = TGsGlobal.WStates.ShowParameter.bTypeSlab;
            m_bGraphTemplate = TGsGlobal.WStates.ShowParameter.bGraphTemplate;
            m_bGraphSteelWorkingDrawing = TGsGlobal.WStates.ShowParameter.bGraphSteelWorkingDrawing;
            m_bGraphCalcSteel = TGsGlobal.WStates.ShowParameter.bGraphCalcSteel;

            // Any result other than OK ends the command. The globals keep the values loaded from
            // splot.ini, but nothing is written back to the ini file and the document is not
            // modified.
            if (dlg.ShowDialog() != DialogResult.OK) { return Autodesk.Revit.UI.Result.Succeeded; }
            ////更新信息
            TGsGlobal.WStates.ShowParameter.bAutoMergeSlab = m_bAutoMergeSlab;
            TGsGlobal.WStates.ShowParameter.bAutoThrough = m_bAutoThrough;
            TGsGlobal.WStates.ShowParameter.bAutoMoveSlabStr = m_bAutoMoveSlabStr;
            TGsGlobal.WStates.ShowParameter.bAutoMergeBeam = m_bAutoMergeBeam;
            TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr = m_bAutoMoveBeamStr;
            TGsGlobal.WStates.ShowParameter.bAutoMergeCol = m_bAutoMergeCol;
            TGsGlobal.WStates.ShowParameter.bAutoMergeWall = m_bAutoMergeWall;
            TGsGlobal.WStates.ShowParameter.bAutoMergeACol = m_bAutoMergeACol;
            TGsGlobal.WStates.ShowParameter.bAutoMarkColWall = m_bAutoMarkColWall;
            TGsGlobal.WStates.ShowParameter.bAutoMoveColWallStr = m_bAutoMoveColWallStr;
            TGsGlobal.WStates.GBRatio.gbmajor = m_fGbmajor;
            TGsGlobal.WStates.GBRatio.gbcol = m_fGbcol;
            TGsGlobal.WStates.GBRatio.fAColMergeDist = m_fAColDist;
            TGsGlobal.WStates.ShowParameter.bTypeCol = m_bTypeCol;
            TGsGlobal.WStates.ShowParameter.bTypeBeam = m_bTypeBeam;
            TGsGlobal.WStates.ShowParameter.bTypeSlab = m_bTypeSlab;
            TGsGlobal.WStates.ShowParameter.bGraphTemplate = m_bGraphTemplate;
            TGsGlobal.WStates.ShowParameter.bGraphSteelWorkingDrawing = m_bGraphSteelWorkingDrawing;
            TGsGlobal.WStates.ShowParameter.bGraphCalcSteel = m_bGraphCalcSteel;

            // Snapshot of the chosen drawing types. Together they decide which shared parameters
            // are added, which read flags are set, and which outputs are produced for each floor.
            bTypeSlab = m_bTypeSlab; bTypeBeam = m_bTypeBeam; bTypeCol = m_bTypeCol; bGraphTemplate = m_bGraphTemplate; bGraphSteelWorkingDrawing = m_bGraphSteelWorkingDrawing; bGraphCalcSteel = m_bGraphCalcSteel;

            /// 将可选参数保存进splot.ini文件
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMERGESLAB", (TGsGlobal.WStates.ShowParameter.bAutoMergeSlab) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOTHROUGH", (TGsGlobal.WStates.ShowParameter.bAutoThrough) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMOVESLABSTR", (TGsGlobal.WStates.ShowParameter.bAutoMoveSlabStr) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMERGEBEAM", (TGsGlobal.WStates.ShowParameter.bAutoMergeBeam) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMOVEBEAMSTR", (TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMERGECOL", (TGsGlobal.WStates.ShowParameter.bAutoMergeCol) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMERGEWALL", (TGsGlobal.WStates.ShowParameter.bAutoMergeWall) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMERGEACOL", (TGsGlobal.WStates.ShowParameter.bAutoMergeACol) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMARKCOLWALL", (TGsGlobal.WStates.ShowParameter.bAutoMarkColWall) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "AUTOMOVECOLWALLSTR", (TGsGlobal.WStates.ShowParameter.bAutoMoveColWallStr) ? "YES" : "NO", "splot.ini");

            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "TYPECOL", (TGsGlobal.WStates.ShowParameter.bTypeCol) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "TYPEBEAM", (TGsGlobal.WStates.ShowParameter.bTypeBeam) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "TYPESLAB", (TGsGlobal.WStates.ShowParameter.bTypeSlab) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "GRAPHTEMPLATE", (TGsGlobal.WStates.ShowParameter.bGraphTemplate) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "GRAPHSTEELWORKINGDRAWING", (TGsGlobal.WStates.ShowParameter.bGraphSteelWorkingDrawing) ? "YES" : "NO", "splot.ini");
            OS.SysGSWritePrivateProfileString("DWGOUTINFO", "GRAPHCALCSTEEL", (TGsGlobal.WStates.ShowParameter.bGraphCalcSteel) ? "YES" : "NO", "splot.ini");

            OS.SysGSWritePrivateProfileString("GBRATIO", "COLUMN", TGsGlobal.WStates.GBRatio.gbcol.ToString(), "splot.ini");
            OS.SysGSWritePrivateProfileString("GBRATIO", "ACOLMERGEDIST", TGsGlobal.WStates.GBRatio.fAColMergeDist.ToString(), "splot.ini");
            OS.SysGSWritePrivateProfileString("GBRATIO", "MAJOR", TGsGlobal.WStates.GBRatio.gbmajor.ToString(), "splot.ini");

            TGsGlobal.WStates.GraphGroup.SetStartNumber(TGsGlobal.WStates.m_sStartNumber);
            TGsGlobal.WStates.GraphGroup.SetColGraphInfo(TGsGlobal.WStates.m_sColGraphInfo);

            // Ensures that MergeAllColumn with the column ratio runs at most once across all
            // floors, on the first floor where column drawings and automatic column merging are
            // both on.
            bool isSetAcolRatio = false;

            // Font setup runs once, before any text, dimension or tag types are created below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            // Shared parameters are added only for the selected drawing types. Column drawings add
            // three sets, covering columns, walls and the ACol elements.
            if (bTypeSlab)
            {
                TGsGlobal.States.GraphGroup.AddSlabSteelShareParams();
            }
            if (bTypeBeam)
            {
                TGsGlobal.States.GraphGroup.AddBeamSteelShareParams();
            }
            if (bTypeCol)
            {
                TGsGlobal.States.GraphGroup.AddColSteelShareParams();
                TGsGlobal.States.GraphGroup.AddWallSteelShareParams();
                TGsGlobal.States.GraphGroup.AddAColSteelShareParams();
            }

            // 打开注写所需族大注图章
            TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolXieHook = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板正筋(斜钩)");
            TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolNoHook = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板正筋(无钩)");
            TGsGlobal.WStates.pGraphFamily.SlabBreinfamilySymbolCircleHook = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板正筋(圆钩)");

            TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolSingleStrecth = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板负筋(单边)");
            TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolDoubleStrecth = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板负筋(双边)");
            TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\板钢筋施工图", "GS-板负筋(贯通)");
            // The hook length passed to all three families is 14.0f / 1000.0f (0.014) only when
            // b11G101Slab is set and ch11G101SlabHook is 0. In every other case it is 0.15. The
            // three symbols are dereferenced through .Family without a null check.
            if (TGsGlobal.WStates.ShowParameter.b11G101Slab && TGsGlobal.WStates.ShowParameter.ch11G101SlabHook == 0)
            {
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolSingleStrecth.Family, 14.0f / 1000.0f);
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolDoubleStrecth.Family, 14.0f / 1000.0f);
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein.Family, 14.0f / 1000.0f);
            }
            else
            {
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolSingleStrecth.Family, 0.15f);
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolDoubleStrecth.Family, 0.15f);
                TGsGlobal.States.GraphGroup.ModSreinHookLen(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, TGsGlobal.WStates.pGraphFamily.SlabSreinfamilySymbolThroughSrein.Family, 0.15f);
            }

            // Two symbols from the beam folder, one for 0 degrees and one for 90 degrees, are
            // stored for the beam output step.
            TGsGlobal.WStates.pGraphFamily.BeamConForcefamilySymbol0 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\梁钢筋施工图", "GS-梁密箍吊筋0度");
            TGsGlobal.WStates.pGraphFamily.BeamConForcefamilySymbol90 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\梁钢筋施工图", "GS-梁密箍吊筋90度");

            // SetDefaultFamilyTypeId makes this symbol the document's default type for the
            // structural framing tag category. The other tag categories below are set the same
            // way.
            ElementId id1 = new ElementId(BuiltInCategory.OST_StructuralFramingTags);
            FamilySymbol symbol1 = null;
            symbol1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFramingTags, "\\梁钢筋施工图", "GS-梁左筋");
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id1, symbol1.Id);

            ElementId id2 = new ElementId(BuiltInCategory.OST_StructuralFoundationTags);
            FamilySymbol symbol2 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralFoundationTags, "\\板钢筋施工图", "GS-板编号");
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id2, symbol2.Id);

            ElementId id3 = new ElementId(BuiltInCategory.OST_StructuralColumnTags);
            // This overload passes a second type name. The column tag default is taken from the
            // symbol it returns.
            FamilySymbol symbol3 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructuralColumnTags, "\\柱钢筋施工图", "GS-柱集中标注", "GS-柱简标");
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id3, symbol3.Id);

            ElementId id4 = new ElementId(BuiltInCategory.OST_WallTags);
            FamilySymbol symbol4;
            // When chBranchNoParallel is 1, the parallel-oriented wall tag type becomes the wall
            // tag default; any other value selects the horizontal one. The same flag later decides
            // whether GetBranchNoParallelPos runs for each floor.
            if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                symbol4 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(平行)", "GS-墙身简标");
            else
                symbol4 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_WallTags, "\\墙钢筋施工图", "GS-墙身集中标注(水平)", "GS-墙身简标");
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id4, symbol4.Id);


            ElementId id5 = new ElementId(BuiltInCategory.OST_StructConnectionTags);
            FamilySymbol symbol5 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_StructConnectionTags, "\\墙钢筋施工图", "GS-暗柱集中标注", "GS-暗柱简标");
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id5, symbol5.Id);

            // Loads the symbol for the generic model tag category from the assembly folder.
            FamilySymbol symbol6 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericModelTags, "\\装配", "GS-预制构件编号");

            //// 文字增加运算部分
            float mm = 3.0f / 1000;
            TextNoteType tType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(mm);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, tType.Id);

            // 尺寸样式
            mm = 2.5f / 1000;
            // The style name uses the canvas proportion at this moment; the per-floor scales are
            // applied only later, inside the loop. With a proportion of 100, the name becomes
            // GS-250, because 0.0025 × 1000 × 100 gives 250 after the short cast.
            string strName = string.Format("GS-{0}", (short)(mm * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion+0.001));
            // Here size is (short)(2.5 + 0.001), which is 2. The cast truncates the fraction.
            double size = (short)(mm * 1000+0.001);
            ElementType eDim = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(strName, 0.8, 4, 1, 4.0, 1.0, "Revit", size, new Color(0, 0, 0), 5.0);
            // If no dimension style can be created, the user sees a message and the command stops
            // with Succeeded. The shared parameters and default types already applied stay in the
            // document.
            if (eDim == null)
            {
                MessageBox.Show("不能创建合适的尺寸样式");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // The canvas keeps this type for the dimensions it draws, and the same type is also
            // made the document default.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = eDim;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.DimensionType, eDim.Id);



            // Runs after all document defaults are in place and before the graph node list is
            // formed from the read flags.
            TGsGlobal.States.GetLayerInformFromHeigh();

            // Column drawings also require beam and slab data, so each read flag is true when its
            // own type or the column type is chosen. For example, columns only means walls,
            // columns, beams and slabs are all read; beams only means only beams are read.
            m_bReadWall = bTypeCol;
            m_bReadCol = bTypeCol;
            m_bReadBeam = bTypeBeam;
            m_bReadSlab = bTypeSlab;
            if (bTypeCol)
            {
                m_bReadBeam = true;
                m_bReadSlab = true;
            }
            // 计算节点显示属性,通过m_bReadWall等参数控制
            FormGraphListNode(commandData);

            ///初始化图形分组
            TGsGlobal.WStates.GraphGroup.m_bReDraw = true;
            TGsGlobal.WStates.GraphGroup.m_bTipReDraw = true;
            TGsGlobal.WStates.GraphGroup.DeleteAll();
            TGsGlobal.WStates.GraphGroup.ColForceHead.Clear();
            TGsGlobal.WStates.GraphGroup.WallForceHead.Clear();
            TGsGlobal.WStates.GraphGroup.ReadReinfSort();

            TLayerInform lquery;
            IntPtr MainWinHandle = RenveVelApplication.GetRevitMainHandle();
            // The progress bar is created with the Revit main window handle and stored in the
            // inherited field until Finish.
            m_progressBar = new GsProgressBar(MainWinHandle, "开始生成施工图...", false);
            m_progressBar.Start();

            int nStepPrg = 0; ///进度计步器
            // Counts progress steps as one preprocessing step per selected floor, plus one per
            // chosen drawing type, plus one extra. For example, 3 floors with all three types
            // gives 3 × 4 + 1 = 13 steps, so each step adds 100 / 13 = 7.
            for (i = 0; i < layernum; i++)
            {
                if (m_bStdLayerMods[i])
                {
                    nStepPrg++;
                    if (bTypeSlab) { nStepPrg++; }
                    if (bTypeBeam) { nStepPrg++; }
                    if (bTypeCol) { nStepPrg++; }                    
                }
            }
            nStepPrg++;///
            // Integer division can give 0 once there are more than 100 steps. The next line raises
            // it to 1, so the bar still moves.
            if (nStepPrg != 0) nStepPrg = 100 / nStepPrg;
            if (nStepPrg < 1) nStepPrg = 1;
            if (nStepPrg == 0) nStepPrg = 100;
            int value = 0;

            string str;

            //20130403 暗柱形状填充设置  
            string strAColShadowFill = TGsGlobal.WStates.ShowParameter.szAColShadowFill;
            if (TGsGlobal.WStates.ShowParameter.szAColShadowFill == "null")
                TGsGlobal.WStates.ShowParameter.szAColShadowFill = "SOLID";

            // Main per-floor pass. Each floor goes through the same sequence: load its graph, set
            // the canvas scale and bounds, analyse each chosen type, output the views, then save
            // and clear the shared graph state before the next floor.
            for (i = 0; i < layernum; i++)
            {
                if (m_bStdLayerMods[i] == false) continue;
                // The floor's data layer is found again by the stored architectural name. A
                // missing layer, or one whose geometric number is 0, produces a message, and the
                // floor is skipped without advancing the progress value.
                lquery = TGsGlobal.States.GetLayerInformForJianName(m_sSaveDataLayerNames[i]);
                if (lquery == null || lquery.m_iGeoNo == 0)
                {
                    MessageBox.Show("没有找到建筑层：" + m_sSaveDataLayerNames[i] + ",存施工图数据！");
                    continue;
                }

                // The value is capped at 100 after every increment, because the step size was
                // rounded up to at least 1.
                value = value + nStepPrg;
                if (value > 100) value = 100;
                str = string.Format("预处理标准层{0}施工图...", i + 1);
                m_progressBar.SetProgress(str, value);

                // The draw window gets the 1-based standard floor and its first geometric layer,
                // using the same mapping as the setup loop. For example, floor index 2 with
                // geostdfloor {3, 7} gives layer 8.
                TGsGlobal.WStates.DrawWindow.stdlayer = (short)(i + 1);
                if (i == 0) TGsGlobal.WStates.DrawWindow.geolayer = 1;
                else TGsGlobal.WStates.DrawWindow.geolayer = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[i - 1] + 1);
                // LoadGraph must come first, because the extents copied to the canvas just below
                // are the ones it fills in for this floor.
                TGsGlobal.WStates.GraphGroup.LoadGraph((short)(i + 1));
                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = m_oProportions[i];
                // The scaler is 1000 times the print-to-draw ratio from WStates.
                TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f * TGsGlobal.WStates.GetPrintAndDrawRatio();
                TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize = TGsGlobal.WStates.GraphGroup.m_fMaxsizeX;
                TGsGlobal.WStates.DrawWindow.CanvasWin.x_minsize = TGsGlobal.WStates.GraphGroup.m_fMinsizeX;
                TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize = TGsGlobal.WStates.GraphGroup.m_fMaxsizeY;
                TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize = TGsGlobal.WStates.GraphGroup.m_fMinsizeY;
                // Column and wall forces are read and then applied to the loaded graph. Their
                // lists are cleared at the end of each floor, so every floor reads its own.
                TGsGlobal.WStates.GraphGroup.ReadColForce();
                TGsGlobal.WStates.GraphGroup.ReadWallForce();
                TGsGlobal.WStates.GraphGroup.SetColForce();
                TGsGlobal.WStates.GraphGroup.SetWallForce();

                // 对板分析
                if (bTypeSlab)
                {
                    // When chNoMergeSlab is 0, slabs are merged only if automatic slab merging is
                    // on. Any other value calls NoMergeSlab instead. MergeTheLayerDBSlab runs in
                    // both cases.
                    if (TGsGlobal.WStates.ShowParameter.chNoMergeSlab == 0)
                    {
                        if (TGsGlobal.WStates.ShowParameter.bAutoMergeSlab)
                            TGsGlobal.WStates.GraphGroup.MergeTheLayerSlab(false);
                    }
                    else
                    {
                        TGsGlobal.WStates.GraphGroup.NoMergeSlab();
                    }
                    TGsGlobal.WStates.GraphGroup.MergeTheLayerDBSlab();
                    if (TGsGlobal.WStates.ShowParameter.chSlabSizeHornShow == 1)       // 板尺寸未绘制时显示边界线
                        TGsGlobal.WStates.GraphGroup.SetSlabSizeHornShow();   // 计算板尺寸意向线
                }

                // 对墙柱分析
                if (bTypeCol)
                {
                    // When chColGBInTheLayer is 1, per-floor column marking is prepared here, and
                    // the sorting of marked columns below also runs on each floor.
                    if (TGsGlobal.WStates.ShowParameter.chColGBInTheLayer == 1)
                    {
                        TGsGlobal.WStates.GraphGroup.DisGBContColumnForEveryLayer();  /// 显示每标准层的标注区分
                    }

                    if (TGsGlobal.WStates.ShowParameter.bAutoMergeCol)
                    {
                        if (!isSetAcolRatio)
                        {
                            // MergeAllColumn reads the shared GBRatio.ratio, so the column ratio
                            // is assigned immediately before it. The merge itself happens only on
                            // the first qualifying floor.
                            TGsGlobal.WStates.GBRatio.ratio = TGsGlobal.WStates.GBRatio.gbcol;
                            TGsGlobal.WStates.GraphGroup.MergeAllColumn(false);
                            isSetAcolRatio = true;
                        }
                        // The column ratio is adjusted for each floor's own scale, even after the
                        // one-time merge.
                        TGsGlobal.WStates.GraphGroup.SetColumnRatioForProportion(TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                        if (TGsGlobal.WStates.ShowParameter.chColGBInTheLayer == 1)
                        {
                            TGsGlobal.WStates.GraphGroup.SortGBContColumnForHeigh();
                            TGsGlobal.WStates.GraphGroup.AssignGBColCoord();  /// 柱号坐标赋值
                            TGsGlobal.WStates.GraphGroup.SortGBContColumn();  /// 柱序号排列    
                        }
                    }
                    if (TGsGlobal.WStates.ShowParameter.chColNoLineFromCorner == 1)
                        TGsGlobal.WStates.GraphGroup.SetInitColNoPos();

                    if (TGsGlobal.WStates.ShowParameter.chAllColumnNoHasLine == 1)
                    {
                        TGsGlobal.WStates.GraphGroup.SetInitColSimNoPos();
                    }

                    // Runs for every floor with column drawings, before the optional ACol merge
                    // and density steps that follow.
                    TGsGlobal.WStates.GraphGroup.FormFHColumnACol();

                    if (TGsGlobal.WStates.ShowParameter.bAutoMergeACol)
                    {
                        // ACol elements are merged using the stored merge distance. Coordinates
                        // are then assigned and sorted before the first branch sort, and that sort
                        // order is what the numbering below relies on.
                        TGsGlobal.WStates.GraphGroup.MergeAllACol(TGsGlobal.WStates.GBRatio.fAColMergeDist, false);
                        TGsGlobal.WStates.GraphGroup.AssignGBAColCoord();  /// 柱号坐标赋值
                        TGsGlobal.WStates.GraphGroup.SortGBACol();  /// 柱序号排列    
                        TGsGlobal.WStates.GraphGroup.SortAColBranch(0);   ///暗柱号第一次排序
                    }
                    if (TGsGlobal.WStates.ShowParameter.chAColFHDensity == 1 || TGsGlobal.WStates.ShowParameter.chGZAColFHDensity == 1)
                        TGsGlobal.WStates.GraphGroup.FormAllFHDensity();

                    // Wall merging first merges ACol elements without a distance, but only when
                    // chUpDownAColNo is 0. It then merges wall branches. Branch numbers are
                    // computed and sorted only when chBranchSectMark is 0 and chNoMarkBranchNoIsQ1
                    // is 1.
                    if (TGsGlobal.WStates.ShowParameter.bAutoMergeWall)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chUpDownAColNo == 0)
                            TGsGlobal.WStates.GraphGroup.MergeAllACol(false);         //  合并暗柱 以求得到上下层相同的暗柱

                        TGsGlobal.WStates.GraphGroup.MergeAllBranch(false);       //  合并墙身 以求得到上下层相同的墙身
                        if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 0 && TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 1)
                        {   /// 计算墙身序号排序数组
                            TGsGlobal.WStates.GraphGroup.CompBranchNum();
                            TGsGlobal.WStates.GraphGroup.SortBranchForBranchNum();
                        }
                        TGsGlobal.WStates.GraphGroup.SetWallSimShow();   // 计算墙身是否显示偏移
                    }
                    // Floor index 0 has no floor below to match against, so matching numbers to
                    // the previous floor starts from index 1.
                    if (TGsGlobal.WStates.ShowParameter.chUpDownAColNo == 0 && i > 0) // 使上下层序号相同
                        TGsGlobal.WStates.GraphGroup.SortForLastLayer(i);

                    TGsGlobal.WStates.GraphGroup.SetColumnPorportion();
                    // 设置墙身钢筋标注集中选筋位置
                    if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                        TGsGlobal.WStates.GraphGroup.GetBranchNoParallelPos();

                    // 设置显示墙柱施工图
                    TGsGlobal.WStates.GraphGroup.SetColSimShow();
                    // 设置楼层号高度信息
                    TGsGlobal.WStates.GraphGroup.SetFromAndToHeigh(TGsGlobal.WStates.DrawWindow.stdlayer);
                }

                // 处理梁
                if (bTypeBeam || (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1 && bTypeCol != false))  // 可能有墙上梁
                {
                    // 处理梁集中标注与原位标注信息
                    TGsGlobal.WStates.GraphGroup.GetXBLAB();
                    // 处理梁第一次排序
                    TGsGlobal.WStates.GraphGroup.SortXBLBeam();

                    // 排序处理梁
                    TGsGlobal.WStates.GraphGroup.SortLLBeam();

                    // Without automatic merging, beams are sorted and given first numbers here.
                    // With it, the merge branch below runs instead; exactly one of the two runs.
                    if (!TGsGlobal.WStates.ShowParameter.bAutoMergeBeam)
                    {
                        TGsGlobal.WStates.GraphGroup.SortMajor();
                        TGsGlobal.WStates.GraphGroup.GetXLBeamFirstNo();
                        TGsGlobal.WStates.GraphGroup.GetLLBeamFirstNo();
                    }
                    // 后处理
                    if (TGsGlobal.WStates.ShowParameter.bAutoMergeBeam)
                    {
                        TGsGlobal.WStates.GraphGroup.BTThrough();

                        // 合并梁集中
                        TGsGlobal.WStates.GBRatio.ratio = TGsGlobal.WStates.GBRatio.gbmajor;
                        TGsGlobal.WStates.GraphGroup.MergeGBContMajor(false);

                        // gbsecond is neither read from the ini file nor offered through the
                        // dialog here, so it keeps whatever value WStates already holds.
                        TGsGlobal.WStates.GBRatio.ratio = TGsGlobal.WStates.GBRatio.gbsecond;
                        TGsGlobal.WStates.GraphGroup.MergeGBContSecond(false);
                        // 前做合并处理
                        TGsGlobal.WStates.GraphGroup.BTPostProcess();

                        // These steps follow BTPostProcess and build on the merged beams. The
                        // label positions are initialised only when automatic label moving is on.
                        TGsGlobal.WStates.GraphGroup.GetConcentrate();  /// 计算梁集中标注块信息
                        TGsGlobal.WStates.GraphGroup.SetCellShow();     /// 设置梁跨显示与否
                        TGsGlobal.WStates.GraphGroup.SetAllBeamSimShow(); ///计算梁集中标是复合梁还是单梁
                        // 集中标注块位置信息初始化
                        if (TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr)
                            TGsGlobal.WStates.GraphGroup.InitConcentratePos();
                    }

                    //梁钢筋构造配置
                    if (TGsGlobal.WStates.ShowParameter.chBottomCut == 1)
                        TGsGlobal.WStates.GraphGroup.BeamBottomCut();

                    if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0)
                        TGsGlobal.WStates.GraphGroup.GetXBLNewStrPos();     // 调用计算梁原位标注新位置

                    // When chBeamNoSectOneLine is 1, mode 2 is passed; any other value passes mode
                    // 1.
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoSectOneLine == 1)  // 各梁段号写一起(简)
                        TGsGlobal.WStates.GraphGroup.SetBeamNoSectOneLine(2);
                    else                                                                // 写标准
                        TGsGlobal.WStates.GraphGroup.SetBeamNoSectOneLine(1);

                    // Moves the simple label positions only when merging and automatic moving are
                    // both off and chAllBeamNoHasLine is 1.
                    if (!TGsGlobal.WStates.ShowParameter.bAutoMergeBeam && !TGsGlobal.WStates.ShowParameter.bAutoMoveBeamStr && TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine == 1)
                    {
                        TGsGlobal.WStates.GraphGroup.MoveBeamSimpleShowPos();
                    }
                }
                ///////////////////////////////////////
                // 统一给标准层分配施工图字符串
                short geolayer = (short)lquery.m_iGeoNo;
                // The template view is created before the slab, beam and column output calls,
                // which receive bGraphTemplate. It is completed and released only after all of
                // them have run.
                if (bGraphTemplate)
                {
                    str = "";
                    TGsGlobal.WStates.GraphGroup.GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref str, false);
                    str += "墙柱梁板模板图";
                    TGsGlobal.States.GraphGroup.m_pTemplateView = TGsGlobal.States.GraphGroup.FormASteelView("墙柱梁板模板图", str, (short)geolayer);
                }

                //
                if (bTypeSlab)
                {
                    ///更新进度 

                    value = value + nStepPrg;
                    if (value > 100) value = 100;
                    str = string.Format("正在生成标准层{0}板施工图...", i + 1);
                    m_progressBar.SetProgress(str, value);

                    // Slab output receives the template and steel drawing choices plus the
                    // geometric layer found for this floor. Beam and wall/column output below take
                    // the same arguments.
                    TGsGlobal.WStates.GraphGroup.AllSlabRevitOut(bGraphTemplate, bGraphSteelWorkingDrawing, (short)geolayer);
                }


                // 处理梁
                if (bTypeBeam)
                {
                    ///更新进度 

                    value = value + nStepPrg;
                    if (value > 100) value = 100;
                    str = string.Format("正在生成标准层{0}梁施工图...", i + 1);
                    m_progressBar.SetProgress(str, value);

                    TGsGlobal.WStates.GraphGroup.AllBeamRevitOut(bGraphTemplate, bGraphSteelWorkingDrawing, (short)geolayer);
                }

                // 处理墙柱
                if (bTypeCol)
                {
                    ///更新进度 

                    value = value + nStepPrg;
                    if (value > 100) value = 100;
                    str = string.Format("正在生成标准层{0}墙柱施工图...", i + 1);
                    m_progressBar.SetProgress(str, value);

                    TGsGlobal.WStates.GraphGroup.AllColWallRevitOut(bGraphTemplate, bGraphSteelWorkingDrawing, (short)(geolayer));
                }
                // The slab view reference is cleared after each floor's output, so the next floor
                // starts without it.
                TGsGlobal.WStates.GraphGroup.m_pSlabteelView = null;

                //revit模板图创建
                if (bGraphTemplate)
                {
                    // The canvas view is pointed at the template view only while the height table
                    // and template description are plotted. Both it and the template view
                    // reference are reset to null afterwards.
                    if (TGsGlobal.States.GraphGroup.m_pTemplateView != null)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = TGsGlobal.States.GraphGroup.m_pTemplateView;
                        TGsGlobal.WStates.GraphGroup.PlotHeightTable("板楼面标高");
  
                        TGsGlobal.WStates.GraphGroup.PlotTemplateDes(TGsGlobal.WStates.DrawWindow.stdlayer);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;


                        TGsGlobal.States.GraphGroup.m_pTemplateView = null;
                    }
                }

                // All four modification flags are set before CmFileSave, so the save covers this
                // floor's changes. The graph and force lists are then cleared for the next floor.
                TGsGlobal.WStates.Prj.ModWD = true;
                TGsGlobal.WStates.Prj.ModCT = true;
                TGsGlobal.WStates.Prj.ModBT = true;
                TGsGlobal.WStates.Prj.ModDD = true;
                TGsGlobal.WStates.GraphGroup.CmFileSave();
                TGsGlobal.WStates.GraphGroup.DeleteAll();
                TGsGlobal.WStates.GraphGroup.ColForceHead.Clear();
                TGsGlobal.WStates.GraphGroup.WallForceHead.Clear();
            }

            ///更新进度 
            m_progressBar.SetProgress("生成完成，正在进行最后的扫尾工作...", 100);
            // Tag types are changed once, after every floor has been drawn, under the same
            // conditions that governed each type's per-floor processing.
            if (bTypeSlab)
            {

                //重置所有钢筋标注类型
                TGsGlobal.States.GraphGroup.ChangeSlabSteelTagTypeAndAngle();
            }

            // 处理梁
            if (bTypeBeam || (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1 && bTypeCol != false))  // 可能有墙上梁
            {
                //重置梁钢筋标注类型
                TGsGlobal.States.GraphGroup.ChangeBeamSteelTagType();
            }
            // With column drawings, three tag type changes run: columns, walls and ACol elements.
            if (bTypeCol)
            {


                //重置墙柱钢筋标注类型
                TGsGlobal.States.GraphGroup.ChangeColSteelTagType();
                TGsGlobal.States.GraphGroup.ChangeWallSteelTagType();
                TGsGlobal.States.GraphGroup.ChangeAColSteelTagType();
            }

            

            // The bar is finished and its reference dropped, so this field holds no bar outside a
            // run.
            m_progressBar.Finish();
            m_progressBar = null;

            // Restores the fill value saved before the loop, including the literal null text if
            // that was the stored value.
            TGsGlobal.WStates.ShowParameter.szAColShadowFill = strAColShadowFill;
            // Every exit path in Do, whether early or at the end, reports Succeeded to Revit.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
