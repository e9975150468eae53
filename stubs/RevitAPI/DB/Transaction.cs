// Stand-in for Revit's API (transactions with rollback, failure handling), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Transactions and edit scopes here copy the element table and the next id when they start,
    /// and put both back on rollback, cancel or dispose. Commit only runs the failures preprocessor
    /// over an accessor that holds no failures.
    /// </summary>
    public class Transaction : IDisposable
    {
        readonly Document m_doc; string m_name; TransactionStatus m_status = TransactionStatus.Uninitialized;
        Dictionary<int, Element> m_snapshot; int m_nextId; FailureHandlingOptions m_options = new FailureHandlingOptions();
        public Transaction(Document doc) : this(doc, "") { }
        public Transaction(Document doc, string name) { m_doc = doc; m_name = name; }
        public string GetName() => m_name;
        public void SetName(string name) => m_name = name;
        public TransactionStatus GetStatus() => m_status;
        public bool HasStarted() => m_status == TransactionStatus.Started;
        public TransactionStatus Start(string name) { m_name = name; return Start(); }
        public TransactionStatus Start()
        {
            if (m_status == TransactionStatus.Started) throw new Exceptions.ApplicationException("The transaction has already been started.");
            if (m_doc.m_transaction != null) throw new Exceptions.ApplicationException("Another transaction is open in the document.");
            // The snapshot copies only the id-to-element map, not the elements themselves.
            // Rollback therefore undoes added and removed elements, but changes made to existing
            // elements' properties stay. Revit rolls back every change.
            m_snapshot = new Dictionary<int, Element>(m_doc.m_elements); m_nextId = m_doc.m_nextId; m_doc.m_transaction = this;
            return m_status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            if (m_status != TransactionStatus.Started) throw new Exceptions.ApplicationException("The transaction has not been started.");
            var fa = new FailuresAccessor(m_name);
            var r = m_options.m_preprocessor?.PreprocessFailures(fa) ?? FailureProcessingResult.Continue;
            if (r == FailureProcessingResult.ProceedWithRollBack) return RollBack();
            m_doc.m_transaction = null; return m_status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            if (m_status != TransactionStatus.Started) throw new Exceptions.ApplicationException("The transaction has not been started.");
            m_doc.m_elements = m_snapshot; m_doc.m_nextId = m_nextId; m_doc.m_transaction = null; return m_status = TransactionStatus.RolledBack;
        }
        public FailureHandlingOptions GetFailureHandlingOptions() => m_options;
        public void SetFailureHandlingOptions(FailureHandlingOptions o) => m_options = o;
        public void Dispose() { if (m_status == TransactionStatus.Started) RollBack(); }
    }

    /// <summary>An edit mode, like a transaction group: started outside transactions, the changes are made in transactions inside it.</summary>
    public class EditScope : IDisposable
    {
        readonly Document m_doc; readonly string m_name; Dictionary<int, Element> m_snapshot; int m_nextId;
        protected EditScope(Document doc, string name) { m_doc = doc; m_name = name; }
        public bool IsActive => m_snapshot != null;
        protected void Begin()
        {
            if (m_doc.m_transaction != null) throw new Exceptions.ApplicationException("The edit scope cannot be started inside a transaction.");
            m_snapshot = new Dictionary<int, Element>(m_doc.m_elements); m_nextId = m_doc.m_nextId;
        }
        public TransactionStatus Commit(IFailuresPreprocessor p)
        {
            if (!IsActive || m_doc.m_transaction != null) throw new Exceptions.ApplicationException("The edit scope is not active or a transaction is still open in it.");
            if (p?.PreprocessFailures(new FailuresAccessor(m_name)) == FailureProcessingResult.ProceedWithRollBack) { Dispose(); return TransactionStatus.RolledBack; }
            m_snapshot = null; return TransactionStatus.Committed;
        }
        public void Cancel() => Dispose();
        public void Dispose() { if (IsActive) { m_doc.m_elements = m_snapshot; m_doc.m_nextId = m_nextId; m_snapshot = null; } }
    }

    public class FailureHandlingOptions
    {
        internal IFailuresPreprocessor m_preprocessor; internal bool m_clear;
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor p) { m_preprocessor = p; return this; }
        public FailureHandlingOptions SetClearAfterRollback(bool b) { m_clear = b; return this; }
    }
    public interface IFailuresPreprocessor { FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor); }

    public class GuidEnum
    {
        protected GuidEnum(Guid g) { Guid = g; }
        internal Guid Guid { get; }
    }
    public class FailureDefinitionId : GuidEnum { public FailureDefinitionId(Guid g) : base(g) { } }

    // the stand-in raises no failures: the accessor a preprocessor sees holds none
    public class FailuresAccessor
    {
        readonly string m_name; internal List<FailureMessageAccessor> m_messages = new List<FailureMessageAccessor>();
        internal FailuresAccessor(string name) { m_name = name; }
        public string GetTransactionName() => m_name;
        public IList<FailureMessageAccessor> GetFailureMessages() => m_messages.ToList();
        public void DeleteWarning(FailureMessageAccessor m) => m_messages.Remove(m);
        public void ResolveFailure(FailureMessageAccessor m) => m_messages.Remove(m);
    }
    public class FailureMessageAccessor
    {
        readonly FailureSeverity m_severity; readonly string m_text; readonly FailureDefinitionId m_id;
        internal FailureMessageAccessor(FailureDefinitionId id, FailureSeverity s, string text) { m_id = id; m_severity = s; m_text = text; }
        public FailureSeverity GetSeverity() => m_severity;
        public string GetDescriptionText() => m_text;
        public FailureDefinitionId GetFailureDefinitionId() => m_id;
    }
}
namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs { }
    public class RevitAPISingleEventArgs : RevitAPIEventArgs { }
    public class FailuresProcessingEventArgs : RevitAPISingleEventArgs
    {
        readonly FailuresAccessor m_accessor; FailureProcessingResult m_result = FailureProcessingResult.Continue;
        internal FailuresProcessingEventArgs(FailuresAccessor a) { m_accessor = a; }
        public FailuresAccessor GetFailuresAccessor() => m_accessor;
        public void SetProcessingResult(FailureProcessingResult r) => m_result = r;
    }
}
