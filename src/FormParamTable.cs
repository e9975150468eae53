/*
 * Shows a parameter table in a resizable tool window. The constructor picks a table class by
 * EParameterTableType, hands it the read-only grid and wires five buttons to its record
 * operations. Grid selection writes the row index into the table's CurDataIndex, which the
 * accessors at the end read for the placing command. For load tables, a successful modify also
 * writes every grid row back to the document in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Modeless size or load table of a placing command: a grid of the table's records, the
    /// current record being what the command places next.
    /// </summary>
    public class FormParamTable : System.Windows.Forms.Form
    {
        private ParameterTable m_paramTable;
        private DataGridView m_dgView;
        private int m_nLoadTable = -1;                              // 荷载表号（梁 0、柱 1、墙 2、板 3、砖墙 4），尺寸表为 -1

        public FormParamTable(EParameterTableType type, string sTitle, string sFamilyFilePath, string sFamilyDirectory, List<ParameterData> datas = null)
        {
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Left + 20, Screen.PrimaryScreen.WorkingArea.Top + 120);
            ClientSize = new Size(320, 300);

            m_dgView = new DataGridView();
            m_dgView.Dock = DockStyle.Fill;
            m_dgView.ReadOnly = true;
            m_dgView.AllowUserToAddRows = false;
            m_dgView.AllowUserToDeleteRows = false;
            m_dgView.RowHeadersVisible = false;
            m_dgView.MultiSelect = false;
            m_dgView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dgView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_dgView.Columns.Add("ID", "ID");
            m_dgView.Columns.Add("Name", "参数名");
            m_dgView.Columns.Add("Value", "参数值");
            m_dgView.Columns[0].FillWeight = 20;
            // Keeps CurDataIndex equal to the selected row. CurrentRow is null when the grid is
            // empty, and m_paramTable is still null while the switch below builds the table with
            // this grid, so both checks guard events fired before setup ends.
            m_dgView.SelectionChanged += delegate
            {
                if (m_dgView.CurrentRow != null && m_paramTable != null)
                {
                    m_paramTable.CurDataIndex = m_dgView.CurrentRow.Index;
                }
            };

            // Columns and beams share one section table class and the four precast types share
            // another; every other type, including each load type, falls to the default branch.
            switch (type)
            {
                case EParameterTableType.Column:
                case EParameterTableType.Beam:
                    m_paramTable = new SectionParameterTable(type, sFamilyFilePath, sFamilyDirectory, datas, m_dgView);
                    break;
                case EParameterTableType.Slab:
                    m_paramTable = new FloorSectionParameterTable(type, sFamilyFilePath, sFamilyDirectory, datas, m_dgView);
                    break;
                case EParameterTableType.Wall:
                    m_paramTable = new WallSectionParameterTable(type, sFamilyFilePath, sFamilyDirectory, datas, m_dgView);
                    break;
                case EParameterTableType.DBSlab:
                case EParameterTableType.PreBeam:
                case EParameterTableType.PreCol:
                case EParameterTableType.PreWall:
                    m_paramTable = new PrecastParameterTable(type, sFamilyFilePath, sFamilyDirectory, datas, m_dgView);
                    break;
                default:
                    TGsGlobal.ReadLoadTable(type);
                    // The position of type in this five-element list is the load table number,
                    // e.g. SlabLoad gives 3. Array.IndexOf returns -1 for an unlisted type and
                    // Math.Max lifts it to 0, so m_nLoadTable ends at 0 or more here, which lets
                    // the modify button save rows.
                    m_nLoadTable = Math.Max(0, Array.IndexOf(new[] { EParameterTableType.BeamLoad, EParameterTableType.ColumnLoad,
                        EParameterTableType.WallLoad, EParameterTableType.SlabLoad, EParameterTableType.BrickLoad }, type));
                    m_paramTable = new LoadParameterTable(type, sFamilyFilePath, sFamilyDirectory, datas, m_dgView);
                    break;
            }
            m_paramTable.Initalize();

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            AddButton(buttons, "增加", delegate { m_paramTable.AddRecord(); });
            // Rows are saved only when ModifyRecord reports success and this is a load table; size
            // tables keep -1 and skip the save.
            AddButton(buttons, "修改", delegate { if (m_paramTable.ModifyRecord() && m_nLoadTable >= 0) SaveLoadRows(); });
            AddButton(buttons, "删除", delegate { m_paramTable.DeleteRecord(); });
            AddButton(buttons, "清理", delegate { m_paramTable.ClearNoUsedRecord(); });
            AddButton(buttons, "显示", delegate { m_paramTable.DisplayRecord(); });
            // The grid is added before the panel so the bottom-docked panel is laid out first and
            // the Fill grid takes the rest.
            Controls.Add(m_dgView);
            Controls.Add(buttons);
        }

        private static void AddButton(FlowLayoutPanel panel, string sText, EventHandler onClick)
        {
            Button bt = new Button();
            bt.Text = sText;
            bt.Width = 56;
            bt.Click += onClick;
            panel.Controls.Add(bt);
        }

        /// <summary>
        /// 修改后的荷载行（新荷载类型与荷载）写回荷载表并存入文档，作为“修改荷载”一步
        /// </summary>
        private void SaveLoadRows()
        {
            // One record per grid row in display order: column 1 becomes the load type name and
            // column 2 the parameter text, while the ID column is not stored.
            List<TLoadRecord> records = new List<TLoadRecord>();
            foreach (DataGridViewRow row in m_dgView.Rows)
                records.Add(new TLoadRecord { sLoadTypeName = (string)row.Cells[1].Value, sParameter = (string)row.Cells[2].Value });
            // The flag from RestartTransaction goes back to CommitTransaction, so the list is
            // stored as one step.
            bool isc = TGsGlobal.RestartTransaction("修改荷载");
            TGsGlobal.SetLoadList(m_nLoadTable, records);
            TGsGlobal.CommitTransaction(isc);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Selecting row 0 after filling raises SelectionChanged, which sets CurDataIndex to 0;
            // an empty table leaves the selection as it is.
            m_paramTable.FullFill(m_dgView);
            if (m_paramTable.GetRecordCount() > 0)
            {
                m_paramTable.SelectDgViewRow(m_dgView, 0);
            }
        }

        /// <summary>
        /// The command owns the window and disposes it when it ends; closing it only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a user close becomes a hide; other close reasons, such as application shutdown,
            // let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Takes back the light display the table may have given to members.
            if (disposing && m_paramTable != null)
            {
                m_paramTable.Dispose();
                m_paramTable = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These accessors forward to the table, whose current record follows the grid selection.
        /// </summary>
        public int GetRecordCount()
        {
            return m_paramTable.GetRecordCount();
        }

        public FamilySymbol GetCurFamilySymbol()
        {
            return m_paramTable.GetCurFamilySymbol();
        }

        public WallType GetCurWallType()
        {
            return m_paramTable.GetCurWallType();
        }

        public FloorType GetCurFloorType()
        {
            return m_paramTable.GetCurFloorType();
        }

        public string GetCurLoadParameter()
        {
            return m_paramTable.GetCurLoadParameter();
        }
    }
}
