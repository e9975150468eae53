/*
 * Marks columns as precast using the number in m_sPrecastColNo and keeps their column number tags
 * with 31 in step with that mark. The first BeforeSelect shows the parameter window, adds shared
 * number parameters and shows the tags, then commits the open transaction and starts a new one
 * named after the command. The level overload adds any missing number tags and commits in the same
 * way. Point picks change one column and add or delete its tag; window and 3D picks defer to
 * GraphGroup. The AfterSelect overloads close the window, hide the tags and reapply the tag type.
 */
namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    internal class TEleModColYZ : TSelectPointElement
    {
        //预制编号
        public static string m_sPrecastColNo = "YZZ1";
        /// <summary>
        /// One parameter window per command object, created in BeforeSelect and disposed in
        /// AfterSelect; the finalizer closes it only if it is still held.
        /// </summary>
        private FormParamColYZ m_formParam;
        public TEleModColYZ()
        {
            //标注名称
            m_sCommandName = "预制柱的编号";
            //提示信息
            m_sPrompts.Add("点选要指定预制的柱[按ESC键退出]");
            m_sPrompts.Add("窗选要指定预制的柱[按ESC键退出]");
            m_sPrompts.Add("交选要指定预制的柱[按ESC键退出]");
            m_bAllWindow = true;    //允许窗口模式
            m_bReadAxis = false;    //不读轴网
            m_bReadWall = false;    //不读墙体
            // Only columns are read, matching OnColumn and TColSelectionFilter.
            m_bReadCol = true;      //读柱体
            m_bReadBeam = false;    //不读梁
            m_bReadSlab = false;    //不读板
        }

        ~TEleModColYZ()
        {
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
            if (m_formParam == null)
            {
                m_formParam = new FormParamColYZ(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // If adding shared parameters or showing tags throws, the message is passed back and
            // the command fails before the transaction below is committed.
            try
            {
                TGsGlobal.States.GraphGroup.AddNumberShareParams();
                TGsGlobal.States.GraphGroup.ShowTag(
                    Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumnTags,
                    31);
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            // The open transaction is committed under its own name, then a new one is started
            // under the command name, so the later column edits go into a separate transaction.
            if (null != TGsGlobal.States.m_ptransAction)
            {
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加编号共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Runs with the selected levels. AddAllColNumTag reports whether it added tags on the
        /// upper level, and only then is the tag type changed, the tags shown, and the transaction
        /// committed and restarted.
        /// </summary>
        protected override Autodesk.Revit.UI.Result BeforeSelect(
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel)
        {//第一次要增加标记，有可能上次未加上
         //文档中增加记录标记族
            if (TGsGlobal.States.GraphGroup.AddAllColNumTag(uplevel))
            {
                TGsGlobal.States.GraphGroup.ChangeNumTagType(false, false, false, true, null);
                TGsGlobal.States.GraphGroup.ShowTag(
                    Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumnTags,
                    31);
                if (null != TGsGlobal.States.m_ptransAction)
                {//在选择之前加入标记
                    TGsGlobal.States.m_ptransAction.SetName("增加柱预制编号标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result AfterSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
        {
            if (m_formParam.Visible) m_formParam.Visible = false;
            m_formParam.Dispose();
            m_formParam = null;
            // Column tags shown during the command are hidden again once selection ends.
            TGsGlobal.States.GraphGroup.HideTag(
                Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumnTags,
                31, null);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Reapplies the number tag type with the same flags as BeforeSelect, only the fourth set.
        /// </summary>
        protected override Autodesk.Revit.UI.Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeNumTagType(false, false, false, true, null);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result SingleProcess(float x, float y,
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel)
        {
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
            // OnColumn finds the column under the point on the upper level. ModColYZ applies the
            // current number, after which IsYZ tells whether the column is now precast.
            TLinkedListNode<TGraph> graph = TGsGlobal.States.GraphGroup.OnColumn(x, y, uplevel);
            if (null != graph)
            {//判断图元是否为空
                ((TO)graph.Value).ModColYZ(m_sPrecastColNo);
                TLinkedList<Autodesk.Revit.DB.IndependentTag> tags =
                    TGsGlobal.States.GraphGroup.GetAllTag(
                        Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumnTags,
                        31);
                Autodesk.Revit.DB.IndependentTag tag =
                    TGsGlobal.States.GraphGroup.GetTagForGraph(
                        tags,
                        graph.Value.m_ele, null
                    );
                // Tags follow the mark. A precast column with no tag gets one from AddLoadTag. A
                // tagged column that is no longer precast has its tag deleted from the document
                // and the list. Other cases leave the tags unchanged.
                if (null == tag)
                {//没有找到编号标记
                    if (((TO)graph.Value).IsYZ())
                    {//是预制构件则增加新的标记
                        tag = graph.Value.AddLoadTag(
                            null,
                            31);
                        if (null != tag)
                            tags.AddLast(tag);
                    }
                }
                else
                {//找到编号标记
                    if (!((TO)graph.Value).IsYZ())
                    {//如果不是预制构件则删除预制标记
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(tag.Id);
                        tags.Remove(tag);
                    }
                }
                // The gathered tag list serves this one pick only and is cleared before returning.
                if (null != tags)
                {
                    tags.Clear();
                    tags = null;
                }
            }
            return result;
        }

        protected override Autodesk.Revit.UI.Result RectProcess(float x1, float y1, float x2, float y2,
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel, bool bRectCross)
        {
            // Window and crossing picks go to RectModColYZ with the same number; bRectCross
            // chooses crossing over window mode.
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
            //非跨窗
            TGsGlobal.States.GraphGroup.RectModColYZ(x1, y1, x2, y2, bRectCross, uplevel, m_sPrecastColNo);
            return result;
        }

        public override void SetSelFilter()
        {
            m_selFilter = new TColSelectionFilter();
        }
        protected override Autodesk.Revit.UI.Result ProcessFor3D(System.Collections.Generic.IList<Autodesk.Revit.DB.Element> eList)
        {
            // 3D picks, limited by TColSelectionFilter, are marked in one call with the same
            // number.
            TGsGlobal.States.GraphGroup.ModColYZForElement(eList, m_sPrecastColNo);
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
