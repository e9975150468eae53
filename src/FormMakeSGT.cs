using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 生成施工图: edits the drawing choices of the command (read when shown, written back on OK).
    /// </summary>
    public class FormMakeSGT : Form
    {
        private TEleFormWorkDraw m_cmd;
        private List<CheckBox> m_cbxs = new List<CheckBox>();
        private List<Action<bool>> m_boolSetters = new List<Action<bool>>();
        private List<TextBox> m_tbxs = new List<TextBox>();
        private List<Action<float>> m_floatSetters = new List<Action<float>>();

        public FormMakeSGT(TEleFormWorkDraw cmd)
        {
            m_cmd = cmd;
            Text = "生成施工图";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += FormMakeSGT_Load;
        }

        private void AddCheck(string sText, bool bValue, Action<bool> setter)
        {
            int n = m_cbxs.Count;
            CheckBox cbx = new CheckBox { Text = sText, Checked = bValue, AutoSize = true, Location = new Point(12 + 180 * (n % 2), 12 + 26 * (n / 2)) };
            Controls.Add(cbx);
            m_cbxs.Add(cbx);
            m_boolSetters.Add(setter);
        }

        private void AddFloat(string sText, float fValue, Action<float> setter, int y)
        {
            Controls.Add(new Label { Text = sText, Location = new Point(12, y + 3), AutoSize = true });
            TextBox tbx = new TextBox { Text = fValue.ToString(CultureInfo.InvariantCulture), Location = new Point(150, y), Width = 80 };
            Controls.Add(tbx);
            m_tbxs.Add(tbx);
            m_floatSetters.Add(setter);
        }

        private void FormMakeSGT_Load(object sender, EventArgs e)
        {
            TEleFormWorkDraw c = m_cmd;
            AddCheck("柱平法施工图", c.m_bTypeCol, v => c.m_bTypeCol = v);
            AddCheck("梁平法施工图", c.m_bTypeBeam, v => c.m_bTypeBeam = v);
            AddCheck("楼板平法施工图", c.m_bTypeSlab, v => c.m_bTypeSlab = v);
            AddCheck("绘制梁柱模板图", c.m_bGraphTemplate, v => c.m_bGraphTemplate = v);
            AddCheck("绘制钢筋工程量汇总表", c.m_bGraphSteelWorkingDrawing, v => c.m_bGraphSteelWorkingDrawing = v);
            AddCheck("钢筋工程量计算书", c.m_bGraphCalcSteel, v => c.m_bGraphCalcSteel = v);
            AddCheck("自动合并板", c.m_bAutoMergeSlab, v => c.m_bAutoMergeSlab = v);
            AddCheck("自动对齐板", c.m_bAutoThrough, v => c.m_bAutoThrough = v);
            AddCheck("自动移动板注写", c.m_bAutoMoveSlabStr, v => c.m_bAutoMoveSlabStr = v);
            AddCheck("自动合并梁", c.m_bAutoMergeBeam, v => c.m_bAutoMergeBeam = v);
            AddCheck("自动移动梁注写", c.m_bAutoMoveBeamStr, v => c.m_bAutoMoveBeamStr = v);
            AddCheck("自动合并柱", c.m_bAutoMergeCol, v => c.m_bAutoMergeCol = v);
            AddCheck("自动合并墙", c.m_bAutoMergeWall, v => c.m_bAutoMergeWall = v);
            AddCheck("自动合并暗柱", c.m_bAutoMergeACol, v => c.m_bAutoMergeACol = v);
            AddCheck("自动截取柱和墙", c.m_bAutoMarkColWall, v => c.m_bAutoMarkColWall = v);
            AddCheck("自动移动柱墙注写", c.m_bAutoMoveColWallStr, v => c.m_bAutoMoveColWallStr = v);
            int y = 12 + 26 * ((m_cbxs.Count + 1) / 2) + 6;
            AddFloat("梁归并系数", c.m_fGbmajor, v => c.m_fGbmajor = v, y);
            AddFloat("柱归并系数", c.m_fGbcol, v => c.m_fGbcol = v, y + 28);
            AddFloat("暗柱合并距离(m)", c.m_fAColDist, v => c.m_fAColDist = v, y + 56);
            y += 92;
            Button btnOk = new Button { Text = "确定", Location = new Point(200, y), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(281, y), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(370, y + 37);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float[] fValues = new float[m_tbxs.Count];
            for (int i = 0; i < m_tbxs.Count; i++)
            {
                if (!float.TryParse(m_tbxs[i].Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValues[i]) || fValues[i] < 0)
                {
                    MessageBox.Show("请输入不小于0的数值");
                    m_tbxs[i].Focus();
                    return;
                }
            }
            for (int i = 0; i < m_cbxs.Count; i++)
                m_boolSetters[i](m_cbxs[i].Checked);
            for (int i = 0; i < fValues.Length; i++)
                m_floatSetters[i](fValues[i]);
            DialogResult = DialogResult.OK;
        }
    }
}
