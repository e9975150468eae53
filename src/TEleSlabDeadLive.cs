/*
 * Implements the slab dead-and-live load command by overriding hooks of TSelectPointElement. The
 * first BeforeSelect shows a modeless parameter form, refetches the cached tag FamilySymbol if it
 * is not valid in the active document, adds the load shared parameters and shows floor tags; the
 * level-wise BeforeSelect adds slab load tags. Picking by point, rectangle or in 3D gives slabs a
 * case 1 load of m_fDead and a case 2 load of m_fLive, plus tags. AfterSelect() registers both
 * loads in the slab load list, and AfterSelect with commandData disposes the form and hides the
 * tags. Between steps the global transaction is committed under a descriptive name and restarted
 * under the command name, so each step becomes its own transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using CyriLin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using PrivoNia;

namespace PrivoNia
{
    #region 楼板荷载类
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
    internal class TEleSlabDeadLive : TSelectPointElement
    {
        /// <summary>
        /// Static, so the tag symbol loaded once is reused by later runs of the command in the same document.
        /// </summary>
        public static FamilySymbol m_familySymbol = null;

        /// <summary>
        /// The dead and live values are static, so every instance of the command shares them, and
        /// each apply path reads them; 1.5 and 2 are the starting values.
        /// </summary>
        public static float m_fDead = 1.5f;

        public static float m_fLive = 2f;

        /// <summary>
        /// Every tag lookup, shared-parameter step, show call and hide call in this class uses this
        /// category, with the value 4 where a number is passed.
        /// </summary>
        private const BuiltInCategory SlabLoadTagCategory = BuiltInCategory.OST_FloorTags;

        /// <summary>
        /// Created in BeforeSelect when null and disposed and cleared in AfterSelect, so each
        /// selection session gets a new form.
        /// </summary>
        private FormParamSlabDeadLive m_formParam;
        public TEleSlabDeadLive()
        {
            base.m_sCommandName = "楼板恒活";
            // Three prompts, for point, window and crossing selection in that order.
            base.m_sPrompts.Add("点选要布置恒活的板[按ESC键退出]");
            base.m_sPrompts.Add("窗选要布置恒活的板[按ESC键退出]");
            base.m_sPrompts.Add("交选要布置恒活的板[按ESC键退出]");
            base.m_bAllWindow = true;
            base.m_bReadAxis = false;
            base.m_bReadWall = false;
            base.m_bReadCol = false;
            base.m_bReadBeam = false;
            base.m_bReadSlab = true;
        }

        /// <summary>
        /// A finalizer runs on the garbage collector's thread, not on the thread that owns the
        /// form, so a form still held here is handed to TGsGlobal.CloseOnUiThread instead of being
        /// closed directly.
        /// </summary>
        ~TEleSlabDeadLive()
        {
            if (this.m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(this.m_formParam);
                this.m_formParam = null;
            }
        }

        public void DoAJobInDlg()
        {
            // Runs the job outside the normal command entry, using the ExternalCommandData stored
            // in the graph group and a null element set.
            ExternalCommandData commandData = TGsGlobal.States.GraphGroup.m_commandData;
            string message = "";
            ElementSet elements = null;
            this.DoAJob(commandData, ref message, elements);
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // The current transaction's name is saved so that, after this one is committed
                // under the job name, a new transaction can be started under the old name.
                string name = TGsGlobal.States.m_ptransAction.GetName();

                TGsGlobal.States.m_ptransAction.SetName("所有板布置恒活荷载");
                TGsGlobal.States.m_ptransAction.Commit();
                TransactionStatus transactionStatus = TGsGlobal.States.Start(name, false);
                // If the new transaction did not start, the global reference is cleared, so the
                // null checks elsewhere skip renaming or committing it.
                if (transactionStatus != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // The form is built with a null argument and shown modeless over
            // TGsGlobal.Application.MdiClientWindowHandle; on later calls it is only made visible
            // again.
            if (this.m_formParam == null)
            {
                this.m_formParam = new FormParamSlabDeadLive(null);
                this.m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!this.m_formParam.Visible)
            {
                this.m_formParam.Visible = true;
            }
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            try
            {
                // The tag symbol is fetched again whenever the cached one is missing or belongs to
                // another document; if the lookup throws, the command fails with the exception message.
                if (!TGsGlobal.IsValidIn(TEleSlabDeadLive.m_familySymbol, commandData.Application.ActiveUIDocument.Document))
                {
                    TEleSlabDeadLive.m_familySymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(SlabLoadTagCategory);
                }
                // Shared parameters are added and tags shown on every call, even when the cached
                // symbol was still valid.
                TGsGlobal.States.GraphGroup.AddLoadShareParams(SlabLoadTagCategory);
                TGsGlobal.States.GraphGroup.ShowTag(SlabLoadTagCategory, 4);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // Commits the shared-parameter and tag changes as their own transaction, then
                // starts a new one under the command name for the picking that follows.
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加荷载共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(this.m_sCommandName, false);
            }
            return Result.Succeeded;
        }

        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // Tags are added for the slabs on uplevel in the active view. Only when
            // AddAllSlabLoadTag returns true is the tag type changed as well; both branches then
            // show the tags and commit under 增加板荷载标记.
            if (TGsGlobal.States.GraphGroup.AddAllSlabLoadTag(uplevel, TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView))
            {
                TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, true, false, null);
                TGsGlobal.States.GraphGroup.ShowTag(SlabLoadTagCategory, 4);
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加板荷载标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(this.m_sCommandName, false);
                }
            }
            else
            {
                TGsGlobal.States.GraphGroup.ShowTag(SlabLoadTagCategory, 4);
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.SetName("增加板荷载标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(this.m_sCommandName, false);
                }
            }
            return Result.Succeeded;
        }

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // The form must already exist, because with m_formParam null this line throws
            // NullReferenceException. Clearing the field after Dispose makes the next BeforeSelect
            // build a new form and leaves nothing for the finalizer to close.
            if (this.m_formParam.Visible)
            {
                this.m_formParam.Visible = false;
            }
            this.m_formParam.Dispose();
            this.m_formParam = null;
            TGsGlobal.States.GraphGroup.HideTag(SlabLoadTagCategory, 4, null);
            return Result.Succeeded;
        }

        protected override Result AfterDoRealJob()
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, true, false, null);
            return Result.Succeeded;
        }

        protected override Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, true, false, null);
            // Each of the two loads is added to the slab load list only if no entry with the same
            // load type name and family symbol name is already there; flag records whether
            // anything was added.
            bool flag = false;
            CFemPlainUniForce cFemPlainUniForce = new CFemPlainUniForce();
            cFemPlainUniForce.m_oCaseNo = 1;
            cFemPlainUniForce.m_chCoord = 6;
            cFemPlainUniForce.m_fF = TEleSlabDeadLive.m_fDead;
            // Both loads use load type 51, so their entries differ only by the name each force
            // returns from GetFamilySymabolName.
            string loadTypeName = TGsGlobal.GetLoadTypeName(51);
            string familySymabolName = cFemPlainUniForce.GetFamilySymabolName();
            if (!TGsGlobal.HasSameLoad(TGsGlobal.States.m_cGeneralInform.szSlabLoadList, loadTypeName, familySymabolName))
            {
                TGsGlobal.AddLoadToLoadList(TGsGlobal.States.m_cGeneralInform.szSlabLoadList, loadTypeName, familySymabolName);
                flag = true;
            }
            CFemPlainUniForce cFemPlainUniForce2 = new CFemPlainUniForce();
            cFemPlainUniForce2.m_oCaseNo = 2;
            cFemPlainUniForce2.m_chCoord = 6;
            cFemPlainUniForce2.m_fF = TEleSlabDeadLive.m_fLive;
            loadTypeName = TGsGlobal.GetLoadTypeName(51);
            familySymabolName = cFemPlainUniForce2.GetFamilySymabolName();
            if (!TGsGlobal.HasSameLoad(TGsGlobal.States.m_cGeneralInform.szSlabLoadList, loadTypeName, familySymabolName))
            {
                TGsGlobal.AddLoadToLoadList(TGsGlobal.States.m_cGeneralInform.szSlabLoadList, loadTypeName, familySymabolName);
                flag = true;
            }
            if (flag)
            {
                // Schema data is written only when the list changed; running the command again
                // with unchanged values adds nothing and writes nothing.
                TGsGlobal.States.m_cGeneralInform.SetSlabLoadSchemaData();
            }
            return Result.Succeeded;
        }

        protected override void DoARealJob(Level downlevel, Level uplevel)
        {
            // Applies the current static dead and live values and the cached tag symbol to the
            // slabs on uplevel.
            TGsGlobal.States.GraphGroup.ModAllSlabDeadAndLive(uplevel, TEleSlabDeadLive.m_fDead, TEleSlabDeadLive.m_fLive, TEleSlabDeadLive.m_familySymbol);
        }

        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Result result = Result.Succeeded;
            // A missing tag symbol only shows a message box; the method still returns Succeeded
            // and changes no slab.
            if (TEleSlabDeadLive.m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
            }
            else
            {
                // OnSlab looks up the slab at the picked point on uplevel; a point on no slab
                // gives null, and nothing is changed.
                TLinkedListNode<TGraph> node = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel);
                if (node != null)
                {
                    // The node's loads are first formed from its shared parameters; then the dead
                    // load is added as case 1 and the live load as case 2, both with m_chCoord 6.
                    node.Value.FormFemLoadFromShareParam();
                    CFemPlainUniForce cFemPlainUniForce = new CFemPlainUniForce();
                    cFemPlainUniForce.m_oCaseNo = 1;
                    cFemPlainUniForce.m_chCoord = 6;
                    cFemPlainUniForce.m_fF = TEleSlabDeadLive.m_fDead;
                    node.Value.AddLoad(cFemPlainUniForce);
                    CFemPlainUniForce cFemPlainUniForce2 = new CFemPlainUniForce();
                    cFemPlainUniForce2.m_oCaseNo = 2;
                    cFemPlainUniForce2.m_chCoord = 6;
                    cFemPlainUniForce2.m_fF = TEleSlabDeadLive.m_fLive;
                    node.Value.AddLoad(cFemPlainUniForce2);
                    // A tag is added only if none of the existing tags of this category belongs to
                    // the slab element, so picking the same slab twice still leaves one tag; the
                    // list is local and is cleared afterwards.
                    var tList = TGsGlobal.States.GraphGroup.GetAllTag(SlabLoadTagCategory, 4);
                    if (TGsGlobal.States.GraphGroup.GetTagForGraph(tList, node.Value.m_ele, null) == null)
                    {
                        var tTag = node.Value.AddLoadTag(TEleSlabDeadLive.m_familySymbol, 4);
                        if (tTag != null)
                            tList.AddLast(tTag);
                    }
                    if (tList != null)
                    {
                        tList.Clear();
                        tList = null;
                    }
                }
            }
            return result;
        }

        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            Result result = Result.Succeeded;
            if (TEleSlabDeadLive.m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
            }
            else
            {
                // The rectangle corners and bRectCross are passed straight on; the search for
                // slabs, the load change and the tagging all happen in RectModSlabDeadAndLive.
                TGsGlobal.States.GraphGroup.RectModSlabDeadAndLive(x1, y1, x2, y2, bRectCross, uplevel, TEleSlabDeadLive.m_fDead, TEleSlabDeadLive.m_fLive, TEleSlabDeadLive.m_familySymbol);
            }
            return result;
        }

        public override void SetSelFilter()
        {
            // In 3D, only elements whose exact type is Floor can be picked.
            this.m_selFilter = new TSlabSelectionFilter();
        }

        protected override Result ProcessFor3D(IList<Element> eList)
        {
            if (TEleSlabDeadLive.m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
                return Result.Succeeded;
            }
            // The float load values are widened to double for AddSlabLoadForElement; the picked
            // list is passed on as it is.
            TGsGlobal.States.GraphGroup.AddSlabLoadForElement(eList, (double)TEleSlabDeadLive.m_fDead, (double)TEleSlabDeadLive.m_fLive, TEleSlabDeadLive.m_familySymbol);
            return Result.Succeeded;
        }
    }
    #endregion
}
