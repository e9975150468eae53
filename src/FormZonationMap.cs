/*
 * Lets the user pick a location through four cascading combo boxes (province, city, county,
 * subdistrict) or through a keyword search dialog, all backed by a SQLite database. For that
 * location it reads a base peak acceleration and a base eigen-period from QuakeMotionData. From
 * these it computes, for three quake levels, a design acceleration, an eigen-period Tg and αmax,
 * and shows them in a three-row grid. The caller sets the public m_chQuakeLevel, m_Naf, m_Ner and
 * m_Kd before showing the form; OK writes the chosen values back into them and saves the location
 * IDs to the config. WriteGrid refills the three arrays that GetCurrentEigenPeriod and
 * GetCurrentAfaMax read. Change handlers are detached while lists or defaults are set from code so
 * those assignments do not re-enter the handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrivoNiaTools;
using System.Data.SQLite;
using System.Data.Common;
using GsNetTools;

namespace PrivoNia
{
    public partial class FormZonationMap : Form
    {
        /// <summary>
        /// Quake level chosen by the caller. GetCurrentEigenPeriod and GetCurrentAfaMax index the
        /// arrays with it minus one, so it must be 1, 2 or 3 when they are called. Load labels 1
        /// and 2 explicitly and shows every other value as the rare level.
        /// </summary>
        public sbyte m_chQuakeLevel;
        /// <summary>
        /// Intensity value: 6, 7, 7.5, 8, 8.5 or 9, matching cmbNaf items 0 to 5. Load turns it
        /// into a base acceleration, and OK overwrites it from GetCurNaf.
        /// </summary>
        public float m_Naf;
        /// <summary>
        /// Design group number. Load maps 1 to 0.35 s, 2 to 0.40 s and anything else to 0.45 s. OK
        /// stores cmbNer's index plus one.
        /// </summary>
        public sbyte m_Ner;
        /// <summary>
        /// Site class as a cmbKd index from 0 to 4. CalcEigenPeriod reads this field directly, so
        /// the cmbKd handler and OK keep it in step with the combo.
        /// </summary>
        public sbyte m_Kd;

        /// <summary>
        /// Each ID is a three-character, zero-padded string such as "013". WriteIdToConfig joins
        /// the four IDs into one twelve-character key, and ReadIdFromConfig splits that key at
        /// fixed three-character boundaries.
        /// </summary>
        private string m_currentProvinceId = "";
        private string m_currentCityId = "";
        private string m_currentCountyId = "";
        private string m_currentSubdistrictId = "";
        /// <summary>
        /// Names that mirror the selected combo text. NewAddressIsEqualCurrentAddress compares the
        /// combos against them, and the Get*Id methods turn them back into IDs.
        /// </summary>
        private string m_currentProvince = "";
        private string m_currentCity = "";
        private string m_currentCounty = "";
        private string m_currentSubdistrict = "";

        /// <summary>
        /// Opened in Load and closed and disposed in FormClosed. Every lookup, Read* and Get*
        /// method uses it, so none of them can run before Load.
        /// </summary>
        private SQLiteConnection m_dbConnection;

        /// <summary>
        /// Index 0 holds the frequent level, 1 the design level and 2 the rare level, the same
        /// order as the grid rows that Load adds. WriteGrid refills all three arrays together.
        /// </summary>
        private float[] m_fEigenPeriods = new float[3];
        private float[] m_fAfaMaxs = new float[3];
        private float[] m_fAccelerations = new float[3];

        /// <summary>
        /// Builds only the controls. Opening the database, filling the combos and adding the grid
        /// rows happen in Load.
        /// </summary>
        public FormZonationMap()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one result row whose header shows the given name and whose three cells start
        /// empty. Each cell takes its style from the matching column, in the order acceleration,
        /// period, αmax, which is the cell order WriteGrid writes by index 0 to 2.
        /// </summary>
        private System.Windows.Forms.DataGridViewRow CreateAParamRow(string name)
        {
            System.Windows.Forms.DataGridViewRow row = new DataGridViewRow();
            row.HeaderCell = new SimpleDataGridViewRowHeaderCell();
            row.HeaderCell.Value = name;
            row.Height = 25;

            DataGridViewTextBoxCell textboxColumn0 = new DataGridViewTextBoxCell();
            textboxColumn0.Style = ColumnAcceleration.DefaultCellStyle;
            textboxColumn0.Value = "";
            textboxColumn0.ReadOnly = false;
            row.Cells.Add(textboxColumn0);

            DataGridViewTextBoxCell textboxColumn1 = new DataGridViewTextBoxCell();
            textboxColumn1.Style = ColumnPeriod.DefaultCellStyle;
            textboxColumn1.Value = "";
            textboxColumn1.ReadOnly = false;
            row.Cells.Add(textboxColumn1);

            DataGridViewTextBoxCell textboxColumn2 = new DataGridViewTextBoxCell();
            textboxColumn2.Style = ColumnAfaMax.DefaultCellStyle;
            textboxColumn2.Value = "";
            textboxColumn2.ReadOnly = false;
            row.Cells.Add(textboxColumn2);

            return row;
        }

        /// <summary>
        /// Returns the ID stored for a province name, creating one if the name is absent. A new ID
        /// is the table's maximum plus one, formatted to three digits: a maximum of "012" becomes
        /// 12, then 13, then "013", and that row is inserted before returning. An ID above 999
        /// formats to four digits, so the fixed slicing in ReadIdFromConfig would no longer line
        /// up.
        /// </summary>
        private string GetProvinceId(string sName)
        {
            string sProvinceId;
            SQLiteCommand selectCommand = new SQLiteCommand("select ProvinceId from Province where ProvinceName=@ProvinceName", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceName", sName);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (!reader.Read())
            {
                // The maximum runs over the whole Province table because province IDs are global,
                // unlike the scoped IDs of the lower levels.
                reader = (new SQLiteCommand("select max(ProvinceId) as maxID from Province", m_dbConnection)).ExecuteReader();
                if (!reader.Read())
                {
                    // Numbering starts at "001" when that query yields no row.
                    sProvinceId = "001";
                }
                else
                {
                    sProvinceId = reader["maxID"].ToString();
                    int iId = CyriLin.StringToInt(sProvinceId);
                    iId++;
                    sProvinceId = string.Format("{0:D3}", iId).PadLeft(3, '0');
                }

                SQLiteCommand insertCommand = new SQLiteCommand("insert into Province (ProvinceId,ProvinceName) values(@ProvinceId,@ProvinceName)", m_dbConnection);
                insertCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                insertCommand.Parameters.AddWithValue("@ProvinceName", sName);
                insertCommand.ExecuteNonQuery();
            }
            else
            {
                sProvinceId = reader["ProvinceId"].ToString();
            }
            return sProvinceId;
        }

        /// <summary>
        /// Same lookup-or-create scheme as GetProvinceId, but city IDs are unique only within one
        /// province. The table name is pasted into the SQL text, so callers pass a fixed table name
        /// such as "CityForQuakeMotion".
        /// </summary>
        private string GetCityId(string sProvinceId, string sName, string sTableName)
        {
            string sCityId;
            SQLiteCommand selectCommand = new SQLiteCommand("select CityId from " + sTableName + " where ProvinceId=@ProvinceId and CityName=@CityName", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityName", sName);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (!reader.Read())
            {
                // The maximum is taken only among this province's cities, so each province numbers
                // its cities from "001" on its own.
                SQLiteCommand maxCommand = new SQLiteCommand("select max(CityId) as maxID from " + sTableName + " where ProvinceId=@ProvinceId", m_dbConnection);
                maxCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                reader = maxCommand.ExecuteReader();
                if (!reader.Read())
                {
                    sCityId = "001";
                }
                else
                {
                    sCityId = reader["maxID"].ToString();
                    int iId = CyriLin.StringToInt(sCityId);
                    iId++;
                    sCityId = string.Format("{0:D3}", iId).PadLeft(3, '0');
                }

                SQLiteCommand insertCommand = new SQLiteCommand("insert into " + sTableName + " (ProvinceId,CityId,CityName) values(@ProvinceId,@CityId,@CityName)", m_dbConnection);
                insertCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                insertCommand.Parameters.AddWithValue("@CityId", sCityId);
                insertCommand.Parameters.AddWithValue("@CityName", sName);
                insertCommand.ExecuteNonQuery();
            }
            else
            {
                sCityId = reader["CityId"].ToString();
            }
            return sCityId;
        }

        /// <summary>
        /// Lookup-or-create for a county, with IDs numbered within one province and city pair. The
        /// table name is joined into the SQL as in GetCityId.
        /// </summary>
        private string GetCountyId(string sProvinceId, string sCityId, string sName, string sTableName)
        {
            string sCountyId;
            SQLiteCommand selectCommand = new SQLiteCommand("select CountyId from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId and CountyName=@CountyName", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            selectCommand.Parameters.AddWithValue("@CountyName", sName);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (!reader.Read())
            {
                // Scoped to both parent IDs, so counties of different cities can share an ID.
                SQLiteCommand maxCommand = new SQLiteCommand("select max(CountyId) as maxID from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId", m_dbConnection);
                maxCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                maxCommand.Parameters.AddWithValue("@CityId", sCityId);
                reader = maxCommand.ExecuteReader();
                if (!reader.Read())
                {
                    sCountyId = "001";
                }
                else
                {
                    sCountyId = reader["maxID"].ToString();
                    int iId = CyriLin.StringToInt(sCountyId);
                    iId++;
                    sCountyId = string.Format("{0:D3}", iId).PadLeft(3, '0');
                }

                SQLiteCommand insertCommand = new SQLiteCommand("insert into " + sTableName + " (ProvinceId,CityId,CountyId,CountyName) values(@ProvinceId,@CityId,@CountyId,@CountyName)", m_dbConnection);
                insertCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                insertCommand.Parameters.AddWithValue("@CityId", sCityId);
                insertCommand.Parameters.AddWithValue("@CountyId", sCountyId);
                insertCommand.Parameters.AddWithValue("@CountyName", sName);
                insertCommand.ExecuteNonQuery();
            }
            else
            {
                sCountyId = reader["CountyId"].ToString();
            }

            return sCountyId;
        }

        /// <summary>
        /// Lookup-or-create for a subdistrict in the fixed Subdistrict table, with IDs numbered
        /// within one province, city and county.
        /// </summary>
        private string GetSubdistrictId(string sProvinceId, string sCityId, string sCountyId, string sName)
        {
            string sSubdistrictId;
            SQLiteCommand selectCommand = new SQLiteCommand("select SubdistrictId from Subdistrict where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId and SubdistrictName=@SubdistrictName", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            selectCommand.Parameters.AddWithValue("@CountyId", sCountyId);
            selectCommand.Parameters.AddWithValue("@SubdistrictName", sName);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (!reader.Read())
            {
                SQLiteCommand maxCommand = new SQLiteCommand("select max(SubdistrictId) as maxID from Subdistrict where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId", m_dbConnection);
                maxCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                maxCommand.Parameters.AddWithValue("@CityId", sCityId);
                maxCommand.Parameters.AddWithValue("@CountyId", sCountyId);
                reader = maxCommand.ExecuteReader();
                if (!reader.Read())
                {
                    sSubdistrictId = "001";
                }
                else
                {
                    sSubdistrictId = reader["maxID"].ToString();
                    int iId = CyriLin.StringToInt(sSubdistrictId);
                    iId++;
                    sSubdistrictId = string.Format("{0:D3}", iId).PadLeft(3, '0');
                }

                SQLiteCommand insertCommand = new SQLiteCommand("insert into Subdistrict (ProvinceId,CityId,CountyId,SubdistrictId,SubdistrictName) values(@ProvinceId,@CityId,@CountyId,@SubdistrictId,@SubdistrictName)", m_dbConnection);
                insertCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
                insertCommand.Parameters.AddWithValue("@CityId", sCityId);
                insertCommand.Parameters.AddWithValue("@CountyId", sCountyId);
                insertCommand.Parameters.AddWithValue("@SubdistrictId", sSubdistrictId);
                insertCommand.Parameters.AddWithValue("@SubdistrictName", sName);
                insertCommand.ExecuteNonQuery();
            }
            else
            {
                sSubdistrictId = reader["SubdistrictId"].ToString();
            }
            return sSubdistrictId;
        }

        /// <summary>
        /// Reverse lookup from ID to name. It returns an empty string when no row matches, so
        /// callers can test Length instead of catching an error.
        /// </summary>
        private string GetProvinceName(string sId)
        {
            string sProvinceName = "";
            SQLiteCommand selectCommand = new SQLiteCommand("select ProvinceName from Province where ProvinceId=@ProvinceId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                sProvinceName = reader["ProvinceName"].ToString();
            }

            return sProvinceName;
        }

        /// <summary>
        /// City name for an ID within a province, or an empty string when no row matches.
        /// </summary>
        private string GetCityName(string sProvinceId, string sId, string sTableName)
        {
            string sCityName = "";
            SQLiteCommand selectCommand = new SQLiteCommand("select CityName from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                sCityName = reader["CityName"].ToString();
            }

            return sCityName;
        }

        /// <summary>
        /// County name for an ID within a province and city, or an empty string when no row
        /// matches.
        /// </summary>
        private string GetCountyName(string sProvinceId, string sCityId, string sId, string sTableName)
        {
            string sCountyName = "";
            SQLiteCommand selectCommand = new SQLiteCommand("select CountyName from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            selectCommand.Parameters.AddWithValue("@CountyId", sId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                sCountyName = reader["CountyName"].ToString();
            }

            return sCountyName;
        }

        /// <summary>
        /// Subdistrict name for an ID under its three parent IDs, or an empty string when no row
        /// matches.
        /// </summary>
        private string GetSubdistrictName(string sProvinceId, string sCityId, string sCountyId, string sId)
        {
            string sSubdistrictName = "";
            SQLiteCommand selectCommand = new SQLiteCommand("select SubdistrictName from Subdistrict where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId and SubdistrictId=@SubdistrictId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            selectCommand.Parameters.AddWithValue("@CountyId", sCountyId);
            selectCommand.Parameters.AddWithValue("@SubdistrictId", sId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            if (reader.Read())
            {
                sSubdistrictName = reader["SubdistrictName"].ToString();
            }

            return sSubdistrictName;
        }

        /// <summary>
        /// Returns the period from the last WriteGrid for the caller's quake level. For example,
        /// level 3 reads index 2, the rare-level period.
        /// </summary>
        public float GetCurrentEigenPeriod()
        {
            return m_fEigenPeriods[m_chQuakeLevel - 1];
        }

        /// <summary>
        /// αmax from the last WriteGrid for the caller's quake level, indexed the same way as
        /// GetCurrentEigenPeriod.
        /// </summary>
        public float GetCurrentAfaMax()
        {
            return m_fAfaMaxs[m_chQuakeLevel - 1];
        }

        /// <summary>
        /// Reads the saved twelve-character location key from the QUAKEMOTION config entry. An
        /// empty value falls back to "001001001001", the first ID at every level. For example,
        /// "013002005001" splits into "013", "002", "005" and "001". A non-empty value shorter than
        /// twelve characters makes Substring throw.
        /// </summary>
        private static void ReadIdFromConfig(out string sProvinceId, out string sCityId, out string sCountyId, out string sSubdistrictId)
        {
            string szId = "";
            TGsGlobal.Application.GsConfig.GetParam("QUAKEMOTION", "QUAKEMOTION", ref szId);
            if (szId.Length == 0)
            {
                szId = "001001001001";
            }

            sProvinceId = szId.Substring(0, 3);
            sCityId = szId.Substring(3, 3);
            sCountyId = szId.Substring(6, 3);
            sSubdistrictId = szId.Substring(9, 3);
        }

        /// <summary>
        /// Inverse of ReadIdFromConfig. It round-trips only while each current ID is exactly three
        /// characters long.
        /// </summary>
        private void WriteIdToConfig()
        {
            string szId = m_currentProvinceId + m_currentCityId + m_currentCountyId + m_currentSubdistrictId;
            TGsGlobal.Application.GsConfig.SetParam("QUAKEMOTION", "QUAKEMOTION", szId);
        }

        /// <summary>
        /// Fills the four combos from the top level down. Each lower list is filtered by the IDs
        /// passed in, not by what the level above matched, and each Read* sets its m_current pair
        /// only when it finds the requested ID.
        /// </summary>
        private void ReadData(string sProvinceId, string sCityId, string sCountyId, string sSubdistrictId)
        {
            ReadProvince(sProvinceId);
            ReadCity("CityForQuakeMotion", sProvinceId, sCityId);
            ReadCounty("CountyForQuakeMotion", sProvinceId, sCityId, sCountyId);
            ReadSubdistrict(sProvinceId, sCityId, sCountyId, sSubdistrictId);
        }

        /// <summary>
        /// Refills the province list in ID order and chooses which entry to select. An empty ID
        /// picks the first row. Otherwise it picks the row whose ID matches. With no match nothing
        /// is selected and the m_current province fields keep their old values.
        /// </summary>
        private void ReadProvince(string sProvinceId)
        {
            // The handler is detached so that Items.Clear and the SelectedItem assignment below do
            // not run cmbProvince_SelectedIndexChanged, which would query the database and cascade
            // to the lower levels. It is attached again at the end.
            cmbProvince.SelectedIndexChanged -= new System.EventHandler(this.cmbProvince_SelectedIndexChanged);
            cmbProvince.Items.Clear();
            string sProvinceName = "";
            string sProvinceCId = "";
            bool bSetName = true;
            SQLiteDataReader reader = (new SQLiteCommand("select ProvinceId, ProvinceName from Province order by ProvinceId", m_dbConnection)).ExecuteReader();
            while (reader.Read())
            {
                string sCurrentName = reader["ProvinceName"].ToString();
                string sCurrentId = reader["ProvinceId"].ToString();
                if (sProvinceId.Length == 0)
                {
                    if (bSetName)
                    {
                        sProvinceName = sCurrentName;
                        sProvinceCId = sCurrentId;
                        bSetName = false;
                    }
                }
                else if (sCurrentId == sProvinceId)
                {
                    sProvinceName = sCurrentName;
                    sProvinceCId = sCurrentId;
                }
                cmbProvince.Items.Add(sCurrentName);
            }

            if (sProvinceCId.Length > 0)
            {
                m_currentProvince = sProvinceName;
                m_currentProvinceId = sProvinceCId;
                // Selection is made by name, so if two provinces had the same name, the first item
                // with that name would be selected.
                cmbProvince.SelectedItem = m_currentProvince;
            }

            cmbProvince.SelectedIndexChanged += new System.EventHandler(this.cmbProvince_SelectedIndexChanged);
        }

        /// <summary>
        /// Refills the city list for one province using the same rule as ReadProvince. The default
        /// empty city ID selects the first city in ID order.
        /// </summary>
        private void ReadCity(string sTableName, string sProvinceId, string sCityId = "")
        {
            cmbCity.SelectedIndexChanged -= new System.EventHandler(this.cmbCity_SelectedIndexChanged);
            cmbCity.Items.Clear();
            string sCityName = "";
            string sCityCId = "";
            bool bSetName = true;
            // Rows are ordered by CityId, so "first" means the lowest ID, matching the
            // first-in-list choice made when the ID is empty.
            SQLiteCommand selectCommand = new SQLiteCommand("select ProvinceId, CityId, CityName from " + sTableName + " where ProvinceId = @ProvinceId order by CityId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            while (reader.Read())
            {
                string sCurrentName = reader["CityName"].ToString();
                string sCurrentId = reader["CityId"].ToString();
                if (sCityId.Length == 0)
                {
                    if (bSetName)
                    {
                        sCityName = sCurrentName;
                        sCityCId = sCurrentId;
                        bSetName = false;
                    }
                }
                else if (sCurrentId == sCityId)
                {
                    sCityName = sCurrentName;
                    sCityCId = sCurrentId;
                }

                cmbCity.Items.Add(sCurrentName);
            }

            if (sCityCId.Length > 0)
            {
                m_currentCity = sCityName;
                m_currentCityId = sCityCId;
                cmbCity.SelectedItem = m_currentCity;
            }

            cmbCity.SelectedIndexChanged += new System.EventHandler(this.cmbCity_SelectedIndexChanged);
        }

        /// <summary>
        /// Refills the county list for a province and city pair. An empty county ID selects the
        /// lowest-ID county, and an unmatched ID leaves the county fields unchanged.
        /// </summary>
        private void ReadCounty(string sTableName, string sProvinceId, string sCityId, string sCountyId = "")
        {
            cmbCounty.SelectedIndexChanged -= new System.EventHandler(this.cmbCounty_SelectedIndexChanged);
            cmbCounty.Items.Clear();
            string sCountyName = "";
            string sCountyCId = "";
            bool bSetName = true;
            SQLiteCommand selectCommand = new SQLiteCommand("select ProvinceId, CityId, CountyId, CountyName from " + sTableName + " where ProvinceId = @ProvinceId and CityId = @CityId order by CountyId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            while (reader.Read())
            {
                string sCurrentName = reader["CountyName"].ToString();
                string sCurrentId = reader["CountyId"].ToString();
                if (sCountyId.Length == 0)
                {
                    if (bSetName)
                    {
                        sCountyName = sCurrentName;
                        sCountyCId = sCurrentId;
                        bSetName = false;
                    }
                }
                else if (sCurrentId == sCountyId)
                {
                    sCountyName = sCurrentName;
                    sCountyCId = sCurrentId;
                }
                cmbCounty.Items.Add(sCurrentName);
            }

            if (sCountyCId.Length > 0)
            {
                m_currentCounty = sCountyName;
                m_currentCountyId = sCountyCId;
                cmbCounty.SelectedItem = m_currentCounty;
            }

            cmbCounty.SelectedIndexChanged += new System.EventHandler(this.cmbCounty_SelectedIndexChanged);
        }

        /// <summary>
        /// Refills the subdistrict list for a county, with the same selection rule as the other
        /// Read* methods. The table name is fixed here rather than passed in.
        /// </summary>
        private void ReadSubdistrict(string sProvinceId, string sCityId, string sCountyId, string sSubdistrictId)
        {
            cmbSubdistrict.SelectedIndexChanged -= new System.EventHandler(this.cmbSubdistrict_SelectedIndexChanged);
            cmbSubdistrict.Items.Clear();
            string sSubdistrictName = "";
            string sSubdistrictCId = "";
            bool bSetName = true;
            SQLiteCommand selectCommand = new SQLiteCommand("select ProvinceId, CityId, CountyId, SubdistrictId, SubdistrictName from Subdistrict where ProvinceId = @ProvinceId and CityId = @CityId  and CountyId = @CountyId order by SubdistrictId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", sCityId);
            selectCommand.Parameters.AddWithValue("@CountyId", sCountyId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            while (reader.Read())
            {
                string sCurrentName = reader["SubdistrictName"].ToString();
                string sCurrentId = reader["SubdistrictId"].ToString();
                if (sSubdistrictId.Length == 0)
                {
                    if (bSetName)
                    {
                        sSubdistrictName = sCurrentName;
                        sSubdistrictCId = sCurrentId;
                        bSetName = false;
                    }
                }
                else if (sCurrentId == sSubdistrictId)
                {
                    sSubdistrictName = sCurrentName;
                    sSubdistrictCId = sCurrentId;
                }
                cmbSubdistrict.Items.Add(sCurrentName);
            }

            if (sSubdistrictCId.Length > 0)
            {
                m_currentSubdistrict = sSubdistrictName;
                m_currentSubdistrictId = sSubdistrictCId;
                cmbSubdistrict.SelectedItem = m_currentSubdistrict;
            }

            cmbSubdistrict.SelectedIndexChanged += new System.EventHandler(this.cmbSubdistrict_SelectedIndexChanged);
        }

        /// <summary>
        /// Sets the site-class combo without running its handler, so m_Kd is not overwritten and no
        /// WriteGrid runs. Callers recompute the grid themselves afterwards. An index outside -1 to
        /// 4 throws.
        /// </summary>
        private void SelectCurKD(sbyte Kd)
        {
            cmbKd.SelectedIndexChanged -= new System.EventHandler(this.cmbKd_SelectedIndexChanged);
            cmbKd.SelectedIndex = Kd;
            cmbKd.SelectedIndexChanged += new System.EventHandler(this.cmbKd_SelectedIndexChanged);
        }

        /// <summary>
        /// Maps an acceleration to a cmbBaseAcc index by upper bounds. For example, 0.15 gives 2,
        /// 0.25 falls in the band up to 0.30 and gives 4, and anything above 0.30 gives 5. A value
        /// of 0, as returned for a location with no data row, gives 0. The tolerance matters
        /// because 0.05f is slightly above the double 0.05: without it, an exact 0.05f would fail
        /// the first test and land on index 1.
        /// </summary>
        private void SelectCurBaseAcc(float fBaseAcc)
        {
            int index = 0;
            if (fBaseAcc < 0.05 + 0.00001)
            {
                index = 0;
            }
            else if (fBaseAcc < 0.10 + 0.00001)
            {
                index = 1;
            }
            else if (fBaseAcc < 0.15 + 0.00001)
            {
                index = 2;
            }
            else if (fBaseAcc < 0.20 + 0.00001)
            {
                index = 3;
            }
            else if (fBaseAcc < 0.30 + 0.00001)
            {
                index = 4;
            }
            else
            {
                index = 5;
            }

            // cmbBaseAcc's handler is not detached here, so when the index changes it mirrors
            // cmbNaf and runs WriteGrid. The caller still recomputes afterwards.
            cmbBaseAcc.SelectedIndex = index;
            cmbNaf.SelectedIndex = index;
        }

        /// <summary>
        /// Accepts only 0.35, 0.40 or 0.45 s. Any other value, including the 0 returned for a
        /// location without data, shows a message and leaves both period combos as they were.
        /// </summary>
        private void SelectCurBaseEigenPeriod(float fBaseEigenPeriod)
        {
            int index = 0;
            if (Math.Abs(fBaseEigenPeriod - 0.35f) < 0.00001)//要使用Math.Abs()才准确,因为float不能直接判断相等的
            {
                index = 0;
            }
            else if (Math.Abs(fBaseEigenPeriod - 0.40f) < 0.00001)
            {
                index = 1;
            }
            else if (Math.Abs(fBaseEigenPeriod - 0.45f) < 0.00001)
            {
                index = 2;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("未知Ⅱ类场地基本地震动加速度反应谱特征周期区分值", "提示");
                return;
            }

            cmbBaseEigenPeriod.SelectedIndex = index;
            cmbNer.SelectedIndex = index;
        }

        /// <summary>
        /// Reads the first QuakeMotionData row for the four IDs. Both outputs stay 0 when no row
        /// exists, and the Select* methods handle that case as described above.
        /// </summary>
        private void QueryQuakeParam(string szProvinceId, string szCityId, string szCountyId, string szSubdistrictId, out float fBaseAcc, out float fBaseEigenPeriod)
        {
            SQLiteCommand selectCommand = new SQLiteCommand("select * from QuakeMotionData where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId and SubdistrictId=@SubdistrictId", m_dbConnection);
            selectCommand.Parameters.AddWithValue("@ProvinceId", szProvinceId);
            selectCommand.Parameters.AddWithValue("@CityId", szCityId);
            selectCommand.Parameters.AddWithValue("@CountyId", szCountyId);
            selectCommand.Parameters.AddWithValue("@SubdistrictId", szSubdistrictId);
            SQLiteDataReader reader = selectCommand.ExecuteReader();
            fBaseAcc = 0;
            fBaseEigenPeriod = 0;
            if (reader.Read())
            {
                fBaseAcc = CyriLin.StringToFloat(reader["BaseTopAcceleration"].ToString());
                fBaseEigenPeriod = CyriLin.StringToFloat(reader["BaseEigenperiod"].ToString());
            }
        }

        /// <summary>
        /// Inverse of the m_Naf mapping in Load. The half steps encode the second entry of an
        /// intensity, so "7(0.15g)" gives 7.5 and "8(0.30g)" gives 8.5. With no selection the index
        /// is -1 and the default 7.0 is returned.
        /// </summary>
        private float GetCurNaf()
        {
            float fNaf = 7.0f;
            switch (cmbNaf.SelectedIndex)
            {
                case 0:
                    fNaf = 6.0f;
                    break;
                case 1:
                    fNaf = 7.0f;
                    break;
                case 2:
                    fNaf = 7.5f;
                    break;
                case 3:
                    fNaf = 8.0f;
                    break;
                case 4:
                    fNaf = 8.5f;
                    break;
                case 5:
                    fNaf = 9.0f;
                    break;
            }

            return fNaf;
        }

        private sbyte GetCurNer()
        {
            // Group number counted from 1. With no selection, -1 plus one gives 0.
            return (sbyte)(cmbNer.SelectedIndex + 1);
        }

        private sbyte GetCurKD()
        {
            // The index is the site class itself, from 0 for Ⅰ0 to 4 for Ⅳ, or -1 with no
            // selection.
            return (sbyte)cmbKd.SelectedIndex;
        }

        /// <summary>
        /// Converts the selected index back to g. With no selection the default 0.10 is returned.
        /// </summary>
        private float GetCurBaseAcc()
        {
            float fBaseAcc = 0.10f;
            switch (cmbBaseAcc.SelectedIndex)
            {
                case 0:
                    fBaseAcc = 0.05f;
                    break;
                case 1:
                    fBaseAcc = 0.10f;
                    break;
                case 2:
                    fBaseAcc = 0.15f;
                    break;
                case 3:
                    fBaseAcc = 0.20f;
                    break;
                case 4:
                    fBaseAcc = 0.30f;
                    break;
                case 5:
                    fBaseAcc = 0.40f;
                    break;
            }

            return fBaseAcc;
        }

        private float GetCurBaseEigenPeriod()
        {
            // Parses the selected item text, for example "0.40" to 0.40. It needs a selection,
            // because index -1 makes Items throw.
            return CyriLin.StringToFloat(cmbBaseEigenPeriod.Items[cmbBaseEigenPeriod.SelectedIndex].ToString());
        }

        /// <summary>
        /// Applies the stored data of the current location. It queries the base values, pushes them
        /// into the combos, reapplies m_Kd and recomputes. Every address change, the keyword search
        /// and btnSearch2 end here.
        /// </summary>
        private void GetResultByAddress()
        {
            float fBaseAcc, fBaseEigenPeriod;
            QueryQuakeParam(m_currentProvinceId, m_currentCityId, m_currentCountyId, m_currentSubdistrictId, out fBaseAcc, out fBaseEigenPeriod);
            SelectCurBaseAcc(fBaseAcc);
            SelectCurBaseEigenPeriod(fBaseEigenPeriod);
            SelectCurKD(m_Kd);
            WriteGrid();
        }

        /// <summary>
        /// The order is required: periods depend only on the base period and m_Kd, accelerations on
        /// the base acceleration, the scale factors and the site class, and αmax on the freshly
        /// computed accelerations. Example with base 0.10g, class Ⅱ, scales 0.3333 and 1.9, and β
        /// 2.5: accelerations 0.0333, 0.1000 and 0.1900, αmax 0.0833, 0.2500 and 0.4750, and with
        /// base period 0.40 the periods are 0.40, 0.40 and 0.45.
        /// </summary>
        private void WriteGrid()
        {
            CalcEigenPeriod();
            CalcAcceleration();
            CalcAfaMax(m_fAccelerations);

            // Loops over the rows actually present, so it writes nothing until Load has added the
            // three rows. Accelerations and αmax show four decimals and periods show two.
            for (int i = 0; i < dgvResult.Rows.Count; ++i)
            {
                dgvResult.Rows[i].Cells[0].Value = string.Format("{0:F4}", m_fAccelerations[i]);
                dgvResult.Rows[i].Cells[1].Value = string.Format("{0:F2}", m_fEigenPeriods[i]);
                dgvResult.Rows[i].Cells[2].Value = string.Format("{0:F4}", m_fAfaMaxs[i]);
            }

            dgvResult.Invalidate();
        }

        /// <summary>
        /// Returns the site factor for a peak acceleration and site class. Kd is first clamped into
        /// 0 to 4. At or below 0.05 and above 0.40 the factor is a constant per class. Between
        /// those it is found by linear interpolation from fFaMin at the lower bound of the band to
        /// fFaMax at its upper bound. Class Ⅱ is always 1.0.
        /// </summary>
        private float GetFa(float fAfaMax2, sbyte Kd)
        {
            if (Kd < 0)
            {
                Kd = 0;
            }

            if (Kd > 4)
            {
                Kd = 4;
            }

            if (fAfaMax2 < 0.05 + 0.00001)
            {
                switch (Kd)
                {
                    case 0:
                        return 0.72f;
                    case 1:
                        return 0.8f;
                    case 2:
                        return 1.0f;
                    case 3:
                        return 1.3f;
                    case 4:
                        return 1.25f;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }
            }
            else if (fAfaMax2 < 0.10 + 0.00001)
            {
                float fFaMin, fFaMax;
                switch (Kd)
                {
                    case 0:
                        fFaMin = 0.72f;
                        fFaMax = 0.74f;
                        break;
                    case 1:
                        fFaMin = 0.8f;
                        fFaMax = 0.82f;
                        break;
                    case 2:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 3:
                        fFaMin = 1.3f;
                        fFaMax = 1.25f;
                        break;
                    case 4:
                        fFaMin = 1.25f;
                        fFaMax = 1.2f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }

                // Example for class Ⅲ at 0.075: 1.3 + (1.25 - 1.3) × (0.075 - 0.05) / 0.05 =
                // 1.275.
                return fFaMin + (fFaMax - fFaMin) * (fAfaMax2 - 0.05f) / 0.05f;
            }
            else if (fAfaMax2 < 0.15 + 0.00001)
            {
                float fFaMin, fFaMax;
                switch (Kd)
                {
                    case 0:
                        fFaMin = 0.74f;
                        fFaMax = 0.75f;
                        break;
                    case 1:
                        fFaMin = 0.82f;
                        fFaMax = 0.83f;
                        break;
                    case 2:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 3:
                        fFaMin = 1.25f;
                        fFaMax = 1.15f;
                        break;
                    case 4:
                        fFaMin = 1.2f;
                        fFaMax = 1.1f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }

                return fFaMin + (fFaMax - fFaMin) * (fAfaMax2 - 0.10f) / 0.05f;
            }
            else if (fAfaMax2 < 0.20 + 0.00001)
            {
                float fFaMin, fFaMax;
                switch (Kd)
                {
                    case 0:
                        fFaMin = 0.75f;
                        fFaMax = 0.76f;
                        break;
                    case 1:
                        fFaMin = 0.83f;
                        fFaMax = 0.85f;
                        break;
                    case 2:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 3:
                        fFaMin = 1.15f;
                        fFaMax = 1.0f;
                        break;
                    case 4:
                        fFaMin = 1.1f;
                        fFaMax = 1.0f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }

                return fFaMin + (fFaMax - fFaMin) * (fAfaMax2 - 0.15f) / 0.05f;
            }
            else if (fAfaMax2 < 0.30 + 0.00001)
            {
                float fFaMin, fFaMax;
                switch (Kd)
                {
                    case 0:
                        fFaMin = 0.76f;
                        fFaMax = 0.85f;
                        break;
                    case 1:
                        fFaMin = 0.85f;
                        fFaMax = 0.95f;
                        break;
                    case 2:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 3:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 4:
                        fFaMin = 1.0f;
                        fFaMax = 0.95f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }

                // This band is 0.1 wide, not 0.05. Example for class Ⅰ0 at 0.25: 0.76 + 0.09 ×
                // 0.05 / 0.1 = 0.805.
                return fFaMin + (fFaMax - fFaMin) * (fAfaMax2 - 0.2f) / 0.1f;
            }
            else if (fAfaMax2 < 0.40 + 0.00001)
            {
                float fFaMin, fFaMax;
                switch (Kd)
                {
                    case 0:
                        fFaMin = 0.85f;
                        fFaMax = 0.9f;
                        break;
                    case 1:
                        fFaMin = 0.95f;
                        fFaMax = 1.0f;
                        break;
                    case 2:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 3:
                        fFaMin = 1.0f;
                        fFaMax = 1.0f;
                        break;
                    case 4:
                        fFaMin = 0.95f;
                        fFaMax = 0.9f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }

                return fFaMin + (fFaMax - fFaMin) * (fAfaMax2 - 0.3f) / 0.1f;
            }
            else
            {
                // Above 0.40 the factor no longer changes with acceleration.
                switch (Kd)
                {
                    case 0: return 0.90f;
                    case 1: return 1.0f;
                    case 2: return 1.0f;
                    case 3: return 1.0f;
                    case 4: return 0.90f;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return 0;
                }
            }
        }

        /// <summary>
        /// Looks up the eigen-period from the selected base period and the site class. For example,
        /// base 0.45 with class Ⅲ gives 0.65. If the base period matches none of the three values,
        /// it shows a message and returns, leaving the arrays with their previous values.
        /// </summary>
        private void CalcEigenPeriod()
        {
            sbyte Kd = m_Kd;
            if (Kd < 0)
            {
                Kd = 0;
            }

            if (Kd > 4)
            {
                Kd = 4;
            }

            float fBaseEigenPeriod = GetCurBaseEigenPeriod();
            float fEigenPeriod1 = 0;

            if (Math.Abs(fBaseEigenPeriod - 0.35f) < 0.00001)//要使用Math.Abs()才准确,因为float不能直接判断相等的
            {
                switch (Kd)
                {
                    case 0:
                        fEigenPeriod1 = 0.20f;
                        break;
                    case 1:
                        fEigenPeriod1 = 0.25f;
                        break;
                    case 2:
                        fEigenPeriod1 = 0.35f;
                        break;
                    case 3:
                        fEigenPeriod1 = 0.45f;
                        break;
                    case 4:
                        fEigenPeriod1 = 0.65f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return;
                }
            }
            else if (Math.Abs(fBaseEigenPeriod - 0.40f) < 0.00001)
            {
                switch (m_Kd)
                {
                    case 0:
                        fEigenPeriod1 = 0.25f;
                        break;
                    case 1:
                        fEigenPeriod1 = 0.30f;
                        break;
                    case 2:
                        fEigenPeriod1 = 0.40f;
                        break;
                    case 3:
                        fEigenPeriod1 = 0.55f;
                        break;
                    case 4:
                        fEigenPeriod1 = 0.75f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return;
                }
            }
            else if (Math.Abs(fBaseEigenPeriod - 0.45f) < 0.00001)
            {
                switch (m_Kd)
                {
                    case 0:
                        fEigenPeriod1 = 0.30f;
                        break;
                    case 1:
                        fEigenPeriod1 = 0.35f;
                        break;
                    case 2:
                        fEigenPeriod1 = 0.45f;
                        break;
                    case 3:
                        fEigenPeriod1 = 0.65f;
                        break;
                    case 4:
                        fEigenPeriod1 = 0.90f;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("未知场地类别", "提示");
                        return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("未知Ⅱ类场地基本地震动加速度反应谱特征周期", "提示");
                return;
            }

            // The frequent and design levels share the looked-up period, and the rare level adds
            // the text-box increment. With the default 0.05, 0.65 becomes 0.70 for the rare level.
            float fAddValue = CyriLin.StringToFloat(tbxEigenPeriodAddValue.Text);
            m_fEigenPeriods[0] = fEigenPeriod1;//QL1
            m_fEigenPeriods[1] = fEigenPeriod1;//QL2
            m_fEigenPeriods[2] = fEigenPeriod1 + fAddValue;//rare
        }

        /// <summary>
        /// Builds three peak accelerations: the base scaled by the frequent factor, the base
        /// itself, and the base scaled by the rare factor. Each is multiplied by GetFa evaluated at
        /// its own value, so each level can fall in a different interpolation band. The site class
        /// comes from the combo, which SelectCurKD and the cmbKd handler keep equal to m_Kd.
        /// </summary>
        private void CalcAcceleration()
        {
            float fBaseAcc = GetCurBaseAcc();
            sbyte Kd = GetCurKD();
            float fQLevel1ScaleFactor = CyriLin.StringToFloat(tbxQLevel1Scale.Text);
            float fQLevel3ScaleFactor = CyriLin.StringToFloat(tbxQLevel3Scale.Text);
            float[] fFinalAfaMaxs = new float[3] { fBaseAcc * fQLevel1ScaleFactor, fBaseAcc, fBaseAcc * fQLevel3ScaleFactor };//多遇,设防,罕遇
            for (int i = 0; i < 3; ++i)
            {
                float fFa = GetFa(fFinalAfaMaxs[i], Kd);
                m_fAccelerations[i] = fFa * fFinalAfaMaxs[i];
            }
        }

        /// <summary>
        /// αmax for each level is β times that level's acceleration, for example 2.5 × 0.19 =
        /// 0.475. It takes the accelerations as an argument, so it has to run after
        /// CalcAcceleration.
        /// </summary>
        private void CalcAfaMax(float[] fAccelerations)
        {
            float fBeta = CyriLin.StringToFloat(tbxBeta.Text);
            for (int i = 0; i < 3; ++i)
            {
                m_fAfaMaxs[i] = fBeta * fAccelerations[i];
            }
        }

        /// <summary>
        /// Returns true only when all four selected names equal the remembered m_current names,
        /// which lets each address handler return early. All four combos need a selection, because
        /// an index of -1 makes Items throw.
        /// </summary>
        private bool NewAddressIsEqualCurrentAddress()
        {
            string sProv = this.cmbProvince.Items[cmbProvince.SelectedIndex].ToString();
            string sCity = this.cmbCity.Items[cmbCity.SelectedIndex].ToString();
            string sCounty = this.cmbCounty.Items[cmbCounty.SelectedIndex].ToString();
            string sSubCounty = this.cmbSubdistrict.Items[cmbSubdistrict.SelectedIndex].ToString();
            if (sProv != m_currentProvince)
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

            if (sSubCounty != m_currentSubdistrict)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the database file in the add-in directory. With FailIfMissing=false, SQLite
        /// creates an empty file when none exists. It then restores the saved location, builds the
        /// grid rows, fills the parameter defaults from the caller's fields and computes once.
        /// </summary>
        private void FormZonationMap_Load(object sender, EventArgs e)
        {
            string exeDir = TGsGlobal.Application.AddinDir;
            string szDBFullFileName = exeDir + "\\EarthquakeMotionData.db";
            string szConnectDb = "Data Source=" + szDBFullFileName + ";Pooling=true;FailIfMissing=false;";
            m_dbConnection = new SQLiteConnection(szConnectDb);
            m_dbConnection.Open();

            // The parameter handlers are detached because the Text and index assignments below
            // would each run WriteGrid. An early WriteGrid, before cmbBaseEigenPeriod has a
            // selection, would throw in GetCurBaseEigenPeriod. They are attached again at the very
            // end.
            cmbKd.SelectedIndexChanged -= new System.EventHandler(this.cmbKd_SelectedIndexChanged);
            tbxEigenPeriodAddValue.TextChanged -= new System.EventHandler(this.tbxEigenPeriodAddValue_TextChanged);
            cmbBaseAcc.SelectedIndexChanged -= new System.EventHandler(this.cmbBaseAcc_SelectedIndexChanged);
            cmbBaseEigenPeriod.SelectedIndexChanged -= new System.EventHandler(this.cmbBaseEigenPeriod_SelectedIndexChanged);
            tbxBeta.TextChanged -= new System.EventHandler(this.tbxBeta_TextChanged);
            tbxQLevel1Scale.TextChanged -= new System.EventHandler(this.tbxQLevel1Scale_TextChanged);
            tbxQLevel3Scale.TextChanged -= new System.EventHandler(this.tbxQLevel3Scale_TextChanged);

            string szProvinceId, szCityId, szCountyId, szSubdistrictId;
            ReadIdFromConfig(out szProvinceId, out szCityId, out szCountyId, out szSubdistrictId);
            ReadData(szProvinceId, szCityId, szCountyId, szSubdistrictId);

            dgvResult.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvResult.RowHeadersDefaultCellStyle.Padding = new System.Windows.Forms.Padding(1);
            // The rows are added in the same order as the array indices: frequent, design, rare.
            dgvResult.Rows.Add(CreateAParamRow("多遇地震"));
            dgvResult.Rows.Add(CreateAParamRow("设防地震"));
            dgvResult.Rows.Add(CreateAParamRow("罕遇地震"));

            string szQuakeLevel;
            if (m_chQuakeLevel == 1)
            {
                szQuakeLevel = "1.多遇地震";
            }
            else if (m_chQuakeLevel == 2)
            {
                szQuakeLevel = "2.设防地震";
            }
            else
            {
                szQuakeLevel = "3.罕遇地震";
            }

            tbxQuakeLevel.Text = szQuakeLevel;
            // Defaults are an increment of 0.05 s for the rare period, β of 2.5, a frequent scale
            // of 1/3 shown as "0.3333" and a rare scale shown as "1.9000".
            tbxEigenPeriodAddValue.Text = "0.05";
            tbxBeta.Text = "2.5";
            tbxQLevel1Scale.Text = string.Format("{0:F4}", 1.0 / 3.0);
            tbxQLevel3Scale.Text = string.Format("{0:F4}", 1.9);

            // Converts the caller's intensity into a base acceleration. For example, 7.5 gives
            // 0.15, which SelectCurBaseAcc turns into index 2. A value that matches none of the
            // cases keeps 0.10.
            float fBaseAcc = 0.10f;
            if (CyriLin.FloatNumberIsEqual(m_Naf, 6.0f))
            {
                fBaseAcc = 0.05f;
            }
            else if (CyriLin.FloatNumberIsEqual(m_Naf, 7.0f))
            {
                fBaseAcc = 0.10f;
            }
            else if (CyriLin.FloatNumberIsEqual(m_Naf, 7.5f))
            {
                fBaseAcc = 0.15f;
            }
            else if (CyriLin.FloatNumberIsEqual(m_Naf, 8.0f))
            {
                fBaseAcc = 0.20f;
            }
            else if (CyriLin.FloatNumberIsEqual(m_Naf, 8.5f))
            {
                fBaseAcc = 0.30f;
            }
            else if (CyriLin.FloatNumberIsEqual(m_Naf, 9.0f))
            {
                fBaseAcc = 0.40f;
            }

            float fBaseEigenPeriod = 0.40f;
            if (m_Ner == 1)
            {
                fBaseEigenPeriod = 0.35f;
            }
            else if (m_Ner == 2)
            {
                fBaseEigenPeriod = 0.40f;
            }
            else
            {
                fBaseEigenPeriod = 0.45f;
            }

            // The initial parameters come from the caller's fields, not from the database. The
            // stored values of the restored location are applied only once the user changes the
            // address or runs a search.
            SelectCurBaseAcc(fBaseAcc);
            SelectCurBaseEigenPeriod(fBaseEigenPeriod);
            SelectCurKD(m_Kd);
            WriteGrid();

            cmbKd.SelectedIndexChanged += new System.EventHandler(this.cmbKd_SelectedIndexChanged);
            tbxEigenPeriodAddValue.TextChanged += new System.EventHandler(this.tbxEigenPeriodAddValue_TextChanged);
            cmbBaseAcc.SelectedIndexChanged += new System.EventHandler(this.cmbBaseAcc_SelectedIndexChanged);
            cmbBaseEigenPeriod.SelectedIndexChanged += new System.EventHandler(this.cmbBaseEigenPeriod_SelectedIndexChanged);
            tbxBeta.TextChanged += new System.EventHandler(this.tbxBeta_TextChanged);
            tbxQLevel1Scale.TextChanged += new System.EventHandler(this.tbxQLevel1Scale_TextChanged);
            tbxQLevel3Scale.TextChanged += new System.EventHandler(this.tbxQLevel3Scale_TextChanged);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Saves the location and copies the combo values back into the public fields before
            // closing, so the caller can read them after ShowDialog returns OK.
            WriteIdToConfig();
            m_Naf = GetCurNaf();
            m_Ner = GetCurNer();
            m_Kd = GetCurKD();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormZonationMap_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs for both OK and Cancel, and ends the connection's use for the rest of the
            // form's life.
            this.m_dbConnection.Close();
            this.m_dbConnection.Dispose();
        }

        //关键词搜索
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Splits the trimmed text on spaces into words and passes them, with the shared
            // connection, to the search dialog. When the dialog returns OK, the combos are
            // reloaded with the chosen IDs. The recompute below runs even when the dialog is
            // cancelled, and then it refreshes the current address.
            string szSearch = this.tbxSearch.Text;
            szSearch = szSearch.Trim();
            if (szSearch.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("请输入搜索词", "提示");
                return;
            }

            List<string> szSearchWords = new List<string>();
            CyriLin.String.Split(szSearch, ref szSearchWords, " ");
            FormSearchAddressForQuakeDlg pDlg = new FormSearchAddressForQuakeDlg(m_dbConnection, 1, szSearchWords);
            if (pDlg.ShowDialog() == DialogResult.OK)
            {
                ReadData(pDlg.m_sProvinceId, pDlg.m_sCityId, pDlg.m_sCountyId, pDlg.m_sSubdistrictId);
            }

            GetResultByAddress();
        }

        //"场地类别"
        private void cmbKd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // m_Kd is updated before WriteGrid because CalcEigenPeriod reads the field rather than
            // the combo.
            m_Kd = GetCurKD();
            WriteGrid();
        }

        //罕遇地震特征周期
        private void tbxEigenPeriodAddValue_TextChanged(object sender, EventArgs e)
        {
            // Sets the rare period from the frequent one plus the new increment. WriteGrid then
            // recomputes all three periods anyway.
            float fAddValue = CyriLin.StringToFloat(tbxEigenPeriodAddValue.Text);
            m_fEigenPeriods[2] = m_fEigenPeriods[0] + fAddValue;
            WriteGrid();
        }

        private void cmbBaseAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the index into the disabled intensity combo, so OK's GetCurNaf stays
            // consistent with the chosen acceleration.
            this.cmbNaf.SelectedIndex = this.cmbBaseAcc.SelectedIndex;
            WriteGrid();
        }

        private void cmbBaseEigenPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the index into the disabled group combo, which OK reads through GetCurNer.
            this.cmbNer.SelectedIndex = cmbBaseEigenPeriod.SelectedIndex;
            WriteGrid();
        }

        private void tbxBeta_TextChanged(object sender, EventArgs e)
        {
            WriteGrid();
        }

        private void tbxQLevel1Scale_TextChanged(object sender, EventArgs e)
        {
            WriteGrid();
        }

        private void tbxQLevel3Scale_TextChanged(object sender, EventArgs e)
        {
            WriteGrid();
        }

        /// <summary>
        /// The order matters here. Each Read* call sets the m_current ID that the next call filters
        /// by, and the empty IDs select the first city, county and subdistrict under the new
        /// province. Then the location's stored values are applied.
        /// </summary>
        private void cmbProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress())
            {
                return;
            }

            m_currentProvince = cmbProvince.Items[cmbProvince.SelectedIndex].ToString();
            m_currentProvinceId = GetProvinceId(m_currentProvince);
            ReadCity("CityForQuakeMotion", m_currentProvinceId, "");
            ReadCounty("CountyForQuakeMotion", m_currentProvinceId, m_currentCityId, "");
            ReadSubdistrict(m_currentProvinceId, m_currentCityId, m_currentCountyId, "");
            GetResultByAddress();
        }

        /// <summary>
        /// Resolves the city ID within the current province, then cascades the county and
        /// subdistrict lists down to their first entries before requerying.
        /// </summary>
        private void cmbCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress())
            {
                return;
            }

            m_currentCity = this.cmbCity.Items[cmbCity.SelectedIndex].ToString();
            m_currentCityId = GetCityId(m_currentProvinceId, m_currentCity, "CityForQuakeMotion");
            ReadCounty("CountyForQuakeMotion", m_currentProvinceId, m_currentCityId, "");
            ReadSubdistrict(m_currentProvinceId, m_currentCityId, m_currentCountyId, "");
            GetResultByAddress();
        }

        /// <summary>
        /// Resolves the county ID within the current province and city, reloads the subdistricts
        /// with the first one selected, and requeries.
        /// </summary>
        private void cmbCounty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress())
            {
                return;
            }

            m_currentCounty = cmbCounty.Items[cmbCounty.SelectedIndex].ToString();
            m_currentCountyId = GetCountyId(m_currentProvinceId, m_currentCityId, m_currentCounty, "CountyForQuakeMotion");
            ReadSubdistrict(m_currentProvinceId, m_currentCityId, m_currentCountyId, "");
            GetResultByAddress();
        }

        /// <summary>
        /// Resolves only the subdistrict ID, since no level lies below it, and requeries the
        /// location's base values.
        /// </summary>
        private void cmbSubdistrict_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NewAddressIsEqualCurrentAddress())
            {
                return;
            }

            m_currentSubdistrict = cmbSubdistrict.Items[cmbSubdistrict.SelectedIndex].ToString();
            m_currentSubdistrictId = GetSubdistrictId(m_currentProvinceId, m_currentCityId, m_currentCountyId, m_currentSubdistrict);
            GetResultByAddress();
        }

        /// <summary>
        /// Reapplies the stored values of the current address, overwriting any base acceleration or
        /// period the user picked by hand.
        /// </summary>
        private void btnSearch2_Click(object sender, EventArgs e)
        {
            GetResultByAddress();
        }
    }
}//end namespace
