/*
 * Keeps a table of column or beam section types in step with the Revit document's family symbols
 * and with a DataGridView. Initalize fills the shared m_datas list from the document's symbols.
 * The add, modify, delete and clear operations each show a dialog or prompt, change symbols and
 * instances through TGsGlobal, adjust row Ids, refresh the grid, and then commit the pending
 * transaction held in TGsGlobal.States under an operation name before reopening it under its old
 * name. Display and cancel-display switch view overrides that highlight instances of the selected
 * symbol, and they restore a default override remembered from the first instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// m_type selects both the Revit category, through GetBuiltInCategory, and whether the column
    /// or the beam set of default section data is used.
    /// </summary>
    public class SectionParameterTable : ParameterTable
    {

        public SectionParameterTable(EParameterTableType type, string defaultFamilyFilePath, string defaultFamilyDirectory, List<ParameterData> data, DataGridView dgView)
            : base(type, defaultFamilyFilePath, defaultFamilyDirectory, data, dgView)
        {
        }

        /// <summary>
        /// Appends to m_datas without clearing it, and each Id is the list count plus one, so rows
        /// are numbered 1, 2, 3... in the order they are added.
        /// </summary>
        public override void Initalize()
        {
            // ID 参数名 参数值 是否浅亮显示 (默认为  "否" )

            // ID 应为 1,2,3 依次为顺序号
            // 浅亮显示 是指当使用 “显示” 命令把此截面族类型对应的截面变为浅亮颜色以辨示，带此类截面的构件, 再使用 “取消显示” 命令取消颜色

            List<FamilySymbol> familySymbols
                = TGsGlobal.GetCurDocFamilySymbols(GetBuiltInCategory(m_type))
                .OrderBy(symbol => symbol.Name).ToList();

            bool isColumn = m_type == EParameterTableType.Column;
            // Default data entries are walked in their configured order, and the symbols inside
            // each entry in name order, so rows from default families come before all other rows.
            foreach (CDefaultSectionFamilyData data in TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultDatas(isColumn))
            {
                foreach (FamilySymbol symbol in familySymbols)
                {
                    // One family can match several symbols, and each match becomes its own row.
                    // The row is named by the default's m_simpleName, not by
                    // GetParameterNameFromFamilyName.
                    if (symbol.Family.Name == data.m_familyName)
                    {
                        ParameterData p = new ParameterData();
                        p.Id = m_datas.Count + 1;
                        p.Name = data.m_simpleName;
                        p.Value = symbol.Name;
                        p.LightDisplay = false;
                        m_datas.Add(p);
                    }
                }
            }

            // This second pass covers every symbol again; a symbol is added only when Find returns
            // a negative index for its name and symbol pair.
            foreach (FamilySymbol symbol in familySymbols)
            {
                string paramName = GetParameterNameFromFamilyName(symbol.Family.Name);
                if (Find(paramName, symbol.Name) < 0)
                {
                    ParameterData p = new ParameterData();
                    p.Id = m_datas.Count + 1;
                    p.Name = paramName;
                    p.Value = symbol.Name;
                    p.LightDisplay = false;
                    m_datas.Add(p);
                }
            }
        }

        /// <summary>
        /// 增加记录, 增加族类型, 同时复制族和族类型
        /// </summary>
        public override bool AddRecord()
        {
            bool isColumn = m_type == EParameterTableType.Column;

            string oldFamilyName;
            string oldFamilySymbolName;
            // With no valid selected row, the dialog receives null family and symbol names;
            // otherwise it gets the selected row's family, converted back from the row's parameter
            // name, together with its symbol name.
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                oldFamilyName = null;
                oldFamilySymbolName = null;
            }
            else
            {
                oldFamilyName = GetFamilyNameFromParameterName(m_datas[m_curDataIndex].Name);
                oldFamilySymbolName = m_datas[m_curDataIndex].Value;
            }
            FormSectionInput2 form = new FormSectionInput2(this, oldFamilyName, oldFamilySymbolName, isColumn, false);
            // On cancel, nothing is added and the transaction is left as it is.
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // 增加族类型, 族类型名为输入的截面名
            // 参数名为父族名
            // 参数值为截面名

            ParameterData p = new ParameterData();
            // The new row is appended at the end; for example, a table with 4 rows gets Id 5 at
            // list and grid index 4, which is then selected.
            p.Id = m_datas.Count + 1;
            p.Name = GetParameterNameFromFamilyName(form.m_retFamilyName);
            p.Value = form.m_retFamilySymbolName;
            p.LightDisplay = false;
            m_datas.Add(p);
            int curRowIndex = m_datas.Count - 1;
            InsertToDataGrid(m_dgView, curRowIndex, p);
            SelectDgViewRow(m_dgView, curRowIndex);
            m_dgView.Update();

            // Commits the work so far under an add-section name and starts a new transaction with
            // the previous name, so later edits still have one open. If the restart does not
            // report Started, the shared handle is set to null and later operations skip this
            // step.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string orignalName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("增加截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(orignalName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }

        /// <summary>
        /// 修改记录, 替换掉原来的族和族类型
        /// </summary>
        public override bool ModifyRecord()
        {
            // With no valid selection there is nothing to modify, so the call is passed on to
            // AddRecord and returns its result.
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return AddRecord();
            }
            bool isColumn = m_type == EParameterTableType.Column;
            BuiltInCategory builtInCategory = GetBuiltInCategory(m_type);

            string oldFamilyName = GetFamilyNameFromParameterName(m_datas[m_curDataIndex].Name);
            string oldFamilySymbolName = m_datas[m_curDataIndex].Value;
            FormSectionInput2 form = new FormSectionInput2(this, oldFamilyName, oldFamilySymbolName, isColumn, true);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // If the dialog returns the same family and symbol, no data changes, but the
            // transaction is still committed and restarted.
            if (form.m_retFamilyName == oldFamilyName && form.m_retFamilySymbolName == oldFamilySymbolName)
            {
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    string orignalName = TGsGlobal.States.m_ptransAction.GetName();
                    TGsGlobal.States.m_ptransAction.SetName("修改截面");
                    TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(orignalName, false) != TransactionStatus.Started)
                        TGsGlobal.States.m_ptransAction = null;
                }
                return true;
            }


            // Despite its name, this holds the row-name form of the chosen family, the same form
            // stored in each row's Name, so it can be matched with Find.
            string newFamilyName = GetParameterNameFromFamilyName(form.m_retFamilyName);
            int newRecordIndex = Find(newFamilyName, form.m_retFamilySymbolName);
            // The chosen type already has a row. Instances are moved onto it before the old symbol
            // is deleted, because deleting a Revit type also removes the instances that use it.
            if (newRecordIndex >= 0)
            {
                // 族和类型已经存在
                // 替换掉所有的族和族类型为存在的族和类型
                TGsGlobal.ReplaceFamilySymbol(builtInCategory, oldFamilyName, oldFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, oldFamilyName, oldFamilySymbolName);
                // 删除族记录, 如果新族有效, 那么更新新族
                m_datas.RemoveAt(m_curDataIndex);
                // Removing the current row shifts every later row up by one. For example, with
                // current index 2 and existing index 5, the existing row ends up at index 4; an
                // existing index of 1 stays 1.
                if (newRecordIndex > m_curDataIndex)
                {
                    newRecordIndex--;
                }
                // 重新排序
                for (int i = 0; i < m_datas.Count; i++)
                {
                    // Ids are rebuilt as index + 1 so they remain 1..Count after the removal.
                    m_datas[i].Id = i + 1;
                }
                // The grid is refilled completely, since row positions have changed.
                FullFill(m_dgView);
                m_curDataIndex = newRecordIndex;
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            else
            {
                // 族和类型不存在
                // 替换掉所有的族和族类型为新的族和类型
                TGsGlobal.ReplaceFamilySymbol(builtInCategory, oldFamilyName, oldFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, oldFamilyName, oldFamilySymbolName);
                // 修改族记录
                m_datas[m_curDataIndex].Name = newFamilyName;
                m_datas[m_curDataIndex].Value = form.m_retFamilySymbolName;
                // Only this grid row is updated, since no other row moved.
                ModifyDataToDataGrid(m_dgView, m_curDataIndex, m_datas[m_curDataIndex].Name, m_datas[m_curDataIndex].Value);
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string orignalName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("修改截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(orignalName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }

        /// <summary>
        /// 删除记录--删除族类型
        /// </summary>
        public override bool DeleteRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }
            FormDeleteRecord form;
            
            // The two option labels differ only in naming columns or beams.
            if (m_type == EParameterTableType.Column)
            {
                form = new FormDeleteRecord("","只删除柱","同时删除柱和柱截面");
            }
            else
            {
                form = new FormDeleteRecord("", "只删除梁", "同时删除梁和梁截面");
            }
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // 删除该族类型的所有构件
            // 如果不是只删除构件, 同时删除族类型及其记录
            BuiltInCategory builtInCategory = GetBuiltInCategory(m_type);
            string familyName = GetFamilyNameFromParameterName(m_datas[m_curDataIndex].Name);
            string familySymbolName = m_datas[m_curDataIndex].Value;
            // In this branch only the instances are removed; the symbol, its row and the grid stay
            // as they were.
            if (form.m_bOnlyDeleteFamilyInstance)
            {
                TGsGlobal.DeleteAllGSFamilyInstances(builtInCategory, familyName, familySymbolName);
            }
            else
            {
                // Instances are removed before the symbol, and then the row is dropped from the
                // table.
                TGsGlobal.DeleteAllGSFamilyInstances(builtInCategory, familyName, familySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, familyName, familySymbolName);

                m_datas.RemoveAt(m_curDataIndex);
                int newCurIndex;
                // Picks the row to select after removal. An empty table gives 0. Deleting index 4
                // of 5 rows leaves 4 rows, so the index is clamped to 3; any other index stays
                // where it was and now points at the following row.
                if (m_datas.Count == 0)
                {
                    newCurIndex = 0;
                }
                else
                {
                    newCurIndex = m_curDataIndex;
                    if (m_curDataIndex >= m_datas.Count)
                    {
                        newCurIndex = m_datas.Count - 1;
                    }
                }

                // 重新排序
                for (int i = 0; i < m_datas.Count; i++)
                {
                    m_datas[i].Id = i + 1;
                }
                FullFill(m_dgView);
                m_curDataIndex = newCurIndex;
                SelectDgViewRow(m_dgView, m_curDataIndex);
                m_dgView.Update();
            }

            // The transaction is committed in both branches, whether only instances or also the
            // symbol were deleted.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string orignalName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("删除截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(orignalName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }

        /// <summary>
        /// 清除所有没有使用的截面
        /// </summary>
        public override bool ClearNoUsedRecord()
        {
            if (m_datas.Count == 0)
            {
                return false;
            }
            if (MessageBox.Show("要清除掉表中所有没有使用的截面尺寸吗？", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return false;
            }
            // Instances are collected once, before any symbol is deleted, and are used to decide
            // which rows are in use.
            List<FamilyInstance> familyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
            // One flag per row, parallel to m_datas; a row survives only if its flag becomes true.
            List<bool> bAvailables = new List<bool>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                bAvailables.Add(false);
            }
            for (int i = 0; i < m_datas.Count; i++)
            {
                // A row whose symbol is not found keeps a false flag, so it is dropped from the
                // table even though nothing is deleted from the document.
                FamilySymbol symbol = GetFamilySymbol(i);
                if (symbol != null)
                {
                    bool bFind = false;
                    // A symbol counts as used when any instance of the category has the same
                    // symbol Id; the scan stops at the first match.
                    foreach (FamilyInstance inst in familyInstances)
                    {
                        if (symbol.Id == inst.Symbol.Id)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    if (bFind == true)
                    {
                        // 此类型可用，保留
                        bAvailables[i] = true;
                    }
                    else
                    {
                        // 此类型可删除
                        TGsGlobal.GetDocument().Delete(symbol.Id);
                    }
                }
            }
            // Kept rows are compacted and renumbered as they are copied; for example, flags [true,
            // false, true] keep rows 1 and 3 as Ids 1 and 2.
            List<ParameterData> newDatas = new List<ParameterData>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (bAvailables[i] == true)
                {
                    newDatas.Add(m_datas[i]);
                    newDatas[newDatas.Count - 1].Id = newDatas.Count;
                }
            }
            m_datas = newDatas;
            FullFill(m_dgView);
            // Selection returns to the first row, and a row is selected only if any remain.
            m_curDataIndex = 0;
            if (m_datas.Count > 0)
            {
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string orignalName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("清除截面表中无用截面");
                TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(orignalName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }


        /// <summary>
        /// 显示记录
        /// </summary>
        public override bool DisplayRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }

            // If the selected row's symbol is not found, nothing changes and the method still
            // returns true.
            FamilySymbol curSymbol = GetCurFamilySymbol();
            if (curSymbol != null)
            {
                // 找到所有族类型相同的截面, 改变对象的显示颜色，将其浅亮显示。

                List<FamilyInstance> allFamilyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
                // With no instances of this category, the method returns false before touching the
                // LightDisplay flags.
                if (allFamilyInstances.Count == 0)
                {
                    return false;
                }
                // The default override is taken once, from whichever instance comes first in the
                // list, and is reused afterwards, including by CancelDisplayRecord.
                if (DefaultDisplayColor == null)
                {
                    // 记住默认颜色
                    DefaultDisplayColor = TGsGlobal.GetDocument().ActiveView.GetElementOverrides(allFamilyInstances[0].Id);
                }
                

                // 切换当前记录的浅亮显示, 清除掉其他记录的LightDisplay
                m_datas[m_curDataIndex].LightDisplay = !m_datas[m_curDataIndex].LightDisplay;
                // For example, if row 2 is lit and row 4 is displayed, row 4 becomes lit and row 2
                // is cleared; displaying row 4 again turns it off, and every instance is reset.
                for (int i = 0; i < m_datas.Count; i++ )
                {
                    if (i != m_curDataIndex) {
                        m_datas[i].LightDisplay = false;
                    }
                }

                Document doc = TGsGlobal.GetDocument();

                // The returned status is passed to the rollback and commit calls below so that
                // they act on the transaction state that RestartTransaction set up.
                bool oldTransStatus = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    // When lit, instances of other symbols are also set to the default, which
                    // clears any highlight left from an earlier row.
                    if (m_datas[m_curDataIndex].LightDisplay)
                    {
                        // 查找所有类型相同的构件, 把他们设置成浅亮
                        foreach (FamilyInstance instance in allFamilyInstances)
                        {
                            // Instances are matched to the selected row by symbol Id, not by name.
                            if (instance.Symbol.Id == curSymbol.Id)
                            {
                                doc.ActiveView.SetElementOverrides(instance.Id, TGsGlobal.LightDisplayColor);
                            }
                            else
                            {
                                doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                            }
                        }
                    }
                    else
                    {
                        // 设置所有构件的颜色为默认颜色
                        foreach (FamilyInstance instance in allFamilyInstances)
                        {
                            doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                        }
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(oldTransStatus);
                }
                TGsGlobal.CommitTransaction(oldTransStatus);
                // Redraws the active view so the override changes show up.
                TGsGlobal.ActiveViewRedrawWindow();
            }
            return true;
        }

        /// <summary>
        /// 取消显示记录
        /// </summary>
        public override bool CancelDisplayRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }

            // 清除所有记录
            for (int i = 0; i < m_datas.Count; i++)
            {
                m_datas[i].LightDisplay = false;
            }

            FamilySymbol curSymbol = GetCurFamilySymbol();
            // Although all instances are reset, this happens only when the selected row's symbol
            // can be found.
            if (curSymbol != null)
            {
                // 恢复所有构件的默认显示颜色

                List<FamilyInstance> allFamilyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
                if (allFamilyInstances.Count == 0)
                {
                    return false;
                }
                // If no display has happened yet, there is no remembered default to restore, so
                // the method reports failure.
                if (DefaultDisplayColor == null)
                {
                    // 取消失败
                    return false;
                }

                Document doc = TGsGlobal.GetDocument();

                bool oldTransStatus = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    // 设置所有构件的颜色为默认颜色
                    foreach (FamilyInstance instance in allFamilyInstances)
                    {
                        // Every instance of the category gets the default override, whatever its
                        // symbol.
                        doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(oldTransStatus);
                }
                TGsGlobal.CommitTransaction(oldTransStatus);

                TGsGlobal.ActiveViewRedrawWindow();
            }
            return true;
        }
    }
}
