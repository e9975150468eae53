using System.Collections.Generic;

namespace PrivoNia
{
	public partial class TWGraphGroup : TWGraph
	{
		/// <summary>
		/// Parses a longitudinal bar notation into a cell, the inverse of the cells' GetCellStr:
		/// "4&amp;20" TSteel, "4&amp;20+2&amp;16" TPlusSteel, more "+" groups TPlusSteels, "4&amp;20/2&amp;20"
		/// TTwoRowSteel, "4&amp;20+2&amp;16/3&amp;20" TPlusTwoRow, three rows TPlusThreeRow (rows 1, 2, 4;
		/// a "+" group on row 1 is group 3). The merged form "8&amp;20 4/2/2" gives the total and the
		/// split; in "9&amp;20+2&amp;22 5/4/2" the "+" group sits in row 1. "(-n)" after a group or a row
		/// count is its number of bars not anchored in the support. Rows are written from the top:
		/// for bottom bars (bBottom) row 1, the outer row, comes last.
		/// </summary>
		public bool TransData(string str, ref TCell cell, bool bBottom)
		{
			cell = null;
			if (str == null) return false;
			str = str.Trim();
			if (str.Length == 0) return true;
			List<List<sbyte[]>> rows = new List<List<sbyte[]>>();
			int ipos = str.IndexOf(' ');
			if (ipos > 0)
			{
				List<sbyte[]> groups = TransSteelGroups(str.Substring(0, ipos));
				string[] counts = str.Substring(ipos + 1).Trim().Split('/');
				if (groups == null || groups.Count > 2 || counts.Length > 3) return false;
				int total = 0;
				foreach (sbyte[] g in groups) total += g[0];
				if (bBottom) System.Array.Reverse(counts);
				for (int i = 0; i < counts.Length; i++)
				{
					sbyte[] n = TransSteelGroup(counts[i] + "&" + groups[0][2]);
					if (n == null) return false;
					total -= n[0];
					n[1] = groups[0][1];
					List<sbyte[]> row = new List<sbyte[]> { n };
					if (i == 0 && groups.Count == 2)
					{
						// The "+" bars count in row 1's total.
						n[0] -= groups[1][0];
						if (n[0] < 0) return false;
						row.Add(groups[1]);
					}
					rows.Add(row);
				}
				if (total != 0) return false;
			}
			else
			{
				string[] parts = str.Split('/');
				if (bBottom) System.Array.Reverse(parts);
				foreach (string s in parts)
				{
					List<sbyte[]> groups = TransSteelGroups(s);
					if (groups == null) return false;
					rows.Add(groups);
				}
				// Only row 1 carries a "+" group when there are several rows.
				for (int i = 1; i < rows.Count; i++)
					if (rows[i].Count > 1) return false;
			}
			sbyte[] z = new sbyte[4];
			sbyte[] r1 = rows[0][0], r3 = rows[0].Count > 1 ? rows[0][1] : z;
			if (rows.Count == 1)
			{
				if (rows[0].Count == 1)
					cell = new TSteel(r1[0], r1[1], r1[2]) { m_chNum = r1[3] };
				else if (rows[0].Count == 2)
					cell = new TPlusSteel(r1[0], r1[1], r1[2], r3[0], r3[1], r3[2]) { m_chNum1 = r1[3], m_chNum2 = r3[3] };
				else if (rows[0].Count <= 10)
				{
					int n = rows[0].Count;
					sbyte[] num = new sbyte[n], typ = new sbyte[n], diam = new sbyte[n], chNum = new sbyte[n];
					for (int i = 0; i < n; i++)
					{
						num[i] = rows[0][i][0]; typ[i] = rows[0][i][1]; diam[i] = rows[0][i][2]; chNum[i] = rows[0][i][3];
					}
					cell = new TPlusSteels(num, typ, diam, chNum);
				}
				else return false;
			}
			else if (rows.Count == 2)
			{
				sbyte[] r2 = rows[1][0];
				if (rows[0].Count == 1)
					cell = new TTwoRowSteel(r1[0], r1[1], r1[2], r2[0], r2[1], r2[2], 2) { m_chNum1 = r1[3], m_chNum2 = r2[3] };
				else
					cell = new TPlusTwoRow(r1[0], r1[1], r1[2], r2[0], r2[1], r2[2], r3[0], r3[1], r3[2], 2) { m_chNum1 = r1[3], m_chNum2 = r2[3], m_chNum3 = r3[3] };
			}
			else if (rows.Count == 3)
			{
				sbyte[] r2 = rows[1][0], r4 = rows[2][0];
				cell = new TPlusThreeRow(r1[0], r1[1], r1[2], r2[0], r2[1], r2[2], r3[0], r3[1], r3[2], r4[0], r4[1], r4[2], 2)
				{ m_chNum1 = r1[3], m_chNum2 = r2[3], m_chNum3 = r3[3], m_chNum4 = r4[3] };
			}
			else return false;
			cell.m_chBottomSteel = (sbyte)(bBottom ? 1 : 0);
			return true;
		}

		/// <summary>
		/// Like TransData, for bars given in one row such as corner or waist bars. A leading "G"
		/// (构造) is dropped; a leading "N" (抗扭) makes the count negative, as TSteel shows it.
		/// </summary>
		public bool TransSteel(string str, ref TCell cell, bool bBottom)
		{
			cell = null;
			if (str == null) return false;
			str = str.Trim();
			bool bTorsion = str.StartsWith("N") || str.StartsWith("n");
			if (bTorsion || str.StartsWith("G") || str.StartsWith("g")) str = str.Substring(1);
			if (!TransData(str, ref cell, bBottom)) return false;
			if (bTorsion && cell is TSteel) ((TSteel)cell).number = (sbyte)(-((TSteel)cell).number);
			return true;
		}

		// Groups of one row, joined by "+"; null when a group does not parse.
		private List<sbyte[]> TransSteelGroups(string str)
		{
			List<sbyte[]> groups = new List<sbyte[]>();
			foreach (string s in str.Split('+'))
			{
				sbyte[] g = TransSteelGroup(s);
				if (g == null) return null;
				groups.Add(g);
			}
			return groups;
		}

		// One group "count mark diameter (-n)" as {count, class, diameter, n}; a missing count is 1.
		private sbyte[] TransSteelGroup(string str)
		{
			sbyte[] g = new sbyte[4];
			str = str.Trim();
			int ipos = str.IndexOf("(-");
			if (ipos >= 0)
			{
				int iend = str.IndexOf(')', ipos);
				if (iend < 0 || !sbyte.TryParse(str.Substring(ipos + 2, iend - ipos - 2), out g[3])) return null;
				str = str.Remove(ipos, iend - ipos + 1);
			}
			ipos = str.IndexOfAny(new char[] { '$', '%', '&', '#' });
			if (ipos < 0) return null;
			g[0] = 1;
			if (ipos > 0 && !sbyte.TryParse(str.Substring(0, ipos), out g[0])) return null;
			g[1] = GetSteelClass(str.Substring(ipos, 1));
			if (!sbyte.TryParse(str.Substring(ipos + 1), out g[2]) || g[2] <= 0) return null;
			return g;
		}
	}
}
