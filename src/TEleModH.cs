/*
 * Runs a Revit command that changes the elevation (标高) of columns, walls, beams and floors.
 * BeforeSelect shows a parameter form, adds shared parameters and elevation tags, and shows the
 * tags for each enabled category. It then commits the pending transaction, starts a new one, and
 * calls PickAGJ to collect reference points when more than one is needed. The base class's
 * selection then routes picks to SingleProcess, RectProcess or ProcessFor3D. Each passes the
 * static settings m_bTopH, m_iPointNum and m_cHeighs to GraphGroup. AfterSelect hides the tags
 * again and disposes the form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using PrivoNiaTools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    class TEleModH : TSelectPointElement
    {
        /// <summary>
        /// Passed unchanged to every GraphGroup elevation call; the existing note marks it as the
        /// top/bottom choice.
        /// </summary>
        static public bool m_bTopH = true;//顶-底
        /// <summary>
        /// True only while PickAGJ is waiting for point picks; every exit path of that loop clears
        /// it again.
        /// </summary>
        static public bool m_bPickPoint=false;//在选点吗 
        /// <summary>
        /// Checked when a point pick is cancelled: if set, the cancel restarts picking instead of
        /// ending the command, and the flag is cleared.
        /// </summary>
        static public bool m_bChangingSelectMethod1=false;
        /// <summary>
        /// Read by Do after each pass; when true it is cleared and PickAGJ runs again, so another
        /// selection pass follows.
        /// </summary>
        static public bool m_bChangePointNum=false;
        /// <summary>
        /// PickAGJ writes m_cHeighs[nCnt - 1] for nCnt from 1 up to this value, so it must not
        /// exceed the array length of 3; at 1 no points are picked.
        /// </summary>
        static public int m_iPointNum=1;	//标高为几个点
	    /// <summary>
	    /// Picks overwrite only x and y of a slot, so the z values set here (-0.05 for the first, 0
	    /// for the others) persist; with m_iPointNum 2, slots 0 and 1 get new x,y and slot 2 keeps
	    /// its old contents.
	    /// </summary>
	    static public TCoord3D []  m_cHeighs=new TCoord3D[]{new TCoord3D (0,0,-0.05f),
                                                            new TCoord3D(0, 0, 0),
                                                            new TCoord3D(0,0,0)};//标高对应的点
        //为哪些构件修改标高
        static public bool m_bModCol = true;
        /// <summary>
        /// Together with m_bModCol these four flags decide which tags are added, shown and hidden,
        /// which GraphGroup calls run, and which elements the selection filter accepts; they are
        /// static, so every instance shares them.
        /// </summary>
        static public bool m_bModWall = true;
        static public bool m_bModBeam = true;
        static public bool m_bModSlab = true;
        /// <summary>
        /// Created in BeforeSelect when null, and disposed and nulled in AfterSelect; the finalizer
        /// closes any form still left open.
        /// </summary>
        FormParamModifyHeight m_formParam;
        /// <summary>
        /// The three prompts cover single, window and crossing selection; wall, column, beam and
        /// slab data are read, axes are not.
        /// </summary>
        public TEleModH()
        {
            m_sCommandName = "修改标高";
            m_sPrompts.Add("单选要修改标高的墙柱梁板[按ESC键退出]");
            m_sPrompts.Add("窗选要修改标高的墙柱梁板[按ESC键退出]");
            m_sPrompts.Add("交选要修改标高的墙柱梁板[按ESC键退出]");     
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = true;
        }

        /// <summary>
        /// Finalizers do not run on the UI thread, so the form is closed through
        /// TGsGlobal.CloseOnUiThread rather than directly.
        /// </summary>
        ~TEleModH()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        /// <summary>
        /// With m_iPointNum at 1 this returns Succeeded at once without prompting. Otherwise it
        /// asks for points numbered from 1 and stores each in m_cHeighs[nCnt - 1]; with 3, three
        /// picks fill slots 0, 1 and 2 and the loop breaks. Esc or any other exception returns
        /// Cancelled.
        /// </summary>
        public Result PickAGJ(ExternalCommandData commandData)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Selection sel = uidoc.Selection;

            if (m_iPointNum > 1)//用户要选点计算标高
            {
                m_bPickPoint = true;
                int nCnt = 1;
                XYZ p;
                while (true)
                {
                    string sPrompt = "请选择第" + nCnt.ToString() + "个标高对应的点[按ESC键退出]";
                    p = null;
                    try
                    {
                        p = sel.PickPoint(sPrompt);
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // A cancel caused by switching the selection method is not an exit:
                        // picking restarts from point 1, or ends with Succeeded if only one point
                        // is now needed.
                        if (m_bChangingSelectMethod1)
                        {
                            m_bChangingSelectMethod1 = false;

                            // m_iPointNum is read again here, so a change made while the pick was
                            // pending decides between restarting and finishing.
                            if (m_iPointNum > 1)
                            {
                                nCnt = 1;
                                continue;
                            }
                            else
                            {
                                m_bPickPoint = false;
                                return Result.Succeeded;
                            }
                        }
                        m_bPickPoint = false;
                        return Result.Cancelled;
                    }
                    catch (System.Exception)
                    {
                        m_bPickPoint = false;
                        return Result.Cancelled;
                    }

                    // Converts the picked model X,Y into user coordinates in place; z of the slot
                    // is left untouched.
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref m_cHeighs[nCnt - 1].x, ref m_cHeighs[nCnt - 1].y, p.X, p.Y);
                    if (nCnt == m_iPointNum)
                    {
                        m_bPickPoint = false;
                        break;
                    }
                    nCnt++;

                }
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Order matters: the form is shown and focus is returned to the main window, then shared
        /// parameters and tags are prepared, then the transaction is cycled, and only then are
        /// points picked.
        /// </summary>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam == null)
            {
                m_formParam = new FormParamModifyHeight(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            try
            {
                //做主持记录用的墙柱梁板都加上一个几何属性
                TGsGlobal.States.GraphGroup.AddGeoShareParams();
                // Loads the tag family symbols before AddHeighTag tries to place floor and wall
                // tags.
                TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_FloorTags);
                TGsGlobal.States.GraphGroup.GetHeighFamilySymbol(BuiltInCategory.OST_WallTags);
                
                // Only plan views rebuild the graph nodes for the view's level and add tags here;
                // other views get their nodes built and deleted inside Do.
                if (TElement.IsPlanView())//平面视图下
                {
                    Level pVuplevel = null;
                    // GenLevel is null for a view with no generating level, in which case node
                    // building and tagging are skipped.
                    pVuplevel=commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;//考虑单平面视图
                    if (pVuplevel != null)
                    {
                        DeleteGraphListNode();
                        FormGraphListNode(commandData, pVuplevel);//搞层的墙柱梁信息
                        AddHeighTag(pVuplevel);
                    }
                }
                // Shows the tags of each enabled category; the numeric argument for each category
                // matches the one HideTag receives in AfterSelect.
                if (m_bModSlab)
                {
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 54);
                }
                if (m_bModBeam)
                {
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 53);
                }
                if (m_bModCol)
                {
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralColumnTags, 51);
                }
                if (m_bModWall)
                {
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_WallTags, 52);
                }
            }
            catch (Exception e)
            {
                // Any failure above returns Failed with the exception text, so the transaction is
                // not cycled and no points are picked.
                message = e.Message;
                return Result.Failed;               
            }
            // Commits the shared-parameter and tag work above as its own named step, then
            // immediately starts a fresh transaction under the command name for the edits that
            // follow.
            if (TGsGlobal.States.m_ptransAction != null)//因为方法中调用了transaction所以先要提交，而且后面提交会当掉
            {
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加几何的共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }
            return   PickAGJ(commandData);                      
        }
        
        /// <summary>
        /// Each Add…HeighTag call reports whether it created new tags. ChangeHeighTagType and the
        /// extra commit run only if at least one did; note its argument order is beam, wall, slab,
        /// column. If only slabs got new tags, it is called with (false, false, true, false).
        /// </summary>
        protected void  AddHeighTag (Level uplevel)
        {
            bool bNewCol = false;
            bool bNewWall = false;
            bool bNewBeam = false;
            bool bNewSlab = false;

            if (m_bModSlab)
            {
                bNewSlab = TGsGlobal.States.GraphGroup.AddAllSlabHeighTag(uplevel);
            }
            if (m_bModBeam)
            {
                bNewBeam = TGsGlobal.States.GraphGroup.AddAllBeamHeighTag(uplevel);
            }
            if (m_bModCol)
            {
                bNewCol = TGsGlobal.States.GraphGroup.AddAllColHeighTag(uplevel);
            }
            if (m_bModWall)
            {
                bNewWall = TGsGlobal.States.GraphGroup.AddAllWallHeighTag(uplevel);
            }
            if (bNewSlab || bNewWall || bNewBeam || bNewCol)
            {
                TGsGlobal.States.GraphGroup.ChangeHeighTagType(bNewBeam, bNewWall, bNewSlab, bNewCol, null);
                if (TGsGlobal.States.m_ptransAction != null)//因为方法中调用了transaction所以先要提交，而且后面提交会当掉
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加标高标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
        }

        /// <summary>
        /// Assumes BeforeSelect created m_formParam. It hides and disposes the form, then hides the
        /// tags of each enabled category using the same numbers ShowTag used.
        /// </summary>
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
 
            if (m_formParam.Visible)
            {
                m_formParam.Visible = false;
            }
            m_formParam.Dispose();
            m_formParam = null;
            if (m_bModSlab)
            {
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_FloorTags, 54, null);
            }
            if (m_bModBeam)
            {
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, 53, null);
            }
            if (m_bModCol)
            {
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralColumnTags, 51, null);
            }
            if (m_bModWall)
            {
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, 52, null);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Passes the current category flags to ChangeHeighTagType so tags of the enabled
        /// categories are switched back; the other categories are left alone.
        /// </summary>
        protected override Result AfterSelect( )//删除标高标记
        {
            TGsGlobal.States.GraphGroup.ChangeHeighTagType(m_bModBeam, m_bModWall, m_bModSlab, m_bModCol, null);           
            return Result.Succeeded;
        }

        /// <summary>
        /// In plan views the base DoForPM handles selection. Elsewhere, graph nodes are built for
        /// all levels (null level), processed in 3D, and then deleted. The loop repeats only while
        /// m_bChangePointNum is set and PickAGJ is not cancelled; the result is Succeeded either
        /// way.
        /// </summary>
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {          
            do
            {
                if (TElement.IsPlanView())//平面视图下
                {
                    DoForPM(commandData, ref message, elements);
                }
                else//3d立面
                {
                    FormGraphListNode(commandData, null);
                    DoFor3D(commandData, ref message, elements);
                    DeleteGraphListNode();
                }              
                if (!m_bChangePointNum)
                {
                    break;
                }
                else
                {
                    m_bChangePointNum = false;
                }
            } while (PickAGJ(commandData) != Result.Cancelled);
            return Result.Succeeded;
        }

        /// <summary>
        /// Tries column, wall, beam and then slab at the point; the first call that reports a hit
        /// ends the search, so a column under the cursor keeps a wall at the same spot unchanged.
        /// The slab result is not checked, and the method always returns Succeeded.
        /// </summary>
        protected override Result SingleProcess(float x, float y, Level downlevel, Level  uplevel)
        {
            Result result = Result.Succeeded;
            if (m_bModCol)
            {
                if (TGsGlobal.States.GraphGroup.SingleModPMColHeigh(x, y,uplevel , m_bTopH, m_iPointNum, m_cHeighs))
                {
                    return result;
                }
            }
            if (m_bModWall)
            {
                if (TGsGlobal.States.GraphGroup.SingleModPMWallHeigh(x, y,uplevel , m_bTopH, m_iPointNum, m_cHeighs))
                {
                    return result;
                }
            }
            if (m_bModBeam)
            {
                if (TGsGlobal.States.GraphGroup.SingleModPMBeamHeigh(x, y, uplevel, m_bTopH, m_iPointNum, m_cHeighs))
                {
                    return result;
                }
            }
            if (m_bModSlab)
            {
                TGsGlobal.States.GraphGroup.SingleModPMSlabHeigh(x, y, uplevel, m_bTopH, m_iPointNum, m_cHeighs);
            }
            return result;
        }

        /// <summary>
        /// Unlike a single pick, every enabled category inside the rectangle is processed, each
        /// with the same settings; bRectCross is passed through unchanged.
        /// </summary>
        protected override Result RectProcess(float x1, float y1,
                                            float x2, float y2, Level downlevel, Level  uplevel, bool bRectCross)
        {
            if (m_bModCol)
            {
                TGsGlobal.States.GraphGroup.RectModColHeigh(x1, y1, x2, y2, bRectCross, uplevel, m_bTopH, m_iPointNum, m_cHeighs);
            }
            if (m_bModWall)
            {
                TGsGlobal.States.GraphGroup.RectModWallHeigh(x1, y1, x2, y2, bRectCross, uplevel, m_bTopH, m_iPointNum, m_cHeighs);
            }
            if (m_bModBeam)
            {
                TGsGlobal.States.GraphGroup.RectModBeamHeigh(x1, y1, x2, y2, bRectCross, uplevel, m_bTopH, m_iPointNum, m_cHeighs);
            }
            if (m_bModSlab)
            {
                TGsGlobal.States.GraphGroup.RectModSlabHeigh(x1, y1, x2, y2, bRectCross, uplevel, m_bTopH, m_iPointNum, m_cHeighs);
            }
            return Result.Succeeded;
        }

        public override void SetSelFilter()
        {
            m_selFilter = new TDelGraphSelectionFilter();
        }

        //3d视图下做的操作
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // All elements picked in a 3D view go to GraphGroup in one call with the current
            // top/bottom choice and reference points.
            TGsGlobal.States.GraphGroup.ModHForElement(eList, m_bTopH, m_iPointNum, m_cHeighs);
            return Result.Succeeded;
        }

        /// <summary>
        /// Reads the static category flags on every call, so changing them mid-command changes what
        /// can be picked. Types are matched exactly, and columns and beams are told apart by
        /// StructuralType. AllowReference always refuses, so only whole elements are selectable.
        /// </summary>
        public class TDelGraphSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                //可以选择柱
                if (m_bModCol)
                {
                    if (ele.GetType() == typeof(FamilyInstance) &&
                        ((FamilyInstance)ele).StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                    {
                        return true;
                    }
                }
                //可以选择墙
                if (m_bModWall)
                {
                    if (ele.GetType() == typeof(Wall))
                    {
                        return true;
                    }
                }
                //可以选择梁
                if (m_bModBeam)
                {
                    if ((ele.GetType() == typeof(FamilyInstance)) &&
                        (((FamilyInstance)ele).StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam))//可以选择梁
                    {
                        return true;
                    }
                }
                //可以选择板
                if (m_bModSlab)
                {
                    if (ele.GetType() == typeof(Autodesk.Revit.DB.Floor))
                    {
                        return true;
                    }
                }
                return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                return false;
            }
        }
    }
        
}
