/*
 * Keeps a grid-backed table of wall section types in step with the active Revit document.
 * Initalize fills m_datas from basic wall types whose names start with GS, and the add, modify,
 * delete and clear commands change both the model and the list, then rebuild or patch the
 * DataGridView rows. Each entry holds the family name in Name, the wall type name in Value and a
 * 1-based Id that is renumbered after removals so it stays equal to row position plus one. Dialog
 * edits are committed in the shared transaction held by TGsGlobal.States under a per-command
 * label, and a transaction with the previous name is then reopened. DisplayRecord and
 * CancelDisplayRecord switch view overrides so walls of the selected type stand out, then restore
 * a remembered default override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Works on the inherited m_datas list, the m_curDataIndex selection and the m_dgView grid,
    /// using the base grid helpers FullFill, InsertToDataGrid, ModifyDataToDataGrid and
    /// SelectDgViewRow.
    /// </summary>
    public class WallSectionParameterTable : ParameterTable
    {
        public WallSectionParameterTable(EParameterTableType type, string defaultFamilyFilePath, string defaultFamilyDirectory, List<ParameterData> data, DataGridView dgView)
            : base(type, defaultFamilyFilePath, defaultFamilyDirectory, data, dgView)
        {
        }

        /// <summary>
        /// Groups the document's wall types by their family name parameter, sorts each group by
        /// type name and orders the groups with 基本墙 first, then keeps only that family's types
        /// whose names begin with GS in any letter case.
        /// </summary>
        public override void Initalize()
        {
            foreach (var type in TGsGlobal.GetCurDocWallTypes().GroupBy(_type => _type.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString()).ToDictionary(_type => _type.Key, _type => _type.ToList().OrderBy(a => a.Name).ToList()).OrderBy(p => p.Key, new WallCategoryOrderComparer()).ToDictionary(p => p.Key, o => o.Value))
            {
                if (type.Key != "基本墙")
                    continue;

                foreach (WallType instance in type.Value)
                {
                    // The length check keeps Substring from throwing on names shorter than two
                    // characters; for example a type named G is skipped, while gs-200 passes
                    // because the prefix is upper-cased before the comparison.
                    if (instance.Name.Length < 2 || instance.Name.Substring(0, 2).ToUpper() != "GS")
                        continue;

                    ParameterData data = new ParameterData();
                    data.Id = m_datas.Count + 1;
                    data.Name = type.Key;
                    data.Value = instance.Name;
                    data.LightDisplay = false;
                    m_datas.Add(data);
                }
            }

            // When no type matched, a default 基本墙 type is created so the table starts with one
            // row; if creation returns null the table stays empty.
            if (m_datas.Count == 0)
            {
                WallType wallType = TGsGlobal.CreateDefaultWallType("基本墙", null);
                if (wallType != null)
                {
                    ParameterData data = new ParameterData();
                    data.Id = m_datas.Count + 1;
                    data.Name = "基本墙";
                    data.Value = wallType.Name;
                    data.LightDisplay = false;
                    m_datas.Add(data);
                }
            }
        }

        /// <summary>
        /// Seeds the input dialog with the selected row's family and type when the selection index
        /// is valid, otherwise with nulls, and on OK appends the returned pair as the new last row,
        /// then shows and selects it. Returns false only when the dialog is cancelled.
        /// </summary>
        public override bool AddRecord()
        {
            string curFamilyName = null;
            string curFamilyTypeName = null;
            if (m_datas.Count != 0 && m_curDataIndex >= 0 && m_curDataIndex < m_datas.Count)
            {
                curFamilyName = m_datas[m_curDataIndex].Name;
                curFamilyTypeName = m_datas[m_curDataIndex].Value;
            }

            FormSectionInputOfWall frm = new FormSectionInputOfWall(this, curFamilyName, curFamilyTypeName, false);
            if (frm.ShowDialog() != DialogResult.OK)
                return false;

            ParameterData newData = new ParameterData();
            newData.Id = m_datas.Count + 1;
            newData.Name = frm.m_retSysFamilyName;
            newData.Value = frm.m_retWallTypeName;
            newData.LightDisplay = false;
            m_datas.Add(newData);
            int newIndex = m_datas.Count - 1;
            InsertToDataGrid(m_dgView, newIndex, newData);
            SelectDgViewRow(m_dgView, newIndex);
            m_dgView.Update();
            // Commits the work so far under the label 增加截面 and at once starts a transaction with
            // the old one's name, so an open transaction remains; if the restart does not report
            // Started, the shared reference is cleared and later commands skip this step.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curTransactionName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("增加截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(curTransactionName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// Falls back to AddRecord when there is no valid selection. After the dialog there are
        /// three outcomes: the pair is unchanged, the pair already exists in another row, or the
        /// pair is new to the table.
        /// </summary>
        public override bool ModifyRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return AddRecord();

            string curFamilyName = m_datas[m_curDataIndex].Name;
            string curFamilyTypeName = m_datas[m_curDataIndex].Value;

            FormSectionInputOfWall frm = new FormSectionInputOfWall(this, curFamilyName, curFamilyTypeName, true);
            if (frm.ShowDialog() != DialogResult.OK)
                return false;

            //未修改
            if (frm.m_retSysFamilyName == curFamilyName && frm.m_retWallTypeName == curFamilyTypeName)
            {
                // With nothing changed, the pending transaction is still committed and restarted
                // under 修改截面, as in the changed path.
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    string curTransactionName = TGsGlobal.States.m_ptransAction.GetName();
                    TGsGlobal.States.m_ptransAction.SetName("修改截面");
                    TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(curTransactionName, false) != TransactionStatus.Started)
                        TGsGlobal.States.m_ptransAction = null;
                }

                return true;
            }

            // A non-negative result means another row already holds the chosen family and type
            // pair.
            int findIndex = Find(frm.m_retSysFamilyName, frm.m_retWallTypeName);

            //修改后要修改的参数与列表中现有的参数相同
            if (findIndex >= 0)
            {
                // The old type is replaced by the chosen one through TGsGlobal and then deleted,
                // and the current row is dropped so the existing row stands for the chosen type.
                TGsGlobal.ReplaceWallType(curFamilyName, curFamilyTypeName, frm.m_retSysFamilyName, frm.m_retWallTypeName);
                TGsGlobal.DeleteWallType(curFamilyName, curFamilyTypeName);

                m_datas.RemoveAt(m_curDataIndex);

                // Removing the current row shifts later rows up by one; for example with the
                // current row at 2, a match at 5 becomes 4, while a match at 1 stays 1.
                if (findIndex > m_curDataIndex)
                {
                    findIndex -= 1;
                }

                // Ids are rewritten from 1 so they match row positions again after the removal.
                for (int i = 0; i < m_datas.Count; i++)
                {
                    m_datas[i].Id = i + 1;
                }
                FullFill(m_dgView);
                m_curDataIndex = findIndex;
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            else
            {
                // The chosen pair is new to the table, so the current row is rewritten in place
                // and only that grid row is updated instead of refilling the whole grid.
                TGsGlobal.ReplaceWallType(curFamilyName, curFamilyTypeName, frm.m_retSysFamilyName, frm.m_retWallTypeName);
                TGsGlobal.DeleteWallType(curFamilyName, curFamilyTypeName);

                m_datas[m_curDataIndex].Name = frm.m_retSysFamilyName;
                m_datas[m_curDataIndex].Value = frm.m_retWallTypeName;

                //修改列表的值
                ModifyDataToDataGrid(m_dgView, m_curDataIndex, m_datas[m_curDataIndex].Name, m_datas[m_curDataIndex].Value);
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }

            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curTransactionName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("修改截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(curTransactionName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// The dialog offers deleting only the wall instances or the instances together with the
        /// type; both remove the instances, but only the second removes the type and its row.
        /// Returns false for an invalid selection or a cancelled dialog.
        /// </summary>
        public override bool DeleteRecord()
        {
            //检测索引是否有效
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            FormDeleteRecord frm = new FormDeleteRecord("", "只删除墙", "同时删除墙和墙截面");
            if (frm.ShowDialog() != DialogResult.OK)
                return false;

            string family = m_datas[m_curDataIndex].Name;
            string familyType = m_datas[m_curDataIndex].Value;

            #region
            if (frm.m_bOnlyDeleteFamilyInstance)
            {
                TGsGlobal.DeleteAllGSWallInstances(family, familyType);
            }
            else
            {
                TGsGlobal.DeleteAllGSWallInstances(family, familyType);
                TGsGlobal.DeleteWallType(family, familyType);

                m_datas.RemoveAt(m_curDataIndex);

                // Selection keeps the same index, clamped to the new last row; for example
                // deleting row index 2 of three rows leaves two and selects index 1, and an
                // emptied table keeps index 0.
                int newSelectIndex = 0;
                if (m_datas.Count == 0)
                {
                    newSelectIndex = 0;
                }
                else
                {
                    newSelectIndex = m_curDataIndex;
                    if (m_curDataIndex >= m_datas.Count)
                    {
                        newSelectIndex = m_datas.Count - 1;
                    }
                }

                for (int i = 0; i < m_datas.Count; i++)
                {
                    m_datas[i].Id = i + 1;
                }
                FullFill(m_dgView);
                m_curDataIndex = newSelectIndex;
                SelectDgViewRow(m_dgView, m_curDataIndex);

                m_dgView.Update();
            }

            #endregion

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curTransactionName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("删除截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(curTransactionName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// After confirmation, each row's type is checked against every 基本墙 wall instance; types
        /// that no wall uses are deleted from the document, and only rows whose type is in use are
        /// kept, renumbered from 1. Rows whose type is not found or belongs to another family keep
        /// a false flag, so they leave the table without a document deletion.
        /// </summary>
        public override bool ClearNoUsedRecord()
        {
            if (m_datas.Count == 0)
                return false;

            if (MessageBox.Show("要清除掉表中所有没有使用的截面尺寸吗？", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;

            List<Wall> walls = TGsGlobal.GetAllWallInstances("基本墙");

            // One flag per row, parallel to m_datas by index and defaulting to unused, so rows can
            // be filtered after the document deletions.
            List<bool> lstIfUsed = new List<bool>();
            for (int i = 0; i < m_datas.Count; i++)
                lstIfUsed.Add(false);

            for (int i = 0; i < m_datas.Count; i++)
            {
                WallType type = GetWallType(i);
                if (type == null)
                    continue;

                if (type.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString() != "基本墙")
                    continue;

                //检测设置实例中是否使用某尺寸
                bool bIfUse = false;
                // Scans the walls for each row, stopping at the first wall whose type Id matches,
                // so the cost grows with rows times walls.
                foreach (Wall instance in walls)
                {
                    if (type.Id == instance.WallType.Id)
                    {
                        bIfUse = true;
                        break;
                    }
                }

                if (bIfUse)
                {
                    lstIfUsed[i] = true;
                }
                else
                {
                    TGsGlobal.GetDocument().Delete(type.Id);
                }

            }

            List<ParameterData> newXMLDatas = new List<ParameterData>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (lstIfUsed[i])
                {
                    newXMLDatas.Add(m_datas[i]);
                    // Id is set to the new list's count right after each add, so the kept rows get
                    // 1, 2, 3 in order.
                    newXMLDatas[newXMLDatas.Count - 1].Id = newXMLDatas.Count;
                }
            }
            m_datas = newXMLDatas;
            FullFill(m_dgView);
            // Selection resets to the first row; the grid row is selected only when at least one
            // row is left.
            m_curDataIndex = 0;
            if (m_datas.Count > 0)
                SelectDgViewRow(m_dgView, m_curDataIndex);
            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curTransactionName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("清除截面表中无用截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(curTransactionName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// Toggles highlighting for the selected row: its flag flips and every other row's flag is
        /// cleared, so at most one row is lit. When lit, walls of this type get
        /// TGsGlobal.LightDisplayColor and all other 基本墙 walls get the default; when unlit, all of
        /// them get the default. Returns false for an invalid selection or when there are no 基本墙
        /// walls, and true without changes when the type is not found.
        /// </summary>
        public override bool DisplayRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            WallType type = GetCurWallType();
            if (type != null)
            {
                List<Wall> instances = TGsGlobal.GetAllWallInstances("基本墙");
                if (instances.Count == 0)
                    return false;

                // The default override is read once from the first wall's overrides in the active
                // view, on the first call while it is still null, and reused for every later
                // restore.
                if (DefaultDisplayColor == null)
                    DefaultDisplayColor = TGsGlobal.GetDocument().ActiveView.GetElementOverrides(instances[0].Id);

                m_datas[m_curDataIndex].LightDisplay = !m_datas[m_curDataIndex].LightDisplay;
                for (int i = 0; i < m_datas.Count; i++)
                {
                    if (i == m_curDataIndex)
                        continue;

                    m_datas[i].LightDisplay = false;
                }

                Document document = TGsGlobal.GetDocument();
                // The flag from RestartTransaction is passed to the rollback and commit calls, and
                // the overrides are applied inside that transaction before the active view is
                // redrawn.
                bool ssucc = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    if (m_datas[m_curDataIndex].LightDisplay)
                    {
                        foreach (Wall instance in instances)
                        {
                            if (instance.WallType.Id == type.Id)
                            {
                                document.ActiveView.SetElementOverrides(instance.Id, TGsGlobal.LightDisplayColor);
                                continue;
                            }

                            document.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                        }
                    }
                    else
                    {
                        foreach (Wall instance in instances)
                        {
                            document.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                        }
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(ssucc);
                }
                TGsGlobal.CommitTransaction(ssucc);
                TGsGlobal.ActiveViewRedrawWindow();
            }

            return true;
        }

        /// <summary>
        /// Clears every row's highlight flag first, then resets all 基本墙 walls to the default
        /// override. Returns false when DisplayRecord never captured a default, leaving the flags
        /// cleared but the view unchanged.
        /// </summary>
        public override bool CancelDisplayRecord()
        {
            //检测索引是否有效
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            for (int i = 0; i < m_datas.Count; i++)
                m_datas[i].LightDisplay = false;

            WallType type = GetCurWallType();
            if (type != null)
            {
                List<Wall> instances = TGsGlobal.GetAllWallInstances("基本墙");
                if (instances.Count == 0)
                    return false;

                if (DefaultDisplayColor == null)
                    return false;

                Document document = TGsGlobal.GetDocument();
                bool ssucc = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    foreach (Wall instance in instances)
                    {
                        document.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(ssucc);
                }
                TGsGlobal.CommitTransaction(ssucc);
                TGsGlobal.ActiveViewRedrawWindow();
            }

            return true;
        }

        /// <summary>
        /// Orders family names with 基本墙 before every other name and the rest by string.Compare,
        /// which compares by the current culture; for example sorting B, 基本墙, A gives 基本墙, A, B.
        /// </summary>
        public class WallCategoryOrderComparer : IComparer<string>
        {
            public int Compare(string str1, string str2)
            {
                if (str1 == "基本墙" && str2 == "基本墙")
                    return 0;

                if (str1 == "基本墙")
                    return -1;

                if (str2 == "基本墙")
                    return 1;

                return string.Compare(str1, str2);
            }
        }
    }
}
