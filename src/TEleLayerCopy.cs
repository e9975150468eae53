/*
 * Copies the beams, walls, columns and slabs of the storey shown in the active view onto other
 * storeys the user picks in a dialog, replacing what those storeys held. DoAJob finds the current
 * level and the level below it through TGsGlobal.States and asks for the target storey names. It
 * then builds the graph list once and, for each target, deletes the target's members before
 * calling the four LayerCopy methods of the shared GraphGroup. A progress bar advances five steps
 * per target, and all edits run inside the transaction held in TGsGlobal.States.m_ptransAction,
 * which must already be open.
 */
namespace PrivoNia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    public class TEleLayerCopy : TElement
    {//层间拷贝命令
        protected GsProgressBar m_progressBar;      //进度对话框

        public TEleLayerCopy()
        {//标注名称
            m_sCommandName = "层间拷贝";
        }

        /// <summary>
        /// The finalizer aborts the progress bar only while it is still running; after a normal
        /// finish the field is already null and nothing happens here.
        /// </summary>
        ~TEleLayerCopy()
        {
            if (m_progressBar != null && m_progressBar.IsRun())
            {
                m_progressBar.AbortCommand();
                m_progressBar = null;
            }
        }

        public override Autodesk.Revit.UI.Result Do(Autodesk.Revit.UI.ExternalCommandData commandData,
                        ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return DoAJob(commandData, ref message, elements);
        }

        public Autodesk.Revit.UI.Result DoAJob(Autodesk.Revit.UI.ExternalCommandData commandData,
                        ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // With no open transaction the command ends at once as succeeded, because the
            // deletions and copies below change the document and need one.
            if (null == TGsGlobal.States.m_ptransAction)
                return Autodesk.Revit.UI.Result.Succeeded;    //没有事务对象

            Autodesk.Revit.DB.Level level = null;           //当前视图的标高
            Autodesk.Revit.DB.Level downlevel = null;       //当前视图的下一层标高
            TLayerInform layer = null;                      //本标高的层信息
            TLayerInform downlayer = null;                  //下一层层信息

            level = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (level == null)
            {
                System.Windows.Forms.MessageBox.Show("当前没有视图!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            layer = TGsGlobal.States.GetLayerInformForLevel(level);
            if (layer == null)
            {
                System.Windows.Forms.MessageBox.Show("当前没有楼层可操作!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Walls and columns are copied using a storey together with the storey below it, so a
            // source storey with no lower storey cannot be copied.
            downlayer = TGsGlobal.States.GetDownLayerInform(layer);
            if (downlayer == null)
            {
                System.Windows.Forms.MessageBox.Show("当前楼层没有找到下层楼层!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            downlevel = (Autodesk.Revit.DB.Level)downlayer.m_ele;
            if (downlevel == null)
            {
                System.Windows.Forms.MessageBox.Show("当前楼层没有找到下层楼层!");
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            FormLayerCopy formLayerCopy = new FormLayerCopy("复制" + layer.m_sJianName + "到：", "层间复制");
            if (System.Windows.Forms.DialogResult.OK != formLayerCopy.ShowDialog())
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            System.Collections.Generic.List<string> names = formLayerCopy.GetCopyToLayerJianNames();
            if (names == null || names.Count <= 0)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            //进度条
            System.IntPtr hParent = RenveVelApplication.GetRevitMainHandle();
            m_progressBar = new GsProgressBar(hParent, "开始层间复制...", false);
            m_progressBar.Start();

            // The loop advances the bar five times per target, and one extra slot is added; 100 is
            // then split among all slots. For 3 targets, step = 100 / 16 = 6. For 20 targets, 100
            // / 101 = 0, which is raised to 1. Because names holds at least one entry here, the
            // else branch is not reached.
            int step = 0;
            step = names.Count * 5;
            step++;
            if (step != 0)
            {
                step = 100 / step;
                if (step < 1) step = 1;
            }
            else
            {
                step = 100;
            }
            int persent = 0;

            try
            {
                //形成图形链表
                FormGraphListNode(commandData, null);
                // Every target reuses the graph list formed just before this loop;
                // DeleteGraphListNode releases it only after all targets are done.
                foreach (string sname in names)
                {
                    TLayerInform toLayer = TGsGlobal.States.GetLayerInformForJianName(sname);
                    TLayerInform toDownLayer = TGsGlobal.States.GetDownLayerInform(toLayer);
                    Autodesk.Revit.DB.Level tolevel = (Autodesk.Revit.DB.Level)toLayer.m_ele;        //要复制到的标高
                    Autodesk.Revit.DB.Level todownlevel = (Autodesk.Revit.DB.Level)toDownLayer.m_ele;    //要复制到的下一层标高
                    // A target equal to the source storey is skipped, so copying a storey onto
                    // itself never deletes its own members.
                    if (tolevel.Id == level.Id) continue;
                    //删除要复制到的层的墙柱梁板
                    if ((persent += step) > 100) persent = 100;
                    // The target's existing beams, walls, columns and slabs are deleted first, so
                    // the copies do not land on top of old members.
                    string s = string.Format("删除{0}墙柱梁板...", toLayer.m_sJianName);
                    m_progressBar.SetProgress(s, persent);
                    TGsGlobal.States.GraphGroup.DelBeam(tolevel);
                    TGsGlobal.States.GraphGroup.DelWall(tolevel);
                    TGsGlobal.States.GraphGroup.DelCol(tolevel);
                    TGsGlobal.States.GraphGroup.DelSlab(tolevel);

                    //复制梁
                    if ((persent += step) > 100) persent = 100;
                    s = string.Format("拷贝---梁---到{0}...", toLayer.m_sJianName);
                    m_progressBar.SetProgress(s, persent);
                    TGsGlobal.States.GraphGroup.LayerCopyBeam(level, tolevel);

                    //复制墙
                    if ((persent += step) > 100) persent = 100;
                    s = string.Format("拷贝---墙---到{0}...", toLayer.m_sJianName);
                    m_progressBar.SetProgress(s, persent);
                    TGsGlobal.States.GraphGroup.LayerCopyWall(downlevel, level, todownlevel, tolevel);

                    //复制柱
                    if ((persent += step) > 100) persent = 100;
                    s = string.Format("拷贝---柱---到{0}...", toLayer.m_sJianName);
                    m_progressBar.SetProgress(s, persent);
                    TGsGlobal.States.GraphGroup.LayerCopyCol(downlevel, level, todownlevel, tolevel);

                    //复制板
                    if ((persent += step) > 100) persent = 100;
                    s = string.Format("拷贝---板---到{0}...", toLayer.m_sJianName);
                    m_progressBar.SetProgress(s, persent);
                    TGsGlobal.States.GraphGroup.LayerCopySlab(level, tolevel);
                }
                DeleteGraphListNode();
            }
            catch (System.Exception ex)
            {
                // Any exception ends the command as failed and passes the exception text back
                // through message.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            // Finishing the bar and clearing the field keeps the finalizer from aborting it later.
            m_progressBar.Finish(); //进度条结束
            m_progressBar = null;

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
