/*
 * Holds a list of name/value parameter records for one element type and shows them in a
 * three-column DataGridView (id, name, value) in which only the value column is editable. FullFill
 * rebuilds the grid from the list. The protected insert, delete and modify helpers change the grid
 * in place by moving cell values and never touch m_datas. SelectDgViewRow moves both the grid's
 * current cell and m_curDataIndex, and that index drives the lookups that turn the current record
 * into a Revit family symbol, wall type or floor type. The virtual record operations only return
 * true unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{
    public class ParameterTable : IDisposable
    {
        //데이타 리스트.
        protected EParameterTableType m_type;
        /// <summary>
        /// Never null after construction, because a null argument is replaced with an empty list; a
        /// non-null list is kept by reference, so the caller and this table share the same list.
        /// </summary>
        protected List<ParameterData> m_datas;
        /// <summary>
        /// Index into m_datas of the current record, set by SelectDgViewRow or the CurDataIndex
        /// setter without range checks; every GetCur* method checks the range before using it.
        /// </summary>
        protected int m_curDataIndex=0;
        protected System.Windows.Forms.DataGridView m_dgView=null;
        protected string m_defaultFamilyFilePath;
        protected string m_defaultFamilyDirectory;

        private Autodesk.Revit.DB.OverrideGraphicSettings m_ogsDefaultColor;
        public Autodesk.Revit.DB.OverrideGraphicSettings DefaultDisplayColor
        {
            get { return m_ogsDefaultColor; }
            set { m_ogsDefaultColor = value; }
        }

        public ParameterTable(EParameterTableType type, string defaultFamilyFilePath
            , string defaultFamilyDirectory,List<ParameterData> data, System.Windows.Forms.DataGridView dgView)
        {
            m_type=type;
            m_defaultFamilyFilePath=defaultFamilyFilePath;
            m_defaultFamilyDirectory=defaultFamilyDirectory;
            m_datas=data;
            if(m_datas==null)
            {
                m_datas=new List<ParameterData>();
            }
            m_dgView=dgView;
        }
        ~ParameterTable()
        {

        }
        /// <summary>
        /// Dispose only calls CancelDisplayRecord, so any cleanup comes from a subclass override;
        /// the base version does nothing and returns true.
        /// </summary>
        public void Dispose()
        {
            CancelDisplayRecord();
        }
        public  EParameterTableType Type
        {
            get{return m_type;}
        }

        //파일 경로
        public  string DefaultFamilyFilePath
        {
            get{return m_defaultFamilyFilePath;}
            set { m_defaultFamilyFilePath = value; }
        }
        //파일 경로
        public string DefaultfamilyDirectory
        {
            get { return m_defaultFamilyDirectory; }
            set { m_defaultFamilyDirectory = value; }
        }

        //현재 선택된 아이템.
        public int CurDataIndex
        {
            get {return m_curDataIndex;}
            set{m_curDataIndex=value;}
        } 


        //리스트 초기화.
        public virtual void Initalize()
        {}


        //하나의 라인을 생성해 준다.
        private DataGridViewRow CreateAGridRow(string id,string paramname,string paramvalue)
        {
            //하나의 라인에 대한 정보.
            DataGridViewRow row = new DataGridViewRow();
            // Cells are added in the order id, name, value, so the cell indexes 0, 1 and 2 used by
            // the other grid helpers refer to these columns; tooltips repeat the full name and
            // value text.
            DataGridViewTextBoxCell item1 = new DataGridViewTextBoxCell();
            item1.Value = id;
            DataGridViewTextBoxCell item2 = new DataGridViewTextBoxCell();
            item2.Value = paramname;
            DataGridViewTextBoxCell item3 = new DataGridViewTextBoxCell();
            item3.Value = paramvalue;
            row.Cells.Add(item1);
            row.Cells.Add(item2);
            row.Cells.Add(item3);

            row.Cells[1].ToolTipText=paramname;
            row.Cells[2].ToolTipText=paramvalue;

            item1.ReadOnly = true;
            item2.ReadOnly = true;
            item3.ReadOnly = false;
            return row;
        }

        //데이타를 화면표시한다.
        public void FullFill(System.Windows.Forms.DataGridView dgView)
        {
            // The grid is cleared and every record is added again in list order; column 0 shows
            // each record's own Id, not its row position.
            dgView.Rows.Clear();
            for(int i=0;i<m_datas.Count;i++)
            {
                dgView.Rows.Add(CreateAGridRow(m_datas[i].Id.ToString(),m_datas[i].Name
                    ,m_datas[i].Value));
            }
        }
        //데이타 집어넣기.
        protected void InsertToDataGrid(System.Windows.Forms.DataGridView dgView,int pos, ParameterData data)
        {
            //추가 데이터를 마지막에 붙인다.
            int lastcnt=dgView.Rows.Count+1;
            // The id is computed before the blank row is appended, so it is one more than the old
            // row count. With 3 rows and pos 1, lastcnt is 4 and a row with id "4" is appended at
            // index 3; the loop copies row 2 into row 3 and row 1 into row 2; the data then goes
            // into row 1. When pos equals the old row count, the loop does not run and the data
            // fills the new row.
            dgView.Rows.Add(CreateAGridRow(lastcnt.ToString(),"",""));

            //pos와 마지막 row 사이의  데이터를 뒤로 민다.
            for (int i = lastcnt - 1;i > pos;i--)
            {
                // The loop copies from the end backwards so each value is moved before its cell is
                // overwritten; column 0 ids stay where they are, so ids keep running in row order.
                dgView.Rows[i].Cells[1].Value = 
                    dgView.Rows[i - 1].Cells[1].Value;
                dgView.Rows[i].Cells[1].ToolTipText=
                    dgView.Rows[i - 1].Cells[1].ToolTipText;
                dgView.Rows[i].Cells[2].Value = 
                    dgView.Rows[i - 1].Cells[2].Value;
                dgView.Rows[i].Cells[2].ToolTipText=
                    dgView.Rows[i - 1].Cells[2].ToolTipText;
            }

            //지정위치에 넣는다.
            dgView.Rows[pos].Cells[1].Value = data.Name;
            dgView.Rows[pos].Cells[1].ToolTipText=data.Name;
            dgView.Rows[pos].Cells[2].Value = data.Value;
            dgView.Rows[pos].Cells[2].ToolTipText=data.Value;
        }
        //데이터 빼기.
        protected void DeleteFromDataGrid(System.Windows.Forms.DataGridView dgView,int pos)
        {
            //삭제 위치가 마지막 위치이면,
            if (pos == dgView.Rows.Count - 1)
            {
                // Removing the last row selects the row above it, if one is left. With 3 rows and
                // pos 2, row 1 is selected; with a single row, pos becomes -1 and nothing is
                // selected.
                dgView.Rows.RemoveAt(pos);
                pos--;
                if (pos >= 0)
                {
                    SelectDgViewRow(dgView,pos);
                }
                return;
            }

            // After a row in the middle is removed, the row that followed it now sits at pos, so
            // that row is selected.
            dgView.Rows.RemoveAt(pos);
            if (dgView.Rows.Count > 0)
            {
                SelectDgViewRow(dgView,pos);
            }

        }
        //데이터 바꾸기.
        protected void ModifyDataToDataGrid(System.Windows.Forms.DataGridView dgView,int pos, string newName,string newValue)
        {
            // A pos outside the grid is ignored silently instead of throwing.
            if(pos<0||pos>=dgView.Rows.Count)
            {
                return;
            }

            dgView.Rows[pos].Cells[1].Value = newName;
            dgView.Rows[pos].Cells[1].ToolTipText = newName;
            dgView.Rows[pos].Cells[2].Value = newValue;
            dgView.Rows[pos].Cells[2].ToolTipText = newValue;
        }


        //하나의 레코드 선택 상태로 만들기.
        public void SelectDgViewRow(System.Windows.Forms.DataGridView dgView,int pos)
        {

            // On an empty grid this returns without changing m_curDataIndex; pos itself is not
            // checked, so it must be an existing row index.
            if(dgView.Rows.Count==0)
            {
                return;
            }
            if (dgView.SelectedCells == null)
            {
                return;
            }

            // Clearing the selection first means only the target row ends up selected; any
            // exception thrown while clearing is swallowed.
            if(dgView.SelectedCells!=null&&dgView.SelectedCells.Count>0)
            {
                try
                {
                    dgView.ClearSelection();
                }
                catch (Exception)
                {
                }
            
            }
            // m_curDataIndex is taken straight from the grid row, which holds only while grid rows
            // line up with m_datas, as FullFill builds them.
            m_curDataIndex = pos;
            dgView.CurrentCell = dgView.Rows[m_curDataIndex].Cells[0];
            dgView.CurrentRow.Selected = true;
        }

        /// <summary>
        /// The base record operations do nothing and report success.
        /// </summary>
        public virtual Boolean AddRecord()
        {
            return true;
        }

        public virtual Boolean ModifyRecord()
        {
            return true;
        }

        public virtual Boolean DeleteRecord()
        {
            return true;
        }

        public virtual Boolean ClearNoUsedRecord()
        {
            return true;
        }
        public virtual bool DisplayRecord()
        {
            return true;
        }
        public virtual bool CancelDisplayRecord()
        {
            return true;
        }
        internal virtual string GetFamilyNameFromParameterName(string parameterName)
        {
            // Passes true only for Column tables. When the manager returns null, the parameter
            // name itself is used as the family name.
            string sN = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultFamilyName(m_type == EParameterTableType.Column, parameterName);
            if(sN==null)
            {
                return parameterName;
            }
            return sN;
        }

        internal virtual string GetParameterNameFromFamilyName(string sFamilyName)
        {
            // Reverse of the mapping above, with the same fallback: a null result returns
            // sFamilyName unchanged.
            string sN = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefaultSimpleName(m_type == EParameterTableType.Column, sFamilyName);
            if (sN == null)
            {
                return sFamilyName;
            }
            return sN;
        }

        public static Autodesk.Revit.DB.BuiltInCategory GetBuiltInCategory(EParameterTableType type)
        {
            // DBSlab and the three Pre types all map to the generic model category, and any other
            // value falls back to structural columns.
            switch (type)
            {
                case EParameterTableType.Column:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns;
                case EParameterTableType.Beam:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming;
                case EParameterTableType.Wall:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_Walls;
                case EParameterTableType.Slab:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_Floors;
                case EParameterTableType.DBSlab:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel;
                case EParameterTableType.PreCol:
                case EParameterTableType.PreWall:
                case EParameterTableType.PreBeam:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel;
                default:
                    return Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns;
            }
        }

        public int GetRecordCount()
        {
            return m_datas.Count;
        }

        public Autodesk.Revit.DB.FamilySymbol GetCurFamilySymbol()
        {
            // Returns null for an empty list or an out-of-range current index rather than
            // throwing.
            if(m_datas.Count==0
                ||m_curDataIndex<0
                ||m_curDataIndex>=m_datas.Count)
            {
                return null;
            }

            return GetFamilySymbol(m_curDataIndex);
        }
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbol(int index)
        {
            // Only emptiness is checked here, so an out-of-range index throws from the List
            // indexer. The record name is first converted to a family name before the symbol is
            // searched for in the given category with the record's value.
            if (m_datas.Count == 0)
            {
                return null;
            }

            string sFmlName = GetFamilyNameFromParameterName(m_datas[index].Name);
            string  sT = m_datas[index].Value;

            return TGsGlobal.FindCurDocFamilySymbol(GetBuiltInCategory(m_type), sFmlName, sT);
        }

        public Autodesk.Revit.DB.WallType GetCurWallType()
        {
            if (m_datas.Count == 0
                || m_curDataIndex < 0
                || m_curDataIndex >= m_datas.Count)
            {
                return null;
            }

            return GetWallType(m_curDataIndex);
        }

        public Autodesk.Revit.DB.WallType GetWallType(int index)
        {
            if(m_datas.Count==0)
            {
                return null;
            }

            // Unlike GetFamilySymbol, the record name is passed as it is, with no family-name
            // mapping.
            string sFmlName = m_datas[index].Name;
            string sT = m_datas[index].Value;

            return TGsGlobal.FindCurDocWallType(sFmlName, sT);
        }

        public Autodesk.Revit.DB.FloorType GetCurFloorType()
        {
            if (m_datas.Count == 0
                || m_curDataIndex < 0
                || m_curDataIndex >= m_datas.Count)
            {
                return null;
            }

            return GetFloorType(m_curDataIndex);
        }

        public Autodesk.Revit.DB.FloorType GetFloorType(int index)
        {
            if (m_datas.Count == 0)
            {
                return null;
            }

            // Same as GetWallType: the name and value go to the floor type lookup without mapping,
            // and the index must be in range.
            string sFmlName = m_datas[index].Name;
            string sT = m_datas[index].Value;

            return TGsGlobal.FindCurDocFloorType(sFmlName, sT);
        }

        public int Find(string sName,string sValue)
        {
            // Both name and value must match exactly; with duplicates the first index is returned,
            // and -1 is returned when there is no match.
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (m_datas[i].Name == sName && m_datas[i].Value == sValue)
                {
                    return i;
                }
            }
            return -1;
        }

        public string GetCurLoadParameter()
        {
            if(m_datas.Count==0
                ||m_curDataIndex<0
                ||m_curDataIndex>=m_datas.Count)
            {
                return null;
            }

            // Returns the value of the current record, or null when the list is empty or the
            // current index is out of range.
            return m_datas[m_curDataIndex].Value;
        }

    }
}
