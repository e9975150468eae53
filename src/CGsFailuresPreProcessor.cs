/*
 * Checks the failures Revit reports when a transaction ends. The first error rolls the transaction
 * back and records that error's text. Warnings are either recorded or deleted, depending on
 * ShowWarning. The caller sets ShowWarning before the transaction and reads FailureMessage and
 * ErrorLevel afterwards.
 */
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Failure预处理类
    /// </summary>
    public class CGsFailuresPreProcessor : IFailuresPreprocessor
    {
        public CGsFailuresPreProcessor()
        {
        }


        private bool m_bShowWarning = false;
        private string m_failureMessage;
        /// <summary>
        /// Holds a FailureSeverity value cast to byte, so callers compare ErrorLevel against
        /// (byte)FailureSeverity.Error or Warning.
        /// </summary>
        private byte m_errLevel = (byte)FailureSeverity.None;

        public string FailureMessage
        {
            get { return m_failureMessage; }
            set { m_failureMessage = value; }
        }

        public byte ErrorLevel
        {
            get { return m_errLevel; }
            set { m_errLevel = value; }
        }

        /// <summary>
        /// 获取或设置是否显示警告窗口
        /// </summary>
        public bool ShowWarning
        {
            get { return m_bShowWarning; }
            set { m_bShowWarning = value; }
        }

        /// <summary>
        /// 预处理函数
        /// </summary>
        /// <param name="failuresAccessor"></param>
        /// <returns></returns>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            // Reset on every call, so ErrorLevel reflects only the failures of the transaction now
            // being checked.
            m_errLevel = (byte)FailureSeverity.None;
            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
            if (failures.Count == 0)
            {
                return FailureProcessingResult.Continue;
            }
            else
            {
                foreach (FailureMessageAccessor fma in failures)
                {
                    // The first error returns at once with ProceedWithRollBack. Warnings earlier
                    // in the list have already been recorded or deleted, and later messages are
                    // never examined.
                    if (fma.GetSeverity() == FailureSeverity.Error)
                    {
                        m_failureMessage = fma.GetDescriptionText();
                        m_errLevel = (byte)FailureSeverity.Error;
                        return FailureProcessingResult.ProceedWithRollBack;
                    }

                    if (fma.GetSeverity() == FailureSeverity.Warning)
                    {
                        // When warnings are shown, each warning overwrites the message, so the
                        // last warning's text is kept. The warning itself is left undeleted.
                        if (m_bShowWarning)
                        {
                            m_failureMessage = fma.GetDescriptionText();
                            m_errLevel = (byte)FailureSeverity.Warning;
                        }
                        else
                        {
                            // With ShowWarning false, deleting each warning lets the transaction
                            // continue without a warning prompt.
                            failuresAccessor.DeleteWarning(fma);
                        }
                    }
                }
            }
            return FailureProcessingResult.Continue;
        }
    }
}
