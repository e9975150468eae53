/*
 * Lets the user pick a load type from a fixed list of type codes, a load case and a direction,
 * then enter up to four values. On Load it fills the case list, selects the type of the last load
 * and, when that load parses, shows its values. Changing the type resets the values to that type's
 * defaults. OK parses the visible values, builds a CFemLoad with MakeLoad, turns it into its
 * parameter string and checks the ParameterTable for the same type and parameter before returning
 * both strings.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 荷载输入 for beam, column and brick-wall loads: type, case, direction and up to four values.
    /// Returns the load's type name and parameter text.
    /// </summary>
    public class FormLoadInput : Form
    {
        /// <summary>
        /// Set only when OK is accepted; otherwise it stays null.
        /// </summary>
        public string m_retLoadType;
        public string m_retLoadParameter;
        private ParameterTable m_paramTable;
        /// <summary>
        /// The load being edited, if any. It is used to preselect type, values, case and direction,
        /// and on OK to tell an unchanged load from a changed one.
        /// </summary>
        private string m_lastLoadType, m_lastLoadParameter;
        /// <summary>
        /// When false, a load already in the table is refused. When true, such a load is accepted
        /// if unchanged, or after the user confirms the replacement.
        /// </summary>
        private bool m_bModified;
        /// <summary>
        /// Type codes in the order of cbxType's items, so cbxType.SelectedIndex indexes this array
        /// directly.
        /// </summary>
        private int[] m_nLoadTypes;
        private ComboBox cbxType, cbxCaseNo, cbxDir;
        private Label[] labPara = new Label[4];
        /// <summary>
        /// Four label and text rows are reused for every type; ShowParas hides the rows a type does
        /// not use.
        /// </summary>
        private TextBox[] tbxPara = new TextBox[4];

        public FormLoadInput(ParameterTable paramTable, string lastLoadType, string lastLoadParameter, bool bModified)
            : this(paramTable, lastLoadType, lastLoadParameter, bModified, new int[] { 41, 42, 44, 46, 47 })
        {
        }

        /// <summary>
        /// Lets a subclass supply its own list of type codes; the public constructor uses 41, 42,
        /// 44, 46 and 47.
        /// </summary>
        protected FormLoadInput(ParameterTable paramTable, string lastLoadType, string lastLoadParameter, bool bModified, int[] nLoadTypes)
        {
            m_paramTable = paramTable;
            m_lastLoadType = lastLoadType;
            m_lastLoadParameter = lastLoadParameter;
            m_bModified = bModified;
            m_nLoadTypes = nLoadTypes;
            Text = "荷载输入";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            cbxType = AddCombo("荷载类型", 12);
            cbxCaseNo = AddCombo("工况", 42);
            cbxDir = AddCombo("方向", 72);
            // Direction index i is stored as m_chCoord i + 1, so 重力方向 at index 5 becomes
            // coordinate 6.
            cbxDir.Items.AddRange(new object[] { "局部1", "局部2", "局部3", "总体X", "总体Y", "重力方向" });
            for (int i = 0; i < 4; i++)
            {
                labPara[i] = new Label { Location = new Point(12, 105 + 30 * i), AutoSize = true };
                tbxPara[i] = new TextBox { Location = new Point(100, 102 + 30 * i), Width = 150 };
                Controls.Add(labPara[i]);
                Controls.Add(tbxPara[i]);
            }
            foreach (int nType in m_nLoadTypes)
                cbxType.Items.Add(TGsGlobal.GetLoadTypeName(nType));
            Button btnOk = new Button { Text = "确定", Location = new Point(94, 225), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(175, 225), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(265, 262);
            // Case names and the last load are filled in when the form loads, not in the
            // constructor.
            Load += FormLoadInput_Load;
        }

        private ComboBox AddCombo(string sLabel, int y)
        {
            Controls.Add(new Label { Text = sLabel, Location = new Point(12, y + 3), AutoSize = true });
            // DropDownList allows only listed items, so SelectedIndex alone identifies the choice.
            ComboBox cbx = new ComboBox { Location = new Point(100, y), Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(cbx);
            return cbx;
        }

        /// <summary>
        /// Labels of the values of a load type; lengths are typed in mm and kept in m.
        /// </summary>
        private static string[] GetParaLabels(int nType)
        {
            // The label count is the number of values OK parses and passes to MakeLoad, so it must
            // match the indexes MakeLoad reads. Code 44 has four labels, and MakeLoad reads f[0]
            // to f[3]. Any code not listed, such as 41, gets the single q label.
            switch (nType)
            {
                case 42: return new string[] { "Q(kN)", "L(mm)" };
                case 44: return new string[] { "Q1(kN/m)", "Q2(kN/m)", "L1(mm)", "L2(mm)" };
                case 46: return new string[] { "M(kN.m/m)" };
                case 47: return new string[] { "M(kN.m)", "L(mm)" };
                case 51: return new string[] { "q(kN/m2)" };
                case 52: return new string[] { "Q1(kN/m2)", "Q2(kN/m2)" };
            }
            return new string[] { "q(kN/m)" };
        }

        private static float[] GetParaValues(CFemLoad load)
        {
            // Returns values in label order, with lengths converted from m to mm, so an m_fL of
            // 1.5 shows as 1500. It returns null for a load of none of these classes.
            if (load is CFemConForce) return new float[] { ((CFemConForce)load).m_fF, ((CFemConForce)load).m_fL * 1000 };
            if (load is CFemLocTrapeForce)
            {
                CFemLocTrapeForce trape = (CFemLocTrapeForce)load;
                return new float[] { trape.m_fF1, trape.m_fF2, trape.m_fL1 * 1000, trape.m_fL2 * 1000 };
            }
            if (load is CFemUniMoment) return new float[] { ((CFemUniMoment)load).m_fM };
            if (load is CFemConMoment) return new float[] { ((CFemConMoment)load).m_fM, ((CFemConMoment)load).m_fL * 1000 };
            if (load is CFemPlainUniForce) return new float[] { ((CFemPlainUniForce)load).m_fF };
            // Only m_fF[0] and m_fF[2] are shown. This matches MakeLoad, which writes f[0] to both
            // [0] and [1], and f[1] to both [2] and [3].
            if (load is CFemPlainDisForce) return new float[] { ((CFemPlainDisForce)load).m_fF[0], ((CFemPlainDisForce)load).m_fF[2] };
            if (load is CFemUniForce) return new float[] { ((CFemUniForce)load).m_fF };
            return null;
        }

        /// <summary>
        /// A load of the type with the values f, or with the type's own defaults when f is null.
        /// </summary>
        private static CFemLoad MakeLoad(int nType, float[] f)
        {
            // Lengths come in as mm and are stored in m, so an L of 1500 becomes 1.5f. Codes
            // outside the switch, 41 included, build a CFemUniForce.
            switch (nType)
            {
                case 42:
                    CFemConForce con = new CFemConForce();
                    if (f != null) { con.m_fF = f[0]; con.m_fL = f[1] * 0.001f; }
                    return con;
                case 44:
                    CFemLocTrapeForce trape = new CFemLocTrapeForce();
                    if (f != null) { trape.m_fF1 = f[0]; trape.m_fF2 = f[1]; trape.m_fL1 = f[2] * 0.001f; trape.m_fL2 = f[3] * 0.001f; }
                    return trape;
                case 46:
                    CFemUniMoment uniMoment = new CFemUniMoment();
                    if (f != null) uniMoment.m_fM = f[0];
                    return uniMoment;
                case 47:
                    CFemConMoment conMoment = new CFemConMoment();
                    if (f != null) { conMoment.m_fM = f[0]; conMoment.m_fL = f[1] * 0.001f; }
                    return conMoment;
                case 51:
                    CFemPlainUniForce plainUni = new CFemPlainUniForce();
                    if (f != null) plainUni.m_fF = f[0];
                    return plainUni;
                case 52:
                    CFemPlainDisForce dis = new CFemPlainDisForce();
                    if (f != null) { dis.m_fF[0] = dis.m_fF[1] = f[0]; dis.m_fF[2] = dis.m_fF[3] = f[1]; }
                    return dis;
            }
            CFemUniForce uni = new CFemUniForce();
            if (f != null) uni.m_fF = f[0];
            return uni;
        }

        private void FormLoadInput_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count; i++)
                cbxCaseNo.Items.Add(TGsGlobal.States.m_cGeneralInform.szWorkNameList[i].szWorkName);
            // Selects the first case if any exist; otherwise nothing is selected, which OK
            // refuses.
            cbxCaseNo.SelectedIndex = cbxCaseNo.Items.Count > 0 ? 0 : -1;
            // Defaults to 重力方向 unless the last load gives a direction.
            cbxDir.SelectedIndex = 5;
            // Hooked before the type is selected below, so that selection fills the rows with the
            // chosen type's defaults.
            cbxType.SelectedIndexChanged += delegate { ShowParas(null); };
            // Gives -1 when there is no last load. A type not in this dialog's list also gives
            // index -1, so the first type is shown with defaults and the last parameter is not
            // parsed.
            int nType = m_lastLoadType == null ? -1 : TGsGlobal.GetLoadType(m_lastLoadType);
            int index = Array.IndexOf(m_nLoadTypes, nType);
            // With the selection at -1, the assignment two lines down always changes it and so
            // raises the handler.
            cbxType.SelectedIndex = -1;
            CFemLoad load = index >= 0 && m_lastLoadParameter != null ? TGsGlobal.ParseGsLoadString(nType, 2, m_lastLoadParameter) : null;
            cbxType.SelectedIndex = index >= 0 ? index : 0;
            if (load != null)
            {
                // Overwrites the defaults just shown with the parsed values.
                ShowParas(GetParaValues(load));
                // Coordinates 1 to 6 map back to direction indexes 0 to 5; any other value keeps
                // the default.
                if (load.m_chCoord >= 1 && load.m_chCoord <= 6)
                    cbxDir.SelectedIndex = load.m_chCoord - 1;
                // Case numbers from 1 to the case count map to case indexes; anything else keeps
                // the first case.
                if (load.m_oCaseNo >= 1 && load.m_oCaseNo <= cbxCaseNo.Items.Count)
                    cbxCaseNo.SelectedIndex = load.m_oCaseNo - 1;
            }
        }

        private void ShowParas(float[] fValues)
        {
            // Math.Max falls back to the first type while nothing is selected.
            int nType = m_nLoadTypes[Math.Max(cbxType.SelectedIndex, 0)];
            string[] sLabels = GetParaLabels(nType);
            if (fValues == null)
                fValues = GetParaValues(MakeLoad(nType, null));
            for (int i = 0; i < 4; i++)
            {
                // Type 42, for example, shows the rows Q(kN) and L(mm) and hides the other two.
                // Hidden boxes get "0" and OK never reads them.
                labPara[i].Visible = tbxPara[i].Visible = i < sLabels.Length;
                labPara[i].Text = i < sLabels.Length ? sLabels[i] : "";
                tbxPara[i].Text = i < fValues.Length ? fValues[i].ToString("0.###", CultureInfo.InvariantCulture) : "0";
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int nType = m_nLoadTypes[cbxType.SelectedIndex];
            string[] sLabels = GetParaLabels(nType);
            float[] fValues = new float[sLabels.Length];
            for (int i = 0; i < sLabels.Length; i++)
            {
                // Parses straight into the array. Each value must be a number with an absolute
                // value of at most 100000, plus a tiny tolerance for a typed 100000.
                if (!float.TryParse(tbxPara[i].Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValues[i]) || Math.Abs(fValues[i]) > 100000.00001)
                {
                    MessageBox.Show(sLabels[i] + "取值范围[-100000,100000]");
                    tbxPara[i].Focus();
                    return;
                }
            }
            // Checked after the values, so a bad value is reported first.
            if (cbxCaseNo.SelectedIndex < 0)
            {
                MessageBox.Show("请选择工况");
                return;
            }
            CFemLoad load = MakeLoad(nType, fValues);
            load.m_chCoord = (sbyte)(cbxDir.SelectedIndex + 1);
            load.m_oCaseNo = TGsGlobal.GetLoadCaseNoFromString(cbxCaseNo.Items[cbxCaseNo.SelectedIndex].ToString());
            string sLoadType = TGsGlobal.GetLoadTypeName(nType);
            string sLoadParameter = load.GetFamilySymabolName();
            // When Find returns an index within the record range, the same type and parameter
            // string already exist in the table.
            int index = m_paramTable.Find(sLoadType, sLoadParameter);
            if (index >= 0 && index < m_paramTable.GetRecordCount())
            {
                // A new load may not duplicate a table entry.
                if (!m_bModified)
                {
                    MessageBox.Show("当前参数表中已存在这个荷载，请修改!");
                    return;
                }
                // When editing, an unchanged load is accepted without asking. A different load
                // that matches a table row needs the user's OK, and Cancel keeps the dialog open.
                if ((sLoadType != m_lastLoadType || sLoadParameter != m_lastLoadParameter)
                    && MessageBox.Show("当前参数表中已存在这个荷载，需要将参数表中当前选中行对应的荷载实例全部替换为这个荷载吗？\n如您选择[确定]，则除替换荷载实例外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
            }
            m_retLoadType = sLoadType;
            m_retLoadParameter = sLoadParameter;
            DialogResult = DialogResult.OK;
        }
    }
}
