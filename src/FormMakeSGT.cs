/*
 * Builds, when the form loads, one check box per boolean of the drawing command, each stored at
 * the same index as a setter that writes back into the command. Three numeric rows are added
 * through AddFloatRow. OK first calls ApplyFloats and stops if it returns false, in which case no
 * check box state is written. Otherwise every setter receives its box's state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 生成施工图: edits the drawing choices of the command (read when shown, written back on OK).
    /// </summary>
    public class FormMakeSGT : FormDialog
    {
        private TEleFormWorkDraw m_cmd;
        /// <summary>
        /// m_cbxs[i] and m_boolSetters[i] belong together; AddCheck appends to both lists at once.
        /// </summary>
        private List<CheckBox> m_cbxs = new List<CheckBox>();
        private List<Action<bool>> m_boolSetters = new List<Action<bool>>();

        public FormMakeSGT(TEleFormWorkDraw cmd)
            : base("生成施工图")
        {
            m_cmd = cmd;
            Load += FormMakeSGT_Load;
        }

        private void AddCheck(string sText, bool bValue, Action<bool> setter)
        {
            int n = m_cbxs.Count;
            // Places boxes in two columns 180 px apart, with rows 26 px apart: box 0 at (12,12),
            // box 1 at (192,12), box 2 at (12,38).
            CheckBox cbx = new CheckBox { Text = sText, Checked = bValue, AutoSize = true, Location = new Point(12 + 180 * (n % 2), 12 + 26 * (n / 2)) };
            Controls.Add(cbx);
            m_cbxs.Add(cbx);
            m_boolSetters.Add(setter);
        }

        private void FormMakeSGT_Load(object sender, EventArgs e)
        {
            // The lambdas capture c, so they write to the same command object whenever OK runs
            // them.
            TEleFormWorkDraw c = m_cmd;
            AddCheck("柱平法施工图", c.m_bTypeCol, v => c.m_bTypeCol = v);
            AddCheck("梁平法施工图", c.m_bTypeBeam, v => c.m_bTypeBeam = v);
            AddCheck("楼板平法施工图", c.m_bTypeSlab, v => c.m_bTypeSlab = v);
            AddCheck("绘制梁柱模板图", c.m_bGraphTemplate, v => c.m_bGraphTemplate = v);
            AddCheck("绘制板梁墙柱钢筋图", c.m_bGraphSteelWorkingDrawing, v => c.m_bGraphSteelWorkingDrawing = v);
            AddCheck("钢筋工程量计算书(不生成)", c.m_bGraphCalcSteel, v => c.m_bGraphCalcSteel = v);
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
            // Starts below the last row, rounding up for an odd count. Sixteen boxes give 8 rows,
            // so y = 12 + 208 + 6 = 226.
            int y = 12 + 26 * ((m_cbxs.Count + 1) / 2) + 6;
            AddFloatRow("梁归并系数", c.m_fGbmajor, v => c.m_fGbmajor = v, 150, y, 80);
            AddFloatRow("柱归并系数", c.m_fGbcol, v => c.m_fGbcol = v, 150, y + 28, 80);
            AddFloatRow("暗柱合并距离(m)", c.m_fAColDist, v => c.m_fAColDist = v, 150, y + 56, 80);
            // The three numeric rows take 92 px, and the client height is y + 37 to fit the
            // buttons.
            y += 92;
            AddOkCancel(200, y, new Size(370, y + 37), btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!ApplyFloats())
                return;
            for (int i = 0; i < m_cbxs.Count; i++)
                m_boolSetters[i](m_cbxs[i].Checked);
            DialogResult = DialogResult.OK;
        }
    }
}
