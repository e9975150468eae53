/*
 * Keeps a table of precast family types (composite slab, beam, wall or column, chosen by m_type),
 * held in m_datas and mirrored in a DataGridView. Initalize loads the matching types from the
 * model. The add, modify, delete and clear operations change the Revit model through TGsGlobal,
 * renumber the row Ids from 1 and refresh the grid. Each then commits the shared transaction
 * TGsGlobal.States.m_ptransAction under an action name and restarts it under its previous name.
 * DisplayRecord and CancelDisplayRecord colour the instances of the selected type in the active
 * view. Family names and the simple names shown in rows are translated through
 * DefaultPrecastParamFamilyDataMangager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public class PrecastParameterTable : ParameterTable
    {
        public PrecastParameterTable(EParameterTableType type, string defaultFamilyFilePath, string defaultFamilyDirectory, List<ParameterData> data, DataGridView dgView)
            : base(type, defaultFamilyFilePath, defaultFamilyDirectory, data, dgView)
        {
        }


        /// <summary>
        /// Adds a row for each matching type that is not already in the table; existing rows are
        /// kept. A new row gets Id = current count + 1, so the numbering continues after the
        /// existing rows.
        /// </summary>
        public override void Initalize()
        {
            // This keyword is also the fallback for any m_type outside the four branches below.
            string sFamilyNameContain = "GS-叠合底板";
            if (m_type == EParameterTableType.DBSlab)
            {
                sFamilyNameContain = "GS-叠合底板";
            }
            else if (m_type == EParameterTableType.PreBeam)
            {
                sFamilyNameContain = "GS-预制梁";
            }
            else if (m_type == EParameterTableType.PreWall)
            {
                sFamilyNameContain = "预制墙";
            }
            else if (m_type == EParameterTableType.PreCol)
            {
                sFamilyNameContain = "GS-预制柱";
            }

            // The search is in the generic model category for every table type; only the
            // family-name keyword differs.
            var fileamilySymbols = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbolContain(BuiltInCategory.OST_GenericModel, sFamilyNameContain);
            // Sorting by type name makes the new rows appear in alphabetical order.
            var orderAmilySymbols = fileamilySymbols.OrderBy(symbol => symbol.Name);

            foreach (FamilySymbol symbol in orderAmilySymbols.ToList<FamilySymbol>())
            {
                // Rows store the simple name in Name and the type name in Value. Find is given
                // that same pair, so a negative result means no row holds it yet.
                var sFamilyName = this.GetParameterNameFromFamilyName(symbol.Family.Name);
                int nIndex = Find(sFamilyName, symbol.Name);
                if (nIndex < 0)
                {
                    ParameterData data = new ParameterData();
                    data.Id = m_datas.Count + 1;
                    data.Name = sFamilyName;
                    data.Value = symbol.Name;
                    data.LightDisplay = false;
                    m_datas.Add(data);
                }
            }

        }
        /// <summary>
        /// Opens the input form in add mode. When a valid row is selected, the form is pre-filled
        /// with that row's stored Name, passed as-is without conversion, and its type name;
        /// otherwise both are null.
        /// </summary>
        public override bool AddRecord()
        {
            string sFamilyName = null, sFamilySymbolName = null;
            if (m_datas.Count != 0)
            {
                if (m_curDataIndex >= 0 && m_curDataIndex < m_datas.Count)
                {
                    int nIndex = m_curDataIndex;
                    sFamilyName = m_datas[nIndex].Name;
                    sFamilySymbolName = m_datas[nIndex].Value;
                }
            }
            FormPrecastInput form = new FormPrecastInput(this, sFamilyName, sFamilySymbolName, false);
            if (form.ShowDialog() != DialogResult.OK)
                return false;
            ParameterData data = new ParameterData();
            // The row is appended at the end. For example, with 3 rows the new Id is 4 and the
            // grid index is 3, which is then selected.
            data.Id = m_datas.Count + 1;
            data.Name = this.GetParameterNameFromFamilyName(form.m_retFamilyName);
            data.Value = form.m_retFamilySymbolName;
            data.LightDisplay = false;
            m_datas.Add(data);

            int nDataGridInterval = m_datas.Count - 1;
            InsertToDataGrid(m_dgView, nDataGridInterval, data);
            SelectDgViewRow(m_dgView, nDataGridInterval);
            m_dgView.Update();

            // Committing under the action name lets this step be undone on its own. The
            // transaction is then restarted under its saved name. If the restart fails, the field
            // is set to null, and later operations skip their commit.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string sNameST = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("增加装配式参数");
                TransactionStatus statusT = TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(sNameST) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// Without a valid selection, this falls back to adding a row. Otherwise the form opens in
        /// edit mode, pre-filled with the real family name converted back from the stored simple
        /// name.
        /// </summary>
        public override bool ModifyRecord()
        {
            if (m_datas.Count == 0)
                return AddRecord();
            if (m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return AddRecord();

            BuiltInCategory builtInCategory = GetBuiltInCategory(m_type);
            string sFamilyName = this.GetFamilyNameFromParameterName(m_datas[m_curDataIndex].Name);
            string sFamilySymbolName = m_datas[m_curDataIndex].Value;
            FormPrecastInput form = new FormPrecastInput(this, sFamilyName, sFamilySymbolName, true);

            if (form.ShowDialog() != DialogResult.OK)
                return false;

            // The family and type are unchanged, so no symbol is replaced or deleted.
            // ReplaceMoveablePrecast still runs with identical old and new names before the
            // commit.
            if (form.m_retFamilyName == sFamilyName && form.m_retFamilySymbolName == sFamilySymbolName)
            {
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.GraphGroup.ReplaceMoveablePrecast(builtInCategory, sFamilyName, sFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                    string nameT = TGsGlobal.States.m_ptransAction.GetName();
                    TGsGlobal.States.m_ptransAction.SetName("修改装配式参数");
                    TransactionStatus statusT = TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(nameT) != TransactionStatus.Started)
                        TGsGlobal.States.m_ptransAction = null;
                }
                return true;
            }
          
            // The chosen family is converted to its simple name so it can be matched against the
            // existing rows.
            string sSimpleName = this.GetParameterNameFromFamilyName(form.m_retFamilyName);
            int nIndex = this.Find(sSimpleName, form.m_retFamilySymbolName);
            // The target type already has a row. Instances are moved to it, the old symbol is
            // deleted, and the current row is removed, so the two rows merge into one.
            if (nIndex >= 0)
            {
                TGsGlobal.ReplaceFamilySymbol(builtInCategory, sFamilyName, sFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.States.GraphGroup.ReplaceMoveablePrecast(builtInCategory, sFamilyName, sFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, sFamilyName, sFamilySymbolName);

                m_datas.RemoveAt(m_curDataIndex);
                // Removing a row before the target shifts the target down. For example, with
                // current index 1 and target 3, the target is at 2 after RemoveAt(1).
                if (nIndex > m_curDataIndex)
                    nIndex--;
                // Ids are renumbered 1..n so they stay consecutive after the removal.
                for (int i = 0; i < m_datas.Count; i++)
                {
                    ParameterData data = m_datas[i];
                    data.Id = i + 1;
                    m_datas[i] = data;
                }
                this.FullFill(m_dgView);
                m_curDataIndex = nIndex;
                this.SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            else
            {
                // The target type has no row yet. The current row is renamed in place, keeping its
                // Id and position, and only that grid row is updated.
                TGsGlobal.ReplaceFamilySymbol(builtInCategory, sFamilyName, sFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.States.GraphGroup.ReplaceMoveablePrecast(builtInCategory, sFamilyName, sFamilySymbolName, form.m_retFamilyName, form.m_retFamilySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, sFamilyName, sFamilySymbolName);

                ParameterData data = m_datas[m_curDataIndex];
                data.Name = sSimpleName;
                data.Value = form.m_retFamilySymbolName;
                m_datas[m_curDataIndex] = data;
                this.ModifyDataToDataGrid(m_dgView, m_curDataIndex, data.Name, data.Value);
                this.SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string nameT = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("修改装配式参数");
                TransactionStatus statusT = TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(nameT) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }

        /// <summary>
        /// Asks through FormDeleteRecord whether to delete only the instances of the selected type,
        /// or also its symbol and its row. The transaction is committed in both cases.
        /// </summary>
        public override bool DeleteRecord()
        {
            if (m_datas.Count == 0)
                return false;
            if (m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;
            FormDeleteRecord form = new FormDeleteRecord(null,null,null);
            if (form.ShowDialog() != DialogResult.OK)
                return false;
            BuiltInCategory builtInCategory = GetBuiltInCategory(m_type);
            string sFamilyName = this.GetFamilyNameFromParameterName(m_datas[m_curDataIndex].Name);
            string sFamilySymbolName = m_datas[m_curDataIndex].Value;
            if (form.m_bOnlyDeleteFamilyInstance)
            {
                // Only the instances and moveable precast data are removed; the row and the symbol
                // stay, so the table and grid are untouched.
                TGsGlobal.DeleteAllGSFamilyInstances(builtInCategory, sFamilyName, sFamilySymbolName);
                TGsGlobal.States.GraphGroup.DelMoveablePrecastForSymbol(builtInCategory, sFamilySymbolName);
            }
            else
            {
                TGsGlobal.DeleteAllGSFamilyInstances(builtInCategory, sFamilyName, sFamilySymbolName);
                TGsGlobal.States.GraphGroup.DelMoveablePrecastForSymbol(builtInCategory, sFamilySymbolName);
                TGsGlobal.DeleteFamilySymbol(builtInCategory, sFamilyName, sFamilySymbolName);

                m_datas.RemoveAt(m_curDataIndex);

                // Picks the row to select after removal: the same index, which now holds the next
                // row, or the last row if the deleted one was last. For example, deleting index 4
                // of 5 rows selects index 3; an empty table uses 0.
                int nTagtIndex = 0;
                if (m_datas.Count == 0)
                    nTagtIndex = 0;
                else
                {
                    nTagtIndex = m_curDataIndex;
                    if (m_curDataIndex >= m_datas.Count)
                        nTagtIndex = m_datas.Count - 1;
                }
                for (int i = 0; i < m_datas.Count; i++)
                {
                    ParameterData data = m_datas[i];
                    data.Id = i + 1;
                    m_datas[i] = data;
                }
                this.FullFill(m_dgView);
                m_curDataIndex = nTagtIndex;
                this.SelectDgViewRow(m_dgView, m_curDataIndex);
                m_dgView.Update();
            }

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string nameT = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("删除装配式参数");
                TransactionStatus statusT = TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(nameT) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }
            return true;
        }

        /// <summary>
        /// After confirmation, deletes every type in the table that no instance of the category
        /// uses, and drops its row. A type counts as used if an instance's Symbol has its Id, or if
        /// the instance's first "构件名称" parameter text equals the type name.
        /// </summary>
        public override bool ClearNoUsedRecord()
        {
            if (m_datas.Count == 0)
                return false;
            if (MessageBox.Show("要清除掉表中所有没有使用的尺寸吗？", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;
            List<FamilyInstance> familyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
            // One flag per row, by the same index as m_datas. A row whose symbol lookup returns
            // null keeps false, so it is dropped without any deletion.
            List<bool> bFlagFamilySymbolUsed = new List<bool>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                bFlagFamilySymbolUsed.Add(false);
            }
            for (int i = 0; i < m_datas.Count; i++)
            {
                FamilySymbol symbol = this.GetFamilySymbol(i);
                if (symbol != null)
                {
                    bool bUsed = false;
                    foreach (FamilyInstance instance in familyInstances)
                    {
                        if (symbol.Id == instance.Symbol.Id)
                        {
                            bUsed = true;
                            break;
                        }
                        // The name test lets an instance count as using this type even when its
                        // Symbol is a different type.
                        IList<Parameter> buildingInstancename = instance.GetParameters("构件名称");
                        if (buildingInstancename.Count > 0)
                        {
                            var instancename = buildingInstancename[0].AsString();
                            if (instancename != null && instancename == symbol.Name)
                            {
                                bUsed = true;
                                break;
                            }

                        }
                       
                    }
                    if (bUsed)
                    {
                        bFlagFamilySymbolUsed[i] = true;
                    }
                    else
                    {
                        // The unused symbol is deleted inside the current transaction and
                        // committed with it further down.
                        TGsGlobal.GetDocument().Delete(symbol.Id);
                    }
                }
            }
            // Rebuilds the list from the flagged rows and renumbers them as they are kept. For
            // example, keeping rows 1 and 3 gives Ids 1 and 2.
            var datas = new List<ParameterData>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (bFlagFamilySymbolUsed[i] == true)
                {
                    datas.Add(m_datas[i]);
                    datas[datas.Count - 1].Id = datas.Count;
                }
            }
            m_datas = datas;
            this.FullFill(m_dgView);
            // The selection returns to the first row; a grid row is selected only if any rows
            // remain.
            m_curDataIndex = 0;
            if (m_datas.Count > 0)
                this.SelectDgViewRow(m_dgView, m_curDataIndex);
            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string nameT = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("清除参数表中无用参数");
                TransactionStatus statusT = TGsGlobal.States.m_ptransAction.Commit();
                if (TGsGlobal.States.Start(nameT) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        /// <summary>
        /// Toggles highlighting of the selected row's type and clears the flag on all other rows,
        /// so at most one row is highlighted. Returns false when the category has no instances.
        /// Returns true without any change when the row has no symbol.
        /// </summary>
        public override bool DisplayRecord()
        {
            if (m_datas.Count == 0)
                return false;
            if (m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;
            FamilySymbol symbol = this.GetCurFamilySymbol();
            if (symbol != null)
            {
                List<FamilyInstance> familyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
                if (familyInstances.Count == 0)
                    return false;
                // The first instance's current override in the active view is cached once, then
                // reused as the "normal" look when resetting instances.
                if (DefaultDisplayColor == null)
                    DefaultDisplayColor = TGsGlobal.GetDocument().ActiveView.GetElementOverrides(familyInstances[0].Id);
                
                    ParameterData data = m_datas[m_curDataIndex];
                    data.LightDisplay = !data.LightDisplay;
                    m_datas[m_curDataIndex] = data;
                    for (int i = 0; i < m_datas.Count; i++)
                    {
                        if (i != m_curDataIndex)
                        {
                            data = m_datas[i];
                            data.LightDisplay = false;
                            m_datas[i] = data;
                        }
                    }

                    Document doc = TGsGlobal.GetDocument();
                    // The flag returned here is passed to the matching rollback and commit calls
                    // below.
                    bool bFlag = TGsGlobal.RestartTransaction("改变颜色");

                    try
                    {
                        // With highlighting on, instances matching by type Id or "构件名称" text get
                        // LightDisplayColor and every other instance is reset. With it off, all
                        // instances are reset.
                        if (m_datas[m_curDataIndex].LightDisplay == true)
                        {
                            foreach (FamilyInstance instance in familyInstances)
                            {
                                bool bDisplay = false;
                                IList<Parameter> buildingInstancename = instance.GetParameters("构件名称");
                                if (buildingInstancename.Count > 0)
                                {
                                    var instancename = buildingInstancename[0].AsString();
                                    if (instancename != null && instancename == symbol.Name)
                                    {
                                        bDisplay = true;
                                    }

                                }
                               
                                if (bDisplay || instance.Symbol.Id == symbol.Id)
                                    doc.ActiveView.SetElementOverrides(instance.Id, TGsGlobal.LightDisplayColor);
                                else
                                    doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                            }
                        }
                        else
                        {
                            foreach (FamilyInstance instance in familyInstances)
                            {
                                doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        TGsGlobal.RollbackTransaction(bFlag);
                    }
                    TGsGlobal.CommitTransaction(bFlag);
                    TGsGlobal.ActiveViewRedrawWindow();        
            }
            return true;
        }

        /// <summary>
        /// Clears every row's highlight flag before any other check, so the flags are cleared even
        /// if the method then returns false. Restoring the colours requires DefaultDisplayColor to
        /// have been captured by an earlier DisplayRecord.
        /// </summary>
        public override bool CancelDisplayRecord()
        {
            if (m_datas.Count == 0)
                return false;
            if (m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;
            for (int i = 0; i < m_datas.Count; i++)
            {
                ParameterData data = m_datas[i];
                data.LightDisplay = false;
                m_datas[i] = data;
            }
            FamilySymbol symbol = this.GetCurFamilySymbol();
            if (symbol != null)
            {
                List<FamilyInstance> familyInstances = TGsGlobal.GetAllFamilyInstances(GetBuiltInCategory(m_type));
                if (familyInstances.Count == 0)
                    return false;
                if (DefaultDisplayColor == null)
                    return false;

                Document doc = TGsGlobal.GetDocument();
                bool bFlag = TGsGlobal.RestartTransaction("改变颜色");

                try
                {
                    foreach (FamilyInstance instance in familyInstances)
                    {
                        doc.ActiveView.SetElementOverrides(instance.Id, DefaultDisplayColor);
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(bFlag);
                }
                TGsGlobal.CommitTransaction(bFlag);
                TGsGlobal.ActiveViewRedrawWindow();
            }
            return true;
        }

        /// <summary>
        /// A null lookup result returns the input unchanged, so names without a mapping pass
        /// through as their own family name.
        /// </summary>
        internal override string GetFamilyNameFromParameterName(string parameterName)
        {
            string result = null;
            result = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultFamilyName(m_type, parameterName);
            if (result == null)
                return parameterName;
            return result;
        }

        /// <summary>
        /// Reverse mapping with the same fallback; an unmapped family name is used directly as the
        /// row's Name.
        /// </summary>
        internal override string GetParameterNameFromFamilyName(string sFamilyName)
        {
            string strResult = null;
            strResult = TGsGlobal.Application.DefaultPrecastParamFamilyDataMangager.GetDefaultSimpleName(m_type, sFamilyName);
            if (strResult == null)
                return sFamilyName;
            else
                return strResult;
        }
    }
}
