/*
 * Provides Revit external commands for a reinforcement add-in. One command launches a separate
 * executable and blocks until it exits, and another shows a settings dialog. The remaining
 * commands derive from TEleWarnCommand, whose Execute forwards to a virtual Do. TElePFWarn and
 * TEleCheck follow the same order: store the command data and active document in the global
 * TGsGlobal state objects, open a transaction, set the default cloud callout tag type, fill the
 * shared TGsGlobal.m_Mess list, show a modeless warning form, loop on point picks until the user
 * cancels, then dispose the form and commit. TElePFWarn fills the list from a .wrn file beside the
 * project, while TEleCheck fills it by checking plan views whose names match reinforcement kinds.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace PrivoNia {
    /// <summary>
    /// PrivoNia的平法配筋命令
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual), JournalingAttribute(JournalingMode.NoCommandData)]
    public class TElePfSteel : IExternalCommand {
        /// <summary>
        /// Stores commandData globally before launching, so code that reads
        /// TGsGlobal.States.GraphGroup.m_commandData sees this invocation. Returns Succeeded
        /// whether or not the process started, because RunProcess reports start failures itself.
        /// </summary>
        public Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {

            TGsGlobal.States.GraphGroup.m_commandData = commandData;

            // The backslash separator is added here, so the folder value from RenveVelDir is
            // joined exactly as stored.
            string sPath = TGsGlobal.Application.RenveVelDir + "\\NPfSteel.exe";
            RunProcess(sPath);

            return Result.Succeeded;
        }

        /// <summary>
        /// 转到GsCAD的平法程序运行
        /// </summary>
        /// <param name="sPath">程序全路径</param>
        private void RunProcess(string sPath) {
            try {
                // Process.Start can return null when no new process resource is started, hence the
                // check. WaitForExit keeps this Revit command blocked until the external program
                // closes.
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(sPath);

                if (process != null) {
                    process.WaitForExit();
                }
            } catch (Exception e) {
                // A start failure, such as a missing executable, is shown in an error box instead
                // of propagating to Revit, and the command still returns Succeeded.
                MessageBox.Show(e.Message, "平法配筋", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }
    }


    /// <summary>
    /// PrivoNia的钢筋选项设置
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual), JournalingAttribute(JournalingMode.NoCommandData)]
    public class TEleHabitSetting : IExternalCommand {
        public Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {

            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            // Settings are reloaded from the ini before the dialog is built, so the form shows the
            // stored values. They are written back only when the dialog returns OK, so Cancel
            // leaves the stored settings unchanged.
            TGsGlobal.WStates.ReadHabitFromIni();
            FormHabitSetting fSetting = new FormHabitSetting();

            if (fSetting.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                TGsGlobal.WStates.WriteHabitFromIni();
            }
            return Result.Succeeded;
        }

    }


    /// <summary>
    /// PrivoNia的平法警告信息选项设置
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual), JournalingAttribute(JournalingMode.NoCommandData)]
    public class TEleWarnCommand : IExternalCommand {

        private FormWarningInfo m_formParam;   // 警告信息框


        public TEleWarnCommand() { }
        /// <summary>
        /// Finalizers run on the garbage collector thread, but WinForms controls must be touched on
        /// the thread that created them, so closing is handed to CloseOnUiThread.
        /// </summary>
        ~TEleWarnCommand() {
            if (m_formParam != null) {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        /// <summary>
        /// 外部命令接口函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        public Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {
            // Execute only forwards to Do, so derived commands override Do and LocateWarningObject
            // and keep Execute unchanged.
            return Do(commandData, ref message, elements);
        }

        /// <summary>
        /// 命令虚函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        public virtual Result Do(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {
            // 声明这个虚函数不能够调用( 应该从TElement派生命令类而不能调用TElement)
            message = "不能调用TElement基类，而要从TElement继承命令!";
            return Result.Succeeded;
        }

        /// <summary>
        /// 定位信息虚函数
        /// </summary>
        /// <param name="index"></param>
        public virtual void LocateWarningObject(int index) {
            // 声明这个虚函数不能够调用(应该从TElement派生命令类而不能调用TElement)
            MessageBox.Show("不能调用TElement基类，而要从TElement继承命令!");
        }
    }


    /// <summary>
    /// 平法检查警告
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual), JournalingAttribute(JournalingMode.NoCommandData)]
    public class TElePFWarn : TEleWarnCommand {
        /**	\brief	警告信息框对象	 */
        private FormWarningInfo m_formParam;

        /**	\brief	构造函数	 */
        public TElePFWarn() : base() { }
        /**	\brief	析构函数	 */
        ~TElePFWarn() {
            // Same finalizer pattern as the base: the form is closed through the UI thread, not
            // directly from the collector thread.
            if (m_formParam != null) {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        override public Result Do(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {
            // Both the WStates and States graph groups receive the same command data and UI
            // document, since later calls go through either object.
            TGsGlobal.WStates.GraphGroup.m_commandData = commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;

            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            // The document is set before GetLayerInformFromHeigh runs, so the layer information is
            // read from the active document.
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
            TGsGlobal.States.GetLayerInformFromHeigh();

            //读文件
            string sFileName = "C:\\renvevel\\renvevel.wrn";
            // The literal is the fallback used when no project path is available. On success
            // GetCurrentGsPrjPath replaces sFileName with the project path, and its extension is
            // swapped: for example, D:\job\a.prj becomes D:\job\a.wrn.
            if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref sFileName)) {
                // Path.FileName keeps the project path with its original extension, captured
                // before the swap.
                TGsGlobal.WStates.Path.FileName = sFileName;
                int iLeng = sFileName.LastIndexOf(".");
                // A returned path with no dot ends the command quietly with Succeeded and shows no
                // message.
                if (iLeng < 0) {
                    return Result.Succeeded;
                }
                sFileName = sFileName.Substring(0, iLeng);
                sFileName = sFileName + ".wrn";
            }

            // A missing file is reported as having no warnings. This return happens before any
            // transaction is opened.
            if (!System.IO.File.Exists(sFileName)) {
                MessageBox.Show("本工程生成平法施工图过程中没有警告信息!");
                return Result.Succeeded;
            }
            // The list is filled before the transaction starts and before the form is built, so
            // the form is created over the complete list.
            this.ReadWRN(sFileName);

            // The transaction is stored in global state, because States.Start opens the
            // transaction held there.
            TGsGlobal.States.m_ptransAction = new Transaction(commandData.Application.ActiveUIDocument.Document);
            TransactionStatus revitResult = TGsGlobal.States.Start("平法警告", false);
            if (revitResult != TransactionStatus.Started) {
                return Result.Failed;
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            ElementId id1 = new ElementId(BuiltInCategory.OST_IOSCloudCallout);
            // SetDefaultFamilyTypeId modifies the document, so it must run after the transaction
            // has started. Cloud callout tags created later default to the symbol returned here.
            FamilySymbol tagFS1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_IOSCloudCallout, "\\云线标记", "GS-云线警告", null);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id1, tagFS1.Id);

            // The form is built over the shared m_Mess list and the project name and receives this
            // command instance. It is shown modeless and owned by Revit's MDI client window.
            if (m_formParam == null) {
                m_formParam = new FormWarningInfo(null, TGsGlobal.m_Mess, TGsGlobal.m_Mess.m_sPrjFullName, this);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_formParam.Visible == false) {
                m_formParam.Visible = true;
            }

            // Focus goes back to Revit's client window so the following PickPoint prompt receives
            // input.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            Autodesk.Revit.UI.Selection.Selection sel = commandData.Application.ActiveUIDocument.Selection;
            // Keeps Revit in a pick prompt while the modeless form stays open. Each picked point
            // is discarded and the prompt repeats. Escape raises OperationCanceledException; that,
            // or any other exception, ends the loop so cleanup and commit still run.
            while (true) {
                try {
                    sel.PickPoint("选择提示信息框以展开详细信息");
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException) {
                    break;
                }
                catch (Exception) {
                    break;
                }
            }

            if (m_formParam.Visible == true) {
                m_formParam.Visible = false;
            }
            // Setting the field to null after Dispose means the next Do builds a fresh form rather
            // than reusing a disposed one.
            m_formParam.Dispose();
            m_formParam = null;

            // Commit keeps the document changes made while the transaction was open, including the
            // default tag type, and the global reference is then cleared.
            if (TGsGlobal.States.m_ptransAction != null) {
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.m_ptransAction = null;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Names the message list after the .wrn path itself, clears it, then appends each
        /// non-empty line returned by ReadAStringFromFile until end of stream. Blank lines are
        /// skipped, so list indices count only non-empty lines.
        /// </summary>
        public void ReadWRN(string sFileName) {
            TGsGlobal.m_Mess.SetPrjFullName(sFileName);
            TGsGlobal.m_Mess.Clear();
            System.IO.StreamReader sr = new System.IO.StreamReader(sFileName);
            while (sr.EndOfStream != true) {
                string sLine = TGsGlobal.ReadAStringFromFile(sr);
                if (sLine != null && sLine.Length > 0) {
                    TGsGlobal.m_Mess.m_sMessages.Add(sLine);
                }
            }
            sr.Close();
        }

        override public void LocateWarningObject(int index) {
            // Guards the index against the shared list that the form displays. Negative or
            // too-large values do nothing.
            if (index < 0 || index >= TGsGlobal.m_Mess.m_sMessages.Count) {//在错误和警告信息列表索引范围之外直接返回
                return;
            }

            string sWarn = TGsGlobal.m_Mess.m_sMessages[index];

            // The sheet number is fixed at 1, so LoadGraph receives sheet 1 whatever index was
            // chosen.
            short ptSheetNo = 1;

            TGsGlobal.WStates.GraphGroup.LoadGraph(ptSheetNo);
        }
    }

    /// <summary>
    /// 校核审查命令
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual), RegenerationAttribute(RegenerationOption.Manual), JournalingAttribute(JournalingMode.NoCommandData)]
    public class TEleCheck : TEleWarnCommand {
        /// <summary>
        /// A static tolerance shared by all instances. Before checking, it is copied into
        /// WStates.fErr and States.m_fErr.
        /// </summary>
        public static float m_fErr = -0.02f;
        /// <summary>
        /// Twelve check switches, indices 0 to 11, loaded in the constructor from keys Checks0 to
        /// Checks11 and copied into States.m_bChecks by CheckData.
        /// </summary>
        public bool[]
            m_bChecks = new bool[12];
        /// <summary>
        /// Select which view passes CheckData runs: wall and column, beam, and slab.
        /// </summary>
        public bool
            m_bTypeCol,
            m_bTypeBeam,
            m_bTypeSlab;

        /// <summary>
        /// A value of 1 checks every matching plan view. Any other value restricts each pass to the
        /// active view.
        /// </summary>
        public sbyte
            m_chAllStd = (sbyte)1;
        public short m_iMaxStdLayerNo = 0;

        private FormWarningInfo m_formParam;   // 警告信息框

        public TEleCheck() : base() {
            this.m_bTypeCol = true;
            this.m_bTypeBeam = true;
            this.m_bTypeSlab = true;
            this.m_chAllStd = (sbyte)1;
            this.m_iMaxStdLayerNo = 0;
            int iSec;
            string sKey;
            System.Text.StringBuilder sRe = new System.Text.StringBuilder(255);

            // Every switch defaults to true, so a key the ini lookup does not supply leaves its
            // check enabled.
            for (iSec = 0; iSec < 12; iSec++) {
                this.m_bChecks[iSec] = true;
            }

            for (int i = 0; i < 12; ++i) {
                sKey = string.Format("Checks{0}", i);
                // Reads from section ModifyCtrl of splot.ini into a 41-character buffer. When the
                // call returns non-zero, only the exact text YES enables the check; any other
                // value, for example yes, disables it.
                if (CyriLin.OS.SysGSGetPrivateProfileString("ModifyCtrl", sKey, null, sRe, 41, "splot.ini") != 0) {
                    if (sRe.ToString() == "YES") {
                        this.m_bChecks[i] = true;
                    }
                    else {
                        this.m_bChecks[i] = false;
                    }
                }
            }
        }

        ~TEleCheck() {
            if (m_formParam != null) {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        /// <summary>
        /// 钢筋检查
        /// </summary>
        override public Result Do(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements) {
            TGsGlobal.WStates.GraphGroup.m_commandData = commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;

            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
            TGsGlobal.States.GetLayerInformFromHeigh();

            TCell pCell = null;
            // Runs four fixed strings through TransData, sharing pCell by reference across the
            // calls, with the last flag alternating false and true.
            TGsGlobal.WStates.GraphGroup.TransData("2&22+2&20/4&20/5&25", ref pCell, false);
            TGsGlobal.WStates.GraphGroup.TransData("2&22/5&25/2&20+4&20", ref pCell, true);
            TGsGlobal.WStates.GraphGroup.TransData("9&20+2&22 5/4/2", ref pCell, false);
            TGsGlobal.WStates.GraphGroup.TransData("9&20+2&22 2/4/5", ref pCell, true);

            // The transaction opens before CheckData, so the default-type change and any document
            // changes made by the checks fall inside it.
            TGsGlobal.States.m_ptransAction = new Transaction(commandData.Application.ActiveUIDocument.Document);
            TransactionStatus revitResult = TGsGlobal.States.Start("校核审查", false);
            if (revitResult != TransactionStatus.Started) {
                return Result.Failed;
            }

            //读文件
            string sFileName = "C:\\renvevel\\renvevel.gwn";
            // The .gwn name is derived the same way as .wrn in TElePFWarn. Here the file need not
            // already exist, because it names the message list that the checks fill.
            if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref sFileName)) {
                TGsGlobal.WStates.Path.FileName = sFileName;
                int iLeng = sFileName.LastIndexOf(".");
                if (iLeng < 0) {
                    return Result.Succeeded;
                }
                sFileName = sFileName.Substring(0, iLeng);
                sFileName = sFileName + ".gwn";
            }

            // The list is named and cleared before CheckData adds to it. CloseFile is called only
            // after all passes have added their messages.
            TGsGlobal.m_Mess.SetPrjFullName(sFileName);
            TGsGlobal.m_Mess.Clear();

            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            ElementId id1 = new ElementId(BuiltInCategory.OST_IOSCloudCallout);
            FamilySymbol tagFS1 = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_IOSCloudCallout, "\\云线标记", "GS-云线警告", null);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultFamilyTypeId(id1, tagFS1.Id);

            // Copies the tolerance into WStates. CheckData separately copies it into States.
            TGsGlobal.WStates.fErr = m_fErr;
            CheckData();
            TGsGlobal.m_Mess.CloseFile();

            if (m_formParam == null) {
                m_formParam = new FormWarningInfo(null, TGsGlobal.m_Mess, TGsGlobal.m_Mess.m_sPrjFullName, this);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_formParam.Visible == false) {
                m_formParam.Visible = true;
            }

            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            Autodesk.Revit.UI.Selection.Selection sel = commandData.Application.ActiveUIDocument.Selection;
            while (true) {
                try {
                    sel.PickPoint("选择提示信息框以展开详细信息");
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException) {
                    break;
                }
                catch (Exception) {
                    break;
                }
            }

            if (m_formParam.Visible == true) {
                m_formParam.Visible = false;
            }
            m_formParam.Dispose();
            m_formParam = null;

            if (TGsGlobal.States.m_ptransAction != null) {
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.m_ptransAction = null;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Copies the tolerance and switches into States and resets m_oMessNo to 1. It then
        /// collects every ViewPlan and makes up to three passes, one per enabled type, selecting
        /// views by name substring. A view whose name contains more than one of the substrings is
        /// visited in each matching pass.
        /// </summary>
        public void CheckData() {
            TGsGlobal.States.m_fErr = m_fErr;
            for (int i = 0; i < 12; i++) {
                TGsGlobal.States.m_bChecks[i] = this.m_bChecks[i];
            }
            TGsGlobal.States.GraphGroup.m_oMessNo = 1;

            Autodesk.Revit.DB.Document doc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;

            FilteredElementCollector viewCl = new FilteredElementCollector(doc);
            viewCl.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));
            IList<Element> allCl = viewCl.ToElements();

            if (this.m_bTypeCol) { //钢筋类型选择!
                foreach (Element viewE in allCl) {
                    if (viewE.Name.Contains("墙柱钢筋")) {
                        if (m_chAllStd == (sbyte)1 || doc.ActiveView.Id == viewE.Id) {//指定标准层
                            // The level is taken from the view range's cut plane and cast to Level
                            // before being passed to CheckAData.
                            var vectID = ((Autodesk.Revit.DB.ViewPlan)viewE).GetViewRange().GetLevelId(PlanViewPlane.CutPlane);
                            var vecLevel = (Level)doc.GetElement(vectID);
                            this.CheckAData(viewE.Name, vecLevel, (Autodesk.Revit.DB.View)viewE);
                        }
                    }
                }
            }

            if (this.m_bTypeBeam) { //钢筋类型选择!
                foreach (Element viewE in allCl) {
                    if (viewE.Name.Contains("梁钢筋")) {
                        if (m_chAllStd == (sbyte)1 || doc.ActiveView.Id == viewE.Id) {//指定标准层
                            var vectID = ((Autodesk.Revit.DB.ViewPlan)viewE).GetViewRange().GetLevelId(PlanViewPlane.CutPlane);
                            var vecLevel = (Level)doc.GetElement(vectID);
                            this.CheckAData(viewE.Name, vecLevel, (Autodesk.Revit.DB.View)viewE);
                        }
                    }
                }
            }

            if (this.m_bTypeSlab) { //钢筋类型选择!
                foreach (Element viewE in allCl) {
                    if (viewE.Name.Contains("板钢筋")) {
                        if (m_chAllStd == (sbyte)1 || doc.ActiveView.Id == viewE.Id) {//指定标准层
                            var vectID = ((Autodesk.Revit.DB.ViewPlan)viewE).GetViewRange().GetLevelId(PlanViewPlane.CutPlane);
                            var vecLevel = (Level)doc.GetElement(vectID);
                            this.CheckAData(viewE.Name, vecLevel, (Autodesk.Revit.DB.View)viewE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tests wall and column, then beam, then slab, and returns at the first match. Only the
        /// wall and column branch calls a checker; beam and slab add a header line only. A view
        /// reached from the beam pass whose name also contains the wall-column text is handled as
        /// wall and column.
        /// </summary>
        public void CheckAData(string sSteelName, Level pLevel, Autodesk.Revit.DB.View pView) {
            if (this.m_bTypeCol) {
                if (sSteelName.Contains("墙柱")) {
                    // The header line wraps the view name in dashes and is added with the flag set
                    // to true.
                    TGsGlobal.m_Mess.Add("----------" + sSteelName + "----------墙柱钢筋", true);
                    TGsGlobal.States.GraphGroup.CheckColWall(pLevel, pView);
                    return;
                }
            }

            if (this.m_bTypeBeam) {
                if (sSteelName.Contains("梁")) {
                    TGsGlobal.m_Mess.Add("----------" + sSteelName + "----------梁钢筋", true);
                    return;
                }
            }

            if (this.m_bTypeSlab) {
                if (sSteelName.Contains("板")) {
                    TGsGlobal.m_Mess.Add("----------" + sSteelName + "----------板钢筋", true);
                    return;
                }
            }
        }

        /// <summary>
        /// 错误定位
        /// </summary>
        override public void LocateWarningObject(int index) {
            // Same bounds guard as TElePFWarn; out-of-range indices return without loading
            // anything.
            if (index < 0 || index >= TGsGlobal.m_Mess.m_sMessages.Count) {//在错误和警告信息列表索引范围之外直接返回
                return;
            }

            String sWarn = TGsGlobal.m_Mess.m_sMessages[index];

            // Sheet 1 is loaded whatever index was chosen, as in TElePFWarn.
            short ptSheetNo = 1;

            TGsGlobal.WStates.GraphGroup.LoadGraph(ptSheetNo);
        }
    }

}
