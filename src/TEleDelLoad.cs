/*
 * Deletes the loads on columns, walls, beams and slabs, together with their load tags, by point
 * pick, rectangle or direct element selection. Static flags choose which kinds are affected. The
 * same flags drive which tags are shown and hidden, which hit tests run, which rectangle deletions
 * run and how the selection filter is set. BeforeSelect shows a parameter form and the tags, the
 * level-based BeforeSelect creates missing load tags, and AfterSelect disposes the form and hides
 * the tags again. Each tag category is paired with a type code: column 1, wall 2, beam 3, slab 4.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrivoNiaTools;

using PrivoNia;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class TEleDelLoad : TSelectPointElement
    {
        /// <summary>
        /// Static, so the values persist between runs of the command and across instances. Walls
        /// whose type name contains "砖墙" are governed by m_bDelBrickLoad, and all other walls by
        /// m_bDelWallLoad.
        /// </summary>
        public static bool m_bDelSlabLoad = true;
        public static bool m_bDelBeamLoad = true;
        public static bool m_bDelWallLoad = true;
        public static bool m_bDelColLoad = true;
        public static bool m_bDelBrickLoad = true;
        FormParamDeleteLoad m_formParam;

        // 构造函数 ---------------------------------------------------------
        public TEleDelLoad()
        {
            this.m_sCommandName = "删除荷载";
            this.m_sPrompts.Add("点选要删除的荷载[按ESC键退出]");
            this.m_sPrompts.Add("窗选要删除的荷载[按ESC键退出]");
            this.m_sPrompts.Add("交选要删除的荷载[按ESC键退出]");
            this.m_bAllWindow = true;
            this.m_bReadAxis = false;
            this.m_bReadWall = true;
            this.m_bReadCol = true;
            this.m_bReadBeam = true;
            this.m_bReadSlab = true;
        }

        // 析构函数  --------------------------------------------------------
        ~TEleDelLoad()
        {
            // If the form still exists when the object is finalized, it is closed through the
            // UI-thread helper rather than directly on the finalizer thread.
            if (this.m_formParam!=null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        // 命令开始之前等操作  ----------------------------------------------
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            
            // The form is created once, owned by the MDI client window, and reused. If it was
            // hidden, it is made visible again.
            if (this.m_formParam == null)
            {
                m_formParam = new FormParamDeleteLoad();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;

            // Focus goes back to the MDI client window so that picking continues in the view
            // rather than in the form.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            if (m_bDelSlabLoad)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScSlabTag, 4);
            if (m_bDelBeamLoad)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScBeamTag, 3);
            if (m_bDelColLoad)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScColTag, 1);
            // Ordinary walls and brick walls share the wall tag category, so either flag is enough
            // to show it.
            if (m_bDelWallLoad || m_bDelBrickLoad)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScWallTag, 2);
            // Commits the tag display under its own name and starts a fresh transaction named
            // after the command, so the deletions that follow are kept separate.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                TGsGlobal.States.m_ptransAction.SetName("显示荷载");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(this.m_sCommandName);
            }
            return Result.Succeeded;
        }

        // 命令开始之前等操作 (三维) -------------------------------------------------
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // Tags are added for all four kinds whatever the flags say. Each result is true when
            // new tags were added. Example: if only beams got new tags, b1 is true, ChangeTagType
            // receives (false,false,false,false,true,false,false,false), and only beam tags with
            // type 3 are shown.
            bool b1=TGsGlobal.States.GraphGroup.AddAllBeamLoadTag(uplevel);
            bool b2 = TGsGlobal.States.GraphGroup.AddAllWallLoadTag(uplevel);
            bool b3 = TGsGlobal.States.GraphGroup.AddAllSlabLoadTag(uplevel);
            bool b4 = TGsGlobal.States.GraphGroup.AddAllColLoadTag(uplevel);
            if (b1 || b2 || b3 || b4)
                TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, b1, b2, b3, b4);

            if (b1)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScBeamTag, 3);
            if (b2)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScWallTag, 2);
            if (b3)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScSlabTag, 4);
            if (b4)
                TGsGlobal.States.GraphGroup.ShowTag((BuiltInCategory)TGBuiltInCategory.OST_GScColTag, 1);

            // The commit and restart happen only when at least one kind received new tags;
            // otherwise the current transaction is left as it is.
            if (b1 || b2 || b3 || b4)
            {
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加荷载标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(this.m_sCommandName);
                }
            }
            return Result.Succeeded;
        }

        // 命令完成之后操作 -------------------------------------------------
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Mirrors BeforeSelect: the form is hidden and disposed, and the tags are hidden under
            // the same flag tests that showed them.
            if(this.m_formParam.Visible)
                this.m_formParam.Visible = false;
            m_formParam.Dispose();
            m_formParam = null;
            if (m_bDelSlabLoad)
                TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)TGBuiltInCategory.OST_GScSlabTag, 4, null);
            if (m_bDelBeamLoad)
                TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)TGBuiltInCategory.OST_GScBeamTag, 3, null);
            if (m_bDelColLoad)
                TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)TGBuiltInCategory.OST_GScColTag, 1, null);
            if (m_bDelWallLoad || m_bDelBrickLoad)
                TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)TGBuiltInCategory.OST_GScWallTag, 2, null);

            return Result.Succeeded;
        }

        // 选择单个图元的处理 -------------------------------------------------
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // Kinds are tested in a fixed priority order (column, wall, beam, slab), and the first
            // enabled kind hit at the point wins.
            Result ret = Result.Succeeded;
            // Slab defaults are overwritten whenever an earlier kind is hit, so they matter only
            // for a slab hit.
            BuiltInCategory baitIn = (BuiltInCategory)TGBuiltInCategory.OST_GScSlabTag;
            int nType = 4;
            TLinkedListNode<TGraph> pNode = null;
            if (m_bDelColLoad)
            {
                pNode = TGsGlobal.States.GraphGroup.OnColumn(x, y, uplevel);
                if (pNode != null)
                {
                    baitIn = (BuiltInCategory)TGBuiltInCategory.OST_GScColTag;
                    nType = 1;
                }
            }
            if (pNode == null && (m_bDelWallLoad || m_bDelBrickLoad))
            {
                pNode = TGsGlobal.States.GraphGroup.OnWall(x, y,uplevel);
                if (pNode != null)
                {
                    Wall w = (Wall)pNode.Value.m_ele;
                    // A wall is kept only if its own flag is on. Example: a "砖墙" wall with
                    // m_bDelBrickLoad false and m_bDelWallLoad true resets pNode to null, so the
                    // same point is then tested for a beam and then a slab.
                    if ((m_bDelWallLoad && !w.WallType.Name.Contains("砖墙")) ||
                        (m_bDelBrickLoad && w.WallType.Name.Contains("砖墙")))
                    {
                        baitIn = (BuiltInCategory)TGBuiltInCategory.OST_GScWallTag;
                        nType = 2;
                    }
                    else
                        pNode = null;
                }
            }
            if (pNode == null && m_bDelBeamLoad)
            {
                pNode = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel);
                if (pNode != null)
                {
                    baitIn = (BuiltInCategory)TGBuiltInCategory.OST_GScBeamTag;
                    nType = 3;
                }
            }
            if (pNode == null && m_bDelSlabLoad)
            {
                pNode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel);
                if (pNode != null)
                {
                    baitIn = (BuiltInCategory)TGBuiltInCategory.OST_GScSlabTag;
                    nType = 4;
                }
            }
            if (pNode != null)
            {
                // Removes the element's loads, then looks up the tag for that element among all
                // tags of the matched category and type code. If a tag is found, it is deleted
                // from the document and from the list.
                pNode.Value.DelAllLoad();
                TLinkedList<IndependentTag> pList = TGsGlobal.States.GraphGroup.GetAllTag( baitIn,  nType);
                IndependentTag tag = TGsGlobal.States.GraphGroup.GetTagForGraph(pList, pNode.Value.m_ele);
                if (tag != null)
                {
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(tag.Id);
                    pList.Remove(tag);
                }
                // The list exists only for this lookup and is emptied afterwards.
                if (pList !=null)
                {
                    pList.Clear();
                    pList =null;
                }
            }
            return ret;
        }

        // 选择矩形框后对里面所有图元的处理 ------------------------------------
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel , bool bRectCross)
        {
            // Each enabled kind is deleted separately inside the rectangle, with bRectCross
            // choosing crossing versus window selection. Unlike tag display, walls and brick walls
            // are handled by separate calls here.
            Result ret = Result.Succeeded;
            if (m_bDelSlabLoad)
                TGsGlobal.States.GraphGroup.RectDelSlabAllLoad(x1, y1, x2, y2, bRectCross,uplevel);
            if (m_bDelBeamLoad)
                TGsGlobal.States.GraphGroup.RectDelBeamAllLoad(x1, y1, x2, y2, bRectCross,uplevel);
            if (m_bDelColLoad)
                TGsGlobal.States.GraphGroup.RectDelColAllLoad(x1, y1, x2, y2, bRectCross,uplevel);
            if (m_bDelWallLoad)
                TGsGlobal.States.GraphGroup.RectDelWallAllLoad(x1, y1, x2, y2, bRectCross,uplevel);
            if (m_bDelBrickLoad)
                TGsGlobal.States.GraphGroup.RectDelBrickAllLoad(x1, y1, x2, y2, bRectCross,uplevel);
            return ret;
        }

        // 设置选择集过滤器 
        public override void SetSelFilter()
        {
            // A new filter is built on each call, so it always reflects the current static flags.
            this.m_selFilter = new TGraphSelectionFilter();
            ((TGraphSelectionFilter)this.m_selFilter).m_bSlab = m_bDelSlabLoad;
            ((TGraphSelectionFilter)this.m_selFilter).m_bBeam = m_bDelBeamLoad;
            ((TGraphSelectionFilter)this.m_selFilter).m_bWall = m_bDelWallLoad;
            ((TGraphSelectionFilter)this.m_selFilter).m_bCol = m_bDelColLoad;
            ((TGraphSelectionFilter)this.m_selFilter).m_bBrick = m_bDelBrickLoad;
        }

        // 直接操作图元的情况时候 
        protected override Result ProcessFor3D(System.Collections.Generic.IList<Element> eList )
        {
            // Elements chosen directly are passed as one list to the graph group, which deletes
            // their loads without the per-kind flag checks done here.
            TGsGlobal.States.GraphGroup.DelAllLoadForElement(eList);
            return Result.Succeeded;
        }
    }
}
