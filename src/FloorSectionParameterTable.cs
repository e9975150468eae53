/*
 * Builds and edits a table of floor section types for a DataGridView, listing only the types in
 * the "楼板" family whose names start with "GS". Initalize fills m_datas from the document's floor
 * types. The Add, Modify, Delete and ClearNoUsed actions each open a dialog, change both the
 * document's floor types and m_datas, then refresh the grid. After that, each action commits the
 * shared transaction in TGsGlobal.States under its own name and restarts it under the old name.
 * DisplayRecord and CancelDisplayRecord switch a per-row highlight flag and apply view overrides
 * to floor instances, keeping DefaultDisplayColor as the look to restore.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using GsNetControlLibrary;
using PrivoNiaTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public class FloorSectionParameterTable : ParameterTable
    {
        /// <summary>
        /// Orders family names so that "楼板" comes before every other name. Two "楼板" values compare
        /// equal, and any other pair falls back to string.Compare; for example Compare("楼板", "A")
        /// returns -1 and Compare("A", "楼板") returns 1.
        /// </summary>
        public class FloorCategoryOrderComparer : IComparer<string>
        {
            public FloorCategoryOrderComparer()
            {
            }

            public int Compare(string str1, string str2)
            {
                if (str1 == "楼板" && str2 == "楼板")
                {
                    return 0;
                }

                if (str1 == "楼板")
                {
                    return -1;
                }

                if (str2 == "楼板")
                {
                    return 1;
                }

                return string.Compare(str1, str2);
            }
        }

        public FloorSectionParameterTable(EParameterTableType type, string defaultFamilyFilePath, string defaultFamilyDirectory, List<ParameterData> data, DataGridView dgView) : base(type, defaultFamilyFilePath, defaultFamilyDirectory, data, dgView)
        {
        }

        /// <summary>
        /// Floor types are grouped by family name, each group is sorted by type name, and the
        /// groups are ordered with FloorCategoryOrderComparer. Only the "楼板" group is used after
        /// that. Ids are 1-based and come from the current row count, so they stay consecutive with
        /// any rows already in m_datas.
        /// </summary>
        public override void Initalize()
        {
            Dictionary<string, List<FloorType>> floorTypeDictByCategory = TGsGlobal.GetCurDocFloorTypes()
                        .GroupBy(_type => _type.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString())
                            .ToDictionary(_type => _type.Key, _type => _type.ToList().OrderBy(floorType => floorType.Name).ToList())
                        .OrderBy(p => p.Key, new FloorCategoryOrderComparer())
                        .ToDictionary(p => p.Key, o => o.Value);

            foreach (KeyValuePair<string, List<FloorType>> _category in floorTypeDictByCategory)
            {
                if (_category.Key != "楼板")
                {
                    continue;
                }

                foreach (FloorType _type in _category.Value)
                {
                    // The prefix test is case-insensitive ("gs", "Gs" and "GS" all pass), and
                    // names shorter than two characters are skipped before Substring can throw.
                    if (_type.Name.Length < 2 || _type.Name.Substring(0, 2).ToUpper() != "GS")
                    {
                        continue;
                    }

                    var record = new ParameterData();
                    record.Id = m_datas.Count + 1;
                    record.Name = _category.Key;
                    record.Value = _type.Name;
                    record.LightDisplay = false;
                    m_datas.Add(record);
                }
            }

            // If no GS type qualified, a default "楼板" type is created so the table has at least
            // one row; if that creation returns null, the table stays empty.
            if (m_datas.Count == 0)
            {
                FloorType filter = TGsGlobal.CreateDefaultFloorType("楼板", null);
                if (filter != null)
                {
                    var record = new ParameterData();
                    record.Id = m_datas.Count + 1;
                    record.Name = "楼板";
                    record.Value = filter.Name;
                    record.LightDisplay = false;
                    m_datas.Add(record);
                }
            }
        }

        /// <summary>
        /// The selected row's family and type names, or nulls when nothing valid is selected, are
        /// passed to the dialog as starting values. The false flag separates this call from
        /// ModifyRecord's, which passes true. A cancelled dialog changes nothing and returns false.
        /// </summary>
        public override bool AddRecord()
        {
            string oldFamilySystemName;
            string oldFloorTypeName;

            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                oldFamilySystemName = null;
                oldFloorTypeName = null;
            }
            else
            {
                oldFamilySystemName = m_datas[m_curDataIndex].Name;
                oldFloorTypeName = m_datas[m_curDataIndex].Value;
            }

            FormSectionInputOfFloor form = new FormSectionInputOfFloor(this, oldFamilySystemName, oldFloorTypeName, false);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            var record = new ParameterData();
            record.Id = m_datas.Count + 1;
            record.Name = form.m_retSysFamilyName;
            record.Value = form.m_retFloorTypeName;
            record.LightDisplay = false;
            m_datas.Add(record);

            // The new record is always appended, so its grid row and selection go to the last
            // index.
            int nSelectedIndex = m_datas.Count - 1;
            InsertToDataGrid(m_dgView, nSelectedIndex, record);
            SelectDgViewRow(m_dgView, nSelectedIndex);
            m_dgView.Update();

            // Commits the work done so far under the label "增加截面", then starts a new transaction
            // with the previous name. If the restart fails, the pointer is cleared so later
            // actions skip this commit step.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string strName = TGsGlobal.States.m_ptransAction.GetName();

                TGsGlobal.States.m_ptransAction.SetName("增加截面");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(strName, false) != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }

            return true;
        }

        /// <summary>
        /// With no valid selection this falls back to AddRecord, so callers can use Modify on an
        /// empty table.
        /// </summary>
        public override bool ModifyRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return AddRecord();
            }

            string oldFamilySystemName = m_datas[m_curDataIndex].Name;
            string oldFloorTypeName = m_datas[m_curDataIndex].Value;

            FormSectionInputOfFloor form = new FormSectionInputOfFloor(this, oldFamilySystemName, oldFloorTypeName, true);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // If the dialog returns the same family and type names, only the pending transaction
            // is committed and nothing in the table changes.
            if (form.m_retSysFamilyName == oldFamilySystemName && form.m_retFloorTypeName == oldFloorTypeName)
            {
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    string strName = TGsGlobal.States.m_ptransAction.GetName();

                    TGsGlobal.States.m_ptransAction.SetName("修改截面");
                    TGsGlobal.States.m_ptransAction.Commit();

                    if (TGsGlobal.States.Start(strName, false) != TransactionStatus.Started)
                    {
                        TGsGlobal.States.m_ptransAction = null;
                    }
                }

                return true;
            }

            // If the chosen type already has a row, instances of the old type are moved onto it,
            // the old type is deleted, and the old row is dropped rather than kept as a duplicate.
            int nFindIndex = Find(form.m_retSysFamilyName, form.m_retFloorTypeName);
            if (nFindIndex >= 0)
            {
                TGsGlobal.ReplaceFloorType(oldFamilySystemName, oldFloorTypeName, form.m_retSysFamilyName, form.m_retFloorTypeName);

                TGsGlobal.DeleteFloorType(oldFamilySystemName, oldFloorTypeName);

                m_datas.RemoveAt(m_curDataIndex);

                // Removing the current row shifts later rows down by one, so the found index is
                // adjusted. For example, with current 1 and found 3, the found row ends up at
                // index 2.
                if (nFindIndex > m_curDataIndex)
                {
                    nFindIndex--;
                }

                // Ids are renumbered 1..n after the removal so they match row positions again
                // before the grid is refilled.
                for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
                {
                    m_datas[nIndex].Id = nIndex + 1;
                }

                FullFill(m_dgView);

                m_curDataIndex = nFindIndex;
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }
            else
            {
                TGsGlobal.ReplaceFloorType(oldFamilySystemName, oldFloorTypeName, form.m_retSysFamilyName, form.m_retFloorTypeName);
                TGsGlobal.DeleteFloorType(oldFamilySystemName, oldFloorTypeName);

                m_datas[m_curDataIndex].Name = form.m_retSysFamilyName;
                m_datas[m_curDataIndex].Value = form.m_retFloorTypeName;

                ModifyDataToDataGrid(m_dgView, m_curDataIndex, m_datas[m_curDataIndex].Name, m_datas[m_curDataIndex].Value);

                SelectDgViewRow(m_dgView, m_curDataIndex);
            }

            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string strName = TGsGlobal.States.m_ptransAction.GetName();

                TGsGlobal.States.m_ptransAction.SetName("修改截面");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(strName, false) != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }

            return true;
        }

        /// <summary>
        /// The dialog offers two choices: delete only the floor instances, or delete the instances
        /// and the floor type. Only the second choice removes the table row.
        /// </summary>
        public override bool DeleteRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }

            FormDeleteRecord form = new FormDeleteRecord("", "只删除板", "同时删除板和板截面");
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // Name holds the family name and Value holds the type name; they are passed in that
            // order, as in the other TGsGlobal calls.
            var type = m_datas[m_curDataIndex].Name;
            var familyName = m_datas[m_curDataIndex].Value;
            if (form.m_bOnlyDeleteFamilyInstance)
            {
                TGsGlobal.DeleteAllGSFloorInstances(type, familyName);
            }
            else
            {
                TGsGlobal.DeleteAllGSFloorInstances(type, familyName);
                TGsGlobal.DeleteFloorType(type, familyName);
                m_datas.RemoveAt(m_curDataIndex);

                // Keeps the selection at the same position, clamped to the new last row. For
                // example, deleting index 2 of 3 rows leaves 2 rows and selects index 1; an empty
                // table resets to 0.
                int nCurDataIndex = 0;
                if (m_datas.Count == 0)
                {
                    nCurDataIndex = 0;
                }
                else
                {
                    nCurDataIndex = m_curDataIndex;
                    if (m_curDataIndex >= m_datas.Count)
                    {
                        nCurDataIndex = m_datas.Count - 1;
                    }
                }

                for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
                {
                    m_datas[nIndex].Id = nIndex + 1;
                }

                FullFill(m_dgView);

                m_curDataIndex = nCurDataIndex;

                SelectDgViewRow(m_dgView, m_curDataIndex);
                m_dgView.Update();
            }


            if (TGsGlobal.States.m_ptransAction != null)
            {
                string strName = TGsGlobal.States.m_ptransAction.GetName();

                TGsGlobal.States.m_ptransAction.SetName("删除截面");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(strName, false) != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks for confirmation, deletes every table type in the "楼板" family that no floor
        /// instance uses, and keeps only the rows whose type is still used.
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

            List<Floor> allActiveViewFloors = TGsGlobal.GetAllFloorInstances("楼板");
            // Flags parallel to m_datas. A row stays false, and is later dropped from the table,
            // when its type is unused, cannot be found, or is not in the "楼板" family; only the
            // unused "楼板" types are deleted from the document.
            List<bool> bUsedFlag = new List<bool>();
            for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
            {
                bUsedFlag.Add(false);
            }

            for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
            {
                FloorType floorType = GetFloorType(nIndex);

                if (floorType == null || floorType.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString() != "楼板")
                {
                    continue;
                }

                bool bFind = false;
                foreach (Floor floorInActiveView in allActiveViewFloors)
                {
                    if (floorType.Id == floorInActiveView.FloorType.Id)
                    {
                        bFind = true;
                        break;
                    }
                }

                if (bFind)
                {
                    bUsedFlag[nIndex] = bFind;
                }
                else
                {
                    // Types are deleted inside the loop, but m_datas is not touched until the loop
                    // ends, so GetFloorType(nIndex) still sees the original indices.
                    TGsGlobal.GetDocument().Delete(floorType.Id);
                }
            }

            // Kept rows are renumbered as they are appended. For example, flags [true, false,
            // true] keep two rows with Ids 1 and 2.
            List<ParameterData> datas = new List<ParameterData>();
            for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
            {
                if (bUsedFlag[nIndex])
                {
                    datas.Add(m_datas[nIndex]);
                    datas[datas.Count - 1].Id = datas.Count;
                }
            }

            m_datas = datas;

            FullFill(m_dgView);

            // Selection resets to the first row, and a row is selected only if any remain.
            m_curDataIndex = 0;
            if (m_datas.Count > 0)
            {
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }

            m_dgView.Update();

            if (TGsGlobal.States.m_ptransAction != null)
            {
                string strName = TGsGlobal.States.m_ptransAction.GetName();

                TGsGlobal.States.m_ptransAction.SetName("清除截面表中无用截面");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(strName, false) != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Toggles the highlight of the current row's type. Returns false when nothing is selected
        /// or no floor instances exist; returns true without any change if the type cannot be
        /// found.
        /// </summary>
        public override bool DisplayRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }

            FloorType floorType = GetCurFloorType();
            if (floorType != null)
            {
                List<Floor> allActiveViewFloors = TGsGlobal.GetAllFloorInstances("楼板");
                if (allActiveViewFloors.Count == 0)
                {
                    return false;
                }

                // The first floor's current overrides are saved once, before any highlight is
                // applied. Later calls use them as the look to restore.
                if (DefaultDisplayColor == null)
                {
                    DefaultDisplayColor = TGsGlobal.GetDocument().ActiveView.GetElementOverrides(allActiveViewFloors[0].Id);
                }

                m_datas[m_curDataIndex].LightDisplay = !m_datas[m_curDataIndex].LightDisplay;

                // Clearing every other row's flag keeps at most one row highlighted at a time.
                for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
                {
                    if (nIndex != m_curDataIndex)
                    {
                        m_datas[nIndex].LightDisplay = false;
                    }
                }

                Document doc = TGsGlobal.GetDocument();
                bool bTransactionStarted = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    // When the flag is now on, floors of this type get LightDisplayColor and all
                    // other floors are reset. When it is off, every floor is reset to the saved
                    // default.
                    if (m_datas[m_curDataIndex].LightDisplay)
                    {
                        foreach (Floor floorInstance in allActiveViewFloors)
                        {
                            if (floorInstance.FloorType.Id == floorType.Id)
                            {
                                doc.ActiveView.SetElementOverrides(floorInstance.Id, TGsGlobal.LightDisplayColor);
                            }
                            else
                            {
                                doc.ActiveView.SetElementOverrides(floorInstance.Id, DefaultDisplayColor);
                            }
                        }
                    }
                    else
                    {
                        foreach (Floor floorInstance in allActiveViewFloors)
                        {
                            doc.ActiveView.SetElementOverrides(floorInstance.Id, DefaultDisplayColor);
                        }
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(bTransactionStarted);
                }

                TGsGlobal.CommitTransaction(bTransactionStarted);
                TGsGlobal.ActiveViewRedrawWindow();
            }

            return true;
        }

        /// <summary>
        /// Clears every highlight flag and the UI selection before any early return. The overrides
        /// are reset only if floors exist and DisplayRecord has saved a default, so without that
        /// saved value the call returns false and the view keeps its overrides.
        /// </summary>
        public override bool CancelDisplayRecord()
        {
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                return false;
            }

            for (int nIndex = 0; nIndex < m_datas.Count; nIndex++)
            {
                m_datas[nIndex].LightDisplay = false;
            }

            TGsGlobal.GetUIDocument().Selection.SetElementIds(new List<ElementId>());

            FloorType floorType = GetCurFloorType();
            if (floorType != null)
            {
                List<Floor> allActiveViewFloors = TGsGlobal.GetAllFloorInstances("楼板");
                if (allActiveViewFloors.Count == 0)
                {
                    return false;
                }

                if (DefaultDisplayColor == null)
                {
                    return false;
                }

                Document doc = TGsGlobal.GetDocument();
                bool bTransactionStarted = TGsGlobal.RestartTransaction("改变颜色");
                try
                {
                    foreach (Floor floorInstance in allActiveViewFloors)
                    {
                        doc.ActiveView.SetElementOverrides(floorInstance.Id, DefaultDisplayColor);
                    }
                }
                catch (Exception)
                {
                    TGsGlobal.RollbackTransaction(bTransactionStarted);
                }

                TGsGlobal.CommitTransaction(bTransactionStarted);
                TGsGlobal.ActiveViewRedrawWindow();
            }

            return true;
        }
    }
}
