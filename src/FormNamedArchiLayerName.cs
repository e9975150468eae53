/*
 * Collects a prefix, a start number and a suffix. OK closes only when the start number parses as
 * an integer. GetLayerNames then builds one name per storey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 批量命名建筑层名: names are prefix + number + suffix, numbered upward from the start number.
    /// </summary>
    public class FormNamedArchiLayerName : FormDialog
    {
        private int m_nLayerCount;
        private TextBox m_tbxPrefix, m_tbxStart, m_tbxSuffix;

        public FormNamedArchiLayerName(int nLayerCount)
            : base("批量命名建筑层名")
        {
            m_nLayerCount = nLayerCount;
            m_tbxPrefix = AddTextRow("前缀:", "F", 90, 12, 120);
            m_tbxStart = AddTextRow("起始层号:", "0", 90, 42, 120);
            m_tbxSuffix = AddTextRow("后缀:", "", 90, 72, 120);
            AddOkCancel(54, 108, new Size(225, 145), delegate
            {
                int nStart;
                if (!int.TryParse(m_tbxStart.Text.Trim(), out nStart))
                {
                    MessageBox.Show("起始层号应为整数");
                    return;
                }
                DialogResult = DialogResult.OK;
            });
        }

        /// <summary>
        /// One name per storey row.
        /// </summary>
        public List<string> GetLayerNames()
        {
            int nStart;
            // The start number is parsed again here; if parsing fails, nStart is 0.
            int.TryParse(m_tbxStart.Text.Trim(), out nStart);
            List<string> names = new List<string>();
            // Prefix F, start 0, an empty suffix and 3 storeys give F0, F1, F2; start -1 gives
            // F-1, F0, F1. A count of zero or less gives an empty list. Prefix and suffix are
            // trimmed on every pass.
            for (int i = 0; i < m_nLayerCount; i++)
                names.Add(m_tbxPrefix.Text.Trim() + (nStart + i) + m_tbxSuffix.Text.Trim());
            return names;
        }
    }
}
