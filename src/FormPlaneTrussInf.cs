using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 平面桁架总体信息: edits TGsGlobal.States.m_cGeneralInform.planeTrussLoad and saves it.
    /// </summary>
    public class FormPlaneTrussInf : Form
    {
        private List<TextBox> m_tbxValues = new List<TextBox>();
        private List<Action<float>> m_setters = new List<Action<float>>();

        public FormPlaneTrussInf()
        {
            Text = "平面桁架总体信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate
            {
                TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();
                CPlaneTrussLoad load = TGsGlobal.States.m_cGeneralInform.planeTrussLoad;
                AddRow("屋面恒载(kN/m2)", load.RoofDeadLoad, v => load.RoofDeadLoad = v);
                AddRow("墙面恒载(kN/m2)", load.WallDeadLoad, v => load.WallDeadLoad = v);
                AddRow("屋面活载(kN/m2)", load.LiveLoad, v => load.LiveLoad = v);
                AddRow("檩条活载(kN/m2)", load.PurlinLiveLoad, v => load.PurlinLiveLoad = v);
                AddRow("雪荷载(kN/m2)", load.SnowLoad, v => load.SnowLoad = v);
                AddRow("积灰荷载(kN/m2)", load.DustLoad, v => load.DustLoad = v);
                AddRow("建筑物高度(m)", load.Heigh, v => load.Heigh = v);
                AddRow("钢材密度系数", load.GSs, v => load.GSs = v);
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
