/*
 * Runs a keyword search over a SQLite address hierarchy of province, city, county and subdistrict,
 * and lets the user pick one result from a grid. On load, GetAddress runs every keyword through up
 * to four LIKE queries. It expands each match down the hierarchy with the ReadAll helpers and the
 * name lookups, and collects parallel lists of display names and concatenated ids, dropping
 * duplicates by id. The grid shows the names in the visible column and the ids in a hidden one. On
 * OK or double-click the selected id is split back into the four public id fields and the dialog
 * closes with DialogResult.OK, so callers should read those fields only after that result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;


namespace PrivoNia
{
    public partial class FormSearchAddressForQuakeDlg : System.Windows.Forms.Form
    {

        /// <summary>
        /// Used by every query; the form neither opens nor closes it, so it must already be open
        /// when the form loads.
        /// </summary>
        SQLiteConnection m_dbConnection = null;
        /// <summary>
        /// 0 selects the ForQuake city and county tables and county-level results; any other value
        /// selects the ForQuakeMotion tables and subdistrict-level results.
        /// </summary>
        int m_iSearchType;
        /// <summary>
        /// Replaced by the constructor's list; each entry drives its own set of queries, and an
        /// empty list yields no results at all.
        /// </summary>
        List<string> m_sKeyWords = new List<string>();

        /// <summary>
        /// Filled only by GetSelected; they stay empty after Cancel, and m_sSubdistrictId is also
        /// empty when a county-level id was chosen.
        /// </summary>
        public string m_sProvinceId = "";
        public string m_sCityId = "";
        public string m_sCountyId = "";
        public string m_sSubdistrictId = "";

        /// <summary>
        /// Only stores its arguments; the search itself runs later in the Load handler, which reads
        /// the keyword list as it is at that time.
        /// </summary>
        public FormSearchAddressForQuakeDlg(SQLiteConnection dbConnection, int iSearchType, List<string> sKeyWords)
        {
            InitializeComponent();
            m_dbConnection = dbConnection;
            m_iSearchType = iSearchType;
            m_sKeyWords = sKeyWords;
        }

        /// <summary>
        /// Returns the name from the first matching row, or an empty string when the id has no row,
        /// which then leaves the description without a province part.
        /// </summary>
        private string GetProvinceName( string sId )
        {
            string sName = "";
            string sql = "select ProvinceName from Province where ProvinceId=@ProvinceId";

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sId);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                sName = dr["ProvinceName"].ToString();
            }

            return sName;
        }

        /// <summary>
        /// sTableName is one of the two fixed city table names chosen in GetAddress; it is spliced
        /// into the SQL because a table name cannot be bound as a parameter. Returns an empty
        /// string when no row matches.
        /// </summary>
        private string GetCityName(string sProvinceId, string sId, string sTableName)
        {
            string sName = "";
            string sql = "select CityName from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId";

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@CityId", sId);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                sName = dr["CityName"].ToString();
            }

            return sName;
        }

        /// <summary>
        /// Same pattern one level down: all three ids must match, and sTableName is the county
        /// table chosen in GetAddress.
        /// </summary>
        private string GetCountyName(string sProvinceId, string sCityId, string sId, string sTableName)
        {
            string sName = "";
            string sql = "select CountyName from " + sTableName + " where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId";

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@CityId", sCityId);
            cmd.Parameters.AddWithValue("@CountyId", sId);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                sName = dr["CountyName"].ToString();
            }

            return sName;
        }

        /// <summary>
        /// Always reads the single Subdistrict table, whatever the search type.
        /// </summary>
        private string GetSubdistrictName(string sProvinceId, string sCityId, string sCountyId, string sId)
        {
            string sName = "";
            string sql = "select SubdistrictName from Subdistrict where ProvinceId=@ProvinceId and CityId=@CityId and CountyId=@CountyId and SubdistrictId=@SubdistrictId";

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@CityId", sCityId);
            cmd.Parameters.AddWithValue("@CountyId", sCountyId);
            cmd.Parameters.AddWithValue("@SubdistrictId", sId);
            SQLiteDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                sName = dr["SubdistrictName"].ToString();
            }

            return sName;
        }

        /// <summary>
        /// Keeps the two lists parallel: a name is added only when its id is new, so the first
        /// description seen for an id wins. Example: with ids [A] and names [n1], adding (n2, A)
        /// changes nothing, while adding (n3, B) gives ids [A, B] and names [n1, n3]. The scan is
        /// linear, so n results cost on the order of n squared comparisons.
        /// </summary>
        private void AddNoRepeatAddress( ref List<string> sAddresss, ref List<string> sAddressIds, 
                                        string sNewName, string sNewId )
        {
            for (int i = 0; i < sAddressIds.Count; i++)
            {
                if (sNewId == sAddressIds[i])
                    return;
            }

            sAddressIds.Add(sNewId);
            sAddresss.Add(sNewName);
        }

        /// <summary>
        /// Clears both lists, then for each keyword appends results from the searches in a fixed
        /// order, province, city, county, subdistrict, so the earlier searches decide which
        /// description an id keeps.
        /// </summary>
        private void GetAddress(ref List<string> sAddresss, ref List<string> sAddressIds)
        {
            sAddresss.Clear();
            sAddressIds.Clear();
            string sCityTable,sCountyTable;

            // The Province and Subdistrict tables are shared by both modes; only the city and
            // county tables differ.
            if (m_iSearchType == 0)
            {
                sCityTable = "CityForQuake";
                sCountyTable = "CountyForQuake";
            }
            else
            {
                sCityTable = "CityForQuakeMotion";
                sCountyTable = "CountyForQuakeMotion";
            }


            for (int i = 0; i < m_sKeyWords.Count; i++)
            {
                // LIKE treats % as any run of characters, so the doubled signs act like single
                // ones and match the keyword anywhere in the name; a keyword that contains % or _
                // also acts as a wildcard.
                string sKeyWordPattern = "%%" + m_sKeyWords[i] + "%%";

                //province
                string sql1 = "select * from Province where ProvinceName like @KeyWord";
                SQLiteCommand cmd1 = new SQLiteCommand(sql1, m_dbConnection);
                cmd1.Parameters.AddWithValue("@KeyWord", sKeyWordPattern);
                SQLiteDataReader dr1 = cmd1.ExecuteReader();
                // A matching province expands to every city and county below it and, in the
                // non-zero mode, to every subdistrict as well.
                while (dr1.Read())
                {
                    string sProvinceId = dr1["ProvinceId"].ToString();
                    string sProvinceName = dr1["ProvinceName"].ToString();

                    List<string> sCityIds = new List<string>();
                    List<string> sCityNames = new List<string>();
                    ReadAllCity( sProvinceId, ref sCityIds, ref sCityNames);
                    for( int j = 0; j < sCityIds.Count; j++ )
                    {
                        List<string> sCountyIds = new List<string>();
                        List<string> sCountyNames = new List<string>();
                        ReadAllCounty(sProvinceId, sCityIds[j], ref sCountyIds, ref sCountyNames);
                        for( int k = 0; k < sCountyIds.Count; k++)
                        {
                            List<string> sSubdistrictIds = new List<string>();
                            List<string> SubdistrictNames = new List<string>();
                            ReadAllSubdistrict(sProvinceId, sCityIds[j], sCountyIds[k], ref sSubdistrictIds, ref SubdistrictNames);
                            // Even in mode 0 this loop runs once per subdistrict row, and at least
                            // once. A county with several subdistrict rows
                            // yields the same id repeatedly, which AddNoRepeatAddress drops.
                            for( int p = 0; p < sSubdistrictIds.Count || (m_iSearchType == 0 && p == 0); p++ )
                            {
                                string sId,sDescription;

                                // Mode 0 ids are province + city + county. The other mode appends
                                // the subdistrict id, and a county without subdistrict rows then
                                // contributes nothing because the loop does not run.
                                if (m_iSearchType == 0)
                                {
                                    sId = sProvinceId + sCityIds[j] + sCountyIds[k];
                                    sDescription = sProvinceName + sCityNames[j] + sCountyNames[k];
                                }
                                else
                                {
                                    sId = sProvinceId + sCityIds[j] + sCountyIds[k] + sSubdistrictIds[p];
                                    sDescription = sProvinceName + sCityNames[j] + sCountyNames[k] + SubdistrictNames[p];
                                }

                                AddNoRepeatAddress(ref sAddresss, ref sAddressIds, sDescription, sId);
                            }
                        }

                    }

                }

                //city
                sql1 = "select * from " + sCityTable + " where CityName like @KeyWord";
                cmd1 = new SQLiteCommand(sql1, m_dbConnection);
                cmd1.Parameters.AddWithValue("@KeyWord", sKeyWordPattern);
                dr1 = cmd1.ExecuteReader();
                // A matching city expands through its counties; its province name needs a separate
                // lookup because the city row supplies only the province id.
                while (dr1.Read())
                {
                    string sProvinceId = dr1["ProvinceId"].ToString();
                    string sProvinceName = GetProvinceName(sProvinceId);

                    string sCityId = dr1["CityId"].ToString();
                    string sCityName = dr1["CityName"].ToString();

                    List<string> sCountyIds = new List<string>();
                    List<string> sCountyNames = new List<string>();
                    ReadAllCounty(sProvinceId, sCityId, ref sCountyIds, ref sCountyNames);
                    for (int k = 0; k < sCountyIds.Count; k++)
                    {
                        List<string> sSubdistrictIds = new List<string>();
                        List<string> SubdistrictNames = new List<string>();
                        ReadAllSubdistrict(sProvinceId, sCityId, sCountyIds[k], ref sSubdistrictIds, ref SubdistrictNames);
                        for (int p = 0; p < sSubdistrictIds.Count || (m_iSearchType == 0 && p == 0); p++)
                        {
                            string sId, sDescription;
                            if (m_iSearchType == 0)
                            {
                                sId = sProvinceId + sCityId + sCountyIds[k];
                                sDescription = sProvinceName + sCityName + sCountyNames[k];
                            }
                            else
                            {
                                sId = sProvinceId + sCityId + sCountyIds[k] + sSubdistrictIds[p];
                                sDescription = sProvinceName + sCityName + sCountyNames[k] + SubdistrictNames[p];
                            }

                            AddNoRepeatAddress(ref sAddresss, ref sAddressIds, sDescription, sId);

                        }
                    }
                }

                //county
                sql1 = "select * from " + sCountyTable + " where CountyName like @KeyWord";
                cmd1 = new SQLiteCommand(sql1, m_dbConnection);
                cmd1.Parameters.AddWithValue("@KeyWord", sKeyWordPattern);
                dr1 = cmd1.ExecuteReader();
                // A matching county supplies its own name; the province and city names come from
                // lookups, and an empty lookup result simply shortens the description.
                while (dr1.Read())
                {
                    string sProvinceId = dr1["ProvinceId"].ToString();
                    string sProvinceName = GetProvinceName(sProvinceId);

                    string sCityId = dr1["CityId"].ToString();
                    string sCityName = GetCityName(sProvinceId, sCityId, sCityTable);

                    string sCountyId = dr1["CountyId"].ToString();
                    string sCountyName = dr1["CountyName"].ToString();

                    List<string> sSubdistrictIds = new List<string>();
                    List<string> SubdistrictNames = new List<string>();
                    ReadAllSubdistrict(sProvinceId, sCityId, sCountyId, ref sSubdistrictIds, ref SubdistrictNames);
                    for (int p = 0; p < sSubdistrictIds.Count || (m_iSearchType == 0 && p == 0); p++)
                    {
                        string sId, sDescription;
                        if (m_iSearchType == 0)
                        {
                            sId = sProvinceId + sCityId + sCountyId;
                            sDescription = sProvinceName + sCityName + sCountyName;
                        }
                        else
                        {
                            sId = sProvinceId + sCityId + sCountyId + sSubdistrictIds[p];
                            sDescription = sProvinceName + sCityName + sCountyName + SubdistrictNames[p];
                        }

                        AddNoRepeatAddress(ref sAddresss, ref sAddressIds, sDescription, sId);

                    }
                }

                //Subdistrict
                if (m_iSearchType != 0)
                {
                    // Subdistrict names are searched only in the non-zero mode, since mode 0
                    // results stop at county level.
                    sql1 = "select * from Subdistrict where SubdistrictName like @KeyWord";
                    cmd1 = new SQLiteCommand(sql1, m_dbConnection);
                    cmd1.Parameters.AddWithValue("@KeyWord", sKeyWordPattern);
                    dr1 = cmd1.ExecuteReader();
                    while (dr1.Read())
                    {
                        string sProvinceId = dr1["ProvinceId"].ToString();
                        string sProvinceName = GetProvinceName(sProvinceId);

                        string sCityId = dr1["CityId"].ToString();
                        string sCityName = GetCityName(sProvinceId, sCityId, sCityTable);

                        string sCountyId = dr1["CountyId"].ToString();
                        string sCountyName = GetCountyName(sProvinceId, sCityId, sCountyId, sCountyTable);

                        string sSubdistrictId = dr1["SubdistrictId"].ToString();
                        string sSubdistrictName = dr1["SubdistrictName"].ToString();

                        string sId, sDescription;
                        // Built the same way as the expanded ids above, so a subdistrict already
                        // reached through a province, city or county match is dropped as a
                        // duplicate.
                        sId = sProvinceId + sCityId + sCountyId + sSubdistrictId;
                        sDescription = sProvinceName + sCityName + sCountyName + sSubdistrictName;

                        AddNoRepeatAddress(ref sAddresss, ref sAddressIds, sDescription, sId);

                    }
                }
            }
        }

        /// <summary>
        /// Appends to the given lists rather than replacing them; rows come ordered by CityId, and
        /// index j in both lists describes the same city.
        /// </summary>
        private void ReadAllCity( string sProvinceId, 
                                  ref List<string> sCityIds,
                                  ref List<string> sCityNames )
        {
            string sql;
            if( m_iSearchType == 0 )
            {
                sql = "select * from CityForQuake where ProvinceId = @ProvinceId order by CityId";
            }
            else
            {
                sql = "select * from CityForQuakeMotion where ProvinceId = @ProvinceId order by CityId";
            }

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            SQLiteDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                string sCityId = dr["CityId"].ToString();
                string sCityName = dr["CityName"].ToString();

                sCityIds.Add(sCityId);
                sCityNames.Add(sCityName);
            }
        }
        /// <summary>
        /// Mirrors ReadAllCity one level down, with the table chosen by the search type and rows
        /// ordered by CountyId.
        /// </summary>
        private void ReadAllCounty( string sProvinceId, string sCityId,
                                    ref List<string> sCountyIds,
                                    ref List<string> sCountyNames)
        {
            string sql;
            if (m_iSearchType == 0)
            {
                sql = "select * from CountyForQuake where ProvinceId = @ProvinceId and CityId = @CityId order by CountyId";
            }
            else
            {
                sql = "select * from CountyForQuakeMotion where ProvinceId = @ProvinceId and CityId = @CityId order by CountyId";
            }

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@CityId", sCityId);
            SQLiteDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                string sCountyId = dr["CountyId"].ToString();
                string sCountyName = dr["CountyName"].ToString();

                sCountyIds.Add(sCountyId);
                sCountyNames.Add(sCountyName);
            }
        }

        /// <summary>
        /// Appends parallel id and name lists ordered by SubdistrictId; an empty result is normal,
        /// and its count governs the loops in GetAddress.
        /// </summary>
        private void ReadAllSubdistrict(string sProvinceId, string sCityId, string sCountyId,
                                        ref List<string> sSubdistrictIds,
                                        ref List<string> sSubdistrictNames)
        {
            string sql;
            sql = "select * from Subdistrict where ProvinceId = @ProvinceId and CityId = @CityId  and CountyId = @CountyId order by SubdistrictId";

            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            cmd.Parameters.AddWithValue("@ProvinceId", sProvinceId);
            cmd.Parameters.AddWithValue("@CityId", sCityId);
            cmd.Parameters.AddWithValue("@CountyId", sCountyId);
            SQLiteDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                string sSubdistrictId = dr["SubdistrictId"].ToString();
                string sSubdistrictName = dr["SubdistrictName"].ToString();

                sSubdistrictIds.Add(sSubdistrictId);
                sSubdistrictNames.Add(sSubdistrictName);
            }
        }

        /// <summary>
        /// Cells[1] is the hidden id column. The id must have at least nine characters or Substring
        /// throws; the first three parts are taken as three characters each and any remainder is
        /// the subdistrict id. Example: 123456789 gives 123, 456, 789 and an empty subdistrict,
        /// while 1234567890012 gives the same parts plus 0012.
        /// </summary>
        private void GetSelected( int row )
        {
            string sId = dgvResult.Rows[row].Cells[1].Value.ToString();

            m_sProvinceId = sId.Substring(0, 3);
            m_sCityId = sId.Substring(3, 3);
            m_sCountyId = sId.Substring(6, 3);
            if (sId.Length > 9)
            {
                m_sSubdistrictId = sId.Substring(9);
            }
            else
            {
                m_sSubdistrictId = "";
            }
        }

        /// <summary>
        /// Builds a row whose two read-only cells line up with ColumnAddress and ColumnAddressId;
        /// the Load handler relies on that order when it writes Cells[0] and Cells[1].
        /// </summary>
        private DataGridViewRow CreateAParamRow()
        {
            // 地址
            DataGridViewRow row = new DataGridViewRow();

            DataGridViewTextBoxCell cell0 = new DataGridViewTextBoxCell();
            
            cell0.Style = this.ColumnAddress.DefaultCellStyle;
            cell0.Value = "";

            row.Cells.Add(cell0);
            cell0.ReadOnly = true;

            //地址编号
            DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();

            cell1.Style = this.ColumnAddressId.DefaultCellStyle;
            cell1.Value = "";

            row.Cells.Add(cell1);
            cell1.ReadOnly = true;

            return row;
        }

        /// <summary>
        /// Runs the whole search synchronously on the UI thread, so the form waits for every query
        /// to finish, then adds one row per result and shows the count.
        /// </summary>
        private void FormSearchAddressForQuakeDlg_Load(object sender, EventArgs e)
        {
            List<string> sAddresss = new List<string>();
            List<string> sAddressIds = new List<string>();
            GetAddress( ref sAddresss, ref sAddressIds );

            dgvResult.Rows.Clear();

            for (int i = 0; i < sAddresss.Count; i++)
            {
                DataGridViewRow row = this.CreateAParamRow();

                row.Cells[0].Value = sAddresss[i];
                row.Cells[1].Value = sAddressIds[i];

                this.dgvResult.Rows.Add(row);
            }

            // {0:D} prints the count as a plain integer, for example 12.
            string sSum = String.Format("总计：{0:D} 个", sAddresss.Count);
            labSum.Text = sSum;
        }

        /// <summary>
        /// Shared by the OK button and double-click. With nothing selected it shows a hint and
        /// leaves the dialog open; otherwise it copies the selected row's id parts into the public
        /// fields before closing with OK. MultiSelect is off, so at most one row is selected.
        /// </summary>
        private void SetOnOk()
        {
            if (dgvResult.SelectedRows.Count <= 0)
            {
                System.Windows.Forms.MessageBox.Show("请先选择搜索结果再点[确定]!", "提示");
                return;
            }
            int row = dgvResult.SelectedRows[0].Index;
            GetSelected(row);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SetOnOk();
        }

        /// <summary>
        /// Closes without touching the public id fields.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Uses the current selection rather than e.RowIndex, so SetOnOk's check for a selected row
        /// also applies here.
        /// </summary>
        private void dgvResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SetOnOk();
        }
    }
}
