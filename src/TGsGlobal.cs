/*
 * Holds the add-in's shared static state (model states, drawing states, the application object and
 * a message object) and reaches the active Revit document through it. States, WStates and m_Mess
 * are created lazily on first read, and States and WStates can be replaced by assignment.
 * RestartTransaction, CommitTransaction and RollbackTransaction all act on the one transaction
 * kept in States.m_ptransAction: the flag that RestartTransaction returns is meant to be handed to
 * the commit or rollback call, so a transaction that was already running starts again afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /// <summary>
    /// 全局状态：模型状态 States、绘图状态 WStates、应用对象 Application 及通用静态函数
    /// </summary>
    public static partial class TGsGlobal
    {
        private static TStates m_pStates;
        private static TWStates m_pWStates;
        private static TGsApplication m_pApplication = new TGsApplication();
        private static TMess m_pMess;

        public static TStates States
        {
            get { if (m_pStates == null) m_pStates = new TStates(); return m_pStates; }
            set { m_pStates = value; }
        }

        public static TWStates WStates
        {
            get { if (m_pWStates == null) m_pWStates = new TWStates(); return m_pWStates; }
            set { m_pWStates = value; }
        }

        public static TGsApplication Application { get { return m_pApplication; } }

        public static TMess m_Mess
        {
            get { if (m_pMess == null) m_pMess = new TMess(); return m_pMess; }
        }

        /// <summary>
        /// 插件启动时调用：设置插件目录及其下的族库、程序、构件库目录与配置文件
        /// </summary>
        public static void Initialize(string sAddinDir)
        {
            // Must run before GetDocument is used without a UIDocument, since GetDocument then
            // falls back to the application's document.
            m_pApplication.Initialize(sAddinDir, RenveVelApplication.GetRevitMainHandle());
        }

        public static Document GetDocument()
        {
            UIDocument uiDoc = GetUIDocument();
            return uiDoc != null ? uiDoc.Document : m_pApplication.Document;
        }

        /// <summary>
        /// 当前命令的界面文档；没有命令运行过时为 null
        /// </summary>
        public static UIDocument GetUIDocument()
        {
            // Reads m_pStates directly rather than States, so a call here never creates the states
            // object.
            return (m_pStates != null && m_pStates.GraphGroup != null) ? m_pStates.GraphGroup.m_activeUIDocument : null;
        }

        /// <summary>
        /// 提交当前事务并重新开始，无事务时新开一个；返回原先是否有事务在进行（交给Commit/RollbackTransaction）
        /// </summary>
        public static bool RestartTransaction(string sName)
        {
            Transaction trans = States.m_ptransAction;
            if (trans != null && trans.GetStatus() == TransactionStatus.Started)
            {
                // A running transaction is committed and started again under the new name, and
                // true is returned so that the later commit or rollback call restarts it.
                trans.Commit();
                trans.Start(sName);
                return true;
            }
            Document doc = GetDocument();
            // With no document, or a document that is already modifiable, nothing is started and
            // false is returned.
            if (doc == null || doc.IsModifiable) return false;
            States.m_ptransAction = new Transaction(doc, sName);
            States.m_ptransAction.Start();
            // false means the transaction started here is not restarted after CommitTransaction or
            // RollbackTransaction.
            return false;
        }

        public static void CommitTransaction(bool bStarted)
        {
            Transaction trans = States.m_ptransAction;
            // Does nothing unless the stored transaction is in the Started state.
            if (trans == null || trans.GetStatus() != TransactionStatus.Started) return;
            trans.Commit();
            // The transaction that was going before is started again; otherwise it stays closed (a view may be switched then).
            if (bStarted) trans.Start();
        }

        public static void RollbackTransaction(bool bStarted)
        {
            Transaction trans = States.m_ptransAction;
            if (trans == null || trans.GetStatus() != TransactionStatus.Started) return;
            trans.RollBack();
            // The transaction that was going before is started again; otherwise it stays closed (a view may be switched then).
            if (bStarted) trans.Start();
        }

        /// <summary>
        /// 在窗体所属的界面线程上隐藏并释放窗体（供终结器调用）；窗体已释放或未建句柄时不做处理
        /// </summary>
        public static void CloseOnUiThread(Form form)
        {
            if (form.IsDisposed || !form.IsHandleCreated)
            {
                return;
            }
            try
            {
                // BeginInvoke queues the work on the thread that owns the handle. If the handle
                // goes away between the check above and this call, the InvalidOperationException
                // is caught and ignored.
                form.BeginInvoke((MethodInvoker)delegate
                {
                    if (form.Visible)
                    {
                        form.Visible = false;
                    }
                    form.Dispose();
                });
            }
            catch (InvalidOperationException)
            {
            }
        }

        public static void ActiveViewRedrawWindow()
        {
            UIDocument uiDoc = GetUIDocument();
            if (uiDoc != null) uiDoc.RefreshActiveView();
        }
    }
}
