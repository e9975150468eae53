/*
 * Assigns the number held in m_sBeamDBNo to beams chosen by point, window or crossing window, or
 * by a 3D selection, and keeps each beam's framing tag with code 33 in step with the result.
 * BeforeSelect(commandData) shows the parameter form, adds the numbering shared parameters and
 * shows the tags, then commits; the level overload adds number tags for all beams on the level.
 * The processing methods pass the beams and the number on to TBeam or GraphGroup, and the
 * AfterSelect overloads restore the tag type, release the form and hide the tags again.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using System.Windows.Forms;
using GsNet;


namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
    //
    class TEleModBeamDL : TSelectPointElement
    {

        /// <summary>
        /// Public static, so the value outlives each command instance; every processing path passes
        /// this same value on, and the literal is only its starting value.
        /// </summary>
        public static String m_sBeamDBNo = "YZL1+叠合300/0.3";
        /// <summary>
        /// Created in BeforeSelect(commandData) and disposed in AfterSelect(commandData); the
        /// finalizer closes it only when it is still set.
        /// </summary>
        private FormParamBeamDL m_formParam;

        public TEleModBeamDL()
        {
            m_sCommandName = "叠合梁中预制梁的编号";
            m_sPrompts.Add("点选要指定叠合的梁[按ESC键退出]");
            m_sPrompts.Add("窗选要指定叠合的梁[按ESC键退出]");
            m_sPrompts.Add("交选要指定叠合的梁[按ESC键退出]");

            m_bAllWindow = true;            //允许窗选

            m_bReadAxis = false;            //不读取轴网图元
            m_bReadWall = false;            //不读取墙图元
            m_bReadCol = false;             //不读取柱图元
            m_bReadBeam = true;             //读取梁图元
            m_bReadSlab = false;            //不读取板图元
        }
        //
        ~TEleModBeamDL()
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
            // Limits picking to beams through TBeamSelectionFilter.
            m_selFilter = new TBeamSelectionFilter();
        }



        #region 选择前后准备和清理工作
        /// <summary>
        /// Reuses the form if it already exists. Adding shared parameters and showing tags is
        /// guarded: any exception becomes the message, and the method returns Failed before
        /// anything is committed.
        /// </summary>
        protected override Autodesk.Revit.UI.Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //
            if (m_formParam == null)
            {
                m_formParam = new FormParamBeamDL(null);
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
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 33);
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
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加编号的共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }


        //
        protected override Autodesk.Revit.UI.Result BeforeSelect(Level downlevel, Level uplevel)
        {
            //
            if (TGsGlobal.States.GraphGroup.AddAllBeamNumTag(uplevel))
            {
                // Runs only when AddAllBeamNumTag returns true: the number tag type is changed
                // with the beam flag (first argument) set, tags with code 33 are shown, and the
                // result is committed as a separate step.
                TGsGlobal.States.GraphGroup.ChangeNumTagType(true, false, false, false, null);
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 33);
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加梁叠合编号标记");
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
                // the tags with code 33 are hidden again.
                m_formParam.Visible = false;
            }
            //释放
            m_formParam.Dispose();
            m_formParam = null;
            //
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, 33, null);
            return Autodesk.Revit.UI.Result.Succeeded;
        }


        protected override Autodesk.Revit.UI.Result AfterSelect()
        {
            // Applies the same flags as the level overload of BeforeSelect.
            TGsGlobal.States.GraphGroup.ChangeNumTagType(true, false, false, false, null);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        #endregion

        #region 二维数据处理

        //
        protected override Autodesk.Revit.UI.Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Succeeded;
            TLinkedListNode<TGraph> node;

            // OnBeam looks for a beam node under the point on uplevel; if there is none, nothing
            // changes and Succeeded is still returned.
            node = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel, null);
            if (node != null)
            {
                ((TBeam)node.Value).ModBeamDL(m_sBeamDBNo);
                // After ModBeamDL, the tag is matched to IsDL: a beam for which IsDL is true and
                // that has no tag gets a new one with code 33, a tagged beam for which it is false
                // loses its tag, and a beam that already matches is left alone.
                TLinkedList<IndependentTag> ptagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 33);
                IndependentTag ptag = TGsGlobal.States.GraphGroup.GetTagForGraph(ptagList, node.Value.m_ele, null);
                if (ptag == null)
                {
                    if (((TBeam)node.Value).IsDL())
                    {
                        ptag = node.Value.AddLoadTag(null, 33);
                        if (ptag != null)
                        {
                            ptagList.AddLast(ptag);
                        }
                    }
                }
                else
                {
                    if (!((TBeam)node.Value).IsDL())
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
            // to choose crossing or window selection.
            TGsGlobal.States.GraphGroup.RectModBeamDL(x1, y1, x2, y2, bRectCross, uplevel, m_sBeamDBNo);

            return res;
        }



        #endregion


        #region 三维数据处理

        //
        protected override Autodesk.Revit.UI.Result ProcessFor3D(IList<Element> eList)
        {
            //
            TGsGlobal.States.GraphGroup.ModBeamDLForElement(eList, m_sBeamDBNo);

            // The 3D selection goes to GraphGroup.ModBeamDLForElement together with the number;
            // this path always reports Succeeded.
            return Autodesk.Revit.UI.Result.Succeeded;
        }



        #endregion


    }
}
