/*
 * Changes the section type of beams the user picks, by point, by window or by crossing window, to
 * the family type currently selected in a section-size table. BeforeSelect opens a modeless table
 * window backed by a rectangular concrete frame family file, plus a parameter window tied to that
 * table, then returns focus to the main client window. The point, rectangle and 3D element paths
 * each read the table's current type and activate it if needed. They then assign it directly or
 * hand it to the shared GraphGroup. AfterSelect disposes both windows and calls DeleteTag for
 * structural framing tags with 43.
 */
namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    internal class TEleModBeam : TSelectPointElement
    {
        /// <summary>
        /// Static, so the type last chosen by any instance of this command stays readable from
        /// other code after the command ends.
        /// </summary>
        public static Autodesk.Revit.DB.FamilySymbol m_familySymbol = null;
        private FormParamModify m_formParam;
        private FormParamTable m_formParamTable;
        public TEleModBeam()
        {
            //标注名称
            m_sCommandName = "改梁截面";
            //提示信息
            m_sPrompts.Add("点选要改截面的梁[按ESC键退出]");
            m_sPrompts.Add("窗选要改截面的梁[按ESC键退出]");
            m_sPrompts.Add("交选要改截面的梁[按ESC键退出]");
            // Only beams are read into the graph data, matching the OnBeam hit test and the
            // TBeamSelectionFilter used below.
            m_bAllWindow = true;    //允许窗口模式
            m_bReadAxis = false;    //不读轴网
            m_bReadWall = false;    //不读墙体
            m_bReadCol = false;     //不读柱体
            m_bReadBeam = true;     //读梁
            m_bReadSlab = false;    //不读板
        }

        /// <summary>
        /// The finalizer closes any window still open through CloseOnUiThread, since finalizers do
        /// not run on the UI thread; after a normal AfterSelect both fields are already null.
        /// </summary>
        ~TEleModBeam()
        {
            if (m_formParamTable != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParamTable);
                m_formParamTable = null;
            }
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Autodesk.Revit.UI.Result BeforeSelect(
            Autodesk.Revit.UI.ExternalCommandData commandData,
            ref string message)
        {
            // The parameter window is built around the table, so the table is created first. Each
            // window is created only when missing and is shown again if hidden, so a command
            // object holds at most one of each.
            if (m_formParamTable == null)
            {//截面尺寸表修改体单实例模式
                string sFile = TGsGlobal.Application.FamilyLibDir + "\\框架\\混凝土\\GS-矩形框架-混凝土.rfa";
                string sDir = System.IO.Path.GetDirectoryName(sFile);
                m_formParamTable = new FormParamTable(EParameterTableType.Beam,
                     "梁截面尺寸表", sFile, sDir, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParamTable.Visible)
                m_formParamTable.Visible = true;

            if (m_formParam == null)
            {//参数修改体单实例模式

                m_formParam = new FormParamModify(m_formParamTable, FormParamModify.TParamModifyType.eBeam);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible) m_formParam.Visible = true;
            // Focus returns to the main client window so the next pick starts there, not in the
            // windows just opened.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result AfterSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
        {
            if (m_formParamTable != null)
            {
                if (m_formParamTable.Visible) m_formParamTable.Visible = false;
                m_formParamTable.Dispose();
                m_formParamTable = null;
            }
            if (m_formParam != null)
            {
                if (m_formParam.Visible) m_formParam.Visible = false;
                m_formParam.Dispose();
                m_formParam = null;
            }
            TGsGlobal.States.GraphGroup.DeleteTag(
                            Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFramingTags,
                            43
                         );

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result SingleProcess(float x, float y,
                    Autodesk.Revit.DB.Level downlevel,
                    Autodesk.Revit.DB.Level uplevel)
        {
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
            // An empty table, or a table with no current type, ends this pick with a message but
            // still reports success rather than failure.
            if (m_formParamTable.GetRecordCount() == 0)
            {//没有记录
                System.Windows.Forms.MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                System.Windows.Forms.MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Revit requires a family type to be active before it is used on instances, so it is
            // activated the first time it is needed.
            if (!m_familySymbol.IsActive)
                m_familySymbol.Activate();

            // OnBeam finds the beam under the picked point on the upper level. Its element is cast
            // to FamilyInstance and, when not null, its type is replaced by the chosen one.
            TLinkedListNode<TGraph> graph = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel, null);
            if (graph != null)
            {
                Autodesk.Revit.DB.FamilyInstance fInstance =
                    (Autodesk.Revit.DB.FamilyInstance)graph.Value.m_ele;
                if (fInstance != null)
                    fInstance.Symbol = m_familySymbol;
            }

            return result;
        }

        protected override Autodesk.Revit.UI.Result RectProcess(float x1, float y1, float x2, float y2,
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel, bool bRectCross)
        {
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
            if (m_formParamTable.GetRecordCount() == 0)
            {//没有记录
                System.Windows.Forms.MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                System.Windows.Forms.MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            if (!m_familySymbol.IsActive)
                m_familySymbol.Activate();

            // Rectangle selection passes the corners, the crossing flag and the chosen type to
            // RectModBeam, which does the work for each beam.
            TGsGlobal.States.GraphGroup.RectModBeam(x1, y1, x2, y2, bRectCross, uplevel, m_familySymbol);
            return result;
        }

        public override void SetSelFilter()
        {
            m_selFilter = new TBeamSelectionFilter();
        }
        protected override Autodesk.Revit.UI.Result ProcessFor3D(System.Collections.Generic.IList<Autodesk.Revit.DB.Element> eList)
        {
            if (m_formParamTable.GetRecordCount() == 0)
            {//没有记录
                System.Windows.Forms.MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                System.Windows.Forms.MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            if (!m_familySymbol.IsActive)
                m_familySymbol.Activate();

            // Elements picked in a 3D view, limited by TBeamSelectionFilter, are changed together
            // by ModBeamForElement.
            TGsGlobal.States.GraphGroup.ModBeamForElement(eList, m_familySymbol);

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
