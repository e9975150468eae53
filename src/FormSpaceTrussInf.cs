using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 网架网壳总体信息: edits TGsGlobal.States.m_cGeneralInform.spaceTrussLoad and saves it.
    /// </summary>
    public class FormSpaceTrussInf : Form
    {
        private List<TextBox> m_tbxValues = new List<TextBox>();
        private List<Action<float>> m_setters = new List<Action<float>>();

        public FormSpaceTrussInf()
        {
            Text = "网架网壳总体信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate
            {
                TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();
                CSpaceTrussLoad load = TGsGlobal.States.m_cGeneralInform.spaceTrussLoad;
                AddRow("上弦恒载(kN/m2)", load.UpperDeadLoad, v => load.UpperDeadLoad = v);
                AddRow("下弦恒载(kN/m2)", load.BottomDeadLoad, v => load.BottomDeadLoad = v);
                AddRow("上弦活载(kN/m2)", load.UpperLiveLoad, v => load.UpperLiveLoad = v);
                AddRow("下弦活载(kN/m2)", load.BottomLiveLoad, v => load.BottomLiveLoad = v);
                AddRow("升温(℃)", load.TempRise, v => load.TempRise = v);
                AddRow("降温(℃)", load.TempDecline, v => load.TempDecline = v);
                AddRow("节点重量比(%)", load.JointWeiRatio, v => load.JointWeiRatio = v);
                AddRow("风载体型系数", load.WindCoeff, v => load.WindCoeff = v);
                AddRow("建筑物高度(m)", load.Heigh, v => load.Heigh = v);
                int y = 12 + 28 * m_tbxValues.Count;
                Button btnOk = new Button { Text = "确定", Location = new Point(96, y), Size = new Size(75, 25) };
                Button btnCancel = new Button { Text = "取消", Location = new Point(177, y), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
                btnOk.Click += btnOk_Click;
                Controls.Add(btnOk);
                Controls.Add(btnCancel);
                AcceptButton = btnOk;
                CancelButton = btnCancel;
                ClientSize = new Size(265, y + 37);
            };
        }

        private void AddRow(string sLabel, float fValue, Action<float> setter)
        {
            int y = 12 + 28 * m_tbxValues.Count;
            Controls.Add(new Label { Text = sLabel, Location = new Point(12, y + 3), AutoSize = true });
            TextBox tbx = new TextBox { Location = new Point(132, y), Width = 120, Text = fValue.ToString(CultureInfo.InvariantCulture) };
            Controls.Add(tbx);
            m_tbxValues.Add(tbx);
            m_setters.Add(setter);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float[] fValues = new float[m_tbxValues.Count];
            for (int i = 0; i < m_tbxValues.Count; i++)
            {
                if (!float.TryParse(m_tbxValues[i].Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValues[i]) || fValues[i] < 0)
                {
                    MessageBox.Show("请输入不小于0的数值");
                    m_tbxValues[i].Focus();
                    return;
                }
            }
            for (int i = 0; i < fValues.Length; i++)
                m_setters[i](fValues[i]);
            TGsGlobal.States.m_cGeneralInform.SetGeneralInformSchemaData();
            DialogResult = DialogResult.OK;
        }
    }
}
