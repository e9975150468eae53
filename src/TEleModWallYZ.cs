/*
 * Marks walls as precast using the number in m_sPrecastWallNo and keeps their wall number tags
 * with 32 in step with that mark. The first BeforeSelect shows the parameter window, looks up the
 * wall number tag type, adds shared number parameters and shows the tags, then commits and
 * restarts the transaction. The level overload adds any missing wall tags the same way. Point
 * picks change one wall and update its tag, while window and 3D picks defer to GraphGroup. The
 * AfterSelect overloads close the window, hide the tags and reapply the tag type.
 */
namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    internal class TEleModWallYZ : TSelectPointElement
    {//修改墙为预制或非预制
     //预制编号
        public static string m_sPrecastWallNo = "WQ";
        /// <summary>
        /// The static number above is shared by all instances of this command and passed unchanged
        /// to every point, window and 3D edit. The window below lives from BeforeSelect until
        /// AfterSelect.
        /// </summary>
        private FormParamWallYZ m_formParam;
        public TEleModWallYZ()
        {
            //标注名称
            m_sCommandName = "预制墙的编号";
            //提示信息
            m_sPrompts.Add("点选要指定预制的墙[按ESC键退出]");
            m_sPrompts.Add("窗选要指定预制的墙[按ESC键退出]");
            m_sPrompts.Add("交选要指定预制的墙[按ESC键退出]");
            m_bAllWindow = true;    //允许窗口模式
            m_bReadAxis = false;    //不读轴网
            // Only walls are read, matching OnWall and TWallSelectionFilter.
            m_bReadWall = true;     //读墙体
            m_bReadCol = false;     //不读柱体
            m_bReadBeam = false;    //不读梁
            m_bReadSlab = false;    //不读板
        }

        /// <summary>
        /// Closes the window through CloseOnUiThread only when AfterSelect has not already disposed
        /// it; finalizers do not run on the UI thread.
        /// </summary>
        ~TEleModWallYZ()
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
                m_formParam = new FormParamWallYZ(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            try
            { //增加参数
                // The tag type lookup sits inside the try, so a failure there, as in adding
                // parameters or showing tags, fails the command with its message.
                Autodesk.Revit.DB.FamilySymbol fSymbol =
                    TGsGlobal.States.GraphGroup.GetNumFamilySymbol(
                        Autodesk.Revit.DB.BuiltInCategory.OST_WallTags);
                TGsGlobal.States.GraphGroup.AddNumberShareParams();
                TGsGlobal.States.GraphGroup.ShowTag(
                    Autodesk.Revit.DB.BuiltInCategory.OST_WallTags,
                    32
                );
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            // Committing here and starting a new transaction under the command name keeps the
            // parameter setup apart from the wall edits that follow.
            if (null != TGsGlobal.States.m_ptransAction)
            {
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加编号共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// AddAllWallNumTag reports whether it added tags on the upper level. Only then is the tag
        /// type set, the tags shown and the work committed before picking begins.
        /// </summary>
        protected override Autodesk.Revit.UI.Result BeforeSelect(
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel)
        {
            //文档中增加记录标记族
            if (TGsGlobal.States.GraphGroup.AddAllWallNumTag(uplevel))
            {
                // Here the second flag is set, where the column command sets the fourth; the
                // parameterless AfterSelect reuses this same pattern.
                TGsGlobal.States.GraphGroup.ChangeNumTagType(false, true, false, false, null);
                TGsGlobal.States.GraphGroup.ShowTag(
                    Autodesk.Revit.DB.BuiltInCategory.OST_WallTags,
                    32
                );
                if (null != TGsGlobal.States.m_ptransAction)
                {//在选择之前加入标记
                    TGsGlobal.States.m_ptransAction.SetName("增加墙预制编号标记");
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
            // Wall tags shown during the command are hidden again once selection ends.
            TGsGlobal.States.GraphGroup.HideTag(
                Autodesk.Revit.DB.BuiltInCategory.OST_WallTags,
                32, null
            );

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeNumTagType(false, true, false, false, null);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        protected override Autodesk.Revit.UI.Result SingleProcess(float x, float y,
            Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel)
        {
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;

            TLinkedListNode<TGraph> graph = TGsGlobal.States.GraphGroup.OnWall(
                    x, y, uplevel, null);
            // The hit element is read as a Wall and its type name is checked. A name containing 砖墙
            // skips the wall, so a point pick never marks or tags it.
            if (null != graph && !((Autodesk.Revit.DB.Wall)graph.Value.m_ele).WallType.Name.Contains("砖墙"))
            {//判断是图元为空
                ((TWall)graph.Value).ModWallYZ(m_sPrecastWallNo);
                TLinkedList<Autodesk.Revit.DB.IndependentTag> tags =
                    TGsGlobal.States.GraphGroup.GetAllTag(
                        Autodesk.Revit.DB.BuiltInCategory.OST_WallTags,
                        32
                    );
                Autodesk.Revit.DB.IndependentTag tag =
                    TGsGlobal.States.GraphGroup.GetTagForGraph(
                        tags,
                        graph.Value.m_ele, null
                    );
                // Tags follow the mark. An untagged wall that IsYZ reports as precast gets a tag
                // from AddLoadTag with 32. A tagged wall that is not precast loses its tag from
                // both the document and the list.
                if (null == tag)
                {//没有找到编号标记
                    if (((TWall)graph.Value).IsYZ())
                    {//是预制构件则增加新的标记
                        tag = graph.Value.AddLoadTag(
                            null,
                            32);
                        if (null != tag)
                            tags.AddLast(tag);
                    }
                }
                else
                {//找到编号标记
                    if (!((TWall)graph.Value).IsYZ())
                    {//如果不是预制构件则删除预制标记
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(tag.Id);
                        tags.Remove(tag);
                    }
                }
                // The tag list serves this one pick only and is cleared before returning.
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
            // Window and crossing picks pass the corners, bRectCross and the number to
            // RectModWallYZ.
            Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
            //非跨窗
            TGsGlobal.States.GraphGroup.RectModWallYZ(x1, y1, x2, y2, bRectCross, uplevel, m_sPrecastWallNo);
            return result;
        }

        public override void SetSelFilter()
        {
            m_selFilter = new TWallSelectionFilter();
        }
        protected override Autodesk.Revit.UI.Result ProcessFor3D(System.Collections.Generic.IList<Autodesk.Revit.DB.Element> eList)
        {
            // 3D picks, limited by TWallSelectionFilter, are marked in one call with the same
            // number.
            TGsGlobal.States.GraphGroup.ModWallYZForElement(eList, m_sPrecastWallNo);
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
