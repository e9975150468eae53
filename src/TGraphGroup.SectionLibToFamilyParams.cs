/*
 * Turns one row of a steel section library file into family parameter names and values.
 * GetLibFileNames finds the matching files in the sectionlib folder.
 * GetRelativeBetweenSectLibAndFamilyParam reads the named section from the first of those files
 * through GetDoubleDatasFromLibFile, then picks a branch by testing in turn whether the library
 * name contains each known text. Each branch reads table columns by position, converts cm² and
 * kg/m columns to mm² and kN/m or derives area and weight from dimensions, and appends name-value
 * pairs through AddParamRelative. GetRelativeBetweenSectLibAndFamilyParamAskN_m runs the same
 * lookup and rescales the results to metres.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Keeps the two lists aligned, with one name and one value at the same index.
        /// </summary>
        public void AddParamRelative(List<string> pFamilyParamStr, List<double> pValue, string sTitleName, double dValue)
        {
            // Both lists grow by one together. A caller that appends to only one of them breaks
            // the index pairing that the metre conversion and any later reader depend on.
            pFamilyParamStr.Add(sTitleName);
            pValue.Add(dValue);
        }
        /// <summary>
        /// Lists the section library files that match the given library name, with the directory
        /// and ".prn" extension removed. They are sorted by name so that index 0 is the same on
        /// every call. Throws when the sectionlib folder is absent.
        /// </summary>
        public List<string> GetLibFileNames(string sMemberSectLibName)
        {
            string sSectionPath = TGsGlobal.Application.RenveVelDir + "\\sectionlib";
            List<string> sSectionFileNames = new List<string>();
            // The folder path is built from the application directory setting. Its absence throws
            // instead of returning an empty list, so the lookup never reaches its "no file"
            // message in that case.
            if (!Directory.Exists(sSectionPath))
            {
                throw new Exception("路径不存在");
            }
            DirectoryInfo TheFolder = new DirectoryInfo(sSectionPath);
            // The file names carry a wildcard prefix and an underscore before the library name.
            String path = "???_" + sMemberSectLibName + ".prn";
            // Only the top folder is searched, and files in subfolders are ignored.
            List<FileInfo> fileList = TheFolder.GetFiles(path, SearchOption.TopDirectoryOnly).OrderBy(FileInfo => FileInfo.Name).ToList();
            for (int i = 0; i < fileList.Count; i++)
            {
                // FullName includes the directory, which the next lines strip off.
                String sPath = fileList[i].FullName;
                // Drops the four characters of ".prn", then everything up to the last separator.
                String fileName = sPath.Substring(0, sPath.Length - 4);
                int index = fileName.LastIndexOf(Path.DirectorySeparatorChar);
                fileName = fileName.Substring(index + 1);
                sSectionFileNames.Add(fileName);
            }
            // An empty list means the folder exists but no file matches. The lookup turns that
            // into a message and a false result.
            return sSectionFileNames;
        }
        
        /// <summary>
        /// Maps one section of a named library to family parameter names and values, appending the
        /// name to pFamilyParamStr and the value to pValue at the same index. The lists are
        /// appended to, never cleared. Returns false when no library file exists or when the
        /// library name matches no branch. Values are in mm, A is in mm² and W is in kN/m.
        /// </summary>
        public bool GetRelativeBetweenSectLibAndFamilyParam(string sMemberSectLibName, string sSectName,ref List<string> pFamilyParamStr, ref List<double> pValue)
        {
            // When the sectionlib folder is absent this call throws before any message, so the
            // message below appears only when the folder exists and holds no matching file.
            List<string> sLibFileNameList = GetLibFileNames(sMemberSectLibName);
            if (sLibFileNameList.Count == 0)
            {
                // Nothing is appended to the lists on this path.
                MessageBox.Show("找不到库文件:"+sMemberSectLibName);
                return false;
            }
            // With several matches only a warning is shown; the first file in name order is still
            // used.
            if (sLibFileNameList.Count > 1)
            {
                MessageBox.Show(sMemberSectLibName + "存在多个同名库文件");
            }
            // pReturn stays null unless a branch matches, and the final test uses that to tell a
            // matched library from an unmatched one.
            List<double> pReturn = null;
            // Combined angles are built from a pair, so A is twice the single-angle area and y is
            // the centroid of two rectangles measured from one face. The family parameter bf
            // receives t and the parameter t receives b.
            if (sMemberSectLibName.Contains("热轧等边角钢组合"))
            {
                // Branches are tested in order with Contains, so a combined name must come before
                // the plain name it contains. 热轧等边角钢组合 also contains 热轧等边角钢 and would otherwise
                // reach the single-angle branch; the same holds for the unequal-angle and channel
                // combinations.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                // Every branch indexes pReturn directly, so the row must hold at least as many
                // values as the highest column index the branch reads, or List indexing throws.
                double d = pReturn[0];
                double t = pReturn[0];
                double b = pReturn[1];
                double r = pReturn[2];
                // The smaller fillet radius is not tabulated, so it is set to a third of the
                // thickness column.
                double r1 = b / 3;
                double inter = pReturn[3];

                // x is fixed at 0 in every combined-angle branch, and only y is computed.
                double x = 0;
                // This is the centroid of a leg rectangle (t−b)×b plus a rectangle d×b. With
                // d=t=100 and b=10: (0.5·100·90 + 0.5·10000·10)/(900+1000) = 54500/1900 ≈ 28.7.
                double y = (0.5 * b * b * (t - b) + 0.5 * d * d * b) / (b * (t - b) + d * b);
                double A = (b * (t - b) + d * b) * 2;
                // Weight per metre in kN/m is 78.5 kN/m³ times the area converted from mm² to m².
                // For example, 1900 mm² × 2 = 3800 mm² gives 78.5 × 3800e-6 ≈ 0.298.
                double W = A * 78.5 * 1e-6;
                // Each name is appended together with its own value, so the pairing holds whatever
                // order the names come in, and that order differs from branch to branch.
                AddParamRelative(pFamilyParamStr, pValue, "bf", t);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", b);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "间距", inter);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢长边组合"))
            {
                // This table has one more leading column than the equal-angle one. d, t, b, r and
                // the spacing sit at indices 0 to 4, so the spacing comes from index 4 instead of
                // 3.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                // The family's bf receives the t column and its t receives the b column, matching
                // the order used for the equal-angle combination.
                double t = pReturn[1];//与css相反
                double b = pReturn[2];
                double r = pReturn[3];
                double r1 = b / 3;
                double inter = pReturn[4];

                double x = 0;
                // The centroid and area formulas are the same as for the equal-angle pair, applied
                // to the t and b read here.
                double y = (0.5 * b * b * (t - b) + 0.5 * d * d * b) / (b * (t - b) + d * b);
                double A = (b * (t - b) + d * b) * 2;
                double W = A * 78.5 * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "bf", t);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", b);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "间距", inter);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢短边组合"))
            {
                // The column positions are the same as in the long-side branch, but the values are
                // assigned differently: d feeds bf, t1 is the second leg and t the thickness.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                // Here the family's bf gets d, its d gets t1, and y is computed with t as the leg
                // thickness.
                double t1 = pReturn[1];//与css相反
                double t = pReturn[2];
                double r = pReturn[3];
                // r1 uses the thickness t from index 2, the same value the family receives as t.
                double r1 = t / 3;
                double inter = pReturn[4];

                double x = 0;
                // With d=100, t1=63, t=8: (0.5·64·92 + 0.5·3969·8)/(736+504) = 18820/1240 ≈ 15.2,
                // and A = 1240·2 = 2480 mm².
                double y = (0.5 * t * t * (d - t) + 0.5 * t1 * t1 * t) / (t * (d - t) + t1 * t);
                double A = (t * (d - t) + t1 * t) * 2;
                double W = A * 78.5 * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "bf", d);
                AddParamRelative(pFamilyParamStr, pValue, "d", t1);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "间距", inter);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢][组合"))
            {
                // The ][ pair reads seven columns in the order d, bf, tw, tf, r, r1 and spacing.
                // Nothing is read from a mass or area column; both are derived below.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double inter = pReturn[6];
                // Two channels back to back: each contributes a web of height d−tf plus two flange
                // strips, and the total is doubled for the pair.
                double A = ((tw * (d - tf) + bf * tf * 2) * 2);
                // With d=200, bf=75, tw=9, tf=11: (9·189 + 75·11·2)·2 = (1701+1650)·2 = 6702 mm²,
                // so W = 78.5·6702e-6 ≈ 0.526 kN/m.
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "间距", inter);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢][组合"))
            {
                // The layout and formulas are the same as for the preceding ][ pair; only the
                // library text differs.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double inter = pReturn[6];
                double A = ((tw * (d - tf) + bf * tf * 2) * 2);
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "间距", inter);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢[]组合"))
            {
                // The [] pair reads the same seven columns with the same area formula, but gives
                // them to families that name them b, h, t and a instead of bf, d, tf and 间距.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double h = pReturn[0];
                double b = pReturn[1];
                double tw = pReturn[2];
                double t = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double a = pReturn[6];
                double A = ((tw * (h - t) + b * t * 2) * 2);
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                AddParamRelative(pFamilyParamStr, pValue, "h", h);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                // Lowercase a carries the spacing here. The metre conversion scales it as a
                // length, because its test for area is case-sensitive.
                AddParamRelative(pFamilyParamStr, pValue, "a", a);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢[]组合"))
            {
                // The layout and formulas are the same as for the preceding [] pair.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double h = pReturn[0];
                double b = pReturn[1];
                double tw = pReturn[2];
                double t = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double a = pReturn[6];
                double A = ((tw * (h - t) + b * t * 2) * 2);
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                AddParamRelative(pFamilyParamStr, pValue, "h", h);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "a", a);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧等边角钢"))
            {
                // A name reaches this branch only if it contains none of the combined texts tested
                // above.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double b = pReturn[0];
                // The legs are equal, so d is set to b, and the family's bf and d both receive the
                // leg width.
                double d = b;
                double t = pReturn[1];
                double r = pReturn[2];
                double r1 = t / 3;
                // Columns 3, 4 and 5 hold area, mass and centroid in this table. x and y share the
                // single centroid column, and ×10 turns cm into mm, so 2.76 cm becomes 27.6 mm.
                double x = 10 * pReturn[5];
                double y = x;
                // The table area is in cm², and ×100 gives mm². For example, 12.75 becomes 1275.
                // The factor 10 on x converts cm to mm.
                double A = 100 * pReturn[3];
                // The table gives mass in kg/m, and 0.0098 turns it into kN/m (×9.8/1000). For
                // example, 10 kg/m becomes 0.098 kN/m.
                double W = 0.0098 * pReturn[4];
                AddParamRelative(pFamilyParamStr, pValue, "bf", d);
                AddParamRelative(pFamilyParamStr, pValue, "d", b);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧不等边角钢"))
            {
                // With unequal legs, the two centroid offsets come from separate columns 6 and 7,
                // after area at 4 and mass at 5.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double t = pReturn[2];
                double r = pReturn[3];
                double r1 = t / 3;
                double x = 10 * pReturn[6];
                double y = 10 * pReturn[7];
                double A = 100 * pReturn[4];
                double W = 0.0098 * pReturn[5];
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧普通工字钢"))
            {
                // This table has eight columns: six dimensions, then area (cm²) at index 6 and
                // mass (kg/m) at index 7.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                // Area from the cm² column and weight from the kg/m column, converted as in the
                // angle branches.
                double A = 100 * pReturn[6];
                double W = 0.0098 * pReturn[7];
                // These branches append tw and tf first. Because each name goes in with its own
                // value, the order does not disturb the pairing.
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧轻型工字钢"))
            {
                // The column layout is the same as in the previous branch.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double A = 100 * pReturn[6];
                double W = 0.0098 * pReturn[7];
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧普通槽钢"))
            {
                // The layout is the same as in the two previous branches, plus a ninth column at
                // index 8 for the centroid offset.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double A = 100 * pReturn[6];
                double W = 0.0098 * pReturn[7];
                // The centroid offset is tabulated in cm and scaled to mm.
                double x = 10 * pReturn[8];
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧轻型槽钢"))
            {
                // The layout is the same as in the previous branch, including the offset at index
                // 8.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                double r = pReturn[4];
                double r1 = pReturn[5];
                double A = 100 * pReturn[6];
                double W = 0.0098 * pReturn[7];
                double x = 10 * pReturn[8];
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "r1", r1);
                AddParamRelative(pFamilyParamStr, pValue, "r", r);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }        
            else if (sMemberSectLibName.Contains("欧洲标准宽翼缘H型钢"))
            {
                // This table starts with mass at index 0, so each dimension sits one place later
                // than in tables that begin with depth.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[1];
                double bf = pReturn[2];
                double tw = pReturn[3];
                double tf = pReturn[4];
                double r = pReturn[5];
                // k is not tabulated and is taken as flange thickness plus root radius.
                double k = tf + r;
                double A = 100 * pReturn[6];
                // Mass per metre is in the first column of this table.
                double W = 0.0098 * pReturn[0];
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                // The family receives k; r itself is not appended in the H-section branches.
                AddParamRelative(pFamilyParamStr, pValue, "k", k);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("日本标准宽翼缘H型钢"))
            {
                // Two leading columns come before the dimensions here, so depth is index 2 and
                // area and mass are indices 7 and 8. The hot-rolled H and split-T branches use the
                // same positions.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[2];
                double bf = pReturn[3];
                double tw = pReturn[4];
                double tf = pReturn[5];
                double r = pReturn[6];
                double k = tf + r;
                double A = 100 * pReturn[7];
                double W = 0.0098 * pReturn[8];
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "k", k);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("美国标准宽翼缘H型钢"))
            {
                // The positions are the same as in the European table: mass at 0, depth at 1 and
                // area at 6.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[1];
                double bf = pReturn[2];
                double tw = pReturn[3];
                double tf = pReturn[4];
                double r = pReturn[5];
                double k = tf + r;
                double A = 100 * pReturn[6];
                double W = 0.0098 * pReturn[0];
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "k", k);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }        
            else if (sMemberSectLibName.Contains("热轧H型钢"))
            {
                // The positions are the same as in the Japanese-table branch above, and k is
                // derived the same way.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[2];
                double bf = pReturn[3];
                double tw = pReturn[4];
                double tf = pReturn[5];
                double r = pReturn[6];
                double k = tf + r;
                double A = 100 * pReturn[7];
                double W = 0.0098 * pReturn[8];
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "k", k);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("高频焊接轻型H型钢"))
            {
                // Only the four dimensions and the area are read, from columns 0 to 4. No radius,
                // k or mass column is used.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double bf = pReturn[1];
                double tw = pReturn[2];
                double tf = pReturn[3];
                // An area of 25.5 cm² becomes 2550 mm², and W = 78.5·2550e-6 ≈ 0.200 kN/m.
                double A = 100 * pReturn[4];
                // This table lists only the area, so the weight is derived from it at 78.5 kN/m³.
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("剖分T型钢"))
            {
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[2];
                double bf = pReturn[3];
                double tw = pReturn[4];
                double tf = pReturn[5];
                double r = pReturn[6];
                // k follows the same tf + r rule as the H-section branches.
                double k = tf + r;
                // The column positions differ between libraries: here the depth starts at index 2,
                // while the European and American tables hold mass at index 0. Reordering a
                // library file's columns needs the matching indices changed.
                double A = 100 * pReturn[7];
                double W = 0.0098 * pReturn[8];
                // Centroid of the flange strip (bf−tw)×tf plus the full-depth web d×tw, measured
                // from the flange's outer face. With bf=200, tf=10, tw=8, d=100: (0.5·100·192 +
                // 0.5·10000·8)/(1920+800) = 49600/2720 ≈ 18.2.
                double y = (0.5 * tf * tf * (bf - tw) + 0.5 * d * d * tw) / (tf * (bf - tw) + d * tw);
                AddParamRelative(pFamilyParamStr, pValue, "bf", bf);
                AddParamRelative(pFamilyParamStr, pValue, "d", d);
                AddParamRelative(pFamilyParamStr, pValue, "tw", tw);
                AddParamRelative(pFamilyParamStr, pValue, "tf", tf);
                AddParamRelative(pFamilyParamStr, pValue, "k", k);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁等边角钢"))
            {
                // The thin-walled tables carry no radii. Leg, thickness, area, mass and offset sit
                // at indices 0 to 4.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double b = pReturn[0];
                double t = pReturn[1];
                double A = 100 * pReturn[2];
                double W = 0.0098 * pReturn[3];
                // The offset column is in cm, and ×10 gives mm.
                double x = 10 * pReturn[4];
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                // Equal legs, so both b and B get the same value, as do x and y.
                AddParamRelative(pFamilyParamStr, pValue, "B", b);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", x);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁不等边角钢"))
            {
                // There are two leg widths, B at 0 and b at 1, then thickness, area and mass, and
                // the two offsets at 5 and 6.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double B = pReturn[0];
                double b = pReturn[1];
                double t = pReturn[2];
                double A = 100 * pReturn[3];
                double W = 0.0098 * pReturn[4];
                double x = 10 * pReturn[5];
                double y = 10 * pReturn[6];
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                AddParamRelative(pFamilyParamStr, pValue, "B", B);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "y", y);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁槽钢"))
            {
                // Height, width, thickness, area, mass and offset sit at indices 0 to 5.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double H = pReturn[0];
                double b = pReturn[1];
                double t = pReturn[2];
                double A = 100 * pReturn[3];
                double W = 0.0098 * pReturn[4];
                double x = 10 * pReturn[5];
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                // B duplicates b for families that use either name.
                AddParamRelative(pFamilyParamStr, pValue, "B", b);
                AddParamRelative(pFamilyParamStr, pValue, "H", H);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁卷边Z形钢"))
            {
                // Four dimensions come first, then area and mass. No offset is produced for this
                // shape.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double H = pReturn[0];
                double B = pReturn[1];
                double C = pReturn[2];
                double t = pReturn[3];
                double A = 100 * pReturn[4];
                double W = 0.0098 * pReturn[5];
                AddParamRelative(pFamilyParamStr, pValue, "H", H);
                AddParamRelative(pFamilyParamStr, pValue, "B", B);
                AddParamRelative(pFamilyParamStr, pValue, "C", C);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁斜卷边Z形钢"))
            {
                // The local is named A1 because A already holds the area. The family receives it
                // as lowercase a, which the metre conversion scales like a length.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double h = pReturn[0];
                double b = pReturn[1];
                double A1 = pReturn[2];
                double t = pReturn[3];
                double A = 100 * pReturn[4];
                double W = 0.0098 * pReturn[5];
                AddParamRelative(pFamilyParamStr, pValue, "h", h);
                AddParamRelative(pFamilyParamStr, pValue, "b", b);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "a", A1);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁卷边槽钢"))
            {
                // The first six columns are read as in the lipped Z branch, plus an offset column
                // at index 6.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double H = pReturn[0];
                double B = pReturn[1];
                double C = pReturn[2];
                double t = pReturn[3];
                double A = 100 * pReturn[4];
                double W = 0.0098 * pReturn[5];
                double x = 10 * pReturn[6];
                AddParamRelative(pFamilyParamStr, pValue, "B", B);
                AddParamRelative(pFamilyParamStr, pValue, "H", H);
                AddParamRelative(pFamilyParamStr, pValue, "C", C);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "x", x);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁方形钢管"))
            {
                // One side width serves the square section and goes to the family only as B.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double t = pReturn[1];
                double A = 100 * pReturn[2];
                double W = 0.0098 * pReturn[3];
                AddParamRelative(pFamilyParamStr, pValue, "B", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁矩形钢管"))
            {
                // Column 0 goes to H and column 1 to B.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double b = pReturn[1];
                double t = pReturn[2];
                // Index 3 is skipped; the area and mass come from columns 4 and 5.
                double A = 100 * pReturn[4];
                double W = 0.0098 * pReturn[5];
                AddParamRelative(pFamilyParamStr, pValue, "B", b);
                AddParamRelative(pFamilyParamStr, pValue, "H", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("热轧无缝钢管") ||sMemberSectLibName.Contains("焊接薄壁钢管"))
            {
                // Both pipe libraries share this branch and read only the diameter and thickness
                // columns.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double t = pReturn[1];
                // Area in mm² from the diameter and thickness columns; the weight follows from it
                // at 78.5 kN/m³.
                double A = Math.PI * (d * d - (d - 2 * t) * (d - 2 * t)) * 0.25;
                // With D=100 and t=5, A = π·(10000 − 8100)/4 ≈ 1492 mm², and W = 78.5·1492e-6 ≈
                // 0.117 kN/m.
                double W = 78.5 * A * 1e-6;
                AddParamRelative(pFamilyParamStr, pValue, "D", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁圆形钢管"))
            {
                // Unlike the branch above, area and mass come from table columns 2 and 3.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                double t = pReturn[1];
                double A = 100 * pReturn[2];
                double W = 0.0098 * pReturn[3];
                AddParamRelative(pFamilyParamStr, pValue, "D", d);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("薄壁几形钢"))
            {
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double H = pReturn[0];
                double B = pReturn[1];
                double C = pReturn[2];
                double t = pReturn[3];
                // The third column is rewritten into the lip length the family expects. For
                // example, C=100, B=50, t=2 gives (100−50+4)/2 = 27.
                C = (C - B + 2 * t) / 2;
                // Area and mass come from columns 7 and 8, after the intermediate columns.
                double A = 100 * pReturn[7];
                double W = 0.0098 * pReturn[8];
                // The family receives the rewritten C, not the value in the table column.
                AddParamRelative(pFamilyParamStr, pValue, "B", B);
                AddParamRelative(pFamilyParamStr, pValue, "H", H);
                AddParamRelative(pFamilyParamStr, pValue, "C", C);
                AddParamRelative(pFamilyParamStr, pValue, "t", t);
                AddParamRelative(pFamilyParamStr, pValue, "A", A);
                AddParamRelative(pFamilyParamStr, pValue, "W", W);
            }
            else if (sMemberSectLibName.Contains("圆钢"))//实心截面
            {
                // This test comes last, so any remaining name that contains this text lands here.
                // Only the diameter is appended, as b, with no area or weight entries.
                pReturn = GetDoubleDatasFromLibFile(sLibFileNameList[0], sSectName);
                double d = pReturn[0];
                AddParamRelative(pFamilyParamStr, pValue, "b", d);
            }
            // Success depends only on a row having been read. An unmatched library name leaves
            // pReturn null and returns false without any message.
            if (pReturn != null && pReturn.Count() > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }   
        /// <summary>
        /// Same lookup as above, but converts to metres for families that take SI values. A goes
        /// from mm² to m² (×1e-6), W is left as it is, and every other entry, including 间距, goes
        /// from mm to m (×1e-3). For example, A = 1275 mm² becomes 0.001275 m², and d = 200 becomes
        /// 0.2. The loop covers every entry in pFamilyParamStr, so any entries the caller put there
        /// before the call are scaled too.
        /// </summary>
        public bool GetRelativeBetweenSectLibAndFamilyParamAskN_m(string sMemberSectLibName, string sSectName, ref List<string> pFamilyParamStr, ref List<double> pValue)
        {
            // On failure the lists stay as the lookup left them, and nothing is scaled.
            if(!GetRelativeBetweenSectLibAndFamilyParam(sMemberSectLibName,sSectName,ref pFamilyParamStr,ref pValue))
            {
                return false;
            }
            // Names and values are paired by index, so pValue must be at least as long as
            // pFamilyParamStr.
            for (int i = 0; i < pFamilyParamStr.Count(); i++)
            {
                // string.Compare is case-sensitive here, so only uppercase A is treated as area,
                // and lowercase a falls through to the length scaling.
                if (string.Compare(pFamilyParamStr[i], "A") == 0)
                {
                    pValue[i] *= 1e-6;
                }
                else if (string.Compare(pFamilyParamStr[i], "W") == 0)
                {
                    // W is already in kN per metre from the lookup, so no length factor applies,
                    // and 0.298 stays 0.298.
                    continue;
                }
                else
                {
                    // Every other name, including r, k, x, y, a and 间距, is a length in mm and
                    // becomes metres, so 27 becomes 0.027.
                    pValue[i] *= 1e-3;
                }
            }
            return true;
        }
    }
}
