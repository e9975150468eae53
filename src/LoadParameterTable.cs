/*
 * Keeps a list of load records (name plus parameter string) for one element category and mirrors
 * it to a DataGridView and to the category's global load list held by TGsGlobal. Initalize fills
 * the list from the global load table. AddRecord, ModifyRecord, DeleteRecord and ClearNoUsedRecord
 * get input through a dialog or confirmation, then update the list, the grid, the global list and
 * the elements, and finally commit the transaction kept open in TGsGlobal.States. DisplayRecord
 * and CancelDisplayRecord switch the colour of the load tags in the active view through element
 * graphics overrides. Every method except the constructor maps m_type to an integer category code
 * 0 to 4 before calling TGsGlobal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Works on the base class's m_datas list, m_curDataIndex selection, m_type category and
    /// m_dgView grid, keeping row i of the grid in step with m_datas[i].
    /// </summary>
    public class LoadParameterTable : ParameterTable
    {
        /// <summary>
        /// Only forwards its arguments to ParameterTable; no load data is read until Initalize
        /// runs.
        /// </summary>
        public LoadParameterTable(EParameterTableType type, string defaultFamilyFilePath, string defaultFamilyDirectory,
            List<ParameterData> data, DataGridView dgView) 
            : base(type, defaultFamilyFilePath, defaultFamilyDirectory, data, dgView)
        {
        }


        // 初始化荷载参数表，使用荷载表中的数据
        public override void Initalize()
        {
            // Clearing first makes a second call rebuild the list instead of appending duplicates.
            m_datas.Clear();

            // Category code used by TGsGlobal: beam 0, column 1, wall 2, slab 3, brick 4; a type
            // outside these five keeps the default 0 and so reads the beam table.
            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            List<TLoadRecord> table = TGsGlobal.GetLoadTable(type);
            // A null table leaves m_datas empty rather than failing.
            if (table != null)
            {
                for (int i = 0; i < table.Count; i++)
                {
                    ParameterData data = new ParameterData();
                    // Ids are 1-based and consecutive: when two records are already present, the
                    // next one gets Id 3.
                    data.Id = m_datas.Count + 1;
                    data.Name = table[i].sLoadTypeName;
                    data.Value = table[i].sParameter;
                    // Every record starts without highlighting; DisplayRecord toggles this flag
                    // later.
                    data.LightDisplay = false;
                    m_datas.Add(data);
                }
            }
        }

        // 增加记录
        public override bool AddRecord()
        {
            // 我们使用当前选定的记录作为默认值
            string defaultLoadType;
            string defaultLoadParameter;
            // Without a valid selection the dialog gets null defaults; otherwise the selected
            // record's name and parameter pre-fill it.
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
            {
                defaultLoadType = null;
                defaultLoadParameter = null;
            }
            else
            {
                defaultLoadType = m_datas[m_curDataIndex].Name;
                // The cast assumes Value holds a string, as Initalize and AddRecord always store.
                defaultLoadParameter = (string)m_datas[m_curDataIndex].Value;
            }

            // 获取荷载
            string loadType = "";
            string loadParameter = "";
            // Beam, column and brick loads share FormLoadInput, while walls and slabs have their
            // own dialogs; any other type returns false with nothing changed.
            if (Type == EParameterTableType.BeamLoad || 
                Type == EParameterTableType.ColumnLoad || 
                Type == EParameterTableType.BrickLoad)
            {
                FormLoadInput dlg = new FormLoadInput(this, defaultLoadType, defaultLoadParameter, false);
                // Cancelling returns before any list, grid, global or transaction change.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                loadType = dlg.m_retLoadType;
                loadParameter = dlg.m_retLoadParameter;
            }
            else if (Type == EParameterTableType.WallLoad)
            {
                FormLoadInputOfWall dlg = new FormLoadInputOfWall(this, defaultLoadType, defaultLoadParameter, false);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                loadType = dlg.m_retLoadType;
                loadParameter = dlg.m_retLoadParameter;
            }
            else if (Type == EParameterTableType.SlabLoad)
            {
                FormLoadInputOfFloor dlg = new FormLoadInputOfFloor(this, defaultLoadType, defaultLoadParameter, false);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                loadType = dlg.m_retLoadType;
                loadParameter = dlg.m_retLoadParameter;
            }
            else
                return false;

            // 创建数据项
            ParameterData data = new ParameterData();
            // The new record is appended at the end, so its Id is the new count.
            data.Id = m_datas.Count + 1;
            data.Name = loadType;
            data.Value = loadParameter;
            data.LightDisplay = false;

            // 增加数据项
            m_datas.Add(data);
            // The index of the appended record drives both the grid insert and the row selection.
            int dataIndex = m_datas.Count - 1;

            // 填充dgView
            InsertToDataGrid(m_dgView, dataIndex, data);

            // 选择最后一行
            SelectDgViewRow(m_dgView, dataIndex);
            m_dgView.Update();

            // 增加该荷载的定义
            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // Registers the new load in the global list for this category, after the table and
            // grid already show it.
            TGsGlobal.AddLoadToLoadList(type, data.Name, data.Value);

            // Commits the open transaction under the name 增加荷载, then starts a new one with the
            // name it had before; if that start does not return Started, the handle is cleared and
            // later edits skip this step.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("增加荷载");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(curName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            // True is returned whether or not a transaction was open.
            return true;
        }

        // 修改记录
        public override bool ModifyRecord()
        {
            // 当表中没有记录的时候，增加一条记录
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return AddRecord();

            // 获取当前选定数据
            string loadType = m_datas[m_curDataIndex].Name;
            // The selected record's values serve both as dialog defaults and for the
            // unchanged-input check below.
            string loadParameter = (string)m_datas[m_curDataIndex].Value;

            // 获取新输入的数据
            string newLoadType = "";
            string newLoadParameter = "";
            if (Type == EParameterTableType.BeamLoad ||
                Type == EParameterTableType.ColumnLoad ||
                Type == EParameterTableType.BrickLoad)
            {
                // The dialog result is kept in separate variables so that the old load can still
                // be found in elements and in the global list.
                FormLoadInput dlg = new FormLoadInput(this, loadType, loadParameter, true);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                newLoadType = dlg.m_retLoadType;
                newLoadParameter = dlg.m_retLoadParameter;
            }
            else if (Type == EParameterTableType.WallLoad)
            {
                FormLoadInputOfWall dlg = new FormLoadInputOfWall(this, loadType, loadParameter, false);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                newLoadType = dlg.m_retLoadType;
                newLoadParameter = dlg.m_retLoadParameter;
            }
            else if (Type == EParameterTableType.SlabLoad)
            {
                FormLoadInputOfFloor dlg = new FormLoadInputOfFloor(this, loadType, loadParameter, false);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                newLoadType = dlg.m_retLoadType;
                newLoadParameter = dlg.m_retLoadParameter;
            }
            else
                return false;

            // 比较新数据和原数据
            if (newLoadType == loadType && newLoadParameter == loadParameter)
            {
                // Unchanged input touches no element, list or grid, but the transaction is still
                // committed under 修改荷载 and restarted.
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    string curName = TGsGlobal.States.m_ptransAction.GetName();
                    TGsGlobal.States.m_ptransAction.SetName("修改荷载");
                    TGsGlobal.States.m_ptransAction.Commit();

                    if (TGsGlobal.States.Start(curName, false) != TransactionStatus.Started)
                        TGsGlobal.States.m_ptransAction = null;
                }

                return true;
            }

            // 修改每个element的loadParameter
            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // 如果记录表中有和新荷载一样的荷载，则删除当前荷载，选择新荷载
            int index = Find(newLoadType, newLoadParameter);
            // If another record already holds the new load, the edited record is merged into it
            // instead of becoming a second copy.
            if (index >= 0)
            {
                // 修改 element 的荷载, 并把元素的当前荷载从荷载表中删除
                TGsGlobal.ReplaceLoadOfElementsAndDeleteLoadInLoadList(type, loadType, loadParameter, newLoadParameter);

                // The edited record is dropped because its elements now carry the load of the
                // existing record.
                m_datas.RemoveAt(m_curDataIndex);

                // Find ran before the removal, so a match after the removed row shifts up by one:
                // editing row 1 with a match at row 3 leaves the match at row 2, while a match at
                // row 0 stays at 0.
                if (index > m_curDataIndex)
                    index--;

                // Ids are renumbered 1..Count so they stay consecutive after the removal.
                for (int i = 0; i < m_datas.Count; i++)
                    m_datas[i].Id = i + 1;

                // 重填dgView
                FullFill(m_dgView);

                // The selection moves to the surviving matching record.
                m_curDataIndex = index;
                SelectDgViewRow(m_dgView, m_curDataIndex);

            }
            else
            {
                // 修改 element 的荷载, 并把元素的当前荷载从荷载表中删除
                TGsGlobal.ReplaceLoadOfElementsAndDeleteLoadInLoadList(type, loadType, loadParameter, newLoadParameter);

                // 修改记录
                m_datas[m_curDataIndex].Name = newLoadType;
                // With no match the record is edited in place and keeps its Id and position.
                m_datas[m_curDataIndex].Value = newLoadParameter;

                // Only the changed row is rewritten instead of refilling the whole grid.
                ModifyDataToDataGrid(m_dgView, m_curDataIndex, m_datas[m_curDataIndex].Name, m_datas[m_curDataIndex].Value);
                SelectDgViewRow(m_dgView, m_curDataIndex);
            }

            m_dgView.Update();

            // Same commit-and-restart step as in AddRecord, named 修改荷载.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("修改荷载");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(curName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }


        // 删除记录
        public override bool DeleteRecord()
        {
            // 当表中有记录时，删除记录
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            // The first choice sets m_bOnlyDeleteFamilyInstance; the second also removes the load
            // definition and the table row.
            FormDeleteRecord dlg = new FormDeleteRecord("", "只删除荷载", "同时删除荷载和表中荷载定义");
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            // 获取当前选择的荷载
            string loadType = m_datas[m_curDataIndex].Name;
            string loadParameter = (string)m_datas[m_curDataIndex].Value;

            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // In this branch elements using the parameter get an empty load and unused tags are
            // removed, but the record stays in the table and grid; the other branch also drops the
            // load from the global list and from m_datas.
            if (dlg.m_bOnlyDeleteFamilyInstance)
            {
                // 只删除构件中具有该荷载的元素的该荷载，然后删除该荷载相应的文字显示
                TGsGlobal.ReplaceLoadOfElements(type, loadParameter, "");
                TGsGlobal.States.GraphGroup.DelNoUseLoadTag(type);
            }
            else
            {
                // 修改 element 的荷载, 并把元素的当前荷载从荷载表中删除，然后删除该荷载相应的文字显示，并从荷载表中删除该荷载
                TGsGlobal.ReplaceLoadOfElementsAndDeleteLoadInLoadList(type, loadType, loadParameter, "");
                TGsGlobal.States.GraphGroup.DelNoUseLoadTag(type);

                // 删除当前记录
                m_datas.RemoveAt(m_curDataIndex);

                // Picks the row to select afterwards: with 3 records, deleting row 2 clamps to row
                // 1, deleting row 0 keeps 0 (the former second record), and an empty list gives 0.
                int index;
                if (m_datas.Count == 0)
                    index = 0;
                else
                {
                    index = m_curDataIndex;
                    if (m_curDataIndex >= m_datas.Count)
                        index = m_datas.Count - 1;
                }

                // Renumbers Ids 1..Count after the removal.
                for (int i = 0; i < m_datas.Count; i++)
                    m_datas[i].Id = i + 1;

                // 重填dgView
                FullFill(m_dgView);

                m_curDataIndex = index;
                SelectDgViewRow(m_dgView, m_curDataIndex);
                m_dgView.Update();
            }

            // Both branches end with the commit-and-restart step, named 删除荷载.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("删除荷载");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(curName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        // 清理未使用记录
        public override bool ClearNoUsedRecord()
        {
            // 当表中有记录时，删除记录
            if (m_datas.Count == 0)
                return false;

            // 明确一下
            if (MessageBox.Show("要清除掉表中所有没有使用的荷载吗？", "提示",
                    MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;

            // 记录需要保存的荷载
            int type = 0;
            // Category code as in Initalize.
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // 标记每个荷载是否被构件使用
            List<bool> bLightDisplay = new List<bool>();
            // Flags run parallel to m_datas; despite the name, true here means some element uses
            // that load.
            for (int i = 0; i < m_datas.Count; i++)
                bLightDisplay.Add(false);

            for (int i = 0; i < m_datas.Count; i++)
            {
                // Use is checked by parameter value only, and each unused load is removed from the
                // global list during this same pass.
                if (TGsGlobal.LoadIsUsedInElements(type, m_datas[i].Value))
                    bLightDisplay[i] = true;
                else
                    TGsGlobal.DeleteLoadFromLoadList(type, m_datas[i].Name, m_datas[i].Value);
            }

            // Keeps only used records and renumbers them in order: keeping the first and third of
            // three gives Ids 1 and 2.
            List<ParameterData> useParameterData = new List<ParameterData>();
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (bLightDisplay[i])
                {
                    useParameterData.Add(m_datas[i]);
                    useParameterData[useParameterData.Count - 1].Id = useParameterData.Count;
                }
            }

            // The filtered list replaces m_datas as a new list object.
            m_datas = useParameterData;

            // 绘制DataGridView
            FullFill(m_dgView);
            // The selection resets to the first row, but a row is selected only when one exists.
            m_curDataIndex = 0;

            if (m_datas.Count > 0)
                SelectDgViewRow(m_dgView, m_curDataIndex);

            m_dgView.Update();

            // Commit-and-restart step, named 清除荷载表中无用荷载.
            if (TGsGlobal.States.m_ptransAction != null)
            {
                string curName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("清除荷载表中无用荷载");
                TGsGlobal.States.m_ptransAction.Commit();

                if (TGsGlobal.States.Start(curName, false) != TransactionStatus.Started)
                    TGsGlobal.States.m_ptransAction = null;
            }

            return true;
        }

        // 显示记录
        public override bool DisplayRecord()
        {
            // 当表中有记录时，改变显示状态
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            // 当前表中当前状态下，
            string curLoad = GetCurLoadParameter();
            // A null or empty parameter stops before any highlight flag changes.
            if (curLoad == null || curLoad.Length <= 0)
                return false;

            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // 选择所有该荷载的构件
            List<Autodesk.Revit.DB.Element> eles = null;
            // Elements carrying this load decide which tags get the highlight colour.
            eles = TGsGlobal.GetElementsOwnedSameLoad(type, curLoad);

            // 选择所有该标记的文字
            TLinkedList<IndependentTag> tags = TGsGlobal.GetLoadTagLinkedList(type);
            // Without tags nothing changes; otherwise the first tag's current override is stored
            // once as DefaultDisplayColor and reused by later calls and by CancelDisplayRecord.
            if (tags == null || tags.Count <= 0)
                return false;

            // 获取默认颜色
            if (DefaultDisplayColor == null)
                DefaultDisplayColor = TGsGlobal.GetDocument().ActiveView.GetElementOverrides(tags.First.Value.Id);

            // 如果这里的LightDisplay为假，则表示要突出显示构件，反之
            m_datas[m_curDataIndex].LightDisplay = !m_datas[m_curDataIndex].LightDisplay;

            // 清除其他记录的突出显示
            for (int i = 0; i < m_datas.Count; i++)
                if (i != m_curDataIndex)
                    m_datas[i].LightDisplay = false;
            
            // Calling again on the same record turns its highlight off, and clearing the other
            // records keeps at most one record highlighted.
            Autodesk.Revit.DB.Document doc = TGsGlobal.GetDocument();
            // The flag from RestartTransaction is passed on to the rollback and commit calls
            // below.
            bool isc = TGsGlobal.RestartTransaction("改变颜色");
            try
            {
                // 如果{当前记录就被设为突出显示} 
                if (m_datas[m_curDataIndex].LightDisplay)
                {
                    // For each tag, every element is checked until one is the host of the tagged
                    // element; a match gets LightDisplayColor, and no match gets the default.
                    bool flag = false;
                    // 具有该荷载的构件的文字设为 LightDisplayColor，其他文字设为 DefaultDisplayColor
                    foreach (IndependentTag tag in tags)
                    {
                        flag = false;
                        foreach (Autodesk.Revit.DB.Element ele in eles)
                        {
                            if (tag.TaggedElementId.HostElementId == ele.Id)
                            {
                                doc.ActiveView.SetElementOverrides(tag.Id, TGsGlobal.LightDisplayColor);
                                flag = true;
                                break;
                            }
                        }

                        if (!flag)
                        {
                            doc.ActiveView.SetElementOverrides(tag.Id, DefaultDisplayColor);
                        }
                    }
                }
                else
                {
                    // 设置所有的文字为 DefaultDisplayColor
                    foreach (IndependentTag tag in tags)
                    {
                        // When switching off, every tag returns to the default colour.
                        doc.ActiveView.SetElementOverrides(tag.Id, DefaultDisplayColor);
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions are not rethrown; after RollbackTransaction, control continues to
                // CommitTransaction and the redraw.
                TGsGlobal.RollbackTransaction(isc);
            }
            TGsGlobal.CommitTransaction(isc);
            // The view is redrawn so the new overrides show without waiting for another refresh.
            TGsGlobal.ActiveViewRedrawWindow();

            if (tags != null)
            {
                tags.Clear();
                tags = null;
            }

            // True only once overrides have been applied; the earlier exits all return false.
            return true;
        }

        // 撤消显示记录
        public override bool CancelDisplayRecord()
        {
            // 当表中有记录时，恢复显示状态
            if (m_datas.Count == 0 || m_curDataIndex < 0 || m_curDataIndex >= m_datas.Count)
                return false;

            // 清除所有记录的突出显示
            for (int i = 0; i < m_datas.Count; i++)
                m_datas[i].LightDisplay = false;

            // Highlight flags are cleared before the checks below, so they are reset even when
            // this method returns false.
            int type = 0;
            if (m_type == EParameterTableType.BeamLoad)
                type = 0;
            else if (m_type == EParameterTableType.ColumnLoad)
                type = 1;
            else if (m_type == EParameterTableType.WallLoad)
                type = 2;
            else if (m_type == EParameterTableType.SlabLoad)
                type = 3;
            else if (m_type == EParameterTableType.BrickLoad)
                type = 4;

            // 没有默认颜色，则结束
            if (DefaultDisplayColor == null)
                return false;

            // 选择所有该标记的文字
            TLinkedList<IndependentTag> tags = TGsGlobal.GetLoadTagLinkedList(type);
            // Needs DefaultDisplayColor from an earlier DisplayRecord; without it, or without
            // tags, no override is changed.
            if (tags == null || tags.Count <= 0)
                return false;

            Autodesk.Revit.DB.Document doc = TGsGlobal.GetDocument();
            bool isc = TGsGlobal.RestartTransaction("改变颜色");
            try
            {
                // 设置所有的文字为 DefaultDisplayColor
                foreach (IndependentTag tag in tags)
                {
                    // Every tag of this category gets the stored default override back, whichever
                    // record was highlighted.
                    doc.ActiveView.SetElementOverrides(tag.Id, DefaultDisplayColor);
                }
            }
            catch (Exception)
            {
                TGsGlobal.RollbackTransaction(isc);
            }
            TGsGlobal.CommitTransaction(isc);
            // Redraws so the restored colours show at once.
            TGsGlobal.ActiveViewRedrawWindow();
                      
            return true;
        }
    }
}
