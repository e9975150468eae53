/*
 * Loads the floor list of a structural project, lets the user adjust the basement count, the
 * ground-floor elevation, per-floor heights and which floors and member types to read, then passes
 * the form to a command for conversion. Initialize finds the project through a fixed path file and
 * fills m_LayerInfos through a CssCadInterface session. The Load handler then shows those fields
 * through ReflashData. Text-box edits, height-cell edits and the context menu write back into the
 * public fields and m_LayerInfos, kept row-for-row with the grid. The OK button re-reads the grid,
 * commits the options and calls ConvertGSToRevit with this form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriLin;
using System.IO;

namespace PrivoNia
{
    public partial class FormReadRENVEVEL : Form
    {
        /// <summary>
        /// Full project path with its extension. GetJianLayerInfoFromRENVEVEL drops the last four
        /// characters to form the name it passes to the interface.
        /// </summary>
        public  string m_sPrjFileName = "";
        /// <summary>
        /// Basement count plus one, so 1 means no basement. The text box shows m_iLayerNo - 1, and
        /// btn_OK_Click and tBxLayer_TextChanged store the typed count + 1.
        /// </summary>
        public  int    m_iLayerNo = 1;
        /// <summary>
        /// Elevation in metres given to the row named 建筑1层. ModifyLayerZ derives every other row's
        /// bottom from it.
        /// </summary>
        public  float  m_fLayerZ;
        /// <summary>
        /// Number of floor rows returned by GetJianHeigh at the last load. The basement count may
        /// not exceed it.
        /// </summary>
        public  int    m_iNumJian = 1;
        /// <summary>
        /// Command whose ConvertGSToRevit receives this form once btn_OK_Click has validated and
        /// committed the options.
        /// </summary>
        public Command_WriteToRevit m_FatherCommand;

        //读入构件选项
        public bool m_bReadCol = true;
        /// <summary>
        /// Member-type switches. ReflashData copies them into the check boxes, and only
        /// btn_OK_Click writes them back.
        /// </summary>
        public bool m_bReadBeam = true;
        public bool m_bReadSecondBeam = true;
        public bool m_bReadWall = true;
        public bool m_bReadWallHole = true;
        public bool m_bReadSlab = true;

        //楼层单品信息
        public struct LayerInfo
        {
            /// <summary>
            /// LayerInfo is a struct, so m_LayerInfos[i] returns a copy. Every edit here copies the
            /// element out, changes it and assigns it back, or the change is lost.
            /// </summary>
            public string sLayerName;
            public bool bChecked;
            /// <summary>
            /// Bottom elevation in metres.
            /// </summary>
            public float fLayerZ;
            /// <summary>
            /// Height in metres. The grid's height column is read back as millimetres and scaled by
            /// 0.001.
            /// </summary>
            public float fLayerHeight;
        }
        /// <summary>
        /// One entry per grid row in the same order. All handlers index both with the same row
        /// number.
        /// </summary>
        public List<LayerInfo> m_LayerInfos = new List<LayerInfo>();

        public FormReadRENVEVEL()
        {
            InitializeComponent();
            LabProcessInfo.Text = "";
            // Progress reporting and cancellation are enabled on the worker before any use.
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// Takes the first line of the fixed path file as the project path. It returns false with a
        /// message if the path file can't be opened or the named project file doesn't exist, and
        /// sFileName is already overwritten in the second case.
        /// </summary>
        private bool GetCurrentGsPrjPath(ref string sFileName)
        {
            StreamReader sr = null;
            try
            {
                // Open the product path
                sr = new StreamReader(@"c:\renvevel\renvevel.pat", System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                MessageBox.Show(@"工程路径:c:\renvevel\renvevel.pat不存在，请先打开广厦主菜单并选择工程");
                return false;
            }

            // Read the first line only
            sFileName = sr.ReadLine();

            // Close the file
            sr.Close();

            // Check the file name
            if (!System.IO.File.Exists(sFileName) )
            {
                MessageBox.Show(@"工程路径:" + sFileName + "不存在");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读广厦工程的基本信息
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // The path must be set first, because the layer loader slices m_sPrjFileName.
            if (!GetCurrentGsPrjPath(ref m_sPrjFileName))
            {
                return false;
            }

            if (!GetJianLayerInfoFromRENVEVEL())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 从广厦CAD中读入建筑层信息
        /// </summary>
        /// <returns></returns>
        private bool GetJianLayerInfoFromRENVEVEL()
        {
            // Example: "D:\job\a.prj" becomes "D:\job\a".
            string sPrjName = m_sPrjFileName.Substring(0, m_sPrjFileName.Length - 4);
            // Overwrites m_iLayerNo and m_fLayerZ with the values stored for the project, so a
            // reload discards earlier edits to them.
            CssCadInterface.GetGsJianInfoFromPrjIni(sPrjName, out m_iLayerNo, out m_fLayerZ);


	        CssCadInterface.InitRENVEVEL( sPrjName );
	        // On failure the session data is deleted before returning false, so no exit leaves the
	        // interface initialized.
	        if( !CssCadInterface.ReadGSGenAndLayerInform() )
            {
                MessageBox.Show("读入工程" + m_sPrjFileName + "的结构信息不成功");
                CssCadInterface.DeleteAllGSData();
                CssCadInterface.DeleteRENVEVEL();
                return false;
            }

            m_LayerInfos.Clear();
            LayerInfo layerInfo;

            //////////////////////////////////取层高信息
  	        float fBottomEleaion = 0;//同底时的基准相对标高(m)
  	        // Buffers filled by GetJianHeigh through a reference to their first element, with a
  	        // fixed capacity of 500 entries.
  	        int[] iNpoint = new int[500];
  	        float[] fBasePoint = new float[500];

            // Returns the floor count and writes the common bottom elevation and the floor
            // elevations. As the code below uses them, fBasePoint[k] is the top of row k and the
            // bottom of row k+1.
            int iJianNo = CssCadInterface.GetJianHeigh(m_iLayerNo, m_fLayerZ, ref fBottomEleaion, ref iNpoint[0], ref fBasePoint[0]);
            // If there are fewer floors than the basement count plus one, the basement setting
            // drops to none and the query is repeated.
            if (iJianNo < m_iLayerNo)
            {
                m_iLayerNo = 1;
                iJianNo = CssCadInterface.GetJianHeigh(m_iLayerNo, m_fLayerZ, ref fBottomEleaion, ref iNpoint[0], ref fBasePoint[0]);
            }
            m_iNumJian = iJianNo;

            // Rows below the first above-ground floor get negative numbers, and number zero is
            // skipped. Example with m_iLayerNo 3: row 0 gives 2-3=-1, which becomes -2 ("建筑-2层");
            // row 1 gives 0, which becomes -1; row 2 gives 1 ("建筑1层").
            int iLayerID = 2-m_iLayerNo;
            if (iLayerID <= 0)
                iLayerID--;
            string sLayerName = "建筑" + iLayerID.ToString() + "层";
		    layerInfo.sLayerName	= sLayerName;
		    layerInfo.bChecked		= true;
            layerInfo.fLayerZ       = fBottomEleaion;
            // Row 0 spans from the common bottom to fBasePoint[0].
            layerInfo.fLayerHeight  = fBasePoint[0]-fBottomEleaion;

            m_LayerInfos.Add(layerInfo);
	        // Adds the remaining iJianNo-1 rows. Row ii+1 spans fBasePoint[ii] to
	        // fBasePoint[ii+1], with its bottom rounded to three decimals.
	        for(int ii=0; ii <(iJianNo-1); ii++)
            {
                iLayerID = ii + 1 + 2-m_iLayerNo;
                if (iLayerID <= 0)
                    iLayerID--;
                sLayerName = "建筑" + iLayerID.ToString() + "层";
                layerInfo.sLayerName    = sLayerName;
                layerInfo.bChecked      = true;
                layerInfo.fLayerZ       = fBasePoint[ii];
                layerInfo.fLayerZ       = (float)Math.Round(layerInfo.fLayerZ,3);
                layerInfo.fLayerHeight  = fBasePoint[ii + 1] - fBasePoint[ii];

 		        m_LayerInfos.Add(layerInfo);
	        }

            // The same teardown runs as in the failure branch, so every exit after InitRENVEVEL
            // makes both calls.
            CssCadInterface.DeleteAllGSData();
            CssCadInterface.DeleteRENVEVEL();

            return true;
        }

        /// <summary>
        /// 取地上1层的楼层信息的索引号（0为起始）
        /// </summary>
        /// <returns></returns>
        private int GetFirstLayerIndex()
        {
            // Returns 0 when no row carries that name, so callers then anchor on the first row.
            int iIndex = 0;
            for (int ii = 0; ii < m_LayerInfos.Count; ii++ )
            {
                if(m_LayerInfos[ii].sLayerName == "建筑1层")
                {
                    iIndex = ii;
                    break;
                }
            }
            return iIndex;
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void ReflashData()
        {
            // Detaches the handlers so the writes below don't start recalculations. They are
            // attached again at the end, and because the designer never attaches them, the first
            // call here is what enables them.
            tbxLayerZ.TextChanged -= new EventHandler(tbxLayerZ_TextChanged);
            tBxLayer.TextChanged -= new EventHandler(tBxLayer_TextChanged);
            tbxPrjFileName.TextChanged -= new EventHandler(tbxPrjFileName_TextChanged);
            dgvLayerInfo.CellValueChanged -= new DataGridViewCellEventHandler(dgvLayerInfo_CellValueChanged);

            int iLayerNum = m_iLayerNo - 1;

            tBxLayer.Text = iLayerNum.ToString();
            tbxLayerZ.Text = m_fLayerZ.ToString();
            tbxPrjFileName.Text = m_sPrjFileName;

            //构件选择
            cbxGraphCol.Checked = m_bReadCol;
            cbxGraphBeam.Checked = m_bReadBeam;
            cbxGraphSecondBeam.Checked = m_bReadSecondBeam;
            cbxGraphWall.Checked = m_bReadWall;
            cbxGraphWallHole.Checked = m_bReadWallHole;
            cbxGraphSlab.Checked = m_bReadSlab;

            dgvLayerInfo.Rows.Clear();
            // Creates all rows in one call, then fills each by the index it shares with
            // m_LayerInfos.
            dgvLayerInfo.Rows.Add(m_LayerInfos.Count);
            for (int ii = 0; ii < m_LayerInfos.Count; ii++ )
            {
                dgvLayerInfo.Rows[ii].Cells[0].Value = m_LayerInfos[ii].bChecked;
                dgvLayerInfo.Rows[ii].Cells[1].Value = m_LayerInfos[ii].sLayerName;
                dgvLayerInfo.Rows[ii].Cells[2].Value = m_LayerInfos[ii].fLayerZ;
                // Whatever Utils.mTomm10Model produces is later parsed from column 3 as
                // millimetres.
                dgvLayerInfo.Rows[ii].Cells[3].Value = Utils.mTomm10Model(m_LayerInfos[ii].fLayerHeight);
            }
            tbxLayerZ.TextChanged += new EventHandler(tbxLayerZ_TextChanged);
            tBxLayer.TextChanged += new EventHandler(tBxLayer_TextChanged);
            tbxPrjFileName.TextChanged += new EventHandler(tbxPrjFileName_TextChanged);
            dgvLayerInfo.CellValueChanged += new DataGridViewCellEventHandler(dgvLayerInfo_CellValueChanged);
        }

        /// <summary>
        /// 编辑“你录入楼层范围”时调整楼层名称
        /// </summary>
        /// <param name="iLayerNo">地下室层数</param>
        private void ModifyJianLayerName(int iLayerNo)
        {
            // Reapplies the naming rule from GetJianLayerInfoFromRENVEVEL to the existing rows
            // without touching elevations or heights.
            int iLayerID = 2-iLayerNo;
            if (iLayerID <= 0)
                iLayerID--;
            string sLayerName = "建筑" + iLayerID.ToString() + "层";
            LayerInfo layerInfo = m_LayerInfos[0];
            layerInfo.sLayerName = sLayerName;
            m_LayerInfos[0] = layerInfo;

            for (int ii = 0; ii < m_LayerInfos.Count-1; ii++)
            {
                iLayerID = ii + 1 + 2 - iLayerNo;
                if (iLayerID <= 0)
                    iLayerID--;
                sLayerName = "建筑" + iLayerID.ToString() + "层";
                layerInfo = m_LayerInfos[ii+1];
                layerInfo.sLayerName = sLayerName;
                m_LayerInfos[ii+1] = layerInfo;
            }

            // Only column 1 is rewritten, and CellValueChanged returns early for it.
            for (int ii = 0; ii < m_LayerInfos.Count; ii++ )
            {
                dgvLayerInfo.Rows[ii].Cells[1].Value = m_LayerInfos[ii].sLayerName;
            }
        }

        /// <summary>
        /// 修改楼层底标高
        /// </summary>
        /// <param name="fLayerZ">底标高</param>
        private void ModifyLayerZ(float fLayerZ)
        {
            // The anchor is found by name, so the names must match the current basement count
            // before this runs.
            int iFirstLayerIndex = GetFirstLayerIndex();
            LayerInfo layerInfo = m_LayerInfos[iFirstLayerIndex];
            layerInfo.fLayerZ = fLayerZ;
            m_LayerInfos[iFirstLayerIndex] = layerInfo;

            float fBottomIndex = fLayerZ;
            // Moving down, each row's bottom is the bottom above minus its own height. Example:
            // the anchor at index 2 sits at 0, and rows 1 and 0 are 4.0 and 3.0 high, so row 1
            // gets -4.0 and row 0 gets -7.0.
            for (int ii = iFirstLayerIndex - 1; ii >= 0; ii-- )
            {
                layerInfo = m_LayerInfos[ii];
                layerInfo.fLayerZ = fBottomIndex - layerInfo.fLayerHeight;
                m_LayerInfos[ii] = layerInfo;
                fBottomIndex -= layerInfo.fLayerHeight;
            }

            fBottomIndex = fLayerZ;
            // Moving up, row ii's bottom is row ii-1's bottom plus row ii-1's height. An anchor at
            // 0 that is 3.5 high puts the next row at 3.5.
            for (int ii = iFirstLayerIndex + 1; ii < m_LayerInfos.Count; ii++)
            {
                layerInfo = m_LayerInfos[ii - 1];
                layerInfo.fLayerZ = fBottomIndex + layerInfo.fLayerHeight;
                fBottomIndex += layerInfo.fLayerHeight;

                layerInfo.fLayerHeight = m_LayerInfos[ii].fLayerHeight;
                m_LayerInfos[ii] = layerInfo;
            }

            for (int ii = 0; ii < m_LayerInfos.Count; ii++)
            {
                dgvLayerInfo.Rows[ii].Cells[2].Value = m_LayerInfos[ii].fLayerZ;
                // Stores the value rounded to three decimals. The CellValueChanged this raises
                // ignores column 2.
                dgvLayerInfo.Rows[ii].Cells[2].Value = (float)Math.Round(Convert.ToDouble(dgvLayerInfo.Rows[ii].Cells[2].Value), 3);
            }
        }

        private void FormReadRENVEVEL_Load(object sender, EventArgs e)
        {
            dgvLayerInfo.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Displays whatever Initialize or the defaults left in the fields.
            ReflashData();
        }

        private void FormReadRENVEVEL_SizeChanged(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Seeds the dialog's folder and file name from the current text. A chosen file is written
        /// to the text box, which fires tbxPrjFileName_TextChanged and reloads the floors when the
        /// path differs.
        /// </summary>
        private void BtnBrowse_Click(object sender, EventArgs e)
        {

            string sPrjFileName = tbxPrjFileName.Text.Trim();
            string sDirString = CyriLin.OS.GetDirectoryOfFilePath(sPrjFileName);
            string sFileName = CyriLin.OS.GetShortPathOfFilePath(sPrjFileName);

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = sDirString;
            ofd.DefaultExt = "prj";
            ofd.FileName = sFileName;
            ofd.Filter = "广厦工程文件|*.prj";
            ofd.RestoreDirectory = true;
            ofd.FilterIndex = 1;
            ofd.Multiselect = false;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tbxPrjFileName.Text = ofd.FileName;
            }                     
        }

        //转换按钮
        private void btn_OK_Click(object sender, EventArgs e)
        {
            string sPrjFileName = tbxPrjFileName.Text.Trim();
            int    iLayerNo = -1;
            float  fLayerZ = 0;
            bool   bReadCol = true;
            bool   bReadBeam = true;
            bool   bReadSecondBeam = true;
            bool   bReadWall = true; 
            bool   bReadWallHole = true; 
            bool   bReadSlab = true; 

            // Checks run in this order. Each failure selects the offending box and returns before
            // any field changes.
            if (!int.TryParse(tBxLayer.Text.Trim(), out iLayerNo))
            {
                MessageBox.Show("地下室层数输入框中不是合法的整数");
                tBxLayer.SelectAll();
                tBxLayer.Focus();
                return;
            }
            if (!float.TryParse(tbxLayerZ.Text.Trim(), out fLayerZ))
            {
                MessageBox.Show("建筑一层相对水平面的标高的输入框中不是合法的浮点数");
                tbxLayerZ.SelectAll();
                tbxLayerZ.Focus();
                return;
            }
            if (sPrjFileName.Length == 0)
            {
                MessageBox.Show("广厦录入数据路径和工程名不能为空");
                tbxPrjFileName.SelectAll();
                tbxPrjFileName.Focus();
                return;
            }
            if (iLayerNo < 0)
            {
                MessageBox.Show("地下室层数要大于等于0");
                tBxLayer.SelectAll();
                tBxLayer.Focus();
                return;
            }
            // Compared with m_iNumJian from the last load.
            if (iLayerNo > m_iNumJian)
            {
                MessageBox.Show("地下室层数大于总结构层数！");
                tBxLayer.SelectAll();
                tBxLayer.Focus();
                return;
            }

            bReadCol = cbxGraphCol.Checked;
            bReadBeam = cbxGraphBeam.Checked;
            bReadSecondBeam = cbxGraphSecondBeam.Checked;
            bReadWall = cbxGraphWall.Checked;
            bReadWallHole = cbxGraphWallHole.Checked;
            bReadSlab = cbxGraphSlab.Checked;

            // Reads the grid back into m_LayerInfos row by row. An unparseable elevation or height
            // returns silently, leaving earlier rows already replaced and the fields below
            // uncommitted.
            for (int ii = 0; ii < dgvLayerInfo.Rows.Count; ii++)
            {
                LayerInfo layerInfo = new LayerInfo();
                layerInfo.bChecked = (bool)dgvLayerInfo.Rows[ii].Cells[0].Value;
                layerInfo.sLayerName = dgvLayerInfo.Rows[ii].Cells[1].Value.ToString();

                string sLayerZ = dgvLayerInfo.Rows[ii].Cells[2].Value.ToString();
                float fValue = 0;
                if (!float.TryParse(sLayerZ, out fValue))
                {
                    return;
                }
                layerInfo.fLayerZ = fValue;

                string sLayerHeight = dgvLayerInfo.Rows[ii].Cells[3].Value.ToString();
                fValue = 0;
                if (!float.TryParse(sLayerHeight, out fValue))
                {
                    return;
                }
                // Example: "3000" becomes 3.0 m. Any value up to 0.000001 m is rejected.
                fValue *= 0.001f;//单位变为：m
                if (fValue < 0.000001)
                {
                    MessageBox.Show("楼层层高>0");
                    dgvLayerInfo.Focus();
                    return;
                }
                layerInfo.fLayerHeight = fValue;
                m_LayerInfos[ii] = layerInfo;
            }

			m_sPrjFileName	 = sPrjFileName;
			// Stored as count + 1, following m_iLayerNo's convention.
			m_iLayerNo		 = iLayerNo + 1;
			m_fLayerZ		 = fLayerZ;
            m_bReadCol       = bReadCol;
            m_bReadBeam      = bReadBeam;
            m_bReadSecondBeam= bReadSecondBeam;
            m_bReadWall      = bReadWall;
            m_bReadWallHole  = bReadWallHole;
            m_bReadSlab      = bReadSlab;
            // Only this line in the class changes the OK button's Enabled state.
            btn_OK.Enabled = false;

            //进行转换
            m_FatherCommand.ConvertGSToRevit(this);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 地下室层数改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tBxLayer_TextChanged(object sender, EventArgs e)
        {
            int iLayerNo = -1;
            // Unparseable or negative text is ignored silently, so partial typing doesn't raise
            // messages.
            if (!int.TryParse(tBxLayer.Text.Trim(), out iLayerNo))
            {
                return;
            }
            if (iLayerNo<0)
            {
                return;
            }

            // An unchanged basement count does nothing.
            if(iLayerNo+1 == m_iLayerNo)
            {
                return;
            }

            if (iLayerNo > m_iNumJian)
            {
                MessageBox.Show("地下室层数大于总结构层数！");
                tBxLayer.SelectAll();
                tBxLayer.Focus();
                return;
            }

            // Renaming must come before ModifyLayerZ, which finds its anchor by name. Example:
            // typing 2 sets m_iLayerNo to 3, so row 2 becomes 建筑1层 and takes m_fLayerZ.
            m_iLayerNo = iLayerNo+1;
            ModifyJianLayerName(m_iLayerNo);
            ModifyLayerZ(m_fLayerZ);
        }
        /// <summary>
        /// 建筑一层相对水平面的标高改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxLayerZ_TextChanged(object sender, EventArgs e)
        {
            float fLayerZ = 0;
            if (!float.TryParse(tbxLayerZ.Text.Trim(), out fLayerZ))
            {
                return;
            }

            // Differences below 0.000001 count as unchanged, so re-entering the same value doesn't
            // recompute.
            if (Math.Abs(m_fLayerZ - fLayerZ) < 0.000001)
            {
                return;
            }
            m_fLayerZ = fLayerZ;
            ModifyLayerZ(m_fLayerZ);
        }
        /// <summary>
        /// 工程名改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxPrjFileName_TextChanged(object sender, EventArgs e)
        {
            string sPrjName = tbxPrjFileName.Text.Trim();
            // Only an existing file triggers a reload, and the comparison ignores case, so the
            // same path in other casing is skipped.
            if (!System.IO.File.Exists(sPrjName))
            {
                return;
            }

            if (m_sPrjFileName.ToLower().CompareTo(sPrjName.ToLower()) == 0)
            {
                return;
            }

            m_sPrjFileName = sPrjName;
            // The reload replaces m_LayerInfos, the basement count and the elevation from the
            // project, and ReflashData then redraws every control.
            GetJianLayerInfoFromRENVEVEL();
            ReflashData();
        }

        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Updates both the grid cell and the list entry to keep them aligned. InvalidateCell
            // repaints the check box.
            for(int ii= 0; ii< dgvLayerInfo.Rows.Count; ii++)
            {
                dgvLayerInfo.Rows[ii].Cells[0].Value = true;
                dgvLayerInfo.InvalidateCell(0, ii);
                LayerInfo layerInfo = m_LayerInfos[ii];
                layerInfo.bChecked = true;
                m_LayerInfos[ii] = layerInfo;
            }
            btn_Cancel.Focus();
        }

        private void 全清ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int ii = 0; ii < dgvLayerInfo.Rows.Count; ii++)
            {
                dgvLayerInfo.Rows[ii].Cells[0].Value = false;
                dgvLayerInfo.InvalidateCell(0, ii);
                LayerInfo layerInfo = m_LayerInfos[ii];
                layerInfo.bChecked = false;
                m_LayerInfos[ii] = layerInfo;
            }
            btn_Cancel.Focus();
        }

        private void 单数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checks the rows at indices 0, 2, 4 and so on (the first, third and fifth rows) and
            // clears the rest.
            for (int ii = 0; ii < dgvLayerInfo.Rows.Count; ii++)
            {
                if (ii % 2 == 0)
                {
                    dgvLayerInfo.Rows[ii].Cells[0].Value = true;
                    LayerInfo layerInfo = m_LayerInfos[ii];
                    layerInfo.bChecked = true;
                    m_LayerInfos[ii] = layerInfo;
                }
                else
                {
                    dgvLayerInfo.Rows[ii].Cells[0].Value = false;
                    LayerInfo layerInfo = m_LayerInfos[ii];
                    layerInfo.bChecked = false;
                    m_LayerInfos[ii] = layerInfo;
                }
                dgvLayerInfo.InvalidateCell(0, ii);
            }
            btn_Cancel.Focus();
        }

        private void 双数选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The reverse of 单数选: it checks indices 1, 3, 5 and so on and clears the rest.
            for (int ii = 0; ii < dgvLayerInfo.Rows.Count; ii++)
            {
                if (ii % 2 == 1)
                {
                    dgvLayerInfo.Rows[ii].Cells[0].Value = true;
                    LayerInfo layerInfo = m_LayerInfos[ii];
                    layerInfo.bChecked = true;
                    m_LayerInfos[ii] = layerInfo;
                }
                else
                {
                    dgvLayerInfo.Rows[ii].Cells[0].Value = false;
                    LayerInfo layerInfo = m_LayerInfos[ii];
                    layerInfo.bChecked = false;
                    m_LayerInfos[ii] = layerInfo;
                }
                dgvLayerInfo.InvalidateCell(0, ii);
            }
            btn_Cancel.Focus();
        }

        private void 范围选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedRows holds only fully selected rows, which is why the message asks for a
            // selection in the row-header column.
            if (dgvLayerInfo.SelectedRows.Count == 0)
            {
                MessageBox.Show("要先在表格左边的固定列中选中行", "提示");
                return;
            }
            int iMinIndex = dgvLayerInfo.SelectedRows[0].Index;
            int iMaxIndex = dgvLayerInfo.SelectedRows[0].Index;

            // Finds the lowest and highest selected indices.
            for (int ii = 1; ii < dgvLayerInfo.SelectedRows.Count; ii++ )
            {
                if (iMinIndex > dgvLayerInfo.SelectedRows[ii].Index)
                {
                    iMinIndex = dgvLayerInfo.SelectedRows[ii].Index;
                }
                if (iMaxIndex < dgvLayerInfo.SelectedRows[ii].Index)
                {
                    iMaxIndex = dgvLayerInfo.SelectedRows[ii].Index;
                }
            }

            // Flips every row between those indices, unselected ones included. Example: with rows
            // 1 and 4 selected, rows 1 to 4 all toggle.
            for(int ii= iMinIndex; ii<= iMaxIndex; ii++)
            {
                bool value = !bool.Parse(dgvLayerInfo.Rows[ii].Cells[0].Value.ToString());
                dgvLayerInfo.Rows[ii].Cells[0].Value = value;
                LayerInfo layerInfo = m_LayerInfos[ii];
                layerInfo.bChecked = value;
                m_LayerInfos[ii] = layerInfo;
                dgvLayerInfo.InvalidateCell(0, ii);
            }
            btn_Cancel.Focus();
        }

        private void dgvLayerInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex -1 is the header row, so the menu opens only over data rows, at the
            // cursor's screen position.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                contextMenuStrip_DbGrid.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void dgvLayerInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only a height edit cascades. Writes to column 2 below re-enter this handler and stop
            // here.
            if (e.ColumnIndex != 3)
            {
                return;
            }
            string sLayerBottom = dgvLayerInfo.Rows[e.RowIndex].Cells[2].Value.ToString();
            float fLayerBottom = 0;
            if (!float.TryParse(sLayerBottom, out fLayerBottom))
            {
                return;
            }

            string sLayerHeight = dgvLayerInfo.Rows[e.RowIndex].Cells[3].Value.ToString();
            float fLayerHeight = 0;
            if (!float.TryParse(sLayerHeight, out fLayerHeight))
            {
                return;
            }
            // Converts millimetres to metres.
            fLayerHeight *= 0.001f;            

            LayerInfo layerInfo = m_LayerInfos[e.RowIndex];
            layerInfo.fLayerHeight = fLayerHeight;
            m_LayerInfos[e.RowIndex] = layerInfo;

            // Each later row's bottom is the previous bottom plus the previous height. Example:
            // row 1 at 3.0 with its height edited to 4500 puts row 2 at 7.5, and a row 2 height of
            // 3000 puts row 3 at 10.5. Rows above the edit don't change.
            for (int ii = e.RowIndex + 1; ii < dgvLayerInfo.Rows.Count; ii++)
            {
                fLayerBottom += fLayerHeight;
                layerInfo = m_LayerInfos[ii];
                layerInfo.fLayerZ = fLayerBottom;
                m_LayerInfos[ii] = layerInfo;
                dgvLayerInfo.Rows[ii].Cells[2].Value = m_LayerInfos[ii].fLayerZ;

                // An empty height cell counts as 0, so the next row gets the same bottom.
                if (dgvLayerInfo.Rows[ii].Cells[3].Value != null)
                {
                    string sLayerHeight1 = dgvLayerInfo.Rows[ii].Cells[3].Value.ToString();
                    fLayerHeight = 0;
                    if (!float.TryParse(sLayerHeight1, out fLayerHeight))
                    {
                        // Unparseable text stops the cascade, leaving later rows as they were.
                        return;
                    }
                    fLayerHeight *= 0.001f;
                }
                else
                {
                    fLayerHeight = 0;
                }
                
            }
        }

        /// <summary>
        /// ‘转换’GSCAD模型
        /// </summary>
        /// <returns></returns>
        bool ConvertGsToRevit()
        {
            return true;
        }

        /// <summary>
        /// 提示转换速度
        /// </summary>
        /// <param name="sInfo">提示信息</param>
        /// <param name="iProportion">进度(100表示转换完毕)</param>
        public void SetProgressInfo(string sInfo, int iProportion)
        {
            LabProcessInfo.Text = sInfo;
            // Update repaints the label at once, so the text appears even while the calling thread
            // is busy.
            LabProcessInfo.Update();
            // With the designer's default range of 0 to 100, a value outside it throws
            // ArgumentOutOfRangeException.
            ProgressBarInfo.Value = iProportion;
        }
    }
}
