/*
 * Reads hatch-pattern text files and turns one named pattern into a Revit drafting FillPattern.
 * GetPatName scans a file for header lines starting with '*' and lists the names they define.
 * CreateFillPattern calls ReadPatInfo, which opens the file again and uses FindString to move the
 * reader just past the matching header. ReadPatInfo then collects the numeric rows that follow
 * into PatGraph and PatGraphLine objects, and CreateFillPattern scales each row and turns it into
 * one FillGrid. Every read goes through ReadAStringFromFile, so a read error ends a loop the same
 * way the end of the file does.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using GsNetTools;

namespace PrivoNia
{
    public static class PatParser
    {
        /// <summary>
        /// Returns the name from every header line in file order, duplicates included. The name is
        /// the text between the leading '*' and the first comma, or the rest of the line if there
        /// is no comma, so "*BRICK,Running bond" gives "BRICK". If an exception is raised, its
        /// message is shown and the names gathered so far are still returned.
        /// </summary>
        public static List<string> GetPatName(string sFilePath)
        {
            System.Text.Encoding encType = EncodingType.GetType(sFilePath);
            StreamReader streamReader = new StreamReader(sFilePath, encType);
            if (streamReader == null)
            {
                MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return null;
            }
            List<string> nameList = new List<string>();
            try
            {
                string line = ReadAStringFromFile(streamReader);
                while (line != null)
                {
                    // Trimming first lets indented header lines be recognised by their '*'.
                    line = line.Trim();
                    if (line.Length > 0 && line[0] == '*')
                    {
                        int i = line.IndexOf(',');
                        if (i < 0)
                        {
                            i = line.Length;
                        }
                        line = line.Substring(1, i - 1);
                        nameList.Add(line);
                    }
                    line = ReadAStringFromFile(streamReader);
                }
                streamReader.Close();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show("读取pat文件失败:" + e.Message);
                streamReader.Close();
            }
            return nameList;
        }

        /// <summary>
        /// Reads one line. On an exception it closes the reader and returns null, so callers treat
        /// a failed read exactly like the end of the stream and stop their loops.
        /// </summary>
        private static string ReadAStringFromFile(StreamReader streamReader)
        {
            string sLine = null;
            try
            {
                sLine = streamReader.ReadLine();
            }
            catch (Exception)
            {
                streamReader.Close();
                return null;
            }
            return sLine;
        }

        /// <summary>
        /// One row of a pattern definition: a direction, a point the family of parallel lines
        /// passes through, the step to the next parallel line and the dash list. CreateFillPattern
        /// uses delta_x as the FillGrid shift and delta_y as its offset.
        /// </summary>
        private sealed class PatGraphLine
        {
            public double angle;//角度（度）

            public double x_origin;
            public double y_origin;//起始点
            public double delta_x;
            public double delta_y;//偏移
            public List<double> dashs = new List<double>();//可见性，正为可视，负为不可视，for i = 1 to Num_Dash
        }
        /// <summary>
        /// A named pattern and its rows in file order. ReadPatInfo fills m_graph through AddLine,
        /// and CreateFillPattern reads the list directly.
        /// </summary>
        private sealed class PatGraph
        {
            public string name;//pat样式的名称
            public string description;//样式说明
            public void AddLine(PatGraphLine graphLine)
            {
                m_graph.Add(graphLine);
            }
            public void Clear()
            {
                m_graph.Clear();
            }
            public List<PatGraphLine> m_graph = new List<PatGraphLine>();
        }
        /// <summary>
        /// Reads the next line, drops its first start characters and fills array[0..count-1] from
        /// the numbers ParseDatas extracts. When fewer than count numbers are found, the remaining
        /// slots repeat the last number found, or are 0 if none was found: count 4 with text "1,2"
        /// gives {1,2,2,2}. Returns false only when no line could be read, and array is then left
        /// untouched. array must hold at least count elements and start must not exceed the line
        /// length, or Substring or the indexing throws.
        /// </summary>
        private static bool ReadDoublesFromFile(StreamReader streamReader,int start, int count, ref float[] array)
        {
            string strLine = ReadAStringFromFile(streamReader);
            if(strLine == null) return false;
            strLine = strLine.Substring(start);
            List<float> dList = new List<float>();
            GsNetTools.String.ParseDatas(strLine, ref dList, ",");
            int i = Math.Min(count, dList.Count);
            for (int j = 0; j < i; j++)
            {
                array[j] = dList[j];
            }
            if (i == 0)
            {
                for (int j = i; j < count; j++)
                {
                    array[j] = 0;
                }
            }
            else
            {
                for (int j = i; j < count; j++)
                {
                    array[j] = dList[i - 1];
                }
            }
            return true;
        }
        /// <summary>
        /// Same padding rule as ReadDoublesFromFile, applied to integers: text "5" with count 3
        /// gives {5,5,5}.
        /// </summary>
        private static bool ReadIntegersFromFile(StreamReader streamReader,int start, int count, ref int[] array)
        {
            string strLine = ReadAStringFromFile(streamReader);
            if(strLine == null) return false;
            strLine = strLine.Substring(start);
            List<int> dList = new List<int>();
            GsNetTools.String.ParseDatas(strLine, ref dList, ",");
            int i = Math.Min(count, dList.Count);
            for (int j = 0; j < i; j++)
            {
                array[j] = dList[j];
            }
            if (i == 0)
            {
                for (int j = i; j < count; j++)
                {
                    array[j] = 0;
                }
            }
            else
            {
                for (int j = i; j < count; j++)
                {
                    array[j] = dList[i - 1];
                }
            }
            return true;
        }
        /// <summary>
        /// Shows a message and returns null when the header is not found. Otherwise it returns the
        /// pattern, which may have no rows. The search key "*name," needs a comma after the name.
        /// FindString matches anywhere in a line, so the first line containing the key is used.
        /// </summary>
        private static PatGraph ReadPatInfo(string sFilePath, string patName)
        {
            System.Text.Encoding encType = EncodingType.GetType(sFilePath);
            StreamReader streamReader = new StreamReader(sFilePath, encType);
            if (streamReader == null)
            {
                MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return null;
            }
            string patName1 = "*" + patName + ",";
            string desc = FindString(streamReader, patName1);
            if (desc == null)
            {
                streamReader.Close();
                MessageBox.Show(string.Format("在文件 {0} 中找不到填充图案 '{1}'", sFilePath, patName), "提示");
                return null;
            }
            // The description is everything after the header's first comma, kept untrimmed.
            int i = desc.IndexOf(',');
            string description = "";
            if(i >=0)
            {
                description = desc.Substring(i+1);
            }
            PatGraph patGraph = new PatGraph();
            patGraph.name = patName;
            patGraph.description = description;
            try
            {
                desc = ReadAStringFromFile(streamReader);
                if (desc != null)
                {
                    desc = desc.Trim();
                }
                // Rows are read until the end of the file, a blank line, or a line starting with
                // '*' (the next header) or ';'.
                while (desc !=null && desc.Length > 0 && desc[0] != '*' && desc[0] != ' ' && desc[0] != ';')
                {//一个pat图形，通过文件中的*来确定
                    List<double> list = new List<double>();
                    GsNetTools.String.ParseDatas(desc, ref list, ",");
                    // Rows with fewer than five numbers are skipped but do not end the pattern.
                    // For example, "45,0,0,0,0.125" gives angle 45, origin (0,0), delta (0,0.125)
                    // and an empty dash list.
                    if (list.Count >= 5)
                    {
                        PatGraphLine patLine = new PatGraphLine();
                        //第一个是角度
                        patLine.angle = list[0];
                        //起始点偏移
                        patLine.x_origin = list[1];
                        patLine.y_origin = list[2];
                        //端点偏移
                        patLine.delta_x = list[3];
                        patLine.delta_y = list[4];
                        //后边就是图形定义了
                        for (int j = 5; j < list.Count; j++)
                        {
                            patLine.dashs.Add(list[j]);
                        }
                        patGraph.AddLine(patLine);
                    }
                    desc = ReadAStringFromFile(streamReader);
                    if (desc != null)
                    {
                        desc = desc.Trim();
                    }
                }//while
                streamReader.Close();
            }//try
            catch (Exception e)
            {
                System.Windows.MessageBox.Show("读取pat文件失败:" + e.Message);
                streamReader.Close();
            }
            return patGraph;
        }
        /// <summary>
        /// Consumes lines until one contains sFindedString and returns that line. The reader is
        /// left just after the match, which is what lets ReadPatInfo read the pattern rows next.
        /// Returns null when the stream ends first. Matching is a case-sensitive substring test.
        /// </summary>
        private static string FindString(StreamReader streamReader, string sFindedString)
        {
            bool bFinded = false;
            string sLine = "";
            sLine = ReadAStringFromFile(streamReader);
            while (sLine != null)
            {
                if (sLine.IndexOf(sFindedString) >= 0)
                {
                    bFinded = true;
                    break;
                }
                sLine = ReadAStringFromFile(streamReader);
            }
            if (!bFinded)
                return null;
            return sLine;
        }

        /// <summary>
        /// Builds one FillGrid from values that are already scaled. The segments are copied into a
        /// new list before SetSegments.
        /// </summary>
        static Autodesk.Revit.DB.FillGrid CreateGrid(UV origin, double offset, double angle, double shift, List<double> segments)
        {
            Autodesk.Revit.DB.FillGrid grid = new Autodesk.Revit.DB.FillGrid();
            grid.Origin = origin;
            grid.Offset = offset;
            grid.Angle = angle;
            grid.Shift = shift;
            List<double> segs = new List<double>();
            foreach(double seg in segments)
            {
                segs.Add(seg);
            }
            grid.SetSegments(segs);
            return grid;
        }
        /// <summary>
        /// Returns null if the pattern cannot be read. Each PatGraphLine becomes one FillGrid.
        /// Origin and delta values are multiplied by pat2Rvt * scale, and dashes are read in pairs
        /// as a draw length followed by a gap.
        /// </summary>
        public static Autodesk.Revit.DB.FillPattern CreateFillPattern(string sFileName, string patName, string patternName, double scale, double angle)
        {
            const double pat2Rvt = 1.0 / 12.0;
            const double min_num = 0.000001;
            PatGraph patGraph = ReadPatInfo(sFileName, patName);
            if (patGraph == null)
                return null;
                        
            FillPattern fpattern = new FillPattern(patternName, FillPatternTarget.Drafting, FillPatternHostOrientation.ToView);
            List<FillGrid> gridList = new List<FillGrid>();
            // With scale 2, dscale is 2/12 ≈ 0.1667, so a row offset of 0.125 becomes about
            // 0.0208.
            double dscale = pat2Rvt * scale;
            // A rotation smaller than 0.01 in magnitude is ignored. Otherwise it is added to every
            // row angle before conversion, and that sum is the only difference between the two
            // branches.
            if (Math.Abs(angle) < 0.01)
            {
                foreach (var line in patGraph.m_graph)
                {
                    var origin = new Autodesk.Revit.DB.UV(line.x_origin * dscale, line.y_origin * dscale);
                    double offset = line.delta_y * dscale;
                    double shift = line.delta_x * dscale;
                    // FillGrid.Angle takes radians, and the row angle reaches it through
                    // GsMaths.AngleToArc_d.
                    double deg = GsMaths.AngleToArc_d(line.angle);
                    List<double> segments = new List<double>();
                    // Dashes are taken two at a time, and with an odd count the last draw length
                    // gets a gap of 0. The sign of a gap is dropped by Math.Abs, because its role
                    // comes from its position in the pair.
                    for (int i = 0; i < line.dashs.Count; i += 2)
                    {
                        double dprefix = line.dashs[i] * dscale;
                        double dsuffix = 0;
                        if (i + 1 < line.dashs.Count)
                        {
                            dsuffix = line.dashs[i + 1] * dscale;
                        }
                        dsuffix = Math.Abs(dsuffix);
                        // A zero or negative draw length (a dot) becomes a tiny positive dash. The
                        // gap is shortened by the same amount, but not below 0, so the pair's total
                        // length stays unchanged unless the gap is shorter than the dash.
                        if (dprefix < min_num)
                        {
                            // Worked case with scale 1 and dashs {0,-0.25}: the draw length 0
                            // becomes 0.00011, and the gap 0.25/12 ≈ 0.020833 becomes ≈ 0.020723.
                            dprefix = 0.00011;
                            dsuffix = Math.Max(dsuffix - dprefix, 0);
                        }
                        segments.Add(dprefix);
                        segments.Add(dsuffix);
                    }
                    gridList.Add(CreateGrid(origin, offset, deg, shift, segments));
                }
            }
            else
            {
                foreach (var line in patGraph.m_graph)
                {
                    var origin = new Autodesk.Revit.DB.UV(line.x_origin * dscale, line.y_origin * dscale);
                    double offset = line.delta_y * dscale;
                    double shift = line.delta_x * dscale;
                    // Same per-row conversion as the other branch, but the requested rotation is
                    // added to the row angle.
                    double deg = GsMaths.AngleToArc_d(line.angle+angle);
                    List<double> segments = new List<double>();
                    for (int i = 0; i < line.dashs.Count; i += 2)
                    {
                        double dprefix = line.dashs[i] * dscale;
                        double dsuffix = 0;
                        if (i + 1 < line.dashs.Count)
                        {
                            dsuffix = line.dashs[i + 1] * dscale;
                        }
                        dsuffix = Math.Abs(dsuffix);
                        if (dprefix < min_num)
                        {
                            dprefix = 0.00011;
                            dsuffix = Math.Max(dsuffix - dprefix, 0);
                        }
                        segments.Add(dprefix);
                        segments.Add(dsuffix);
                    }
                    gridList.Add(CreateGrid(origin, offset, deg, shift, segments));
                }
            }
            // The grids are applied in the order of the rows in the file.
            fpattern.SetFillGrids(gridList);
            return fpattern;
        }
    }
}
