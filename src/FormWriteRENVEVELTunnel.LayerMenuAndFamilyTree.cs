/*
 * Handles the layer grid's right-click menu and builds the beam and column family tree. The menu
 * can flip the check mark on a span of rows or delete the selected rows, and each change is kept
 * in step with m_LayerInfos, whose order must match the grid rows. The tree has family nodes under
 * fixed "梁" and "柱" root nodes, and each family has its symbol nodes beneath it. A symbol is
 * coloured red when bHasTorneNoSectData finds no usable section data at the symbol's index. Before
 * a new node is selected, the grid's section data is written back for the symbol being left, and
 * that symbol's colour is refreshed.
 */
using Autodesk.Revit.DB;
using PrivoNiaTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        private void 范围选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvLayerInfo.SelectedRows.Count == 0)
            {
                MessageBox.Show("要先在表格左边的固定列中选中行");
                return;
            }
            // Only the lowest and highest selected indices are kept, so every row between them is
            // toggled, even rows that are not selected. For example, selecting rows 5 and 2 flips
            // rows 2, 3, 4 and 5.
            int iMinIndex = dgvLayerInfo.SelectedRows[0].Index;
            int iMaxIndex = dgvLayerInfo.SelectedRows[0].Index;
            for (int i = 1; i < dgvLayerInfo.SelectedRows.Count; i++)
            {
                if (iMinIndex > dgvLayerInfo.SelectedRows[i].Index)
                {
                    iMinIndex = dgvLayerInfo.SelectedRows[i].Index;
                }
                if (iMaxIndex < dgvLayerInfo.SelectedRows[i].Index)
                {
                    iMaxIndex = dgvLayerInfo.SelectedRows[i].Index;
                }
            }
            for (int j = iMinIndex; j <= iMaxIndex; j++)
            {
                // bool.Parse throws unless the cell text is "True" or "False", so every checkbox
                // cell in the span must hold a value.
                bool bChecked = !bool.Parse(dgvLayerInfo.Rows[j].Cells[0].Value.ToString());
                dgvLayerInfo.Rows[j].Cells[0].Value = bChecked;
                // The entry is copied, changed and stored back into the list. If LayerInfo is a
                // struct, changing the copy alone would leave the list unchanged.
                LayerInfo temp = m_LayerInfos[j];
                temp.bChecked = bChecked;
                m_LayerInfos[j] = temp;
                dgvLayerInfo.InvalidateCell(0, j);
            }
            //把焦点转移到其他控件
            this.btn_Cancel.Focus();
        }
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dgvLayerInfo.SelectedRows.Count == 0)
            {
                MessageBox.Show("要先在表格左边的固定列中选中行");
                return;
            }
            List<int> iRowIndexs = new List<int>();
            for (int j = 0; j < dgvLayerInfo.SelectedRows.Count; j++)
            {
                iRowIndexs.Add(dgvLayerInfo.SelectedRows[j].Index);
            }
            // The indices are sorted ascending because each removal shifts later entries down by
            // one. Subtracting i makes up for that shift. For example, selected rows 2, 5 and 7
            // remove list positions 2, 4 and 5.
            iRowIndexs.Sort();
            // SelectedRows.Count still equals the number of stored indices here, because only
            // m_LayerInfos shrinks inside this loop and the grid is left unchanged.
            for (int i = 0; i < dgvLayerInfo.SelectedRows.Count; i++)
            {
                m_LayerInfos.RemoveAt(iRowIndexs.ElementAt(i) - i);
            }
            ReflashData2();
            //把焦点转移到其他控件
            this.btn_Cancel.Focus();
        }
        /// <summary>
        /// 在表格中右键时弹出菜单
        /// </summary>
        private void dgvLayerInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //增加是否属于数据格内的判断
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                // A RowIndex of -1 means the column header, so the menu opens only over data rows.
                // It opens at the screen position of the cursor.
                this.contextMenuStrip_DbGrid.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        #region TreeView操作相关函数
        /// <summary>
        /// 添加族及族类型树形菜单节点，遍历添加，无结果返回false
        /// </summary>
        /// <returns>成功true失败false</returns>
        private bool AddFamilyTreeViewInfo()
        {
            #region 梁的操作
            // Find with false searches only the top-level nodes by key. ElementAt(0) throws if no
            // "梁" or "柱" root node exists.
            TreeNode[] tNBeamTypeNet = this.treeView1.Nodes.Find("梁", false);
            TreeNode tNBeam = tNBeamTypeNet.ElementAt(0);
            TreeNode[] tNColTypeNet = this.treeView1.Nodes.Find("柱", false);
            TreeNode tNCol = tNColTypeNet.ElementAt(0);
            this.m_tNBeamFamily = new TreeNode[this.m_BeamFamilysList.Count()];
            this.m_tNBeamFamilySymbols = new TreeNode[this.m_BeamFamilySymbolsList.Count()];

            for (int i = 0; i < this.m_BeamFamilysList.Count(); i++)
            {
                //遍历生成所有族
                this.m_tNBeamFamily[i] = new TreeNode();
                this.m_tNBeamFamily[i].Text = this.m_BeamFamilysList.ElementAt(i).Name;
                tNBeam.Nodes.Add(this.m_tNBeamFamily[i]);//添加至以梁为根的树形节点中
            }

            // Symbol nodes share index i with m_BeamFamilySymbolsList and m_BeamGsSectData, so
            // those must be parallel. When no family node has a matching name, the array slot
            // stays null and the symbol is not shown.
            for (int i = 0; i < this.m_BeamFamilySymbolsList.Count(); i++)
            {
                //遍历族类型结点
                TreeNode tempFamilySymbolName = this.GetTreeNodeBySymbolName(this.m_tNBeamFamily, this.m_BeamFamilySymbolsList[i].Family.Name.ToString());
                if (tempFamilySymbolName != null)
                {
                    this.m_tNBeamFamilySymbols[i] = new TreeNode();
                    this.m_tNBeamFamilySymbols[i].Text = this.m_BeamFamilySymbolsList.ElementAt(i).Name;
                    if (!this.bHasTorneNoSectData(i, 2))
                    {
                        this.m_tNBeamFamilySymbols[i].ForeColor = Color.Red;
                    }
                    tempFamilySymbolName.Nodes.Add(this.m_tNBeamFamilySymbols[i]);
                }

            }
            #endregion
            #region 柱的操作
            this.m_tNColFamily = new TreeNode[this.m_ColFamilysList.Count()];
            this.m_tNColFamilySymbols = new TreeNode[this.m_ColFamilySymbolsList.Count()];

            for (int i = 0; i < this.m_ColFamilysList.Count(); i++)
            {
                //遍历生成所有族
                this.m_tNColFamily[i] = new TreeNode();
                this.m_tNColFamily[i].Text = this.m_ColFamilysList.ElementAt(i).Name;
                tNCol.Nodes.Add(this.m_tNColFamily[i]);//添加至以柱为根的树形节点中
            }

            for (int i = 0; i < this.m_ColFamilySymbolsList.Count(); i++)
            {
                //遍历族类型结点
                TreeNode tempFamilySymbolName = this.GetTreeNodeBySymbolName(this.m_tNColFamily, this.m_ColFamilySymbolsList[i].Family.Name.ToString());
                if (tempFamilySymbolName != null)
                {
                    this.m_tNColFamilySymbols[i] = new TreeNode();
                    this.m_tNColFamilySymbols[i].Text = this.m_ColFamilySymbolsList.ElementAt(i).Name;
                    // 1 selects column section data, 2 beam section data, the same codes
                    // bHasTorneNoSectData expects.
                    if (!this.bHasTorneNoSectData(i, 1))
                    {
                        this.m_tNColFamilySymbols[i].ForeColor = Color.Red;
                    }
                    tempFamilySymbolName.Nodes.Add(this.m_tNColFamilySymbols[i]);
                }
            }
            #endregion
            // The result is true in every case, even when the lists are empty.
            return true;
        }

        public TreeNode GetTreeNodeBySymbolName(TreeNode[] tNFamily, string familyName)
        {
            // The match is an exact, case-sensitive comparison of the node text. If two families
            // share a name, the first one wins, and null is returned when none matches.
            for (int i = 0; i < tNFamily.Count(); i++)
            {
                if (tNFamily[i].Text.Equals(familyName))
                {
                    return tNFamily[i];
                }
            }
            return null;
        }
        /// <summary>
        /// 判断数据库里是否有对应构件的数据有没有导入
        /// </summary>
        /// <param name="index">数组索引</param>
        /// <param name="iGJType">1为柱，2为梁</param>
        /// <returns></returns>
        private bool bHasTorneNoSectData(int index, int iGJType)
        {
            if (iGJType == 1)
            {
                // && binds tighter than ||, so the result is false when all six dimensions are
                // zero, or when the section type is other whatever the sizes. For example, fB =
                // 300 with type other still gives false.
                if (this.m_ColGsSectData[index].fB == 0.0 &&
                    this.m_ColGsSectData[index].fH == 0.0 &&
                    this.m_ColGsSectData[index].fD == 0.0 &&
                    this.m_ColGsSectData[index].fF == 0.0 &&
                    this.m_ColGsSectData[index].fT == 0.0 &&
                    this.m_ColGsSectData[index].fU == 0.0 ||
                    this.m_ColGsSectData[index].chSectType == GsSectionType.other)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (iGJType == 2)
            {
                if (this.m_BeamGsSectData[index].fB == 0.0 &&
                    this.m_BeamGsSectData[index].fH == 0.0 &&
                    this.m_BeamGsSectData[index].fD == 0.0 &&
                    this.m_BeamGsSectData[index].fF == 0.0 &&
                    this.m_BeamGsSectData[index].fT == 0.0 &&
                    this.m_BeamGsSectData[index].fU == 0.0 ||
                    this.m_BeamGsSectData[index].chSectType == GsSectionType.other)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            // Any type code other than 1 or 2 counts as having data.
            return true;
        }

        /// <summary>
        /// 读取主树形菜单信息之前，写入本构件的截面和板厚数据
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // BeforeSelect fires before the selection moves, so SelectedNode is still the node
            // being left, not e.Node.
            TreeNode currNode = this.treeView1.SelectedNode;
            // Data is written back only for symbol nodes. Nothing is written when no node is
            // selected, when the node is a family node, or when it is one of the root nodes, which
            // have no parent.
            if (currNode == null || this.m_tNColFamily.Contains(currNode) || this.m_tNBeamFamily.Contains(currNode) || currNode.Parent == null)
            {
                return;
            }
            else
            {
                this.WriteDataGridSectDataToGSSectData();
            }
            // m_iCurentIndex and m_iGJType are read as they stand at this point, so they must
            // still describe the node being left for its colour to be right.
            if (this.bHasTorneNoSectData(m_iCurentIndex, m_iGJType))
            {
                currNode.ForeColor = Color.Black;
                return;
            }
            else
            {
                currNode.ForeColor = Color.Red;
            }
        }
        #endregion
    }
}
