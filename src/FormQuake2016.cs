/*
 * Lets the user pick a province, city and county from an SQLite database, or find one by keyword,
 * and turns that county's stored intensity, base acceleration and design group into three rows of
 * seismic parameters. Each row gives acceleration, characteristic period Tg and αmax, for
 * frequent, design and rare earthquakes. Loading opens the database, restores the last location
 * from a nine-character config value and fills three cascading combo boxes; their change handlers
 * reload the lower levels, query the county's row and refresh the grid. Every recalculation goes
 * through WriteGrid, which refills the three shared result arrays from m_Ner, m_Kd and m_Naf
 * before formatting them. Methods that set a combo selection in code detach its
 * SelectedIndexChanged handler first, so that change doesn't start a second cascade.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
 
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 建筑抗震设计规范（GB50011-2016）检索及参数计算工具
    /// </summary>
    public class FormQuake2016 : Form
    {
        /// <summary>
        /// 地震水准，1--多遇地震，2--设防烈度，3--罕遇地震
        /// </summary>
        public sbyte m_chQuakeLevel = 1;
        /// <summary>
        /// 设防烈度 VI/VII/VII.5/VIII/VIII.5/IX/(单精度)
        /// </summary>
        public float m_Naf = 7.0f;
        /// <summary>
        /// 设计地震分组 1/2/3
        /// </summary>
        public sbyte m_Ner = 1;
        /// <summary>
        /// 场地类别 0/1/2/3/4 --从0开始，与实际输入相同
        /// </summary>
        public sbyte m_Kd = 2;

        /// <summary>
        /// Opened in the Load handler, then closed and disposed in FormClosed. Every query here and
        /// the search dialog share this one connection, so the query methods need Load to have run
        /// first.
        /// </summary>
        private SQLiteConnection m_dbConnection;
        /// <summary>
        /// Three-character IDs of the current selection, e.g. "001". WriteIdToConfig joins them
        /// into the nine-character value that ReadIdFromConfig splits, and the parameter query keys
        /// on them. They stay empty until a Read method finds a match.
        /// </summary>
        private string m_currentProvinceId = "";
        private string m_currentCityId = "";
        private string m_currentCountyId = "";
        /// <summary>
        /// Display names of the current selection. The combo handlers compare the newly shown names
        /// with these and skip reloading when nothing changed.
        /// </summary>
        private string m_currentProvince = "";
        private string m_currentCity = "";
        private string m_currentCounty = "";

        /// <summary>
        /// The three result arrays are indexed 0, 1, 2 for frequent, design and rare earthquakes.
        /// This matches the grid rows added in Load and m_chQuakeLevel - 1. Only WriteGrid's Calc
        /// methods and the period text handler write them.
        /// </summary>
        private float[] m_fEigenPeriods = new float[3]; //特征周期
        private float[] m_fAfaMaxs = new float[3];      //影响系数最大值
        private float[] m_fAccelerations = new float[3];//基本地震加速度
        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private IContainer components;

        private GroupBox groupBox1;
        private TextBox tbxSearch;
        private Button btnCancel;
        private Button btnOk;
        private Button btnSearch;
        private Label label1;
        private GroupBox groupBox2;
        private ComboBox cmbSubstrict;
        private Label label5;
        private ComboBox cmbCounty;
        private Label label4;
        private ComboBox cmbCity;
        private Label label3;
        private ComboBox cmbProvince;
        private Label label2;
        private Label label6;
        private GroupBox groupBox3;
        private TextBox tbxQuakeLevel;
        private Label label11;
        private GroupBox groupBox4;
        private TextBox tbxEigenPeriodAddValue;
        private Label label10;
        private ComboBox cmbKd;
        private Label label9;
        private ComboBox cmbNer;
        private Label label8;
        private ComboBox cmbNaf;
        private Label label7;
        private DataGridView dgvResult;
        private DataGridViewTextBoxColumn ColumnAcceleration;
        private DataGridViewTextBoxColumn ColumnPeriod;
        private DataGridViewTextBoxColumn ColumnAfaMax;
        private Button btnSearch2;

        #region    基本方法

        /// <summary>
        /// 构造
        /// </summary>
        public FormQuake2016()
        {
            // Creates the controls and attaches their handlers. The database and combo contents
            // are loaded later, in the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// Builds one unbound result row whose header shows name. Its three empty cells follow the
        /// grid's column order: acceleration, characteristic period, αmax. WriteGrid fills cells by
        /// index, so this order must match the column order.
        /// </summary>
        private DataGridViewRow CreateAParamRow(string name)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.HeaderCell = new SimpleDataGridViewRowHeaderCell();
            row.HeaderCell.Value = name;
            // Load switches row auto-sizing off, so this fixed height is kept.
            row.Height = 25;

            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Style = ColumnAcceleration.DefaultCellStyle;
            cell.Value = "";
            cell.ReadOnly = false;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Style = ColumnPeriod.DefaultCellStyle;
            cell.Value = "";
            cell.ReadOnly = false;
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell();
            cell.Style = ColumnAfaMax.DefaultCellStyle;
            cell.Value = "";
            cell.ReadOnly = false;
            row.Cells.Add(cell);

            return row;
        }

        /// <summary>
        /// 读既有省份名称，不存在时新建
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        private string GetProvinceId(string sName)
        {
            // Looks the name up first. Only when no row matches does it allocate the next ID and
            // insert a new province, so a name already listed never causes a write. The new ID is
            // max(ProvinceId) + 1 in three digits: a maximum of "007" becomes 7, then 8, then
            // "008".
            string sResult;
            SQLiteCommand cmd = new SQLiteCommand("select ProvinceId from Province where ProvinceName=@name", m_dbConnection);
            cmd.Parameters.AddWithValue("@name", sName);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (! reader.Read())
            {
                cmd = new SQLiteCommand("select max(ProvinceId) as maxID from Province", m_dbConnection);
                SQLiteDataReader reader2 = cmd.ExecuteReader();
                if (!reader2.Read())
                {
                    sResult = "001";
                }
                else
                {
                    sResult = reader2["maxID"].ToString();
                    int i = CyriLin.StringToInt(sResult);
                    i++;
                    sResult = string.Format("{0:D3}", i).PadLeft(3, '0');
                }

                cmd = new SQLiteCommand("insert into Province (ProvinceId,ProvinceName) " + "values(@id,@name)", m_dbConnection);
                cmd.Parameters.AddWithValue("@id", sResult);
                cmd.Parameters.AddWithValue("@name", sName);
                cmd.ExecuteNonQuery();
            }
            else
            {
                sResult = reader["ProvinceId"].ToString();
            }
            return sResult;
        }

        /// <summary>
        /// 读既有城市名称，不存在时新建
        /// </summary>
        /// <param name="sProvinceId"></param>
        /// <param name="sName"></param>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        private string GetCityId(string sProvinceId, string sName, string sTableName)
        {
            // Same lookup-or-insert as GetProvinceId, but city IDs are numbered within one
            // province. The max is taken only over rows with this ProvinceId, so two provinces can
            // each have city "001". sTableName is joined into the SQL text, while values are bound
            // as parameters.
            string sResult;
            SQLiteCommand cmd = new SQLiteCommand("select CityId from " + sTableName + " where ProvinceId=@provinceId and CityName=@name", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@name", sName);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (! reader.Read())
            {
                cmd = new SQLiteCommand("select max(CityId) as maxID from " + sTableName + " where ProvinceId=@provinceId", m_dbConnection);
                cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
                SQLiteDataReader reader2 = cmd.ExecuteReader();
                if (!reader2.Read())
                {
                    sResult = "001";
                }
                else
                {
                    sResult = reader2["maxID"].ToString();
                    int i = CyriLin.StringToInt(sResult);
                    i++;
                    sResult = string.Format("{0:D3}", i).PadLeft(3, '0');
                }

                cmd = new SQLiteCommand("insert into " + sTableName + " (ProvinceId,CityId,CityName) " + "values(@provinceId,@id,@name)", m_dbConnection);
                cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
                cmd.Parameters.AddWithValue("@id", sResult);
                cmd.Parameters.AddWithValue("@name", sName);
                cmd.ExecuteNonQuery();
            }
            else
            {
                sResult = reader["CityId"].ToString();
            }
            return sResult;
        }

        /// <summary>
        /// 读既有市市辖区或县名称，不存在时新建
        /// </summary>
        /// <param name="sProvinceId"></param>
        /// <param name="sCityId"></param>
        /// <param name="sName"></param>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        private string GetCountyId(string sProvinceId, string sCityId, string sName, string sTableName)
        {
            // County IDs are numbered within one province and city pair, so the lookup, the max
            // and the insert all filter on both parent IDs.
            string sResult;
            SQLiteCommand cmd = new SQLiteCommand("select CountyId from " + sTableName + " where ProvinceId=@provinceId and CityId=@cityId and CountyName=@name", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@cityId", sCityId);
            cmd.Parameters.AddWithValue("@name", sName);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (! reader.Read())
            {
                cmd = new SQLiteCommand("select max(CountyId) as maxID from " + sTableName + " where ProvinceId=@provinceId and CityId=@cityId", m_dbConnection);
                cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
                cmd.Parameters.AddWithValue("@cityId", sCityId);
                SQLiteDataReader reader2 = cmd.ExecuteReader();
                if (!reader2.Read())
                {
                    sResult = "001";
                }
                else
                {
                    sResult = reader2["maxID"].ToString();
                    int i = CyriLin.StringToInt(sResult);
                    i++;
                    sResult = string.Format("{0:D3}", i).PadLeft(3, '0');
                }

                cmd = new SQLiteCommand("insert into " + sTableName + " (ProvinceId,CityId,CountyId,CountyName) " + "values(@provinceId,@cityId,@id,@name)", m_dbConnection);
                cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
                cmd.Parameters.AddWithValue("@cityId", sCityId);
                cmd.Parameters.AddWithValue("@id", sResult);
                cmd.Parameters.AddWithValue("@name", sName);
                cmd.ExecuteNonQuery();
            }
            else
            {
                sResult = reader["CountyId"].ToString();
            }
            return sResult;
        }

        private string GetProvinceName(string sId)
        {
            // Reverse of GetProvinceId, with no insert: returns the name for an ID, or an empty
            // string when no row matches.
            string sResult = "";
            SQLiteCommand cmd = new SQLiteCommand("select ProvinceName from Province where ProvinceId=@id", m_dbConnection);
            cmd.Parameters.AddWithValue("@id", sId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                sResult = reader["ProvinceName"].ToString();
            }
            return sResult;
        }

        private string GetCityName(string sProvinceId, string sId, string sTableName)
        {
            // Returns the city name for a province and city ID pair, or an empty string when none
            // matches.
            string sResult = "";
            SQLiteCommand cmd = new SQLiteCommand("select CityName from " + sTableName + " where ProvinceId=@provinceId and CityId=@id", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@id", sId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                sResult = reader["CityName"].ToString();
            }
            return sResult;
        }

        private string GetCountyName(string sProvinceId, string sCityId, string sId, string sTableName)
        {
            // Returns the county name for the full three-ID key, or an empty string when none
            // matches.
            string sResult = "";
            SQLiteCommand cmd = new SQLiteCommand("select CountyName from " + sTableName + " where ProvinceId=@provinceId and CityId=@cityId" + " and CountyId=@id", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@cityId", sCityId);
            cmd.Parameters.AddWithValue("@id", sId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                sResult = reader["CountyName"].ToString();
            }
            return sResult;
        }

        /// <summary>
        /// 获取当前抗震等级的特征周期
        /// </summary>
        /// <returns></returns>
        public float GetCurrentEigenPeriod()
        {
            // Valid only for m_chQuakeLevel 1 to 3, which map to array indexes 0 to 2. The value
            // is whatever the last WriteGrid or period-increment edit left there.
            return m_fEigenPeriods[m_chQuakeLevel - 1];
        }

        /// <summary>
        /// 获取当前抗震等级的影响系数
        /// </summary>
        /// <returns></returns>
        public float GetCurrentAfaMax()
        {
            // Same indexing as GetCurrentEigenPeriod: level 1 reads the frequent-earthquake αmax
            // and level 3 the rare one.
            return m_fAfaMaxs[m_chQuakeLevel - 1];
        }
        #endregion

        #region    中间方法
        /// <summary>
        /// 从config读取上次使用的地区Id
        /// </summary>
        /// <param name="sProvinceId"></param>
        /// <param name="sCityId"></param>
        /// <param name="sCountyId"></param>
        private static void ReadIdFromConfig(out string sProvinceId, out string sCityId, out string sCountyId)
        {
            // The stored value is the three IDs concatenated, and an empty value falls back to
            // "001001001". For "012003005" the split yields province "012", city "003" and county
            // "005". The value must be at least nine characters long for the Substring calls to
            // succeed.
            string sValue = "";
            TGsGlobal.Application.GsConfig.GetParam("QUAKEMOTION", "QUAKE2016", ref sValue);
            if (sValue.Length == 0)
            {
                sValue = "001001001";
            }
            sProvinceId = sValue.Substring(0, 3);
            sCityId = sValue.Substring(3, 3);
            sCountyId = sValue.Substring(6, 3);
        }

        /// <summary>
        /// 将当前地区Id存入config
        /// </summary>
        private void WriteIdToConfig()
        {
            // Writes the same nine-character layout that ReadIdFromConfig splits, so each of the
            // three IDs must keep three characters.
            string sValue = m_currentProvinceId + m_currentCityId + m_currentCountyId;
            TGsGlobal.Application.GsConfig.SetParam("QUAKEMOTION", "QUAKE2016", sValue);
        }

        /// <summary>
        /// 从数据库读取省份、市、County数据
        /// </summary>
        private void ReadData(string sProvinceId, string sCityId, string sCountyId)
        {
            // Loads top-down because each level's query filters on the parent IDs. A level whose
            // ID is not found selects nothing and leaves its current-selection fields unchanged.
            ReadProvince(sProvinceId);
            ReadCity("CityForQuake", sProvinceId, sCityId);
            ReadCounty("CountyForQuake", sProvinceId, sCityId, sCountyId);
        }

        /// <summary>
        /// 从数据库读取省份数据
        /// </summary>
        /// <param name="sProvinceId"></param>
        private void ReadProvince(string sProvinceId)
        {
            // The handler is detached while the list is rebuilt and the selection set, so filling
            // the box in code doesn't trigger the cascade that reloads cities and counties. It is
            // reattached at the end.
            cmbProvince.SelectedIndexChanged -= cmbProvince_SelectedIndexChanged;
            cmbProvince.Items.Clear();
            string sResultId = "";
            string sResult = "";
            bool bIsFirst = true;
            SQLiteCommand cmd = new SQLiteCommand("select ProvinceId, ProvinceName from Province order by ProvinceId", m_dbConnection);
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string sName = reader["ProvinceName"].ToString();
                string sId = reader["ProvinceId"].ToString();
                // With an empty ID the first province in ID order is chosen; otherwise only the
                // row with a matching ID is chosen. Every row is added to the list either way.
                if (sProvinceId.Length == 0)
                {
                    if (bIsFirst)
                    {
                        sResult = sName;
                        sResultId = sId;
                        bIsFirst = false;
                    }
                }
                else
                {
                    if (sId == sProvinceId)
                    {
                        sResult = sName;
                        sResultId = sId;
                    }
                }
                cmbProvince.Items.Add(sName);
            }
            // When nothing was chosen (empty table or unknown ID), Items.Clear has left the box
            // with no selection and the current province fields keep their old values.
            if (sResultId.Length > 0)
            {
                m_currentProvince = sResult;
                m_currentProvinceId = sResultId;
                cmbProvince.SelectedItem = m_currentProvince;
            }
            cmbProvince.SelectedIndexChanged += cmbProvince_SelectedIndexChanged;
        }

        /// <summary>
        /// 从数据库读取市数据
        /// </summary>
        /// <param name="sTableName"></param>
        /// <param name="sProvinceId"></param>
        /// <param name="sCityId"></param>
        private void ReadCity(string sTableName, string sProvinceId, string sCityId = "")
        {
            // Same pattern as ReadProvince, limited to the cities of sProvinceId. The province
            // handler relies on the default empty sCityId to select the first city of a newly
            // chosen province.
            cmbCity.SelectedIndexChanged -= cmbCity_SelectedIndexChanged;
            cmbCity.Items.Clear();
            string sResultId = "";
            string sResult = "";
            bool bIsFirst = true;
            SQLiteCommand cmd = new SQLiteCommand("select ProvinceId, CityId, CityName from " + sTableName + " where ProvinceId = @provinceId order by CityId", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string sName = reader["CityName"].ToString();
                string sId = reader["CityId"].ToString();
                if (sCityId.Length == 0)
                {
                    if (bIsFirst)
                    {
                        sResult = sName;
                        sResultId = sId;
                        bIsFirst = false;
                    }
                }
                else
                {
                    if (sId == sCityId)
                    {
                        sResult = sName;
                        sResultId = sId;
                    }
                }
                cmbCity.Items.Add(sName);
            }
            if (sResultId.Length > 0)
            {
                m_currentCity = sResult;
                m_currentCityId = sResultId;
                cmbCity.SelectedItem = m_currentCity;
            }
            cmbCity.SelectedIndexChanged += cmbCity_SelectedIndexChanged;
        }

        /// <summary>
        /// 从数据库读取县或市外区数据
        /// </summary>
        private void ReadCounty(string sTableName, string sProvinceId, string sCityId, string sCountyId = "")
        {
            // Same pattern for the counties of one province and city pair. The province and city
            // handlers call it without a county ID, so the first county becomes current.
            cmbCounty.SelectedIndexChanged -= cmbCounty_SelectedIndexChanged;
            cmbCounty.Items.Clear();
            string sResultId = "";
            string sResult = "";
            bool bIsFirst = true;
            SQLiteCommand cmd = new SQLiteCommand("select ProvinceId, CityId, CountyId, CountyName from " + sTableName + " where ProvinceId = @provinceId and CityId = @cityId order by CountyId", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@cityId", sCityId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                string sName = reader["CountyName"].ToString();
                string sId = reader["CountyId"].ToString();
                if (sCountyId.Length == 0)
                {
                    if (bIsFirst)
                    {
                        sResult = sName;
                        sResultId = sId;
                        bIsFirst = false;
                    }
                }
                else
                {
                    if (sId == sCountyId)
                    {
                        sResult = sName;
                        sResultId = sId;
                    }
                }
                cmbCounty.Items.Add(sName);
            }
            if (sResultId.Length > 0)
            {
                m_currentCounty = sResult;
                m_currentCountyId = sResultId;
                cmbCounty.SelectedItem = m_currentCounty;
            }
            cmbCounty.SelectedIndexChanged += cmbCounty_SelectedIndexChanged;
        }

        /// <summary>
        /// 查询地震动参数
        /// </summary>
        /// <param name="sProvinceId"></param>
        /// <param name="sCityId"></param>
        /// <param name="sCountyId"></param>
        /// <param name="Naf"></param>
        /// <param name="Ner"></param>
        private void QueryQuakeParam(string sProvinceId, string sCityId, string sCountyId, ref float Naf, ref sbyte Ner)
        {
            // Defaults used when no QuakeData row matches: intensity 7.0, acceleration 0.2, group
            // 1. With these values the chain below lands on the fourth branch, so a county without
            // data reports Naf 8.0 and group 1.
            float fNaf = 7.0f;
            float fAcc = 0.2f;
            sbyte chQuakeGroup = 1;
            SQLiteCommand cmd = new SQLiteCommand("select * from QuakeData where ProvinceId=@provinceId and CityId=@cityId and CountyId=@countyId", m_dbConnection);
            cmd.Parameters.AddWithValue("@provinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@cityId", sCityId);
            cmd.Parameters.AddWithValue("@countyId", sCountyId);
            SQLiteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                fNaf = CyriLin.StringToFloat(reader["FortificationIntensity"].ToString());
                fAcc = CyriLin.StringToFloat(reader["BaseAcceleration"].ToString());
                chQuakeGroup = CyriLin.StringToSByte(reader["QuakeGroup"].ToString());
            }

            // Maps the stored intensity and acceleration onto the six intensity values the form
            // uses. The branches are tested in ascending order with a 0.00001 tolerance, and the
            // first one whose intensity and acceleration bounds both hold wins. For intensity 7
            // and acceleration 0.15, the second branch fails on acceleration (0.15 is not below
            // 0.10001) and the third succeeds, giving 7.5.
            if (System.Math.Abs(fNaf) < 6.00001 && System.Math.Abs(fAcc) < 0.050010000000000006)
            {
                Naf = 6.0f;
            }
            else if (System.Math.Abs(fNaf) < 7.00001 && System.Math.Abs(fAcc) < 0.10001)
            {
                Naf = 7.0f;
            }
            else if (System.Math.Abs(fNaf) < 7.00001 && System.Math.Abs(fAcc) < 0.15001)
            {
                Naf = 7.5f;
            }
            else if (System.Math.Abs(fNaf) < 8.00001 && System.Math.Abs(fAcc) < 0.20001000000000002)
            {
                Naf = 8.0f;
            }
            else if (System.Math.Abs(fNaf) < 8.00001 && System.Math.Abs(fAcc) < 0.30001)
            {
                Naf = 8.5f;
            }
            else if (System.Math.Abs(fNaf) < 9.00001 && System.Math.Abs(fAcc) < 0.40001000000000003)
            {
                Naf = 9.0f;
            }
            else
            {
                // Any other pair shows a message and returns before Ner is set, so both ref
                // arguments keep their previous values.
                MessageBox.Show("未知设防烈度和加速度", "提示");
                return;
            }
            // Ner is assigned only after a recognised intensity, and takes the stored group as it
            // is.
            Ner = chQuakeGroup;
        }

        /// <summary>
        /// 根据已有的设防烈度，更新当前combobox值
        /// </summary>
        /// <param name="Naf"></param>
        private void SelectCurNaf(float Naf)
        {
            // Detached so the selection set in code doesn't run cmbNaf_SelectedIndexChanged and
            // its WriteGrid. Index 1, 7(0.10g), stays selected when Naf matches none of the six
            // values. Otherwise the index follows the same order as GetCurNaf and the box's item
            // list.
            cmbNaf.SelectedIndexChanged -= cmbNaf_SelectedIndexChanged;
            cmbNaf.SelectedIndex = 1;
            if (CyriLin.FloatNumberIsEqual(Naf, 6.0f, 0.00001))
            {
                cmbNaf.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7.0f, 0.00001))
            {
                cmbNaf.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 7.5f, 0.00001))
            {
                cmbNaf.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8.0f, 0.00001))
            {
                cmbNaf.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 8.5f, 0.00001))
            {
                cmbNaf.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(Naf, 9.0f, 0.00001))
            {
                cmbNaf.SelectedIndex = 5;
            }
            cmbNaf.SelectedIndexChanged += cmbNaf_SelectedIndexChanged;
        }

        /// <summary>
        /// 根据已有的设防地震分组，更新当前combobox值
        /// </summary>
        /// <param name="Ner"></param>
        private void SelectCurNer(sbyte Ner)
        {
            cmbNer.SelectedIndexChanged -= cmbNer_SelectedIndexChanged;
            // Groups 1 to 3 map to indexes 0 to 2. SelectedIndex rejects values outside the item
            // range, so Ner must be 1, 2 or 3.
            cmbNer.SelectedIndex = Ner - 1;
            cmbNer.SelectedIndexChanged += cmbNer_SelectedIndexChanged;
        }

        /// <summary>
        /// 根据已有的场地类别，更新当前combobox值
        /// </summary>
        /// <param name="Kd"></param>
        private void SelectCurKD(sbyte Kd)
        {
            cmbKd.SelectedIndexChanged -= cmbKd_SelectedIndexChanged;
            // m_Kd is already zero-based and matches the five items Ⅰ0, Ⅰ1, Ⅱ, Ⅲ, Ⅳ in order, so
            // it serves directly as the index.
            cmbKd.SelectedIndex = Kd;
            cmbKd.SelectedIndexChanged += cmbKd_SelectedIndexChanged;
        }

        /// <summary>
        /// 获取当前设防烈度值
        /// </summary>
        /// <returns></returns>
        private float GetCurNaf()
        {
            // Inverse of SelectCurNaf: index 0 to 5 gives 6, 7, 7.5, 8, 8.5, 9. With no selection
            // (index -1) the 7.0 default is returned.
            float f = 7.0f;
            switch (cmbNaf.SelectedIndex)
            {
                case 0:
                    f = 6.0f;
                    break;
                case 1:
                    f = 7.0f;
                    break;
                case 2:
                    f = 7.5f;
                    break;
                case 3:
                    f = 8.0f;
                    break;
                case 4:
                    f = 8.5f;
                    break;
                case 5:
                    f = 9.0f;
                    break;
            }
            return f;
        }

        /// <summary>
        /// 获取当前设防地震分组值
        /// </summary>
        /// <returns></returns>
        private sbyte GetCurNer()
        {
            // Index 0 to 2 becomes group 1 to 3. With no selection this gives 0, which
            // CalcEigenPeriod reports as an unknown group.
            return (sbyte)(cmbNer.SelectedIndex + 1);
        }

        /// <summary>
        /// 获取当前场地类别值
        /// </summary>
        /// <returns></returns>
        private sbyte GetCurKD()
        {
            // The index is the site class as stored in m_Kd, from 0 for Ⅰ0 to 4 for Ⅳ. No
            // selection gives -1, which CalcEigenPeriod reports as unknown.
            return (sbyte)cmbKd.SelectedIndex;
        }

        /// <summary>
        /// 将计算结果写入Grid
        /// </summary>
        private void WriteGrid()
        {
            // Recomputes all three arrays from m_Ner, m_Kd, m_Naf and the period increment box
            // before writing; nothing is cached between calls.
            CalcEigenPeriod();//计算特征周期
            CalcAfaMax();//计算设防影响系数
            CalcAcceleration();//计算地震动加速度

            // Row i shows index i of each array, so the loop relies on the three rows added in
            // Load; before those exist it writes nothing. Values are formatted to two decimals, so
            // 0.6 shows as "0.60".
            for (int i = 0; i < dgvResult.Rows.Count; i++)
            {
                dgvResult.Rows[i].Cells[0].Value = string.Format("{0:F2}", m_fAccelerations[i]);
                dgvResult.Rows[i].Cells[1].Value = string.Format("{0:F2}", m_fEigenPeriods[i]);
                dgvResult.Rows[i].Cells[2].Value = string.Format("{0:F2}", m_fAfaMaxs[i]);
            }
            dgvResult.Invalidate();
        }

        private void CalcEigenPeriod()
        {
            // Looks up Tg by design group in the outer switch and site class in the inner one. For
            // group 2 on class Ⅲ (m_Kd 3), Tg is 0.55. With the default increment of 0.05, the
            // rare-earthquake period becomes 0.60, while frequent and design keep 0.55.
            float Tg = 0.0f;//特征周期
            switch (m_Ner)
            {
                case 1:
                    switch (m_Kd)
                    {
                        case 0:
                            Tg = 0.2f;
                            break;
                        case 1:
                            Tg = 0.25f;
                            break;
                        case 2:
                            Tg = 0.35f;
                            break;
                        case 3:
                            Tg = 0.45f;
                            break;
                        case 4:
                            Tg = 0.65f;
                            break;
                        default:
                            // An unknown class or group shows a message and returns before the
                            // arrays are written, so the grid repeats the previous periods.
                            MessageBox.Show("未知场地类别", "提示");
                            return;
                    }
                    break;
                case 2:
                    switch (m_Kd)
                    {
                        case 0:
                            Tg = 0.25f;
                            break;
                        case 1:
                            Tg = 0.3f;
                            break;
                        case 2:
                            Tg = 0.4f;
                            break;
                        case 3:
                            Tg = 0.55f;
                            break;
                        case 4:
                            Tg = 0.75f;
                            break;
                        default:
                            MessageBox.Show("未知场地类别", "提示");
                            return;
                    }
                    break;
                case 3:
                    switch (m_Kd)
                    {
                        case 0:
                            Tg = 0.3f;
                            break;
                        case 1:
                            Tg = 0.35f;
                            break;
                        case 2:
                            Tg = 0.45f;
                            break;
                        case 3:
                            Tg = 0.65f;
                            break;
                        case 4:
                            Tg = 0.9f;
                            break;
                        default:
                            MessageBox.Show("未知场地类别", "提示");
                            return;
                    }
                    break;
                default:
                    MessageBox.Show("未知地震分组", "提示");
                    return;
            }

            // The increment text is parsed on every recalculation, so the rare-earthquake period
            // written here always follows the text box.
            float f = CyriLin.StringToFloat(tbxEigenPeriodAddValue.Text);
            m_fEigenPeriods[0] = Tg;
            m_fEigenPeriods[1] = Tg;
            m_fEigenPeriods[2] = Tg + f;
        }

        private void CalcAfaMax()
        {
            // Picks the αmax triple by intensity tier, with a 0.00001 tolerance on each upper
            // bound. So 7.5 falls in the third tier, and anything above 8.50001 uses the
            // intensity-9 values. For intensity 8 the triple is 0.16, 0.45 and 0.9.
            if (m_Naf < 6.00001)
            {
                m_fAfaMaxs[0] = 0.04f;
                m_fAfaMaxs[1] = 0.12f;
                m_fAfaMaxs[2] = 0.28f;
            }
            else if (m_Naf < 7.00001)
            {
                m_fAfaMaxs[0] = 0.08f;
                m_fAfaMaxs[1] = 0.23f;
                m_fAfaMaxs[2] = 0.5f;
            }
            else if (m_Naf < 7.50001)
            {
                m_fAfaMaxs[0] = 0.12f;
                m_fAfaMaxs[1] = 0.34f;
                m_fAfaMaxs[2] = 0.72f;
            }
            else if (m_Naf < 8.00001)
            {
                m_fAfaMaxs[0] = 0.16f;
                m_fAfaMaxs[1] = 0.45f;
                m_fAfaMaxs[2] = 0.9f;
            }
            else if (m_Naf < 8.50001)
            {
                m_fAfaMaxs[0] = 0.24f;
                m_fAfaMaxs[1] = 0.68f;
                m_fAfaMaxs[2] = 1.2f;
            }
            else
            {
                m_fAfaMaxs[0] = 0.32f;
                m_fAfaMaxs[1] = 0.9f;
                m_fAfaMaxs[2] = 1.4f;
            }
        }

        private void CalcAcceleration()
        {
            // Uses the same tiers as CalcAfaMax. The design-earthquake value at index 1 equals the
            // base acceleration shown in the matching cmbNaf item, e.g. 0.15 for 7(0.15g). Indexes
            // 0 and 2 are fixed constants for each tier.
            if (m_Naf < 6.00001)
            {
                m_fAccelerations[0] = 0.018367346f;
                m_fAccelerations[1] = 0.05f;
                m_fAccelerations[2] = 0.12755102f;
            }
            else if (m_Naf < 7.00001)
            {
                m_fAccelerations[0] = 0.035714284f;
                m_fAccelerations[1] = 0.1f;
                m_fAccelerations[2] = 0.2244898f;
            }
            else if (m_Naf < 7.50001)
            {
                m_fAccelerations[0] = 0.05612245f;
                m_fAccelerations[1] = 0.15f;
                m_fAccelerations[2] = 0.31632653f;
            }
            else if (m_Naf < 8.00001)
            {
                m_fAccelerations[0] = 0.07142857f;
                m_fAccelerations[1] = 0.2f;
                m_fAccelerations[2] = 0.40816325f;
            }
            else if (m_Naf < 8.50001)
            {
                m_fAccelerations[0] = 0.1122449f;
                m_fAccelerations[1] = 0.3f;
                m_fAccelerations[2] = 0.52040815f;
            }
            else
            {
                m_fAccelerations[0] = 0.14285713f;
                m_fAccelerations[1] = 0.4f;
                m_fAccelerations[2] = 0.63265306f;
            }
        }

        /// <summary>
        /// 当省市县变化时获得当前地震动参数
        /// </summary>
        private void GetResultByAddress()
        {
            // Runs after each location change and from both search buttons. The query overwrites
            // m_Naf and m_Ner, the three Select calls mirror the values into the boxes with
            // handlers detached, and WriteGrid then recalculates once. m_Kd is not stored per
            // county, so the site class keeps the user's choice.
            QueryQuakeParam(m_currentProvinceId, m_currentCityId, m_currentCountyId, ref m_Naf, ref m_Ner);
            SelectCurNaf(m_Naf);
            SelectCurNer(m_Ner);
            SelectCurKD(m_Kd);
            WriteGrid();
        }

        /// <summary>
        /// 判断新的地址是否和当前地址相同
        /// </summary>
        /// <returns></returns>
        private bool NewAddressIsEqualCurrentAddress()
        {
            // Compares the names now shown in all three boxes with the stored current names. True
            // means the event brings no new location, and the calling handler skips the database
            // work.
            string s = cmbProvince.Items[cmbProvince.SelectedIndex].ToString();
            string sCity = cmbCity.Items[cmbCity.SelectedIndex].ToString();
            string sCounty = cmbCounty.Items[cmbCounty.SelectedIndex].ToString();

            if (s != m_currentProvince)
            {
                return false;
            }
            if (sCity != m_currentCity)
            {
                return false;
            }
            if (sCounty != m_currentCounty)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region    事件

        private void FormQuake2016_Load(object sender, EventArgs e)
        {
            // The database file is expected in the add-in directory. FailIfMissing=false makes
            // SQLite create an empty file instead of failing when it is absent.
            string sFile = TGsGlobal.Application.AddinDir + @"\EarthquakeMotionData.db";
            
            string sConnection = "Data Source=" + sFile + ";Pooling=true;FailIfMissing=false;";
            m_dbConnection = new SQLiteConnection(sConnection);
            m_dbConnection.Open();

            string sProvinceId;
            string sCityId;
            string sCountyId;
            // Restores the last saved location before the grid rows exist. The Read methods keep
            // their handlers detached, so no WriteGrid runs yet.
            ReadIdFromConfig(out sProvinceId, out sCityId, out sCountyId); //从上次保存值开始读取数据
            ReadData(sProvinceId, sCityId, sCountyId);

            //设置Grid参数
            dgvResult.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvResult.RowHeadersDefaultCellStyle.Padding = new Padding(1);

            // Row order must match the index order of the result arrays: frequent, design, rare.
            dgvResult.Rows.Add(CreateAParamRow("多遇地震"));
            dgvResult.Rows.Add(CreateAParamRow("设防地震"));
            dgvResult.Rows.Add(CreateAParamRow("罕遇地震"));

            string sLevel;
            // Shows the level the caller preset in m_chQuakeLevel; any value other than 1 or 2 is
            // shown as rare.
            if (m_chQuakeLevel == 1)
            {
                sLevel = "1.多遇地震";
            }
            else if (m_chQuakeLevel == 2)
            {
                sLevel = "2.设防地震";
            }
            else
            {
                sLevel = "3.罕遇地震";
            }
            tbxQuakeLevel.Text = sLevel;
            // Setting this text fires tbxEigenPeriodAddValue_TextChanged, which runs WriteGrid now
            // that the rows exist.
            tbxEigenPeriodAddValue.Text = "0.05";
            // Shows the intensity, group and site class from the public fields. These are not the
            // values stored for the restored county until a location change or the second search
            // button runs GetResultByAddress.
            SelectCurNaf(m_Naf);
            SelectCurNer(m_Ner);
            SelectCurKD(m_Kd);
            WriteGrid();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Saves the current location IDs for the next opening. It then copies the box values
            // into the public fields the caller reads after DialogResult.OK.
            WriteIdToConfig();
            m_Naf = GetCurNaf();
            m_Ner = GetCurNer();
            m_Kd = GetCurKD();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel saves nothing to config. The public fields keep whatever the change handlers
            // last assigned while the form was open.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormQuake2016_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the connection opened in Load; no query may run after this.
            m_dbConnection.Close();
            m_dbConnection.Dispose();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            string sInput = tbxSearch.Text;
            sInput = sInput.Trim();
            // An empty or all-space query is rejected before any database work.
            if (sInput.Length == 0)
            {
                MessageBox.Show("请输入搜索词", "提示");
                return;
            }

            List<string> lstString = new List<string>();
            // Splits the text on spaces into the keyword list, which goes to the search dialog
            // together with the shared connection.
            CyriLin.String.Split(sInput, ref lstString, " ");

            FormSearchAddressForQuakeDlg dlg = new FormSearchAddressForQuakeDlg(m_dbConnection, 0, lstString);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // On OK, the three IDs picked in the dialog select the province, city and county
                // through a top-down reload.
                ReadData(dlg.m_sProvinceId, dlg.m_sCityId, dlg.m_sCountyId);
            }
            // Called after both OK and cancel, so the parameters are re-queried for whatever
            // location is current.
            GetResultByAddress();
        }

        private void cmbNaf_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each parameter box handler stores its value in the matching public field and
            // recalculates the whole grid.
            m_Naf = GetCurNaf();
            WriteGrid();
        }

        private void cmbNer_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_Ner = GetCurNer();
            WriteGrid();
        }

        private void cmbKd_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_Kd = GetCurKD();
            WriteGrid();
        }

        private void tbxEigenPeriodAddValue_TextChanged(object sender, EventArgs e)
        {
            // Sets the rare period from the frequent one. WriteGrid then recomputes all periods
            // from the table and the same text, so both routes give Tg plus the increment.
            float f = CyriLin.StringToFloat(tbxEigenPeriodAddValue.Text);
            m_fEigenPeriods[2] = m_fEigenPeriods[0] + f;
            WriteGrid();
        }

        private void cmbProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when the event brings the same location. Otherwise it derives the ID
            // from the shown name, and GetProvinceId inserts a Province row if the name is
            // unknown.
            if (NewAddressIsEqualCurrentAddress()) return;
            
            m_currentProvince = cmbProvince.Items[cmbProvince.SelectedIndex].ToString();
            m_currentProvinceId = GetProvinceId(m_currentProvince);
            // Reloads the cities with no ID, so the province's first city is chosen and
            // m_currentCityId is updated before the county list, which filters on it, is read.
            ReadCity("CityForQuake", m_currentProvinceId);
            ReadCounty("CountyForQuake", m_currentProvinceId, m_currentCityId);
            GetResultByAddress();
        }

        private void cmbCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress()) return;
            
            m_currentCity = cmbCity.Items[cmbCity.SelectedIndex].ToString();
            // Same flow one level down: the new city ID scopes the county list, and that list's
            // first entry becomes current.
            m_currentCityId = GetCityId(m_currentProvinceId, m_currentCity, "CityForQuake");
            ReadCounty("CountyForQuake", m_currentProvinceId, m_currentCityId);
            GetResultByAddress();
        }

        private void cmbCounty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress()) return;
            
            m_currentCounty = cmbCounty.Items[cmbCounty.SelectedIndex].ToString();
            // Only the county changes here, so the parameter query runs directly without reloading
            // any list.
            m_currentCountyId = GetCountyId(m_currentProvinceId, m_currentCityId, m_currentCounty, "CountyForQuake");
            GetResultByAddress();
        }
        #endregion

        private void btnSearch2_Click(object sender, EventArgs e)
        {
            // Re-queries and recalculates for the location currently selected, without changing
            // it.
            GetResultByAddress();
        }

        /// <summary>
        /// Disposes the components container when disposing and it exists, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and attaches the event handlers. GetCurNaf,
        /// GetCurNer, GetCurKD and the SelectCur methods translate to and from the item order of
        /// cmbNaf, cmbNer and cmbKd, so reordering the items changes the values stored. The result
        /// grid is read-only, with fixed sizes and no scroll bars, sized for the three rows Load
        /// adds.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            groupBox1 = new GroupBox();
            label1 = new Label();
            btnSearch = new Button();
            tbxSearch = new TextBox();
            btnCancel = new Button();
            btnOk = new Button();
            groupBox2 = new GroupBox();
            label6 = new Label();
            cmbSubstrict = new ComboBox();
            label5 = new Label();
            cmbCounty = new ComboBox();
            label4 = new Label();
            cmbCity = new ComboBox();
            label3 = new Label();
            cmbProvince = new ComboBox();
            label2 = new Label();
            groupBox3 = new GroupBox();
            tbxQuakeLevel = new TextBox();
            label11 = new Label();
            groupBox4 = new GroupBox();
            dgvResult = new DataGridView();
            ColumnAcceleration = new DataGridViewTextBoxColumn();
            ColumnPeriod = new DataGridViewTextBoxColumn();
            ColumnAfaMax = new DataGridViewTextBoxColumn();
            tbxEigenPeriodAddValue = new TextBox();
            label10 = new Label();
            cmbKd = new ComboBox();
            label9 = new Label();
            cmbNer = new ComboBox();
            label8 = new Label();
            cmbNaf = new ComboBox();
            label7 = new Label();
            btnSearch2 = new Button();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            ((ISupportInitialize)dgvResult).BeginInit();
            SuspendLayout();
            // groupBox1
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(btnSearch);
            groupBox1.Controls.Add(tbxSearch);
            groupBox1.Location = new Point(12, 9);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(282, 136);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "关键词搜索";
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(11, 109);
            label1.Name = "label1";
            label1.Size = new Size(113, 12);
            label1.TabIndex = 0;
            label1.Text = "多个请用空格分开。";
            // btnSearch
            btnSearch.Location = new Point(197, 104);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(75, 23);
            btnSearch.TabIndex = 1;
            btnSearch.Text = "搜索(&S)";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += btnSearch_Click;
            // tbxSearch
            tbxSearch.Location = new Point(11, 20);
            tbxSearch.Multiline = true;
            tbxSearch.Name = "tbxSearch";
            tbxSearch.Size = new Size(261, 75);
            tbxSearch.TabIndex = 0;
            // btnCancel
            btnCancel.Location = new Point(397, 360);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // btnOk
            btnOk.Location = new Point(252, 360);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 3;
            btnOk.Text = "确定";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // groupBox2
            groupBox2.Controls.Add(btnSearch2);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(cmbSubstrict);
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(cmbCounty);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(cmbCity);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(cmbProvince);
            groupBox2.Controls.Add(label2);
            groupBox2.Location = new Point(12, 151);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(282, 200);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "行政区名称搜索";
            // label6
            label6.Location = new Point(11, 159);
            label6.Name = "label6";
            label6.Size = new Size(243, 27);
            label6.TabIndex = 8;
            label6.Text = "提示：搜索结果将直接填入右方地震计算参数中。";
            // cmbSubstrict
            cmbSubstrict.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSubstrict.FormattingEnabled = true;
            cmbSubstrict.Location = new Point(99, 98);
            cmbSubstrict.Name = "cmbSubstrict";
            cmbSubstrict.Size = new Size(173, 20);
            cmbSubstrict.TabIndex = 6;
            cmbSubstrict.Visible = false;
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(11, 101);
            label5.Name = "label5";
            label5.Size = new Size(65, 12);
            label5.TabIndex = 5;
            label5.Text = "乡镇(街道)";
            label5.Visible = false;
            // cmbCounty
            cmbCounty.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCounty.FormattingEnabled = true;
            cmbCounty.Location = new Point(99, 72);
            cmbCounty.Name = "cmbCounty";
            cmbCounty.Size = new Size(173, 20);
            cmbCounty.TabIndex = 4;
            cmbCounty.SelectedIndexChanged += cmbCounty_SelectedIndexChanged;
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(11, 75);
            label4.Name = "label4";
            label4.Size = new Size(41, 12);
            label4.TabIndex = 3;
            label4.Text = "县(区)";
            // cmbCity
            cmbCity.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCity.FormattingEnabled = true;
            cmbCity.Location = new Point(99, 46);
            cmbCity.Name = "cmbCity";
            cmbCity.Size = new Size(173, 20);
            cmbCity.TabIndex = 2;
            cmbCity.SelectedIndexChanged += cmbCity_SelectedIndexChanged;
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(11, 49);
            label3.Name = "label3";
            label3.Size = new Size(17, 12);
            label3.TabIndex = 2;
            label3.Text = "市";
            // cmbProvince
            cmbProvince.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbProvince.FormattingEnabled = true;
            cmbProvince.Location = new Point(99, 20);
            cmbProvince.Name = "cmbProvince";
            cmbProvince.Size = new Size(173, 20);
            cmbProvince.TabIndex = 1;
            cmbProvince.SelectedIndexChanged += cmbProvince_SelectedIndexChanged;
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(11, 23);
            label2.Name = "label2";
            label2.Size = new Size(29, 12);
            label2.TabIndex = 0;
            label2.Text = "省份";
            // groupBox3
            groupBox3.Controls.Add(tbxQuakeLevel);
            groupBox3.Controls.Add(label11);
            groupBox3.Controls.Add(groupBox4);
            groupBox3.Controls.Add(tbxEigenPeriodAddValue);
            groupBox3.Controls.Add(label10);
            groupBox3.Controls.Add(cmbKd);
            groupBox3.Controls.Add(label9);
            groupBox3.Controls.Add(cmbNer);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(cmbNaf);
            groupBox3.Controls.Add(label7);
            groupBox3.Location = new Point(300, 9);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(415, 342);
            groupBox3.TabIndex = 2;
            groupBox3.TabStop = false;
            groupBox3.Text = "地震参数计算(带星号的参数将输出)";
            // tbxQuakeLevel
            tbxQuakeLevel.Location = new Point(141, 270);
            tbxQuakeLevel.Name = "tbxQuakeLevel";
            tbxQuakeLevel.ReadOnly = true;
            tbxQuakeLevel.Size = new Size(100, 21);
            tbxQuakeLevel.TabIndex = 10;
            // label11
            label11.AutoSize = true;
            label11.Location = new Point(7, 273);
            label11.Name = "label11";
            label11.Size = new Size(113, 12);
            label11.TabIndex = 9;
            label11.Text = "当前使用地震水准：";
            // groupBox4
            groupBox4.Controls.Add(dgvResult);
            groupBox4.Location = new Point(9, 129);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(398, 131);
            groupBox4.TabIndex = 8;
            groupBox4.TabStop = false;
            groupBox4.Text = "计算结果";
            // dgvResult
            dgvResult.AllowUserToAddRows = false;
            dgvResult.AllowUserToDeleteRows = false;
            dgvResult.AllowUserToResizeColumns = false;
            dgvResult.AllowUserToResizeRows = false;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvResult.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            dgvResult.ColumnHeadersHeight = 28;
            dgvResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgvResult.Columns.AddRange(new DataGridViewColumn[] { ColumnAcceleration, ColumnPeriod, ColumnAfaMax });
            dgvResult.Location = new Point(3, 20);
            dgvResult.MultiSelect = false;
            dgvResult.Name = "dgvResult";
            dgvResult.ReadOnly = true;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            dgvResult.RowHeadersDefaultCellStyle = rowHeaderStyle;
            dgvResult.RowHeadersWidth = 80;
            dgvResult.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvResult.RowsDefaultCellStyle = rowStyle;
            dgvResult.RowTemplate.Height = 23;
            dgvResult.RowTemplate.Resizable = DataGridViewTriState.False;
            dgvResult.ScrollBars = ScrollBars.None;
            dgvResult.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvResult.ShowCellErrors = false;
            dgvResult.ShowCellToolTips = false;
            dgvResult.ShowEditingIcon = false;
            dgvResult.ShowRowErrors = false;
            dgvResult.Size = new Size(392, 106);
            dgvResult.TabIndex = 0;
            // ColumnAcceleration
            ColumnAcceleration.HeaderText = "设计地震加速度(g)";
            ColumnAcceleration.Name = "ColumnAcceleration";
            ColumnAcceleration.ReadOnly = true;
            ColumnAcceleration.Resizable = DataGridViewTriState.False;
            ColumnAcceleration.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnAcceleration.Width = 120;
            // ColumnPeriod
            ColumnPeriod.HeaderText = "*特征周期Tg(s)";
            ColumnPeriod.Name = "ColumnPeriod";
            ColumnPeriod.ReadOnly = true;
            ColumnPeriod.Resizable = DataGridViewTriState.False;
            ColumnPeriod.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnPeriod.Width = 110;
            // ColumnAfaMax
            ColumnAfaMax.HeaderText = "*αmax";
            ColumnAfaMax.Name = "ColumnAfaMax";
            ColumnAfaMax.ReadOnly = true;
            ColumnAfaMax.Resizable = DataGridViewTriState.False;
            ColumnAfaMax.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnAfaMax.Width = 80;
            // tbxEigenPeriodAddValue
            tbxEigenPeriodAddValue.Location = new Point(153, 98);
            tbxEigenPeriodAddValue.Name = "tbxEigenPeriodAddValue";
            tbxEigenPeriodAddValue.Size = new Size(100, 21);
            tbxEigenPeriodAddValue.TabIndex = 7;
            tbxEigenPeriodAddValue.TextChanged += tbxEigenPeriodAddValue_TextChanged;
            // label10
            label10.AutoSize = true;
            label10.Location = new Point(7, 101);
            label10.Name = "label10";
            label10.Size = new Size(137, 12);
            label10.TabIndex = 6;
            label10.Text = "罕遇地震特征周期增加值";
            // cmbKd
            cmbKd.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbKd.FormattingEnabled = true;
            cmbKd.Items.AddRange(new object[] { "Ⅰ0", "Ⅰ1", "Ⅱ", "Ⅲ", "Ⅳ" });
            cmbKd.Location = new Point(87, 72);
            cmbKd.Name = "cmbKd";
            cmbKd.Size = new Size(166, 20);
            cmbKd.TabIndex = 5;
            cmbKd.SelectedIndexChanged += cmbKd_SelectedIndexChanged;
            // label9
            label9.AutoSize = true;
            label9.Location = new Point(7, 75);
            label9.Name = "label9";
            label9.Size = new Size(59, 12);
            label9.TabIndex = 4;
            label9.Text = "*场地类别";
            // cmbNer
            cmbNer.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNer.FormattingEnabled = true;
            cmbNer.Items.AddRange(new object[] { "第一组", "第二组", "第三组" });
            cmbNer.Location = new Point(87, 46);
            cmbNer.Name = "cmbNer";
            cmbNer.Size = new Size(166, 20);
            cmbNer.TabIndex = 3;
            cmbNer.SelectedIndexChanged += cmbNer_SelectedIndexChanged;
            // label8
            label8.AutoSize = true;
            label8.Location = new Point(7, 49);
            label8.Name = "label8";
            label8.Size = new Size(59, 12);
            label8.TabIndex = 2;
            label8.Text = "*设计分组";
            // cmbNaf
            cmbNaf.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNaf.FormattingEnabled = true;
            cmbNaf.Items.AddRange(new object[] { "6(0.05g)", "7(0.10g)", "7(0.15g)", "8(0.20g)", "8(0.30g)", "9(0.40g)" });
            cmbNaf.Location = new Point(87, 20);
            cmbNaf.Name = "cmbNaf";
            cmbNaf.Size = new Size(166, 20);
            cmbNaf.TabIndex = 1;
            cmbNaf.SelectedIndexChanged += cmbNaf_SelectedIndexChanged;
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(7, 23);
            label7.Name = "label7";
            label7.Size = new Size(59, 12);
            label7.TabIndex = 0;
            label7.Text = "*设防烈度";
            // btnSearch2
            btnSearch2.Location = new Point(197, 124);
            btnSearch2.Name = "btnSearch2";
            btnSearch2.Size = new Size(75, 23);
            btnSearch2.TabIndex = 7;
            btnSearch2.Text = "搜索(&S)";
            btnSearch2.UseVisualStyleBackColor = true;
            btnSearch2.Click += btnSearch2_Click;
            // FormQuake2016
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(726, 391);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormQuake2016";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "建筑抗震设计规范（GB50011-2016局部修订）检索及参数计算工具";
            FormClosed += FormQuake2016_FormClosed;
            Load += FormQuake2016_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            ((ISupportInitialize)dgvResult).EndInit();
            ResumeLayout(false);
        }
    }
}
