/*
 * Assigns the bottom-panel number in m_sSlabDBNo, with the m_bHorizontal flag, to slabs chosen by
 * point, window or crossing window, or by a 3D selection, and keeps each slab's floor tag with
 * code 34 in step with the result. BeforeSelect(commandData) shows the parameter form, adds the
 * numbering shared parameters and tag symbol and shows the tags, then commits; the level overload
 * adds number tags for all slabs on the level. The processing methods pass slabs, number and flag
 * on to TSlab or GraphGroup, and the AfterSelect overloads restore the tag type, release the form
 * and hide the tags.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using CyriLin;
using System.Windows.Forms;

namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
    //
    class TEleModSlabDB : TSelectPointElement
    {
        /// <summary>
        /// Public static, like m_bHorizontal, so both values outlive each command instance; every
        /// processing path passes the pair on together.
        /// </summary>
        public static String m_sSlabDBNo = "DBS1+2DBS2+DBS1";
        public static bool m_bHorizontal = false;

        /// <summary>
        /// Created in BeforeSelect(commandData) and disposed in AfterSelect(commandData); the
        /// finalizer closes it only when it is still set.
        /// </summary>
        private FormParamSlabDB m_formParam;

        public TEleModSlabDB()
        {
            m_sCommandName = "叠合板底板的编号";
            m_sPrompts.Add("点选要布置叠合板的板[按ESC键退出]");
            m_sPrompts.Add("窗选要布置叠合板的板[按ESC键退出]");
            m_sPrompts.Add("交选要布置叠合板的板[按ESC键退出]");

            m_bAllWindow = true;            //允许窗选

            m_bReadAxis = false;            //不读取轴网图元
            m_bReadWall = false;            //不读取墙图元
            m_bReadCol = false;             //不读取柱图元
            m_bReadBeam = false;           //不读取梁图元
            m_bReadSlab = true;            //读取板图元
        }
        //
        ~TEleModSlabDB()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        //
        public override void SetSelFilter()
        {
            // Limits picking to slabs through TSlabSelectionFilter.
            m_selFilter = new TSlabSelectionFilter();
        }


        #region 选择前后准备和清理工作

        /// <summary>
        /// Reuses the form if it already exists. Shared parameters, the floor-tag number symbol and
        /// showing tags are guarded together: any exception becomes the message, and the method
        /// returns Failed before anything is committed.
        /// </summary>
        protected override Autodesk.Revit.UI.Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {

            //
            if (m_formParam == null)
            {
                m_formParam = new FormParamSlabDB(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }

            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // 
            try
            {
                TGsGlobal.States.GraphGroup.AddNumberShareParams();
                TGsGlobal.States.GraphGroup.GetNumFamilySymbol(BuiltInCategory.OST_FloorTags);
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 34);
            }
            catch (Exception e)
            {
                message = e.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

            // On success the setup is committed under its own name, and a new transaction is
            // started under the command name.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板编号的共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }


        //
        protected override Autodesk.Revit.UI.Result BeforeSelect(Level downlevel, Level uplevel)
        {
            //生成所有的板标记
            if (TGsGlobal.States.GraphGroup.AddAllSlabNumTag(uplevel))
            {
                // Runs only when AddAllSlabNumTag returns true: the number tag type is changed
                // with the slab flag (third argument) set, tags with code 34 are shown, and the
                // result is committed as a separate step.
                TGsGlobal.States.GraphGroup.ChangeNumTagType(false, false, true, false, null);
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 34);
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加板叠合编号标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        //
        protected override Autodesk.Revit.UI.Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // 
            if (m_formParam.Visible)
            {
                // Assumes BeforeSelect created the form; it is hidden, disposed and nulled, and
                // the floor tags with code 34 are hidden again.
                m_formParam.Visible = false;
            }
            //释放
            m_formParam.Dispose();
            m_formParam = null;
            //
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_FloorTags, 34, null);
            return Autodesk.Revit.UI.Result.Succeeded;
        }


        protected override Autodesk.Revit.UI.Result AfterSelect()
        {
            // Applies the same flags as the level overload of BeforeSelect.
            TGsGlobal.States.GraphGroup.ChangeNumTagType(false, false, true, false, null);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        #endregion

        #region 二维处理

        //
        protected override Autodesk.Revit.UI.Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Succeeded;
            TLinkedListNode<TGraph> node;

            // OnSlab looks for a slab node under the point on uplevel; if there is none, nothing
            // changes and Succeeded is still returned.
            node = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel);
            if (node != null )
            {
                ((TSlab)node.Value).ModSlabDB(m_sSlabDBNo, m_bHorizontal);
                //
                TLinkedList<IndependentTag> ptagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 34);
                // After ModSlabDB, the tag is matched to IsDB: a slab for which IsDB is true and
                // that has no tag gets a new one with code 34, a tagged slab for which it is false
                // loses its tag, and a slab that already matches is left alone.
                IndependentTag ptag = TGsGlobal.States.GraphGroup.GetTagForGraph(ptagList, node.Value.m_ele, null);

                if (ptag == null)
                {
                    if (((TSlab)node.Value).IsDB())
                    {
                        ptag = node.Value.AddLoadTag(null, 34);
                        if (ptag != null)
                        {
                            ptagList.AddLast(ptag);
                        }
                    }
                }
                else
                {
                    if (!((TSlab)node.Value).IsDB())
                    {
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(ptag.Id);
                        ptagList.Remove(ptag);
                    }
                }
                // The tag list was fetched for this call; it is cleared and released before
                // returning.
                if (ptagList != null)
                {
                    ptagList.Clear();
                    ptagList = null;
                }


            }

            return res;
        }
        //
        protected override Autodesk.Revit.UI.Result RectProcess(float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Succeeded;
            // The whole window is handed to GraphGroup in one call, with bRectCross passed through
            // to choose crossing or window selection, along with the number and the horizontal
            // flag.
            TGsGlobal.States.GraphGroup.RectModSlabDB(x1, y1, x2, y2, bRectCross, uplevel, m_sSlabDBNo, m_bHorizontal);

            return res;
        }



        #endregion


        #region 三维处理

        //
        protected override Autodesk.Revit.UI.Result ProcessFor3D(IList<Element> eList)
        {
            //
            TGsGlobal.States.GraphGroup.ModSlabDBForElement(eList, m_sSlabDBNo, m_bHorizontal);
            // The 3D selection goes to GraphGroup.ModSlabDBForElement with the number and flag;
            // this path always reports Succeeded.
            return Autodesk.Revit.UI.Result.Succeeded;
        }



        #endregion

    }


}
