/*
 * Builds the list of storeys (LayerInfo records) shown in the form's layer grid and handles the
 * grid's and dialog's events. The list comes from one of three places: Revit levels in their
 * sorted order, the layer list in TGsGlobal.States, or the distinct values of a named parameter on
 * floors, whose heights come from the most common wall height on each storey. m_LayerInfos is read
 * and written by row index alongside dgvLayerInfo, so both must hold the same number of entries. Z
 * values are kept in millimetres and shown in metres. ReflashData copies the fields into the
 * controls. Check-box edits renumber the standard-layer names, and the OK button reads the grid
 * back into the fields.
 */
using GsNetObjects;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CyriLin;
using System.IO;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        /// <summary>
        /// Each added record spans from one level up to the next. Levels at 0, 3000 and 6500 mm
        /// give records for the first two, with heights 3000 and 3500, while the top level only
        /// supplies m_fTopHeight = 6500.
        /// </summary>
        private bool GetLayerInfoFromRevit()
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_Doc);
            collector.OfClass(typeof(Level));
            List<Element> levels = collector.ToList();
            // Heights are differences between neighbours in this order, so they come out positive
            // only when NameComparer's order matches rising elevation.
            levels.Sort(new NameComparer());
            Level level = null;
            LayerInfo li = new LayerInfo();
            //标准层高度
            float fHeight = 0.0f;
            float dlayerUpZ = 0.0f;
            bool bRoot = true;
            int count = 1;
            foreach (Element elem in levels)
            {
                level = elem as Level;
                // A record's height is known only once the next level is reached, so the first
                // pass fills a record and each later pass closes the previous one before starting
                // its own.
                if (!bRoot)
                {
                    fHeight = (float)Utils.FeetTomm(level.Elevation) - dlayerUpZ;
                    fHeight = (float)Math.Round(fHeight, 0);
                    li.fLayerHeight = fHeight;//上一个的高度在这个里调整
                    li.sStdLayerName = "标准层" + (count++).ToString();
                    m_LayerInfos.Add(li);
                    li = new LayerInfo();
                }
                li.sLayerName = elem.Name;
                li.bChecked = true;
                li.fLayerZ = (float)Utils.FeetTomm(level.Elevation);
                li.fLayerZ = (float)Math.Round(li.fLayerZ, 0);
                dlayerUpZ = li.fLayerZ;
                // This ends as the elevation of the highest level.
                m_fTopHeight = (float)Math.Round((float)Utils.FeetTomm(level.Elevation), 0);
                bRoot = false;
            }
            return true;
        }

        /// <summary>
        /// Each record is named after a level and spans from the level below up to it. Levels at 0
        /// and 4000 mm give Z -3000 with height 3000 for the first, then Z 0 with height 4000.
        /// </summary>
        private bool GetMetroSationLayerInfoFromRevit()
        {
            TGsGlobal.States.GetLayerInformFromHeigh();
            m_LayerInfos.Clear();
            Level level = null;
            LayerInfo li = new LayerInfo();
            float height = 3000;
            float dlayerUpZ = 0;
            int count = 1;
            bool bRoot = true;
            foreach (TLayerInform upLayer in TGsGlobal.States.m_pLayerInformHead)
            {
                level = upLayer.m_ele as Level;
                li = new LayerInfo();
                li.sLayerName = level.Name;
                li.bChecked = true;

                if (!bRoot)
                {
                    height = (float)Utils.FeetTomm(level.Elevation) - dlayerUpZ;
                    height = (float)Math.Round(height, 0);
                }
                else
                {
                    // The lowest level has no level below it, so it gets the 3000 default height
                    // and its base is placed 3000 under its elevation.
                    dlayerUpZ = (float)Utils.FeetTomm(level.Elevation) - height;
                    dlayerUpZ = (float)Math.Round(dlayerUpZ, 0);
                }
                // m_fTopHeight ends as the last record's height, not as an elevation.
                m_fTopHeight = height;
                li.fLayerHeight = height;
                li.sStdLayerName = "标准层 " + (count++).ToString();
                li.fLayerZ = dlayerUpZ;
                m_LayerInfos.Add(li);
                dlayerUpZ = (float)Utils.FeetTomm(level.Elevation);
                dlayerUpZ = (float)Math.Round(dlayerUpZ, 0);
                bRoot = false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when no floor carries a usable value of m_sParameterName or when any step
        /// throws. Otherwise it replaces m_LayerInfos with one record per value, stacked upward
        /// from a base set by GetZMinsize.
        /// </summary>
        private  bool GetTunnelLayerInfoFromRevitProject()
        {
            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(m_Doc);
                IList<Element> floors = collector.OfClass(typeof(Floor)).ToList();
                List<string> levels = new List<string>();
                foreach (var f in floors)
                {
                    var p = f.LookupParameter(m_sParameterName);
                    if (p != null && p.AsString() != null
                        && !levels.Contains(p.AsString()))
                    {
                        levels.Add(p.AsString());

                    }
                }
                // No values, or a single blank one, means the parameter is not filled in, so the
                // caller keeps whatever layer list it had.
                if (levels.Count<1 || levels.Count == 1 && string.IsNullOrWhiteSpace(levels[0]))
                {
                    return false;
                }
                levels = LevelSort(levels);
             
                m_LayerInfos = new List<LayerInfo>();
                float dZmin = (float)GetZMinsize();
                float layerUpZ = 3000;
                int count = 1;
                foreach (var levelName in levels)
                {
                    LayerInfo li = new LayerInfo();
                    li.sLayerName = levelName;
                    li.bChecked = true;
                    layerUpZ = (float)Math.Round(layerUpZ, 0);
                    // layerUpZ never changes from 3000, so m_fTopHeight ends as 3000 whatever the
                    // storeys are.
                    m_fTopHeight = layerUpZ;
                    li.fLayerHeight = (float)GetLevelHeight(levelName);
                    if (count == 1)
                    {
                       // For example, a dZmin of 0.5 gives a base of -(3 - 0.5) * 1000 = -2500.
                       li.fLayerZ = (float)Math.Round(-(3d - dZmin) * 1000d, 0);
                    }
                    else
                    {
                        // count is still the 1-based position of this record here, so GetPreLayerZ
                        // reads the record just added before it.
                        li.fLayerZ = GetPreLayerZ(count);
                    }
                    li.sStdLayerName = "标准层 " + (count++).ToString();

                    m_LayerInfos.Add(li);
                }//end foreach (string levelName in levels)
            }
            catch (Exception ex)
            {
                // A duplicate number in LevelSort also ends here, and m_LayerInfos may already
                // hold the records added before the throw.
                MessageBox.Show(ex.Message + ex.Source);
                return false;
            }
            return true;
        }
        /// <summary>
        /// i is the 1-based position of the new record, so i - 2 is the previous record's index. A
        /// previous record at Z -2500 with height 3000 puts the new one at Z 500.
        /// </summary>
        private float GetPreLayerZ(int i)
        {
            if (i == 1)
            {
                return 0;
            }
            return m_LayerInfos[i-2].fLayerZ + m_LayerInfos[i - 2].fLayerHeight;
        }

        /// <summary>
        /// Orders names by the digits they contain, joined together, with a minus sign just before
        /// the first digit kept. "B2-3" gives 23, "-1" gives -1, and a name with no digits gives 0.
        /// Two names that give the same number make Dictionary.Add throw.
        /// </summary>
        private List<string> LevelSort(List<string> levels)
        {
            Dictionary<int, string> levelDic = new Dictionary<int, string>();
            foreach (var level in levels)
            {
                var levelName = level;
                string levelVal = ""; 
                // Only the digits 0 to 9 are kept, and a minus sign just before the first of them,
                // so a basement such as "-1" sorts below zero.
                for (int i = 0; i < levelName.Length; i++)
                {
                    if (levelName[i] <= '9' && levelName[i] >= '0')
                    {
                        if (levelVal.Length == 0 && i > 0 && levelName[i - 1] == '-')
                        {
                            levelVal = "-";
                        }
                        levelVal += levelName[i].ToString();
                    }
                    else
                    {
                        continue;
                    }
                }
                int valLevel = 0;
                // A digit run too long for an int fails to parse and leaves 0, so it sorts as if
                // the name had no digits.
                int.TryParse(levelVal, out valLevel);
                levelDic.Add(valLevel, levelName);
            }
            List<int> vals = levelDic.Keys.ToList();
            vals.Sort();
            var result = new List<string>();
            for (int i = 0; i < vals.Count; i++)
            {
                result.Add( levelDic[vals.ElementAt(i)]);
            }
            // nbase counts the names whose number is negative. With "-2", "-1" and "1" it becomes
            // 2.
            nbase = 0;
            vals.ForEach(n => { if (n < 0) { nbase++; } });
            return result;
        }

        /// <summary>
        /// 判断构件是否属于指定层
        /// </summary>
        /// <returns>是否属于该层</returns>
        public bool JudgeInLayer(Element elem, string levelName) 
        {
            #region 获取构件的标高的方法

            // The shared parameter named m_sParameterName is checked first, for any element type.
            // The host-level parameters are only a fallback, compared by exact, case-sensitive
            // level name.
            var pramAll = elem.LookupParameter(m_sParameterName);
            if (pramAll != null && pramAll.AsString() == levelName)
            {
                return true;
            }
            // GetType() is compared exactly, so subclasses do not match. Any type not listed, or a
            // family instance that is neither beam nor column, gives false unless the parameter
            // matched.
            if (elem.GetType() == typeof(Wall))
            {
                Parameter pWalllevelP = elem.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                if (pWalllevelP != null)
                {
                    // The level is looked up in the active UI document held by TGsGlobal, not in
                    // m_Doc.
                    Level hostLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pWalllevelP.AsElementId()) as Level;
                    if (hostLevel != null && hostLevel.Name == levelName)
                    { return true; }
                }
            }
            else if (elem.GetType() == typeof(Floor))
            {
                Parameter pFloorlevelP = elem.get_Parameter(BuiltInParameter.LEVEL_PARAM);
                if (pFloorlevelP != null)
                {
                    Level hostLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pFloorlevelP.AsElementId()) as Level;
                    if (hostLevel != null && hostLevel.Name == levelName)
                    {
                        return true;
                    }
                }
            }
            else if (elem.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance fi = elem as FamilyInstance;
                if (fi.StructuralType == StructuralType.Beam)
                {
                    Parameter pBeamlevelP = elem.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    if (pBeamlevelP != null)
                    {
                        Level hostLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pBeamlevelP.AsElementId()) as Level;
                        if (hostLevel != null && hostLevel.Name == levelName)
                        {
                            return true;
                        }
                    }
                }
                else if (fi.StructuralType == StructuralType.Column)
                {
                    Parameter pColumnlevelP = elem.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM);
                    if (pColumnlevelP != null)
                    {
                        Level hostLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pColumnlevelP.AsElementId()) as Level;
                        if (hostLevel != null && hostLevel.Name == levelName)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
            #endregion
        }

        /// <summary>
        /// Collects every wall in m_Doc and keeps those JudgeInLayer places on levelName, so each
        /// call scans the whole document.
        /// </summary>
        private List<Element> GetLevelWall(string levelName)
        {
            FilteredElementCollector wallCollector = new FilteredElementCollector(m_Doc);
            IList<Element> walls = wallCollector.OfClass(typeof(Wall)).ToList();
            List<Element> elems = new List<Element>();
       
            elems.AddRange(walls.Select(w => w).Where(w => JudgeInLayer(w, levelName)));
            return elems;
        }

        private List<Element> GetLevelFloor(string levelName)
        {
            FilteredElementCollector floorCollector = new FilteredElementCollector(m_Doc);
            IList<Element> floors = floorCollector.OfClass(typeof(Floor)).ToList();
            List<Element> elems = new List<Element>();
            elems.AddRange(floors.Select(f => f).Where(f => JudgeInLayer(f, levelName)));
            return elems;
        }

        /// <summary>
        /// Returns the most frequent wall height on the storey in millimetres. Heights of walls
        /// that pass the tunnel test take precedence over all walls. A storey with no walls, or a
        /// result under 500, gives 3000.
        /// </summary>
        private double GetLevelHeight(string levelName)
        {
            List<Element> walls = GetLevelWall(levelName);
            List<Element> floors = GetLevelFloor(levelName);
            double maxFloorHeight = 0;
            //算楼板的高和数量
            if (floors.Count != 0)
            {
                // A floor without the parameter counts as 0.
                var floor_count = floors.Select(n => n.LookupParameter(TGsGlobal.MaterialID)?.AsDouble() ?? 0)
               .ToArray().GroupBy(n => n).Select(g => new { Key = g.Key, Count = g.Count() });

                int maxFloor = floor_count.Max(a => a.Count);
                maxFloorHeight = floor_count.Where(m => m.Count == maxFloor).Select(m => m.Key).First();
            }
            maxFloorHeight = 0;
            // With no walls there is nothing to count, and Max on an empty sequence would throw.
            if (walls.Count== 0) return 3000;

            //算墙的高度和数量
            var count = walls.Select(w => Utils.FeetTomm(Utils.GetWallHeight(w as Wall))).ToArray().GroupBy(n => n).Select(g => new { Key = g.Key, Count = g.Count() });
            // Heights are grouped by exact value, so 2999.9 and 3000 count apart. On a tie, First
            // takes the height that appears earliest, since GroupBy keeps the order in which keys
            // first appear.
            int max = count.Max(a => a.Count);
            var wallUseHeights = count.Where(m => m.Count == max).Select(m => m.Key);
            // -1 from GetTunnelWallHeight means no tunnel walls. Walls 4200, 4200 and 3000 with
            // none of them tunnel walls give 4200.
            var munel = GetTunnelWallHeight(walls) == -1? wallUseHeights.First(): GetTunnelWallHeight(walls);
            // A storey whose walls are all lower than 500 is given the 3000 default height.
            return  (munel + maxFloorHeight) < 500 ? 3000: (munel + maxFloorHeight) ;
        }

        /// <summary>
        /// Keeps walls for which JustTunnelOrCrossRoom returns 0 and returns their most frequent
        /// height, first seen on a tie, or -1 when none remain.
        /// </summary>
        private double GetTunnelWallHeight(List<Element> walls)
        {
            string errorMsg = string.Empty;
            //过滤出隧道墙
          walls =  walls.Select(w => w).Where(w => JustElementIsTunnel.JustTunnelOrCrossRoom(w,ref errorMsg) == 0).ToList();
            if (walls.Count == 0) { return -1; }
            var count = walls.Select(w => Utils.FeetTomm(Utils.GetWallHeight(w as Wall))).ToArray().GroupBy(n => n).Select(g => new { Key = g.Key, Count = g.Count() });
            int max = count.Max(a => a.Count);
           
            return count.Where(m => m.Count == max).Select(m => m.Key).First();
        }

        /// <summary>
        /// Height is taken as top offset minus base offset, converted with Utils.FeetTomm. The
        /// constraint levels themselves are not read.
        /// </summary>
        private double GetWallHeight( Wall wall)
        {
            double baseOffset = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble();
            return Utils.FeetTomm(wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble() - baseOffset);
        }

        /// <summary>
        /// 更新界面显示
        /// </summary>
        private void ReflashData()
        {
            // Handlers are detached so that writing the text box and cells here does not start a
            // reload or a renumber. They are attached again at the end.
            tbxPrjFileName.TextChanged -= tbxPrjFileName_TextChanged;
            dgvLayerInfo.CellValueChanged -= this.dgvLayerInfo_CellValueChanged;
            dgvLayerInfo.CellContentClick -= this.dgvLayerInfo_CellValueChanged;

            tbxPrjFileName.Text = m_sPrjFileName;
            cbxGraphAxis.Checked = m_bReadAxis;
            cbxGraphCol.Checked = m_bReadCol;
            cbxGraphBeam.Checked = m_bReadBeam;
            cbxGraphWall.Checked = m_bReadWall;
            cbxGraphWallHole.Checked = m_bReadWallHole;
            cbxGraphSlab.Checked = m_bReadSlab;
            dgvLayerInfo.Rows.Clear();
            // One row per record, so row i and m_LayerInfos[i] describe the same storey.
            dgvLayerInfo.Rows.Add(m_LayerInfos.Count);
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = m_LayerInfos[i].bChecked;
                dgvLayerInfo.Rows[i].Cells[1].Value = m_LayerInfos[i].sLayerName;
                dgvLayerInfo.Rows[i].Cells[2].Value = m_LayerInfos[i].sStdLayerName;
                dgvLayerInfo.Rows[i].Cells[3].Value = m_LayerInfos[i].fLayerHeight;//高
                // Z is stored in millimetres and shown in metres to three decimals, so -2500 shows
                // as -2.5.
                dgvLayerInfo.Rows[i].Cells[4].Value = (float)Math.Round(m_LayerInfos[i].fLayerZ * 0.001f, 3);//底标高
            }

            tbxPrjFileName.TextChanged += tbxPrjFileName_TextChanged;
            dgvLayerInfo.CellValueChanged += dgvLayerInfo_CellValueChanged;
            dgvLayerInfo.CellContentClick += dgvLayerInfo_CellValueChanged;
        }

        /// <summary>
        /// 数据操作后刷新界面
        /// </summary>
        private void ReflashData2()
        {
            LayerInfo li;
            //calculate level height by top z , base z
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                // Heights are rebuilt from the bases. Z values 0, 3000 and 6500 with m_fTopHeight
                // 9500 give heights 3000, 3500 and 3000.
                li = m_LayerInfos[i];
                if (i < m_LayerInfos.Count)
                {
                    if (i == m_LayerInfos.Count - 1)
                    {
                        li.fLayerHeight = m_fTopHeight - m_LayerInfos[i].fLayerZ;
                    }
                    else
                        li.fLayerHeight = m_LayerInfos[i + 1].fLayerZ - m_LayerInfos[i].fLayerZ;
                }
                m_LayerInfos[i] = li;
            }
            // m_bOn off makes dgvLayerInfo_CellValueChanged return at once while the grid is
            // rebuilt, since the handlers stay attached here.
            m_bOn = false;
            //重新界面显示更新
            dgvLayerInfo.Rows.Clear();
            dgvLayerInfo.Rows.Add(m_LayerInfos.Count);
            for (int i = 0; i < m_LayerInfos.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = m_LayerInfos[i].bChecked;
                dgvLayerInfo.Rows[i].Cells[1].Value = m_LayerInfos[i].sLayerName;
                dgvLayerInfo.Rows[i].Cells[2].Value = m_LayerInfos[i].sStdLayerName;
                dgvLayerInfo.Rows[i].Cells[3].Value = m_LayerInfos[i].fLayerHeight;
                dgvLayerInfo.Rows[i].Cells[4].Value = (float)Math.Round(m_LayerInfos[i].fLayerZ * 0.001f, 3);//底标高
            }
            // Checked rows take the next number, and unchecked rows repeat the number of the
            // checked row above them, or 0 if there is none. Checks on, off, on give 标准层1, 标准层1,
            // 标准层2.
            int j = 0;
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                li = m_LayerInfos[i];
                if ((bool)(dgvLayerInfo.Rows[i].Cells[0].Value))
                {
                    li.sStdLayerName = "标准层" + (++j).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = li.sStdLayerName;
                }
                else
                {
                    if (j < 0) j = 0;
                    li.sStdLayerName = "标准层" + (j).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = li.sStdLayerName;
                }
                m_LayerInfos[i] = li;
            }

            m_bOn = true;
        }

        private void FormWriteRENVEVEL_Load(object sender, EventArgs e)
        {
            dgvLayerInfo.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ReflashData();
        }

        /// <summary>
        /// Also wired to CellContentClick, so a click on a check box renumbers at once, before the
        /// cell commits its value.
        /// </summary>
        private void dgvLayerInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!m_bOn) return;
            // Only check-box cells in data rows matter. This guard also stops the column-2 writes
            // below from re-entering the handler.
            if (e.ColumnIndex != 0 || e.RowIndex == -1)
            {
                return;
            }
            // EditedFormattedValue holds the pending check state from the click, which Value may
            // not hold yet.
            bool bRet = (bool)dgvLayerInfo.Rows[e.RowIndex].Cells[0].EditedFormattedValue;
            LayerInfo li = m_LayerInfos[e.RowIndex];
            li.bChecked = bRet;
            m_LayerInfos[e.RowIndex] = li;
            int j = 0;
            dgvLayerInfo.Rows[e.RowIndex].Cells[0].Value = bRet;
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                li = m_LayerInfos[i];
                if ((bool)(dgvLayerInfo.Rows[i].Cells[0].Value))
                {
                    li.sStdLayerName = "标准层" + (++j).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = li.sStdLayerName;
                }
                else
                {
                    if (j < 0) j = 0;
                    li.sStdLayerName = "标准层" + (j).ToString();
                    dgvLayerInfo.Rows[i].Cells[2].Value = li.sStdLayerName;
                }
                m_LayerInfos[i] = li;
            }
        }

        /// <summary>
        /// Lets the user choose a .prj path, first offering to create the typed path's folder if it
        /// is missing. The chosen path goes into the text box, which raises
        /// tbxPrjFileName_TextChanged.
        /// </summary>
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            string filePath = tbxPrjFileName.Text.Trim();
            string folder = CyriLin.OS.GetDirectoryOfFilePath(filePath);
            string fileName = CyriLin.OS.GetShortPathOfFilePath(filePath);
            if (filePath.Length > 0 && !Directory.Exists(folder))
            {
                if (MessageBox.Show("当前文件所在文件夹并不存在，需要创建吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception)
                    {
                        // When creating the folder fails, the dialog still opens with the missing
                        // folder as its initial directory.
                        MessageBox.Show("路径：" + filePath + " 不合法，将按缺省路径打开!", "提示");
                    }
                }
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = folder;
            dlg.DefaultExt = "prj";
            dlg.FileName = fileName;
            dlg.Filter = "广厦工程文件|*.prj";
            dlg.RestoreDirectory = true;
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                tbxPrjFileName.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Reads every setting and grid row back into the form's fields and sets DialogResult to
        /// OK. An empty path or a cell that does not parse as a float stops it and leaves the
        /// dialog open.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            //保存隧道参数
            SaveTabParams();

            // These saves run before the path check, so they happen even when an empty path then
            // stops the OK.
            WriteDataGridSectDataToGSSectData();
            WriteFamilyINI();
      
            //保存文件路径
            string sPrjFileName = tbxPrjFileName.Text.Trim();
            bool bGraphCol = true;
            bool bGraphBeam = true;
            bool bGraphAxis = true;
            bool bGraphWall = true;
            bool bGraphWallHole = true;
            bool bGraphSlab = true;

            if (sPrjFileName.Length == 0)
            {
                MessageBox.Show("广厦录入数据路径和工程名不能为空");
                tbxPrjFileName.SelectAll();
                tbxPrjFileName.Focus();
                return;
            }
            bGraphCol = cbxGraphCol.Checked;
            bGraphBeam = cbxGraphBeam.Checked;
            bGraphAxis = cbxGraphAxis.Checked;
            bGraphWall = cbxGraphWall.Checked;
            bGraphWallHole = cbxGraphWallHole.Checked;
            bGraphSlab = cbxGraphSlab.Checked;
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                LayerInfo li = new LayerInfo();
                li.bChecked = (bool)(dgvLayerInfo.Rows[i].Cells[0].Value);
                li.sLayerName = dgvLayerInfo.Rows[i].Cells[1].Value.ToString();
                li.sStdLayerName = dgvLayerInfo.Rows[i].Cells[2].Value.ToString();
                string sTemp = dgvLayerInfo.Rows[i].Cells[4].Value.ToString();
                float fTemp = 0.0f;
                if (!float.TryParse(sTemp, out fTemp))
                {
                    // Rows before this one have already been written back, and the fields set
                    // after the loop keep their old values.
                    return;
                }
                // The grid shows the base in metres, so -2.5 is stored as -2500.
                li.fLayerZ = fTemp * 1000;//转换成mm
                sTemp = dgvLayerInfo.Rows[i].Cells[3].Value.ToString();
                fTemp = 0.0f;
                if (!float.TryParse(sTemp, out fTemp))
                {
                    return;
                }
                // The height cell is multiplied by 0.001, so a shown 3000 is stored as 3.
                fTemp =fTemp*0.001f;

                li.fLayerHeight = fTemp;//转换成m
                m_LayerInfos[i] = li;
            }

            m_sPrjFileName = sPrjFileName;

            m_bReadCol = bGraphCol;
            m_bReadBeam = bGraphBeam;
            m_bReadAxis = bGraphAxis;
            m_bReadWall = bGraphWall;
            m_bReadWallHole = bGraphWallHole;
            m_bReadSlab = bGraphSlab;
            // Disabling OK keeps a second click from reading the grid again.
            btn_OK.Enabled = false;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Reloads the layer list only when the text names an existing file that differs, ignoring
        /// case, from the current m_sPrjFileName.
        /// </summary>
        private void tbxPrjFileName_TextChanged(object sender, EventArgs e)
        {
            string sPrjFileName = tbxPrjFileName.Text.Trim();
            if (!File.Exists(sPrjFileName))
            {
                return;
            }

            if (m_sPrjFileName.ToLower().CompareTo(sPrjFileName.ToLower()) == 0)
            {
                return;
            }

            m_sPrjFileName = sPrjFileName;

            // The new layer list comes from GetMetroSationLayerInfoFromRevit, and ReflashData then
            // rewrites the text box with its handler detached, so this does not loop.
            GetMetroSationLayerInfoFromRevit();
            ReflashData();
        }

        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CancelEdit drops an open edit, so the pending check state cannot overwrite the
            // values written below.
            dgvLayerInfo.CancelEdit();
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                // Each write to column 0 raises CellValueChanged, so while m_bOn is true the
                // standard names are renumbered row by row.
                dgvLayerInfo.Rows[i].Cells[0].Value = true;
                dgvLayerInfo.InvalidateCell(0, i);
                LayerInfo li = m_LayerInfos[i];
                li.bChecked = true;
                m_LayerInfos[i] = li;
            }
            btn_Cancel.Focus();
        }

        private void 全清ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dgvLayerInfo.CancelEdit();
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                dgvLayerInfo.Rows[i].Cells[0].Value = false;
                dgvLayerInfo.InvalidateCell(0, i);
                LayerInfo li = m_LayerInfos[i];
                li.bChecked = false;
                m_LayerInfos[i] = li;
            }
            btn_Cancel.Focus();
        }

        /// <summary>
        /// Checks rows at even zero-based indexes, so the 1st, 3rd, 5th rows are checked and the
        /// rest are cleared.
        /// </summary>
        private void 单数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                if (i % 2 == 0)
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = true;
                    LayerInfo li = m_LayerInfos[i];
                    li.bChecked = true;
                    m_LayerInfos[i] = li;
                }
                else
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = false;
                    LayerInfo li = m_LayerInfos[i];
                    li.bChecked = false;
                    m_LayerInfos[i] = li;
                }
                dgvLayerInfo.InvalidateCell(0, i);
            }
            btn_Cancel.Focus();
        }

        /// <summary>
        /// The opposite pattern: rows at odd zero-based indexes, that is the 2nd, 4th, 6th, are
        /// checked and the rest are cleared.
        /// </summary>
        private void 双数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvLayerInfo.Rows.Count; i++)
            {
                if (i % 2 == 1)
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = true;
                    LayerInfo li = m_LayerInfos[i];
                    li.bChecked = true;
                    m_LayerInfos[i] = li;
                }
                else
                {
                    dgvLayerInfo.Rows[i].Cells[0].Value = false;
                    LayerInfo li = m_LayerInfos[i];
                    li.bChecked = false;
                    m_LayerInfos[i] = li;
                }
                dgvLayerInfo.InvalidateCell(0, i);
            }
            btn_Cancel.Focus();
        }
    }
}
