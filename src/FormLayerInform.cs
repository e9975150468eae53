/*
 * A modal Windows Forms dialog for editing per-layer data in a grid and, on OK, turning it into a
 * new TLinkedList<TLayerInform> passed to TGsGlobal.States.ModLayerInform. The Load handler fills
 * the grid from the list given to the constructor, and the grid keeps one trailing blank row, so
 * nearly every loop stops at RowCount - 1 and committing a value in that row appends a fresh one.
 * Column 4 holds absolute heights that UpdateHeight0 derives from the row-0 height in
 * tbxJianHeight plus the relative heights in column 3, summed along each row's chain of
 * below-layer names in column 2. Bulk edits from buttons, context menus and Ctrl shortcuts detach
 * CellValueChanged, change cells, renumber column 0, recompute heights once and reattach the
 * handler. CheckData marks faulty cells with ErrorText and gates OK; if the layer count changed,
 * the Wind settings on the global state are reset before the new list is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GsNetTools;

namespace PrivoNia
{
    public partial class FormLayerInform : Form
    {
        

        #region property

        /// <summary>
        /// Row under the pointer, recorded by the last right-click or Ctrl shortcut;
        /// PasteAndInsertRow falls back to it when no whole row is selected and resets it to -1
        /// afterwards.
        /// </summary>
        private int m_rowIndexOfContextMenu;
        /// <summary>
        /// Column recorded at the same moment; -1 means the row header was hit, which selects the
        /// row menu instead of the cell menu.
        /// </summary>
        private int m_columnIndexOfContextMenu;

        /// <summary>
        /// Layer list handed to the constructor; it is read only by the Load handler to fill the
        /// grid, while OK builds a separate new list instead of changing this one.
        /// </summary>
        private TLinkedList<TLayerInform> m_pLayerInformHead;
        /// <summary>
        /// Names offered in the column 12 combos; after the constructor its first entry is the
        /// empty string and each later name occurs once.
        /// </summary>
        private List<string> m_revelLevelNames;                      //在本次dlg中revit中原有的标高名 
        #endregion


        #region constructor
        /// <summary>
        /// Only stores the list and builds the level-name list; the grid is filled later by
        /// FormLayerInform_Load through InitializeTable, so a null list is allowed and then yields
        /// one default row.
        /// </summary>
        public FormLayerInform(TLinkedList<TLayerInform> pLayerInformHead = null)
        {
            m_pLayerInformHead = pLayerInformHead;

            InitializeComponent();
            // Starts from the names GetCurDocLevelNames returns for the given list, then appends
            // the name of each level from GetStruLayerLevel that is not already present.
            m_revelLevelNames = TGsGlobal.States.GetCurDocLevelNames(pLayerInformHead);
            foreach (Autodesk.Revit.DB.Level level in TGsGlobal.GetStruLayerLevel())
            {
                if (!m_revelLevelNames.Contains(level.Name))
                {
                    m_revelLevelNames.Add(level.Name);
                }
            }
            // The empty entry at index 0 lets a row keep no Revit level; InitializeTable writes ""
            // for layers without an element, and a combo cell's value has to be in its item list
            // to display.
            m_revelLevelNames.Insert(0, ""); //插入一项空名
        }
        #endregion

        #region method
        /// <summary>
        /// Fills one grid row per layer in list order, then the trailing blank row, then copies the
        /// first layer's height into row 0, column 4 and into tbxJianHeight, and finally recomputes
        /// the absolute heights of rows 1 and up. With a null list it only makes sure a default row
        /// and the blank row exist.
        /// </summary>
        private void InitializeTable(TLinkedList<TLayerInform> pLayerInformHead)
        {
            if (pLayerInformHead != null)
            {
                //更新前绑定事件取消，防止错误
                this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
                // Both change handlers stay detached while cells are filled, so assigning columns
                // 2 and 3 does not start a full height recalculation over a half-built table, and
                // setting tbxJianHeight.Text below does not write back into row 0 early.
                this.tbxJianHeight.TextChanged -= tbxJianHeight_TextChanged;
                //生成下建筑层名的下拉列表
                List<string> archiNames = new List<string>();
                // Item list for every below-layer combo: the layer names in list order, followed
                // by each non-empty Revit level name not already among them.
                foreach (TLayerInform pLayerInform in pLayerInformHead)
                {
                    archiNames.Add(pLayerInform.m_sJianName);
                }
                foreach (string revitName in this.m_revelLevelNames)
                {
                    if (revitName != "")
                    {
                        if (!archiNames.Contains(revitName))
                            archiNames.Add(revitName);
                    }
                }
                //end
                this.dgViewLayerInform.Rows.Clear();
                int row = 0;
                // row equals the index of the grid row AddABlankRow just appended, because the
                // grid was cleared and each iteration adds exactly one row; the blank row is only
                // added after the loop.
                foreach (TLayerInform pLayerInform in pLayerInformHead)
                {
                    this.AddABlankRow();
                    //结构层号
                    this.GetCell(row, 0).Value = pLayerInform.m_iGeoNo.ToString();
                    //建筑层名
                    this.GetCell(row, 1).Value = pLayerInform.m_sJianName;
                    //下层建筑层名表格赋值
                    DataGridViewComboBoxCell chkCell = this.GetCell(row, 2) as DataGridViewComboBoxCell;

                    //直接从Combobox的下拉列表里面设置值
                    chkCell.Items.Clear();
                    // Each cell gets its own copy of the names, so the stored down-layer name can
                    // be set as its value.
                    for (int i = 0; i < archiNames.Count; i++)
                    {
                        chkCell.Items.Add(archiNames[i]);
                    }
                    chkCell.Value = pLayerInform.m_sDownJianName;

                    //相对下层高度
                    string str;
                    // Column 3 is the height relative to the layer below. Row 0 gets "0"; other
                    // rows subtract the absolute height of the layer GetDownLayerInform returns,
                    // e.g. 6.5 - 3 = 3.5, formatted with at most four decimals. If no such layer
                    // is found the value is "0".
                    if (row == 0)
                    {
                        str = "0";
                    }
                    else
                    {
                        TLayerInform pBelowLayerInform = TGsGlobal.States.GetDownLayerInform(pLayerInform);
                        if (pBelowLayerInform != null)
                            str = string.Format("{0:0.####}", pLayerInform.m_fJianHeigh - pBelowLayerInform.m_fJianHeigh);
                        else
                            str = "0";
                    }
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 3).Value = str;
                    //墙柱混凝土强度等级
                    str = string.Format("{0:0.#}", pLayerInform.m_chColConcreteClass);
                    // The classes in columns 5 to 9 are formatted with "0.#", at most one decimal,
                    // so 7.5 gives "7.5" and 25 gives "25", and each result then goes through
                    // TrimEndDecimal0 like the heights.
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 5).Value = str;

                    //梁混凝土强度等级
                    str = string.Format("{0:0.#}", pLayerInform.m_chBeamConcreteClass);
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 6).Value = str;
                    //板混凝土强度等级
                    str = string.Format("{0:0.#}", pLayerInform.m_chSlabConcreteClass);
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 7).Value = str;
                    //砂浆强度等级
                    str = string.Format("{0:0.#}", pLayerInform.m_fMortarIntensityClass);
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 8).Value = str;
                    //砌块强度等级
                    str = string.Format("{0:0.#}", pLayerInform.m_fBrickIntensityClass);
                    str = CyriLin.String.TrimEndDecimal0(str);
                    this.GetCell(row, 9).Value = str;
                    //塔块号
                    this.GetCell(row, 10).Value = pLayerInform.m_iTowerNo.ToString();
                    //标准层号
                    this.GetCell(row, 11).Value = pLayerInform.m_iStdNo.ToString();
                    //Revit标高名称
                    var cbCell = (DataGridViewComboBoxCell)this.GetCell(row, 12);
                    //直接从Combobox的下拉列表里面设置值
                    cbCell.Items.Clear();
                    // Column 12 lists every entry of m_revelLevelNames, the empty first one
                    // included; the value is the name of the layer's linked element, or "" when
                    // the layer has none.
                    for (int i = 0; i < this.m_revelLevelNames.Count; i++)
                    {
                        cbCell.Items.Add(m_revelLevelNames[i]);
                    }
                    if (pLayerInform.m_ele != null)
                        cbCell.Value = pLayerInform.m_ele.Name;
                    else
                        cbCell.Value = "";
                    //此行数据结束
                    row++;
                }
                //如果没有填写结构层信息，至少创建一行默认数据
                if (this.dgViewLayerInform.RowCount == 0)
                {
                    // An empty list still yields one editable layer: the grid has no rows here, so
                    // AddADefalutRow writes its defaults into the row it adds as row 0.
                    AddADefalutRow();
                }
                //创建空行
                AddABlankRow();
                string sHeight = "";
                // Row 0's absolute height comes from the first layer and is mirrored in
                // tbxJianHeight, the field the user edits; UpdateHeight0 then derives every other
                // row from it and the relative heights.
                if (pLayerInformHead.Count > 0)
                {
                    sHeight = string.Format("{0:0.####}", pLayerInformHead.First.item.m_fJianHeigh);
                    sHeight = CyriLin.String.TrimEndDecimal0(sHeight);
                    this.dgViewLayerInform.Rows[0].Cells[4].Value = sHeight;
                    tbxJianHeight.Text = sHeight;
                }
                else
                {
                    // With an empty list the default row plus the blank row give RowCount 2, so
                    // row 0 is a data row and gets height "0".
                    if (this.dgViewLayerInform.RowCount > 1)
                    {
                        this.dgViewLayerInform.Rows[0].Cells[4].Value = "0";
                    }
                    tbxJianHeight.Text = "0";
                }
                UpdateHeight0();

                //表格中数据填写完毕，绑定事件必须放到最后，否则更改数据时会出现问题
                this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
                // Reattached only after all values and heights are in place; from here on, single
                // edits to columns 2 and 3 trigger a recalculation.
                this.tbxJianHeight.TextChanged += tbxJianHeight_TextChanged;
            }
            else
            {
                // No layer list: a default first row is added only if the grid is still empty,
                // followed by the blank row.
                if (this.dgViewLayerInform.RowCount == 0)
                {
                    AddADefalutRow();
                }
                //创建空行
                AddABlankRow();
            }
            //清除选择
            dgViewLayerInform.ClearSelection();
        }
        //在最后添加一行空数据，注意AddABlankRow后dgViewLayerInform.RowCount加1了
        //所以dgViewLayerInform.RowCount-1时最后一个构层层的序号
        //调用AddABlankRow后必须保证以下信息被设置了
        //1：建筑层名：dgViewLayerInform.GetCell(row,1）不能为空
        private DataGridViewRow AddABlankRow()
        {
            //创建一个空行
            DataGridViewRow blankRow = new DataGridViewRow();
            // Cells are cloned from each column's CellTemplate, so columns 2 and 12 get combo
            // cells and the others text cells.
            for (int i = 0; i < this.dgViewLayerInform.ColumnCount; i++)
            {
                DataGridViewColumn dgvc = this.dgViewLayerInform.Columns[i];
                blankRow.Cells.Add(dgvc.CellTemplate.Clone() as DataGridViewCell);     //add a blank cell
            }
            // Appended at the end: when the table already ends with the blank row, that row
            // becomes a data row and the new one is the trailing blank row, which is what
            // CellEndEdit relies on.
            this.dgViewLayerInform.Rows.Add(blankRow);
            return blankRow;
        }

        /// <summary>
        /// Adds a row and fills it with starting values: name "建筑 1 层", relative height 3, absolute
        /// height 0, classes 30, 25, 25, 5 and 7.5, tower and standard numbers 1. It always writes
        /// into row 0, so it fits only a grid that was empty before the call, as both callers in
        /// InitializeTable ensure.
        /// </summary>
        private DataGridViewRow AddADefalutRow()
        {
            DataGridViewRow blankRow = AddABlankRow();


            //只有一行时默认加入一行数据
            this.GetCell(0, 0).Value = 0;
            this.GetCell(0, 1).Value = "建筑 1 层";
            this.GetCell(0, 2).Value = "";
            this.GetCell(0, 3).Value = "3";
            this.GetCell(0, 4).Value = "0";
            this.GetCell(0, 5).Value = "30";
            this.GetCell(0, 6).Value = "25";
            this.GetCell(0, 7).Value = "25";
            this.GetCell(0, 8).Value = "5";
            this.GetCell(0, 9).Value = "7.5";
            this.GetCell(0, 10).Value = "1";
            this.GetCell(0, 11).Value = "1";
            this.GetCell(0, 12).Value = "0";

            return blankRow;
        }

        //插入一个空行，用于粘贴时候使用
        private DataGridViewRow InsertABlankRow(int rowIndex)
        {
            // Builds the cells as AddABlankRow does, but inserts at rowIndex, pushing that row and
            // everything below it down by one; the returned row is read back from the collection
            // at rowIndex.
            DataGridViewRow blankRow = new DataGridViewRow();
            for (int i = 0; i < this.dgViewLayerInform.ColumnCount; i++)
            {
                DataGridViewColumn dgvc = this.dgViewLayerInform.Columns[i];
                blankRow.Cells.Add(dgvc.CellTemplate.Clone() as DataGridViewCell);     //add a blank cell
            }
            this.dgViewLayerInform.Rows.Insert(rowIndex, blankRow);
            return this.dgViewLayerInform.Rows[rowIndex];
        }
        //更新某行的结构层号
        private void UpdateStructLayerNo()
        {
            // Rewrites column 0 of every data row with its zero-based index, e.g. after deleting
            // row 1 of four data rows the rest read 0, 1, 2. Bulk edits call it last, so a value
            // typed into column 0 is overwritten.
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            for (int i = 0; i < rowCount; i++)
            {
                this.dgViewLayerInform.Rows[i].Cells[0].Value = (i).ToString();
            }
        }
        //为“下层建筑层名”列设置值
        private void UpdateBelowLayerArchiName()
        {
            // Row 0 is the bottom layer and never has a layer below, so its below name is cleared
            // and locked; the grid must have at least one row.
            this.dgViewLayerInform.Rows[0].Cells[2].Value = "";
            this.dgViewLayerInform.Rows[0].Cells[2].ReadOnly = true;
            int rowCount = this.dgViewLayerInform.RowCount - 1;            //去掉空的数据行
            //获取当前所有建筑层名
            List<string> archiNames = GetAllArchiLayerNamesInDgView();
            // Each later row is pointed at the row directly above it: its combo items become the
            // distinct non-empty names and its value the previous row's name, e.g. names B1, 1F,
            // 2F give 2F the below name 1F. An empty or unknown previous name selects the first
            // name instead; with no names the value is "".
            for (int i = 1; i < rowCount; i++)
            {
                //直接从Combobox的下拉列表里面设置值
                DataGridViewComboBoxCell chkCell = this.dgViewLayerInform.Rows[i].Cells[2] as DataGridViewComboBoxCell;
                chkCell.Items.Clear();
                foreach (string str in archiNames)
                {
                    chkCell.Items.Add(str);
                }

                string belowJianName;
                if (this.dgViewLayerInform.Rows[i - 1].Cells[1].Value == null)
                    belowJianName = "";
                else
                    belowJianName = this.dgViewLayerInform.Rows[i - 1].Cells[1].Value.ToString();
                int index = chkCell.Items.IndexOf(belowJianName);
                if (index < 0)
                    index = 0;
                if (chkCell.Items.Count == 0)
                {
                    chkCell.Value = "";
                }
                else
                {
                    chkCell.Value = chkCell.Items[index];
                }
            }
        }

        /// <summary>
        /// Absolute height of one row: row 0's value in column 4 plus the column 3 relative heights
        /// of this row and of each row reached through column 2 below names, row 0 adding none.
        /// Example: row 0 at 0, row 1 below row 0 with 3, row 2 below row 1 with 3.5; row 2 adds
        /// 3.5, then 3, reaches row 0 and stops, giving 6.5.
        /// </summary>
        private void UpdateHeight0(int row)
        {
            //1：计算高度之和
            double totalHeight = 0;
            string value = "";

            //第0层必须单起来算
            if (this.dgViewLayerInform.RowCount > 1)
            {
                // The base is read only when a data row exists; an empty cell is passed on as "".
                if (this.dgViewLayerInform.Rows[0].Cells[4].Value != null)
                    value = this.dgViewLayerInform.Rows[0].Cells[4].Value.ToString();
                else
                    value = "";
                totalHeight += CyriLin.StringToDouble(value);
            }

            // The walk ends when GetBelowLayerRowIndex returns -1 (empty or unknown name) or an
            // index not lower than the current row, so a name pointing upward or a cycle cannot
            // loop forever; what was summed until then is kept.
            int belowRow = row;
            while (belowRow >= 0)
            {
                if (belowRow > 0)
                    totalHeight += CyriLin.StringToDouble(this.GetValue(belowRow, 3));

                int newBelowRow = GetBelowLayerRowIndex(belowRow);
                if (newBelowRow >= belowRow)
                {
                    //循环了，停止吧
                    break;
                }
                belowRow = newBelowRow;
            }
            // At most four decimals are kept, e.g. 6.50 becomes "6.5". Writing column 4 does not
            // re-enter the height logic because the CellValueChanged handler ignores that column.
            value = string.Format("{0:0.####}", totalHeight);
            value = CyriLin.String.TrimEndDecimal0(value);
            DataGridViewCell dgvc = this.GetCell(row, 4);
            if (dgvc != null)
            {
                dgvc.Value = value;
            }
        }
        //重新计算总高度
        private void UpdateHeight0()
        {
            //表格不一定完整准确
            if (this.dgViewLayerInform.RowCount <= 1)
                return;
            // Recomputes rows 1 to RowCount - 2, every data row except row 0, whose height comes
            // from tbxJianHeight. Each row reads only column 3 values and row 0's height, never
            // another row's result, so the order of the loop does not matter. Nothing happens
            // until a data row exists.
            int row = this.dgViewLayerInform.RowCount - 1;
            //去除空行
            for (int i = 1; i < row; i++)
            {
                UpdateHeight0(i);
            }
            return;
        }
        //将第一行的塔块号都设置为1
        private void UpdateTowerNo()
        {
            // Every data row, row 0 through the last one before the blank row, gets tower number
            // "1".
            int rowCount = this.dgViewLayerInform.RowCount - 1;            //去掉空的数据行
            for (int i = 0; i < rowCount; i++)
            {
                dgViewLayerInform.Rows[i].Cells[10].Value = "1";
            }
        }
        /// <summary>
        /// Distinct non-empty building layer names from column 1, trimmed by GetValue and in row
        /// order; this is the item list put into below-name combos and the set
        /// CheckBelowLayerArchiName validates against.
        /// </summary>
        private List<string> GetAllArchiLayerNamesInDgView()
        {
            List<string> archiNames = new List<string>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;            //去掉空的数据行
            for (int i = 0; i < rowCount; i++)
            {
                string name = GetValue(i, 1);
                if (name.Length > 0 && !archiNames.Contains(name))
                {
                    archiNames.Add(name);
                }
            }
            return archiNames;
        }

        //返回下层建筑层名所在的行号，找不到时返回-1
        private int GetBelowLayerRowIndex(int row)
        {
            // Searches the names of all other data rows for this row's below name and returns the
            // lowest matching index; an empty name returns -1 without searching.
            string belowLayerArchiName = this.GetValue(row, 2);
            if (belowLayerArchiName == null || belowLayerArchiName.Length == 0)
                return -1;

            int rowCount = this.dgViewLayerInform.RowCount - 1;            //去掉空的数据行
            for (int i = 0; i < rowCount; i++)
            {
                if (i == row)
                    continue;
                string thisArchiName = GetValue(i, 1);              //第i层建筑层名
                if (belowLayerArchiName == thisArchiName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Cell text with surrounding whitespace trimmed, or "" for a null value; indices must lie
        /// inside the grid, since the cell from GetCell is used without a null check.
        /// </summary>
        private string GetValue(int row, int col)
        {
            object value = this.GetCell(row, col).Value;
            if (value == null)
                return "";
            return value.ToString().Trim();
        }

        /// <summary>
        /// Returns null instead of throwing for an out-of-range row or column.
        /// </summary>
        private DataGridViewCell GetCell(int row, int col)
        {
            if (row < 0 || row >= this.dgViewLayerInform.RowCount)
                return null;
            if (col < 0 || col >= this.dgViewLayerInform.ColumnCount)
                return null;
            return this.dgViewLayerInform.Rows[row].Cells[col];
        }
        //清除所有错误信息
        private void ClearErrInfo()
        {
            // Removes the ErrorText marks from every data row, so a new CheckData run shows only
            // current problems; the blank row is never marked.
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            for (int row = 0; row < rowCount; row++)
            {
                for (int col = 0; col < this.dgViewLayerInform.Rows[row].Cells.Count; col++)
                {
                    this.dgViewLayerInform.Rows[row].Cells[col].ErrorText = "";
                }
                
            }
        }

        //检查建筑层名
        private bool CheckArchiLayerName()
        {
            // Each data row needs a non-empty name no earlier row uses. Only later copies of a
            // duplicate are marked: with 1F, 2F, 1F only row 2 is. Messages are appended to the
            // cell's ErrorText with a line break each, and the result is false if any row was
            // marked.
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            //先找到各个字段
            List<List<string>> strErrors = new List<List<string>>();
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string sArchiLayerName = GetValue(row, 1);
                if (sArchiLayerName.Length == 0)
                {
                    lErrors.Add("建筑层名不能为空");
                }
                else
                {
                    for (int i = 0; i < row; i++)
                    {
                        string sTmp = GetValue(i, 1);
                        if (sTmp == sArchiLayerName)
                        {
                            lErrors.Add("建筑层名不能重复");
                            break;
                        }
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 1);
                    dgvc.ErrorText = "";
                    foreach (string str in lErrors)
                    {
                        dgvc.ErrorText += str;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //检查Revit标高名称
        private bool CheckRevitHeighName()
        {
            // Column 12 may stay empty; a non-empty level name already used by an earlier row
            // marks the later row, so each Revit level can be tied to one layer only.
            int rowCount = dgViewLayerInform.RowCount - 1;

            var strErrors = new List<List<string>>();
            var bAllOk = true;
            for (var row = 0; row < rowCount; row++)
            {
                var lErrors = new List<string>();
                strErrors.Add(lErrors);
                var sArchiLayerName = GetValue(row, 12);
                if (sArchiLayerName.Length != 0) //可以不填
                {
                    for (int i = 0; i < row; i++)
                    {
                        string sTmp = GetValue(i, 12);
                        if (sTmp == sArchiLayerName)
                        {
                            lErrors.Add("Revit标高名不能重复");
                            break;
                        }
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 12);
                    dgvc.ErrorText = "";
                    foreach (string str in lErrors)
                    {
                        dgvc.ErrorText += str;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //根据建筑层名获取结构层号
        private int GetStructNoByArchiName(string archiName)
        {
            // Structure number in column 0 of the first row with exactly this trimmed name, or 0
            // when none matches, which is also row 0's number.
            int iStrutNo = 0;
            int rowCount = this.dgViewLayerInform.RowCount - 1;

            for (int i = 0; i < rowCount; i++)
            {
                string name = GetValue(i, 1);
                if (name == archiName)
                {
                    return CyriLin.StringToInt(GetValue(i, 0));
                }
            }
            return iStrutNo;
        }

        //检查下层建筑层名，主要就是名称是否合法
        private bool CheckBelowLayerArchiName()
        {
            // Starts at row 1, since row 0 has no layer below. A row fails when its below name is
            // empty, is not one of the current names, or belongs to a layer whose structure number
            // is not smaller than the row's own; e.g. row 3 pointing at 2F in row 2 passes,
            // pointing at 5F in row 5 fails.
            List<string> archiLayerNames = GetAllArchiLayerNamesInDgView();             //所有建筑层名
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 1; row < rowCount; row++)         //从第1行开始
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string sBelowLayerArchiLayerName = GetValue(row, 2);
                if (sBelowLayerArchiLayerName.Length == 0)
                {
                    lErrors.Add("下层建筑层名不能为空");
                }
                else
                {
                    //1：是否在建筑层名中
                    if (!archiLayerNames.Contains(sBelowLayerArchiLayerName))
                    {
                        lErrors.Add("下层建筑层名必须在已存在的建筑层名中选择");
                    }
                    //2：下层建筑层名的结构层号是否比本层的结构层号小
                    int thisStrutNo = GetStructNoByArchiName(GetValue(row, 1));           //本层的结构层号
                    // An unknown own name makes thisStrutNo 0, and then the comparison fails for
                    // any below name.
                    if (GetStructNoByArchiName(sBelowLayerArchiLayerName) >= thisStrutNo)
                    {
                        lErrors.Add("下层建筑层对应的结构层号应小于本层建筑层对应的结构层号");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 2);
                    dgvc.ErrorText = "";
                    foreach (string str in lErrors)
                    {
                        dgvc.ErrorText += str;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }

        //检查层高，要求在jq的区间内
        private bool CheckLayerHeight()
        {
            // Row 0 is exempt because its relative height is never added by UpdateHeight0. Other
            // rows need a value above 0.00001 and at most 1000.00001, so 0 fails while 3 and 1000
            // pass.
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, 3);
                if (row != 0)
                {
                    if (str.Length == 0)
                    {
                        lErrors.Add("层高不能为空");
                    }
                    else
                    {
                        double fValue = CyriLin.StringToDouble(str);
                        if (fValue < 0.00001 || fValue > 1000.00001)
                        {
                            lErrors.Add("层高值在(0,1000]之间");
                        }
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 3);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //检查混凝土等级，要求在jq的区间内
        private bool CheckConcreteClass(int col)
        {
            // Shared by columns 5, 6 and 7: each data row needs a value within [0, 300], with a
            // 0.00001 margin at both ends, so -0.5 and 301 fail.
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, col);
                if (str.Length == 0)
                {
                    lErrors.Add("混凝土标号不能为空");
                }
                else
                {
                    double fValue = CyriLin.StringToDouble(str);
                    if (fValue < -0.00001 || fValue > 300.00001)
                    {
                        lErrors.Add("混凝土标号在[0,300]之间");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, col);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }

        //检查墙柱混凝土强度等级
        private bool CheckColWallConcreteClass()
        {
            return CheckConcreteClass(5);
        }

        //检查梁混凝土强度等级
        private bool CheckBeamConcreteClass()
        {
            return CheckConcreteClass(6);
        }

        //检查板混凝土强度等级
        private bool CheckSlabConcreteClass()
        {
            return CheckConcreteClass(7);
        }

        //检查砂浆强度等级
        private bool CheckSandClass()
        {
            // Same pattern as CheckConcreteClass for column 8, with the range [0, 100].
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, 8);
                if (str.Length == 0)
                {
                    lErrors.Add("砂浆强度等级不能为空");
                }
                else
                {
                    double fValue = CyriLin.StringToDouble(str);
                    if (fValue < -0.00001 || fValue > 100.00001)
                    {
                        lErrors.Add("砂浆强度等级在[0,100]之间");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 8);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }

        //检查砌块强度等级
        private bool CheckBricklayingClass()
        {
            // Same pattern for column 9, also limited to [0, 100].
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, 9);
                if (str.Length == 0)
                {
                    lErrors.Add("砌块强度等级不能为空");
                }
                else
                {
                    double fValue = CyriLin.StringToDouble(str);
                    if (fValue < -0.00001 || fValue > 100.00001)
                    {
                        lErrors.Add("砌块强度等级在[0,100]之间");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 9);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //检查塔块号，要求在jq的区间内
        private bool CheckTowerNo()
        {
            // Column 10 must hold an integer from 1 to 100 after StringToInt, so 0 and 101 fail.
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, 10);
                if (str.Length == 0)
                {
                    lErrors.Add("塔块号不能为空");
                }
                else
                {
                    int iValue = CyriLin.StringToInt(str);
                    if (iValue <= 0 || iValue > 100)
                    {
                        lErrors.Add("塔块号在[0,100]之间");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 10);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //检查标准层号不能为空
        private bool CheckStdLayerNo()
        {
            // Column 11 must lie between 0 and the number of data rows inclusive, e.g. with 5 data
            // rows 5 passes and 6 fails.
            List<List<string>> strErrors = new List<List<string>>();
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            bool bAllOk = true;
            for (int row = 0; row < rowCount; row++)
            {
                List<string> lErrors = new List<string>();
                strErrors.Add(lErrors);
                string str = GetValue(row, 11);
                if (str.Length == 0)
                {
                    lErrors.Add("标准层号不能为空");
                }
                else
                {
                    int iValue = CyriLin.StringToInt(str);
                    if (iValue < 0 || iValue > rowCount)
                    {
                        lErrors.Add("0<标准层号<最大结构层号");
                    }
                }
                if (lErrors.Count > 0)
                {
                    DataGridViewCell dgvc = this.GetCell(row, 11);
                    dgvc.ErrorText = "";
                    foreach (string strName in lErrors)
                    {
                        dgvc.ErrorText += strName;
                        dgvc.ErrorText += Environment.NewLine;
                    }
                    if (bAllOk)
                    {
                        bAllOk = false;
                    }
                }
            }

            return bAllOk;
        }
        //检查数据（完全检查）
        //用户点击检查时候调用
        private bool CheckData()
        {
            // Old marks are cleared first, and every check runs even after one fails, so all
            // faulty cells are marked in one pass; the result is true only if all eleven checks
            // pass.
            ClearErrInfo();
            bool bCheck = true;
            //检查建筑层名
            if (!CheckArchiLayerName()){
                if (bCheck)
                    bCheck = false;
            }
            //检查下层建筑层名
            if (!CheckBelowLayerArchiName()){
                if (bCheck)
                    bCheck = false;
            }
            //检查层高
            if (!CheckLayerHeight())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查墙柱混凝土强度等级
            if (!CheckColWallConcreteClass())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查梁混凝土强度等级
            if (!CheckBeamConcreteClass())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查板混凝土强度等级
            if (!CheckSlabConcreteClass())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查砂浆强度等级
            if (!CheckSandClass())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查砌块强度等级
            if (!CheckBricklayingClass())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查塔块号
            if (!CheckTowerNo())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查标准层号
            if (!CheckStdLayerNo())
            {
                if (bCheck)
                    bCheck = false;
            }
            //检查Revit标高名称
            if (!CheckRevitHeighName())
            {
                if (bCheck)
                    bCheck = false;
            }
            return bCheck;
        }

        //从层楼名中得到层楼号
        private int GetJianNoFromJianName(string sName, out int iJianNoType, out string sPrefix, out string sProfix)
        {
            // Splits a name into prefix, number and suffix. Arabic digits are tried first: the
            // number spans from the first digit through the next digit found after it, or is that
            // single digit, e.g. "建筑 12 层" gives prefix "建筑 ", 12 and suffix " 层" with type 0.
            // Chinese numerals are searched the same way only when there is no digit, giving type
            // 1. With neither, it returns -1 with type -1 and empty prefix and suffix.
            iJianNoType = -1;
            //在层楼名中查找阿拉伯数字
            if (iJianNoType < 0)
            {
                int iStart = -1;
                int iEnd = -1;
                for (int i = 0; i < sName.Length; i++)
                {
                    if (CyriLin.String.IsNumeric(sName[i]))
                    {
                        if (iJianNoType < 0) iJianNoType = 0;
                        if (iStart < 0)
                        {
                            iStart = iEnd = i;
                        }
                        else
                        {
                            iEnd = i;
                            // The scan stops at the second match, so the first two matches bound
                            // the number's span.
                            break;
                        }
                    }
                }
                if (iStart >= 0)
                {
                    sPrefix = sName.Substring(0, iStart);
                    int iNo = CyriLin.StringToInt(sName.Substring(iStart, iEnd - iStart + 1));
                    sProfix = sName.Substring(iEnd + 1);
                    return iNo;
                }
            }
            //在层楼名中查找中文数字
            if (iJianNoType < 0)
            {
                int iStart = -1;
                int iEnd = -1;
                for (int i = 0; i < sName.Length; i++)
                {
                    if (CyriLin.String.IsCHNNumber(sName[i]))
                    {
                        if (iJianNoType < 0) iJianNoType = 1;
                        if (iStart < 0)
                        {
                            iStart = iEnd = i;
                        }
                        else
                        {
                            iEnd = i;
                            break;
                        }
                    }
                }
                if (iStart >= 0)
                {
                    sPrefix = sName.Substring(0, iStart);
                    int iNo = CyriLin.String.ConvertCHNNumberToNumber(sName.Substring(iStart, iEnd - iStart + 1));
                    sProfix = sName.Substring(iEnd + 1);
                    return iNo;
                }
            }
            sPrefix = "";
            sProfix = "";
            return -1;
        }

        //生成层楼名()
        private string MakeJianName(int iJianNoType, int number, string sPrefix, string sProfix)
        {
            // Inverse of GetJianNoFromJianName: type 0 writes the number in decimal, type 1 as
            // Chinese numerals via GetCHNNumberString, and any other type leaves it out. Example:
            // type 0, 4, "建筑 ", " 层" gives "建筑 4 层".
            string sNumber = "";
            if (iJianNoType == 0)
            {
                sNumber = number.ToString();
            }
            else
                if (iJianNoType == 1)
            {
                sNumber = CyriLin.String.GetCHNNumberString(number);
            }
            return sPrefix + sNumber + sProfix;
        }
        #endregion

        #region event
        private void FormLayerInform_Load(object sender, EventArgs e)
        {
            // Filled here, after InitializeComponent has created the columns and wired the
            // handlers, from the list kept by the constructor.
            InitializeTable(m_pLayerInformHead);
        }

        /// <summary>
        /// Sets the number of data rows to a typed total, renumbers the rows, sets all tower
        /// numbers to 1, locks row 0's below name and then opens the naming dialog so the rows get
        /// names and below names.
        /// </summary>
        private void btnTotalLayerNum_Click(object sender, EventArgs e)
        {
            // Current data row count; the number proposed in the dialog is at least 1.
            int iTotal = this.dgViewLayerInform.RowCount - 1;
            int defalutTotal = iTotal;
            if (iTotal < 1)
                defalutTotal = 1;
            FormInputAString dlg = new FormInputAString("建筑总层数(结构底算一个建筑层):", defalutTotal.ToString(), new TotalLayerChecker());
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int iNewTotal = CyriLin.StringToInt(dlg.Value);
            // Shrinking removes rows from the end of the data upward, so the indices still to be
            // removed do not shift; 5 rows to 3 removes row 4 and then row 3.
            if (iTotal > iNewTotal)
            {
                for (int i = iTotal - 1; i >= iNewTotal; i--)
                {
                    this.dgViewLayerInform.Rows.RemoveAt(i);
                }
            }
            else
                if (iTotal < iNewTotal)
            {
                // Growing inserts each new row just before the blank row and copies the last
                // original data row into it, e.g. 3 rows to 5 adds rows 3 and 4 as copies of row
                // 2. When there were no data rows the new row stays blank and gets the
                // SetDefaultRowData values.
                for (int i = iTotal; i < iNewTotal; i++)
                {

                    this.InsertABlankRow(i);
                    if (iTotal > 0)
                    {
                        CopyRowDataToAnotherRow(iTotal - 1, i);
                    }
                    if (IsBlankRow(i))
                    {
                        SetDefaultRowData(i);
                    }
                }
            }
            //更新结构层号
            UpdateStructLayerNo();
            //更新塔块号
            UpdateTowerNo();
            //如果结构层号有1个（结构层），设置第0行建筑层名为只读
            if (iTotal > 0)
            {
                // Row 0 is the bottom layer, so as in UpdateBelowLayerArchiName its below name is
                // cleared and locked.
                this.dgViewLayerInform.Rows[0].Cells[2].Value = "";
                this.dgViewLayerInform.Rows[0].Cells[2].ReadOnly = true;
            }
            //清除选择
            dgViewLayerInform.ClearSelection();
            //设置焦点
            btnTotalLayerNum.Focus();
            //批量命名建筑层名
            btnRenameArchiName_Click(sender, e);
        }

        private void btnInsertLayer_Click(object sender, EventArgs e)
        {
            InsertRow();
        }

        private void btnDelLayer_Click(object sender, EventArgs e)
        {
            DeleteRow();
        }

        private void btnRenameArchiName_Click(object sender, EventArgs e)
        {
            // The naming dialog receives the data row count and its names are read back by index,
            // so the returned list needs at least that many entries. Then every below name is
            // reset to the row above and heights are recomputed, with CellValueChanged detached in
            // between.
            FormNamedArchiLayerName dlg = new FormNamedArchiLayerName(this.dgViewLayerInform.RowCount-1);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            List<string> lNames = dlg.GetLayerNames();
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            int rowCount = this.dgViewLayerInform.RowCount-1;
            for (int i = 0; i < rowCount; i++)
            {
                this.dgViewLayerInform.Rows[i].Cells[1].Value = lNames[i];
            }
            //表格输入框中没有下层建筑层名则默认设置
            UpdateBelowLayerArchiName();

            //重新计算总高度
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing is stored while any check fails; the marked cells show what to change.
            if (!CheckData())
            {
                MessageBox.Show("表格输入有错误，请根据表格中的提示修改");
                return;
            }
            //将表格数据读到链表中去
            TLinkedList<TLayerInform> pLayerInformHead = new TLinkedList<TLayerInform>();
            // One layer per data row: the structure number is the row index, the stored height is
            // the absolute height in column 4 rather than the relative column 3, and the Revit
            // level name from column 12 goes into m_sOldJianName.
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            for (int i = 0; i < rowCount; i++)
            {
                TLayerInform pLayerInform = new TLayerInform();
                pLayerInform.m_iGeoNo = i;
                pLayerInform.m_sJianName = this.GetValue(i, 1);
                pLayerInform.m_sDownJianName = this.GetValue(i, 2);
                pLayerInform.m_fJianHeigh = CyriLin.StringToFloat(GetValue(i, 4));
                pLayerInform.m_chColConcreteClass = CyriLin.StringToSByte(GetValue(i, 5));
                pLayerInform.m_chBeamConcreteClass = CyriLin.StringToSByte(GetValue(i, 6));
                pLayerInform.m_chSlabConcreteClass = CyriLin.StringToSByte(GetValue(i, 7));
                pLayerInform.m_fMortarIntensityClass = CyriLin.StringToFloat(GetValue(i, 8));
                pLayerInform.m_fBrickIntensityClass = CyriLin.StringToFloat(GetValue(i, 9));
                pLayerInform.m_iTowerNo = CyriLin.StringToInt(GetValue(i, 10));
                pLayerInform.m_iStdNo = CyriLin.StringToInt(GetValue(i, 11));
                pLayerInform.m_sOldJianName = GetValue(i, 12);
                pLayerInformHead.AddLast(pLayerInform);
            }
            // A layer count that differs from the global state's resets the Wind settings: a Wind
            // object is ensured and reloaded from the stored schema data, or replaced by a new
            // CWind if the reload fails; then Ndss is 1, Hf1 the new count minus one, Hf2 and Hf3
            // zero, the first eight entries of Sc2 and Sc3 zeroed, and the result is written back
            // with SetWindSchemaData.
            if (TGsGlobal.States.m_pLayerInformHead.Count != pLayerInformHead.Count)
            {   //新修改了楼层数据，需要同步修改风荷载信息
                if (TGsGlobal.States.m_cGeneralInform.Wind == null)
                {
                    TGsGlobal.States.m_cGeneralInform.Wind = new CWind();
                }
                if (!TGsGlobal.States.m_cGeneralInform.GetWindData(TGsGlobal.States.m_cGeneralInform.GetWindSchemaData()))
                {
                    TGsGlobal.States.m_cGeneralInform.Wind = new CWind();
                }

                {
                    TGsGlobal.States.m_cGeneralInform.Wind.Ndss = 1;
                    TGsGlobal.States.m_cGeneralInform.Wind.Hf1 = (short)(pLayerInformHead.Count - 1);
                    TGsGlobal.States.m_cGeneralInform.Wind.Hf2 = 0;
                    TGsGlobal.States.m_cGeneralInform.Wind.Hf3 = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        TGsGlobal.States.m_cGeneralInform.Wind.Sc2[i] = 0.0f;
                        TGsGlobal.States.m_cGeneralInform.Wind.Sc3[i] = 0.0f;
                    }
                    TGsGlobal.States.m_cGeneralInform.SetWindSchemaData();
                }

            }

            // The new list replaces the global layer data only after the Wind update; the dialog
            // then closes with OK.
            TGsGlobal.States.ModLayerInform(pLayerInformHead);
            DialogResult = DialogResult.OK;
            this.Close();


        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching the global state.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // Only marks the faulty cells; the returned result is not used here.
            CheckData();
        }

        /// <summary>
        /// Before a combo cell is used, its column's shared item list is rebuilt: column 2 from the
        /// current building layer names, column 12 from m_revelLevelNames. Row 0 and the trailing
        /// blank row return early and leave the lists as they were.
        /// </summary>
        private void dgViewLayerInform_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                if (e.RowIndex == 0 || e.RowIndex == dgViewLayerInform.RowCount - 1)
                    return;
                List<string> lNames = this.GetAllArchiLayerNamesInDgView();
                DataGridViewComboBoxColumn dgvc = this.dgViewLayerInform.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
                dgvc.Items.Clear();
                foreach (string str in lNames)
                {
                    dgvc.Items.Add(str);
                }
            }
            else if (e.ColumnIndex == 12)
            {
                if (e.RowIndex == 0 || e.RowIndex == dgViewLayerInform.RowCount - 1)
                    return;
                var dgvc = dgViewLayerInform.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
                if (dgvc == null)
                    return;
                dgvc.Items.Clear();
                foreach (var revitName in this.m_revelLevelNames)
                {
                    dgvc.Items.Add(revitName);
                }
            }
        }

        /// <summary>
        /// Wired in the designer; takes no action.
        /// </summary>
        private void dgViewLayerInform_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reacts to single edits only, since bulk operations detach it. A change in column 2 or 3
        /// can alter any row's absolute height, so all heights are recomputed; column 1 returns
        /// without recomputing, and writes to column 4 pass through every branch, which lets
        /// UpdateHeight0 set them without recursion.
        /// </summary>
        private void dgViewLayerInform_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex < 0)
                return;
            if (e.ColumnIndex == 1 && dgViewLayerInform.Rows[e.RowIndex].Cells.Count >= 3)							//更新了建筑层名
            {
                return;
            }
            if (e.ColumnIndex == 2 && dgViewLayerInform.Rows[e.RowIndex].Cells.Count >= 4)	//更新了下层建筑层名
            {
                //更新当前层高
                UpdateHeight0();
                return;
            }
            if (e.ColumnIndex == 3 && dgViewLayerInform.Rows[e.RowIndex].Cells.Count >= 4)	//更新了相对下层高度
            {
                //更新当前层高
                UpdateHeight0();
                return;
            }
        }

        private void ToolStripMenuItemCutRow_Click(object sender, EventArgs e)
        {
            CutRow();
        }

        private void ToolStripMenuItemCopyRow_Click(object sender, EventArgs e)
        {
            CopyRow();
        }

        private void ToolStripMenuItemPasteRow_Click(object sender, EventArgs e)
        {
            PasteAndInsertRow();
        }

        private void ToolStripMenuItemInsertRow_Click(object sender, EventArgs e)
        {
            this.InsertRow();
        }

        private void ToolStripMenuItemDeleteRow_Click(object sender, EventArgs e)
        {
            this.DeleteRow();
        }

        /// <summary>
        /// Odd counts rows from one: rows 0, 2, 4 and so on get the first clipboard line, the blank
        /// row excluded; PasteARow reads the clipboard again for each row.
        /// </summary>
        private void ToolStripMenuItemPasteOddRow_Click(object sender, EventArgs e)
        {
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            for (int i = 0; i < rowCount; i += 2)
            {
                PasteARow(i);
            }
        }

        /// <summary>
        /// Rows 1, 3, 5 and so on, the even rows when counted from one.
        /// </summary>
        private void ToolStripMenuItemPasteEvenRow_Click(object sender, EventArgs e)
        {
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            for (int i = 1; i < rowCount; i += 2)
            {
                PasteARow(i);
            }
        }
        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            CutData();
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            PasteData();
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        /// <summary>
        /// Writes one typed value into every selected data cell, whatever its column, skipping the
        /// blank row; column 0 is then renumbered, so a value written there does not last, and
        /// heights are recomputed once.
        /// </summary>
        private void ToolStripMenuItemModify_Click(object sender, EventArgs e)
        {
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要修改的数据");
                return;
            }
            FormInputAString dlg = new FormInputAString("修改数据", "", null);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string val = dlg.Value;
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            foreach (DataGridViewCell dgvc in this.dgViewLayerInform.SelectedCells)
            {
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;
                dgvc.Value = val;
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        /// <summary>
        /// Numbers the selected cells one after another from the typed start value, in row order
        /// and within a row in column order, whatever order SelectedCells returns them in; columns
        /// 1 and 2 are never changed.
        /// </summary>
        private void ToolStripMenuItemModifyInc_Click(object sender, EventArgs e)
        {
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要修改的数据");
                return;
            }
            FormInputAString dlg = new FormInputAString("递增修改数据", "1", null);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int iNo = CyriLin.StringToInt(dlg.Value);
            // Dictionaries keyed by row and then column sort the selection and drop repeated
            // cells.
            SortedDictionary<int, SortedDictionary<int, DataGridViewCell>> jLayerCell = new SortedDictionary<int, SortedDictionary<int, DataGridViewCell>>();
            foreach (DataGridViewCell dgvc in this.dgViewLayerInform.SelectedCells)
            {
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;

                SortedDictionary<int, DataGridViewCell> jRowCell = null;
                if (jLayerCell.ContainsKey(dgvc.RowIndex))
                {
                    jRowCell = jLayerCell[dgvc.RowIndex];
                }
                else
                {
                    jRowCell = new SortedDictionary<int, DataGridViewCell>();
                    jLayerCell.Add(dgvc.RowIndex, jRowCell);
                }
                if (!jRowCell.ContainsKey(dgvc.ColumnIndex))
                {
                    jRowCell.Add(dgvc.ColumnIndex, dgvc);
                }
            }
            //排序
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            foreach (KeyValuePair<int, SortedDictionary<int, DataGridViewCell>> pair1 in jLayerCell)
            {
                foreach (KeyValuePair<int, DataGridViewCell> pair2 in pair1.Value)
                {
                    if (pair2.Value.ColumnIndex == 1 || pair2.Value.ColumnIndex == 2)
                    {
                        continue;
                    }
                    // Starting at 1 with rows 0 and 1 selected in columns 10 and 11: (0,10) gets
                    // 1, (0,11) 2, (1,10) 3 and (1,11) 4.
                    pair2.Value.Value = (iNo++).ToString();
                }
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        /// <summary>
        /// Writes the value only into selected cells whose one-based row number is odd, that is
        /// grid rows 0, 2, 4 and so on.
        /// </summary>
        private void ToolStripMenuItemModifyOdd_Click(object sender, EventArgs e)
        {
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要修改的数据");
                return;
            }
            FormInputAString dlg = new FormInputAString("修改奇数行数据", "", null);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string val = dlg.Value;
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            foreach (DataGridViewCell dgvc in this.dgViewLayerInform.SelectedCells)
            {
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;
                if ((dgvc.RowIndex + 1) % 2 == 0)
                    continue;
                dgvc.Value = val;
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        /// <summary>
        /// Writes only into rows 1, 3, 5 and so on, the even rows when counted from one.
        /// </summary>
        private void ToolStripMenuItemModifyEven_Click(object sender, EventArgs e)
        {
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要修改的数据");
                return;
            }
            FormInputAString dlg = new FormInputAString("修改偶数行数据", "", null);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string val = dlg.Value;
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            foreach (DataGridViewCell dgvc in this.dgViewLayerInform.SelectedCells)
            {
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;
                if ((dgvc.RowIndex + 1) % 2 != 0)
                    continue;
                dgvc.Value = val;
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;

        }

        /// <summary>
        /// Continues the number found in the first selected name down the selected span of either
        /// column 1 or column 2, never both.
        /// </summary>
        private void ToolStripMenuItemModifyJianName_Click(object sender, EventArgs e)
        {
            var jLayerCell = new SortedDictionary<int, SortedDictionary<int, DataGridViewCell>>();
            foreach (DataGridViewCell dgvc in this.dgViewLayerInform.SelectedCells)
            {
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;
                SortedDictionary<int, DataGridViewCell> jRowCell = null;
                if (jLayerCell.ContainsKey(dgvc.RowIndex))
                {
                    jRowCell = jLayerCell[dgvc.RowIndex];
                }
                else
                {
                    jRowCell = new SortedDictionary<int, DataGridViewCell>();
                    jLayerCell.Add(dgvc.RowIndex, jRowCell);
                }
                if (!jRowCell.ContainsKey(dgvc.ColumnIndex))
                {
                    jRowCell.Add(dgvc.ColumnIndex, dgvc);
                }
            }
            bool bJian = false;
            bool bDownJian = false;
            //检查要修改的项
            foreach (KeyValuePair<int, SortedDictionary<int, DataGridViewCell>> pair1 in jLayerCell)
            {
                foreach (KeyValuePair<int, DataGridViewCell> pair2 in pair1.Value)
                {
                    if (pair2.Value.ColumnIndex == 1)
                    {
                        bJian = true;
                    }
                    else if (pair2.Value.ColumnIndex == 2)
                    {
                        bDownJian = true;
                    }
                }
            }
            // A selection spanning both name columns is refused with a message; one touching
            // neither does nothing.
            if (bJian && bDownJian)
            {
                MessageBox.Show("不能同时选择建筑层名或下层建筑层名列");
                return;
            }
            if (!bJian && !bDownJian)
            {
                return;
            }
            // Lowest and highest selected row in the chosen column; every row between them is
            // renamed, unselected rows inside the span included.
            int iJianBegin = -1;
            int iJianEnd = -1;
            int iDownJianBegin = -1;
            int iDownJianEnd = -1;
            bool bJianBegin = true;
            bool bDownJianBegin = true;
            //根据选中项取得要修改的范围
            foreach (KeyValuePair<int, SortedDictionary<int, DataGridViewCell>> pair1 in jLayerCell)
            {
                foreach (KeyValuePair<int, DataGridViewCell> pair2 in pair1.Value)
                {
                    if (pair2.Value.ColumnIndex == 1)
                    {
                        if (bJianBegin)
                        {
                            iJianBegin = iJianEnd = pair2.Value.RowIndex;
                            bJianBegin = false;
                        }
                        else
                        {
                            if (iJianBegin > pair2.Value.RowIndex)
                            {
                                iJianBegin = pair2.Value.RowIndex;
                            }
                            if (iJianEnd < pair2.Value.RowIndex)
                            {
                                iJianEnd = pair2.Value.RowIndex;
                            }
                        }
                    }
                    else if (pair2.Value.ColumnIndex == 2)
                    {
                        if (bDownJianBegin)
                        {
                            iDownJianBegin = iDownJianEnd = pair2.Value.RowIndex;
                            bDownJianBegin = false;
                        }
                        else
                        {
                            if (iDownJianBegin > pair2.Value.RowIndex)
                            {
                                iDownJianBegin = pair2.Value.RowIndex;
                            }
                            if (iDownJianEnd < pair2.Value.RowIndex)
                            {
                                iDownJianEnd = pair2.Value.RowIndex;
                            }
                        }
                    }
                }
            }
            //修改数据
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            if (bJian)
            {
                if (iJianBegin >= 0 && iJianEnd >= 0)
                {
                    // The first row keeps its name and supplies prefix, number and suffix; row j
                    // gets the number plus j - begin. Example: begin row 2 named "建筑 3 层" gives
                    // rows 3 to 5 "建筑 4 层", "建筑 5 层", "建筑 6 层". A name without a number gives type
                    // -1 and empty parts, so the following rows become empty.
                    string sName = GetCell(iJianBegin, 1).Value.ToString();
                    int iJianNoType;
                    string sPrefix;
                    string sProfix;
                    int iJianFirstNumber = GetJianNoFromJianName(sName, out iJianNoType, out sPrefix, out sProfix);
                    for (int j = iJianBegin + 1; j <= iJianEnd; j++)
                    {
                        string sJianName = MakeJianName(iJianNoType, iJianFirstNumber + j - iJianBegin, sPrefix, sProfix);
                        GetCell(j, 1).Value = sJianName;
                    }
                }
            }
            if (bDownJian)
            {
                if (iDownJianBegin >= 0 && iDownJianEnd >= 0)
                {
                    // Same numbering scheme applied to below names in column 2.
                    string sName = GetCell(iDownJianBegin, 2).Value.ToString();
                    int iDownJianNoType;
                    string sPrefix;
                    string sProfix;
                    int iDownJianFirstNumber = GetJianNoFromJianName(sName, out iDownJianNoType, out sPrefix, out sProfix);
                    for (int j = iDownJianBegin + 1; j <= iDownJianEnd; j++)
                    {
                        string sDownJianName = MakeJianName(iDownJianNoType, iDownJianFirstNumber + j - iDownJianBegin, sPrefix, sProfix);
                        GetCell(j, 2).Value = sDownJianName;
                    }
                }
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        /// <summary>
        /// Only the right button opens a menu; other buttons keep the grid's normal behaviour.
        /// </summary>
        private void dgViewLayerInform_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                dgViewLayerInform_RightMouseUp(sender, e);
            }
        }
        //鼠标右键按下松开事件响应函数
        private void dgViewLayerInform_RightMouseUp(object sender, MouseEventArgs e)
        {
            // Hit-tests the release point and ignores points outside any row. ColumnIndex -1 is
            // the row header and opens the row menu, any cell opens the cell menu; the point is
            // converted from grid to form coordinates because the menu is shown relative to the
            // form.
            DataGridView.HitTestInfo hti = this.dgViewLayerInform.HitTest(e.X, e.Y);
            if (hti.RowIndex < 0 || hti.RowIndex >= this.dgViewLayerInform.RowCount)
                return;
            if (hti.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                return;
            // Remembered for PasteAndInsertRow, which uses this row when no whole row is selected.
            m_rowIndexOfContextMenu = hti.RowIndex;
            m_columnIndexOfContextMenu = hti.ColumnIndex;
            Point p = ((Control)(sender)).PointToScreen(e.Location);
            p = this.PointToClient(p);
            if (m_columnIndexOfContextMenu < 0)
            {
                contextMenuStripRow.Show(this, p);
            }
            else
            {
                contextMenuStripCell.Show(this, p);
            }
        }
        //dataGridView键盘按下事件响应函数
        private void dgViewLayerInform_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C, V, X and D act on the cell under the mouse pointer, not the current cell. A
            // column index of 0 or less, the row header or the structure-number column, chooses
            // the row operation; any other column chooses the cell operation.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.C)						//Ctrl+C键，复制
                {
                    Point p = ((Control)(sender)).PointToClient(System.Windows.Forms.Control.MousePosition);
                    DataGridView.HitTestInfo hti = this.dgViewLayerInform.HitTest(p.X, p.Y);
                    if (hti.RowIndex < 0 || hti.RowIndex >= this.dgViewLayerInform.RowCount)
                        return;
                    if (hti.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                        return;
                    m_rowIndexOfContextMenu = hti.RowIndex;
                    m_columnIndexOfContextMenu = hti.ColumnIndex;
                    if (m_columnIndexOfContextMenu <= 0)
                    {
                        CopyRow();
                    }
                    else
                    {
                        CopyData();
                    }
                    // Marking the key handled keeps the grid from processing the same shortcut
                    // itself.
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.V)						//Ctrl+V键，粘贴
                {
                    Point p = ((Control)(sender)).PointToClient(System.Windows.Forms.Control.MousePosition);
                    DataGridView.HitTestInfo hti = this.dgViewLayerInform.HitTest(p.X, p.Y);
                    if (hti.RowIndex < 0 || hti.RowIndex >= this.dgViewLayerInform.RowCount)
                        return;
                    if (hti.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                        return;
                    m_rowIndexOfContextMenu = hti.RowIndex;
                    m_columnIndexOfContextMenu = hti.ColumnIndex;
                    if (m_columnIndexOfContextMenu <= 0)
                    {
                        PasteAndInsertRow();
                    }
                    else
                    {
                        PasteData();
                    }
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.X)						//Ctrl+X键，剪切
                {
                    Point p = ((Control)(sender)).PointToClient(System.Windows.Forms.Control.MousePosition);
                    DataGridView.HitTestInfo hti = this.dgViewLayerInform.HitTest(p.X, p.Y);
                    if (hti.RowIndex < 0 || hti.RowIndex >= this.dgViewLayerInform.RowCount)
                        return;
                    if (hti.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                        return;
                    m_rowIndexOfContextMenu = hti.RowIndex;
                    m_columnIndexOfContextMenu = hti.ColumnIndex;
                    if (m_columnIndexOfContextMenu <= 0)
                    {
                        CutRow();
                    }
                    else
                    {
                        CutData();
                    }
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.D)						//Ctrl+D键，删除
                {
                    Point p = ((Control)(sender)).PointToClient(System.Windows.Forms.Control.MousePosition);
                    DataGridView.HitTestInfo hti = this.dgViewLayerInform.HitTest(p.X, p.Y);
                    if (hti.RowIndex < 0 || hti.RowIndex >= this.dgViewLayerInform.RowCount)
                        return;
                    if (hti.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                        return;
                    m_rowIndexOfContextMenu = hti.RowIndex;
                    m_columnIndexOfContextMenu = hti.ColumnIndex;
                    if (m_columnIndexOfContextMenu <= 0)
                    {
                        DeleteRow();
                    }
                    else
                    {
                        DeleteData();
                    }
                    e.Handled = true;
                    return;
                }
            }
        }
        //将选中数据剪切
        private void CutData()
        {
            // Copies the selection to the clipboard and then blanks it, so a cell cut leaves the
            // rows in place and only clears values.
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要剪切的数据");
                return;
            }
            CopyData();
            DeleteData();
        }
        //将选中数据拷贝
        private void CopyData()
        {
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要复制的数据");
                return;
            }
            // GetClipboardContent follows the grid's ClipboardCopyMode, EnableWithoutHeaderText,
            // so the text holds cell values separated by tabs, one line per row, without header
            // text; the paste methods split on the same separators.
            Clipboard.SetDataObject(this.dgViewLayerInform.GetClipboardContent());
        }

        //将拷贝的数据粘贴
        private void PasteData()
        {
            // Pastes tab-separated text starting at the current cell: each line fills one row from
            // the current column rightward until the row or the line runs out. Example: "30\t25"
            // pasted at row 1, column 5 sets columns 5 and 6 of row 1 to 30 and 25.
            if (this.dgViewLayerInform.CurrentCell == null)
            {
                return;
            }
            string str = Clipboard.GetText();
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            string[] lines = str.Split(new char[] { '\r' });
            bool bVLast = false;

            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            int rowIndex = this.dgViewLayerInform.CurrentCell.RowIndex;					//当前选中单元格的所在行
            foreach (string linestr in lines)
            {
                //避免出现空行
                if (bVLast)
                {
                    bVLast = false;
                    continue;
                }
                string[] fields = linestr.Split(new char[] { '\t' });
                List<string> lNames = this.GetAllArchiLayerNamesInDgView();
                int colIndex = this.dgViewLayerInform.CurrentCell.ColumnIndex;			//当前选中单元格的所在列
                DataGridViewRow row = this.dgViewLayerInform.Rows[rowIndex];			//当前行
                for (int iCol = colIndex,iCell=0; iCol < row.Cells.Count && iCell<fields.Length; iCol++, iCell++) 
                {
                    // A combo cell's item list is refreshed before its value is set, so a pasted
                    // name or level can match an entry.
                    if (iCol == 2)
                    {
                        DataGridViewComboBoxCell chkCell = row.Cells[iCol] as DataGridViewComboBoxCell;
                        chkCell.Items.Clear();
                        foreach (string str1 in lNames)
                        {
                            chkCell.Items.Add(str1);
                        }
                    }
                    else if (iCol == 12)
                    {
                        var chkCell = row.Cells[iCol] as DataGridViewComboBoxCell;
                        if (chkCell == null) continue;
                        chkCell.Items.Clear();
                        foreach (var levelName in this.m_revelLevelNames)
                        {
                            chkCell.Items.Add(levelName);
                        }
                    }
                    row.Cells[iCol].Value = fields[iCell];
                }
                rowIndex++;
                // The next row would be the blank row, which this paste never writes, so further
                // clipboard lines are dropped.
                if (rowIndex >= this.dgViewLayerInform.RowCount - 1)					//最后一行为空，不能编辑
                {
                    break;
                }
            }
            //重新更新结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;

        }
        //删除选中部位
        private void DeleteData()
        {
            //判断是否有选中的数据
            if (this.dgViewLayerInform.SelectedCells.Count == 0)
            {
                MessageBox.Show("请先选中要删除的数据");
                return;
            }
            // Blanks each selected data cell, skipping the blank row; for combo cells in columns 2
            // and 12 the item list is emptied before the value is set to "".
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            for (int i = 0; i < this.dgViewLayerInform.SelectedCells.Count; i++)
            {
                DataGridViewCell dgvc = this.dgViewLayerInform.SelectedCells[i];
                if (dgvc.RowIndex < 0 || dgvc.RowIndex >= (this.dgViewLayerInform.RowCount - 1))  //最后一行为空
                    continue;
                if (dgvc.ColumnIndex < 0 || dgvc.ColumnIndex >= this.dgViewLayerInform.ColumnCount)
                    continue;
                //3：如果是下层建筑存名，下拉列表内容清除
                if (dgvc.ColumnIndex == 2)
                {
                    (dgvc as DataGridViewComboBoxCell).Items.Clear();
                }
                //3：如果是revit内建元素id，下拉列表内容清除
                else if (dgvc.ColumnIndex == 12)
                {
                    (dgvc as DataGridViewComboBoxCell).Items.Clear();
                }
                dgvc.Value = "";
            }
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        /// <summary>
        /// True only when every cell of the row is selected, as a click on the row header does; a
        /// row with no cells counts as not selected.
        /// </summary>
        private bool FullRowIsSelected(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= this.dgViewLayerInform.RowCount)
            {
                return false;
            }
            if (this.dgViewLayerInform.Rows[rowIndex].Cells.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < this.dgViewLayerInform.Rows[rowIndex].Cells.Count; i++)
            {
                if (!this.GetCell(rowIndex, i).Selected)
                {
                    return false;
                }
            }
            return true;
        }

        //得到已经选中的行的行号
        private List<int> SelectedRows()
        {
            // Ascending indices of the rows selected as a whole; partly selected rows are left
            // out, so row operations ignore ordinary cell selections, while the blank row can
            // appear in the list.
            List<int> lLayerRows = new List<int>();
            for (int i = 0; i < this.dgViewLayerInform.RowCount; i++)
            {
                if (FullRowIsSelected(i))
                {
                    lLayerRows.Add(i);
                }
            }
            return lLayerRows;
        }

        //是否是新增加的空行
        private bool IsBlankRow(int rowIndex)
        {
            // A row counts as blank when every cell is null or only whitespace; rowIndex must be
            // inside the grid.
            for (int i = 0; i < this.dgViewLayerInform.ColumnCount; i++)
            {
                DataGridViewCell dgvc = this.GetCell(rowIndex, i);
                if (dgvc.Value != null)
                {
                    if (dgvc.Value.ToString().Trim().Length > 0)
                        return false;
                }
            }
            return true;
        }
        //设置默认值
        private void SetDefaultRowData(int rowIndex)
        {
            // Values a new layer starts with when there is nothing to copy: relative height 3,
            // classes 25, 20, 20, 5 and 7.5, and standard number 1. Name, below name, structure
            // number, tower and level stay empty; btnTotalLayerNum_Click renumbers and sets tower
            // numbers afterwards.
            this.GetCell(rowIndex, 3).Value = "3";
            this.GetCell(rowIndex, 5).Value = "25";
            this.GetCell(rowIndex, 6).Value = "20";
            this.GetCell(rowIndex, 7).Value = "20";
            this.GetCell(rowIndex, 8).Value = "5";
            this.GetCell(rowIndex, 9).Value = "7.5";
            this.GetCell(rowIndex, 11).Value = "1";
            
        }


        //剪切行（所有列）
        private void CutRow()
        {
            //判断是否有选中的数据
            List<int> lists = this.SelectedRows();
            // Acts only on rows selected as a whole; the clipboard receives the selected cells
            // before any row is removed.
            if (lists.Count == 0)
            {
                MessageBox.Show("请先选中要剪切的行");
                return;
            }
            //将要复制的数据放到剪切板上
            Clipboard.SetDataObject(this.dgViewLayerInform.GetClipboardContent());
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            //后面的行移动到前面
            lists.Sort();
            // Indices are removed from highest to lowest so earlier removals do not shift later
            // targets, e.g. rows 1 and 3 go as 3 and then 1; the blank row stays even if selected.
            lists.Reverse();
            for (int i = 0; i < lists.Count; i++)
            {
                if (lists[i] != this.dgViewLayerInform.Rows.Count - 1)	//不能删除空行
                    this.dgViewLayerInform.Rows.RemoveAt(lists[i]);
            }
            //清除选择区域
            this.dgViewLayerInform.ClearSelection();
            //重新设置结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        //拷贝行（所有列）
        private void CopyRow()
        {
            //判断是否有选中的数据
            List<int> lists = this.SelectedRows();
            // Copies only when whole rows are selected; the clipboard gets the full rows as
            // tab-separated lines.
            if (lists.Count == 0)
            {
                MessageBox.Show("请先选中要复制的行");
                return;
            }
            //将要复制的数据放到剪切板上
            Clipboard.SetDataObject(this.dgViewLayerInform.GetClipboardContent());
        }
        //在指定的行上面插入剪切板上的行
        private void PasteAndInsertRow()
        {
            // The insert position is the first whole selected row, otherwise the row stored by the
            // last right-click or shortcut; the stored row is reset to -1 either way, so a later
            // paste without a selection needs a new right-click or shortcut.
            List<int> lists = this.SelectedRows();
            int listSelectedRows = m_rowIndexOfContextMenu;
            if (lists.Count > 0)
            {
                listSelectedRows = lists[0];
            }
            m_rowIndexOfContextMenu = -1;
            if (listSelectedRows < 0)
            {
                MessageBox.Show("请先选中行作为粘贴行的位置");
                return;
            }
            string str = Clipboard.GetText();
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;

            string[] lines = str.Split(new char[] { '\r' });
            bool bVLast = false;
            foreach (string linestr in lines)
            {
                //避免出现空行
                if (bVLast)
                {
                    bVLast = false;
                    continue;
                }
                string[] fields = linestr.Split(new char[] { '\t' });
                // Only lines with at least as many fields as the grid has columns, such as whole
                // rows from CopyRow, are pasted; each is inserted at the position, which then
                // advances, so several lines keep their order above the original row.
                if (fields.Length >= this.dgViewLayerInform.ColumnCount)
                {
                    this.InsertABlankRow(listSelectedRows);
                    List<string> lNames = this.GetAllArchiLayerNamesInDgView();
                    DataGridViewRow row = this.dgViewLayerInform.Rows[listSelectedRows];
                    // Fills fields 0 to 11; the last column, the Revit level, keeps the blank
                    // template value.
                    for (int i = 0; i < row.Cells.Count - 1; i++)
                    {
                        if (i == 2)
                        {
                            DataGridViewComboBoxCell chkCell = row.Cells[i] as DataGridViewComboBoxCell;
                            chkCell.Items.Clear();
                            foreach (string str1 in lNames)
                            {
                                chkCell.Items.Add(str1);
                            }
                        }
                        else if (i == 12)
                        {
                            var chkCell = row.Cells[i] as DataGridViewComboBoxCell;
                            if (chkCell == null)
                                continue;
                            chkCell.Items.Clear();
                            foreach (var levelName in this.m_revelLevelNames)
                            {
                                chkCell.Items.Add(levelName);
                            }
                        }
                        row.Cells[i].Value = fields[i];

                    }
                    listSelectedRows++;
                }

            }
            //重新设置结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }
        //将复制的第一行内容粘贴到指定的行
        private void PasteARow(int rowIndex)
        {
            // Overwrites the data row at rowIndex with the first clipboard line when it has a full
            // set of fields, columns 0 to 11 only; rows out of range, the blank row included, are
            // ignored.
            int rowCount = this.dgViewLayerInform.RowCount - 1;
            if (rowIndex < 0 || rowIndex >= rowCount)
            {
                return;
            }
            string str = Clipboard.GetText();
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;

            string[] lines = str.Split(new char[] { '\r' });
            bool bVLast = false;
            foreach (string linestr in lines)
            {
                //避免出现空行
                if (bVLast)
                {
                    bVLast = false;
                    continue;
                }
                string[] fields = linestr.Split(new char[] { '\t' });
                if (fields.Length >= this.dgViewLayerInform.ColumnCount)
                {
                    List<string> lNames = this.GetAllArchiLayerNamesInDgView();
                    DataGridViewRow row = this.dgViewLayerInform.Rows[rowIndex];
                    for (int i = 0; i < row.Cells.Count - 1; i++)
                    {
                        if (i == 2)
                        {
                            DataGridViewComboBoxCell chkCell = row.Cells[i] as DataGridViewComboBoxCell;
                            chkCell.Items.Clear();
                            foreach (string str1 in lNames)
                            {
                                chkCell.Items.Add(str1);
                            }
                        }
                        else if (i == 12)
                        {
                            var chkCell = row.Cells[i] as DataGridViewComboBoxCell;
                            if (chkCell == null)
                                continue;
                            chkCell.Items.Clear();
                            foreach (var levelName in this.m_revelLevelNames)
                            {
                                chkCell.Items.Add(levelName);
                            }
                        }
                        row.Cells[i].Value = fields[i];

                    }
                    // Only the first line is used in either branch.
                    break;
                }
                else
                {
                    break;
                }

            }
            //重新设置结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        //插入空行
        private void InsertRow()
        {
            // Inserts a row above the first whole selected row and fills it with the values of the
            // row that was there, now one lower, rebuilding the combo lists first; renumbering
            // then shifts the structure numbers of the rows below. If the blank row is selected,
            // the inserted row is blank too.
            List<int> list = this.SelectedRows();
            if (list.Count == 0)
            {
                MessageBox.Show("请先选中行作为插入行的位置");
                return;
            }
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            int rowIndex = list[0];

            InsertABlankRow(rowIndex);                      //插入空行
            List<string> lNames = this.GetAllArchiLayerNamesInDgView();
            for (int i = 0; i < this.dgViewLayerInform.ColumnCount; i++)
            {
                if (i == 2)
                {
                    DataGridViewComboBoxCell chkCell = this.dgViewLayerInform.Rows[rowIndex].Cells[i] as DataGridViewComboBoxCell;
                    chkCell.Items.Clear();
                    foreach (string str in lNames)
                    {
                        chkCell.Items.Add(str);
                    }
                }
                else if (i == 12)
                {
                    var chkCell = this.dgViewLayerInform.Rows[rowIndex].Cells[i] as DataGridViewComboBoxCell;
                    if (chkCell == null)
                        continue;
                    chkCell.Items.Clear();
                    foreach (var levelName in this.m_revelLevelNames)
                    {
                        chkCell.Items.Add(levelName);
                    }
                }
                this.dgViewLayerInform.Rows[rowIndex].Cells[i].Value = this.dgViewLayerInform.Rows[rowIndex + 1].Cells[i].Value;
            }
            //重新设置结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }

        //删除行
        private void DeleteRow()
        {
            //判断是否有选中的数据
            List<int> lists = this.SelectedRows();
            // Removes every whole selected row except the blank row, from highest index to lowest,
            // then renumbers and recomputes heights; below names that pointed at a removed row
            // stay until CheckBelowLayerArchiName marks them.
            if (lists.Count == 0)
            {
                MessageBox.Show("请先选中要删除的行");
                return;
            }
            this.dgViewLayerInform.CellValueChanged -= dgViewLayerInform_CellValueChanged;
            //后面的行移动到前面
            lists.Sort();
            lists.Reverse();
            for (int i = 0; i < lists.Count; i++)
            {
                if (lists[i] != this.dgViewLayerInform.Rows.Count - 1)	//不能删除空行
                {
                    this.dgViewLayerInform.Rows.RemoveAt(lists[i]);
                }
            }
            //清除选择区域
            this.dgViewLayerInform.ClearSelection();
            //重新设置结构层号和总高度
            UpdateStructLayerNo();
            UpdateHeight0();
            this.dgViewLayerInform.CellValueChanged += dgViewLayerInform_CellValueChanged;
        }
        //编辑最后一行（空行）后自动增加新的空行
        private void dgViewLayerInform_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Once a value is committed in the blank row, that row becomes a data row, a new blank
            // row is appended and numbering and heights are refreshed; leaving the cell empty adds
            // nothing.
            if (e.RowIndex == this.dgViewLayerInform.RowCount - 1)
            {
                if (this.GetValue(e.RowIndex, e.ColumnIndex).Length > 0)
                {
                    AddABlankRow();
                    //重新设置结构层号和总高度
                    UpdateStructLayerNo();
                    UpdateHeight0();
                }
            }
        }

        //复制一行数据到另外一行
        private void CopyRowDataToAnotherRow(int srcRow, int destRow)
        {
            // Both rows must lie within the grid, the blank row allowed. Combo columns 2 and 12
            // receive the source's item list; every value is copied except column 12, which is
            // cleared so the copy does not repeat a Revit level that CheckRevitHeighName would
            // mark as duplicate.
            if (srcRow < 0 || srcRow > this.dgViewLayerInform.RowCount - 1)
                return;
            if (destRow < 0 || destRow > this.dgViewLayerInform.RowCount - 1)
                return;
            for (int i = 0; i < this.dgViewLayerInform.ColumnCount; i++)
            {
                DataGridViewCell dgvcSrc = this.GetCell(srcRow, i);					//源数据cell
                DataGridViewCell dgvcDest = this.GetCell(destRow, i);				//目的数据cell
                if (i == 2 || i == 12)
                {
                    DataGridViewComboBoxCell chkSrc = dgvcSrc as DataGridViewComboBoxCell;
                    DataGridViewComboBoxCell chkDest = dgvcDest as DataGridViewComboBoxCell;
                    chkDest.Items.Clear();
                    for (int j = 0; j < chkSrc.Items.Count; j++)
                    {
                        chkDest.Items.Add(chkSrc.Items[j]);
                    }
                }
                if (i != 12)
                    dgvcDest.Value = dgvcSrc.Value;
                else
                    dgvcDest.Value = "";
            }
        }

        /// <summary>
        /// Copies the typed base height into row 0, column 4, normalised to at most four decimals
        /// (e.g. "12.50" becomes "12.5"), and recomputes all heights from it; skipped while no data
        /// row exists.
        /// </summary>
        private void tbxJianHeight_TextChanged(object sender, EventArgs e)
        {
            //结构底必须是结构层
            if (this.dgViewLayerInform.RowCount <= 1)
                return;
            double fValue = CyriLin.StringToDouble(tbxJianHeight.Text.Trim());
            string textValue = string.Format("{0:0.####}", fValue);
            textValue = CyriLin.String.TrimEndDecimal0(textValue);
            this.dgViewLayerInform.Rows[0].Cells[4].Value = textValue;
            UpdateHeight0();

        }

        private void dgViewLayerInform_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Setting Cancel keeps the grid from showing its default error dialog, for example
            // when a combo cell holds a value that is not in its item list.
            e.Cancel = true;
        }
        #endregion

        /// <summary>
        /// Validator for the total-layer dialog: accepts integers from 1 to 999 after StringToInt;
        /// otherwise it sets ErrorInfo and returns false.
        /// </summary>
        class TotalLayerChecker : IADataChecker
        {
            public override bool Check(string sValue)
            {
                int iValue = CyriLin.StringToInt(sValue);
                if (iValue <= 0 || iValue >= 1000)
                {
                    this.ErrorInfo = "建筑总层数应在(0,1000]之间";
                    return false;
                }
                return true;
            }
        }
    }
}
