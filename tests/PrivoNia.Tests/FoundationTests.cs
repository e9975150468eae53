/*
 * Tests the low-level helpers the add-in builds on: text-to-number and list parsing, run-length
 * float lists, number formatting, Chinese numerals, INI reading and writing, box and rectangle
 * growth, vector and matrix maths, unit and angle conversion, line intersection, habit INI
 * persistence and the linked list. xUnit builds a new instance for each test, so every test gets
 * its own temporary folder. Tests that point WINDIR at that folder rely on Dispose to put the
 * variable back and delete the folder with everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using GsNetTools;
using PrivoNiaTools;
using Xunit;
using OS = CyriLin.OS;

namespace PrivoNia.Tests
{
    /// <summary>The maker's library rules (parsing, INI, point maths) and the global state's rules (units, angles, habit INI, linked list).</summary>
    public class FoundationTests : IDisposable
    {
        /// <summary>
        /// A unique folder name per instance, so tests that write INI files never share or
        /// overwrite each other's files.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "ftests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// WINDIR is captured before any test changes it, so Dispose can restore it even after a
        /// test fails partway.
        /// </summary>
        private readonly string m_sOldWinDir = Environment.GetEnvironmentVariable("WINDIR");
        public FoundationTests() { Directory.CreateDirectory(m_sDir); }

        /// <summary>
        /// Recursive delete, because the INI tests leave files in the folder.
        /// </summary>
        public void Dispose() { Environment.SetEnvironmentVariable("WINDIR", m_sOldWinDir); Directory.Delete(m_sDir, true); }

        /// <summary>
        /// The cases show the parse rules: surrounding spaces are trimmed, "-3.75" becomes -3 as an
        /// int (truncated toward zero), and exponent text is accepted. "True" is a valid boolean
        /// but 0 as a number, and bad text gives 0 or false.
        /// </summary>
        [Theory]
        [InlineData(" 12.5 ", 12.5, 12, true)]
        [InlineData("-3.75", -3.75, -3, true)]
        [InlineData("1e3", 1000.0, 1000, true)]
        [InlineData("abc", 0.0, 0, false)]
        [InlineData("True", 0.0, 0, true)]
        [InlineData("false", 0.0, 0, false)]
        public void NumberTextParsesInvariantAndBadTextGivesZero(string sText, double dValue, int nValue, bool bValue)
        {
            Assert.Equal(dValue, GsMaths.StringToDouble(sText));
            Assert.Equal(nValue, GsMaths.StringToInt(sText));
            Assert.Equal(bValue, GsMaths.StringToBool(sText));
            Assert.Equal((float)dValue, PrivoNia.CyriLin.StringToFloat(sText));
            // A text counts as a real number exactly when it parsed to a nonzero value or is
            // literally "0", so "abc", "True" and "false" are rejected.
            Assert.Equal(dValue != 0.0 || sText.Trim() == "0", PrivoNia.CyriLin.String.IsRealNumber(sText));
        }

        [Theory]
        [InlineData("3,4.6,,-2", ",", "3,4,-2", "3,4.6,-2")]
        [InlineData("1 2  7.9", " ", "1,2,7", "1,2,7.9")]
        public void ParseDatasSkipsEmptyItemsAndTruncatesIntegers(string sText, string sSep, string sInts, string sFloats)
        {
            // The list is seeded with 99, and 99 is absent from the expected result, so ParseDatas
            // must clear its target before filling it.
            List<int> nValues = new List<int> { 99 };
            List<float> fValues = new List<float>();
            // Empty items between doubled separators are skipped. The int overload truncates, so
            // "4.6" gives 4, while the float overload keeps 4.6.
            PrivoNia.CyriLin.String.ParseDatas(sText, ref nValues, sSep);
            PrivoNia.CyriLin.String.ParseDatas(sText, ref fValues, sSep);
            Assert.Equal(sInts, string.Join(",", nValues));
            Assert.Equal(sFloats, string.Join(",", fValues.Select(f => f.ToString(System.Globalization.CultureInfo.InvariantCulture))));
        }

        [Theory]
        [InlineData("3*2.5,1", 5, "2.5,2.5,2.5,1,-1", "3*2.5,1,-1")]
        [InlineData("2*4,3*1", 4, "4,4,1,1,-1", "2*4,2*1,-1")]
        [InlineData("7,,8", 5, "7,8,-1,-1,-1", "7,8,3*-1")]
        public void SimplyStringExpandsRunLengthsUpToCount(string sText, int nCount, string sExpect, string sSimply)
        {
            // All five slots start at -1, so slots the text does not reach stay -1. For example,
            // "3*2.5,1" fills four slots and leaves the fifth.
            float[] fValues = Enumerable.Repeat(-1f, 5).ToArray();
            // "n*v" expands to n copies of v, but only up to nCount: with "2*4,3*1" and a count of
            // 4 the run "3*1" is cut to two ones. Empty items such as the one in "7,,8" are
            // skipped.
            PrivoNia.CyriLin.String.SimplyStringToFloatArray(sText, nCount, ref fValues, ",");
            Assert.Equal(sExpect, string.Join(",", fValues));
            // The reverse direction merges neighbours equal within 1e-4 into "n*v" and leaves
            // single values plain. For example, 7,8,-1,-1,-1 becomes "7,8,3*-1".
            Assert.Equal(sSimply, PrivoNia.CyriLin.String.FloatArrayToSimplyString(5, fValues, 1e-4, ","));
        }

        /// <summary>
        /// Only zeros after the decimal point are dropped: "2.500" becomes "2.5" and "12.00"
        /// becomes "12". "1500" keeps its integer zeros, and the exponent form "1.50E+003" is left
        /// whole.
        /// </summary>
        [Theory]
        [InlineData("{0:F3}", 2.5, "2.5")]
        [InlineData("{0:F2}", 12.0, "12")]
        [InlineData("{0}", 1500.0, "1500")]
        [InlineData("{0:E2}", 1500.0, "1.50E+003")]
        public void NoTailZeroDropsOnlyDecimalZeros(string sFormat, double dValue, string sExpect)
        {
            Assert.Equal(sExpect, PrivoNia.CyriLin.String.FormatADoubleNoTailZero(sFormat, dValue));
        }

        /// <summary>
        /// The cases show the numeral rules: a leading ten is written without "一", one "零" stands
        /// for any run of skipped places (20008), and after 万 a lone ten digit gets "一十" (100015).
        /// </summary>
        [Theory]
        [InlineData(10, "十")]
        [InlineData(12, "十二")]
        [InlineData(20, "二十")]
        [InlineData(105, "一百零五")]
        [InlineData(1010, "一千零一十")]
        [InlineData(12345, "一万二千三百四十五")]
        [InlineData(20008, "二万零八")]
        [InlineData(100015, "十万零一十五")]
        public void ChineseNumbersRoundTrip(int nValue, string sCHN)
        {
            Assert.Equal(sCHN, PrivoNia.CyriLin.String.GetCHNNumberString(nValue));
            Assert.Equal(nValue, PrivoNia.CyriLin.String.ConvertCHNNumberToNumber(sCHN));
            // Every character of each numeral must be recognised as a Chinese number character.
            Assert.True(sCHN.All(PrivoNia.CyriLin.String.IsCHNNumber));
        }

        [Fact]
        public void IniKeysRoundTripUpdateInPlaceDefaultWhenMissingAndBareNameInWindir()
        {
            // The same StringBuilder is reused for every read, so each read must overwrite its
            // previous contents.
            string sIni = Path.Combine(m_sDir, "a.ini"); StringBuilder sb = new StringBuilder();
            OS.SysGSWritePrivateProfileString("S1", "K1", "v1", sIni);
            OS.SysGSWritePrivateProfileString("S2", "K1", "other", sIni);
            OS.SysGSWritePrivateProfileString("S1", "K2", "v2", sIni);
            // Section and key names match case-insensitively. The existing K1 line is replaced in
            // place with the new key spelling, while the "[S1]" header keeps its original
            // spelling.
            OS.SysGSWritePrivateProfileString("s1", "k1", "new", sIni);
            Assert.Equal(new[] { "[S1]", "k1=new", "K2=v2", "[S2]", "K1=other" }, File.ReadAllLines(sIni));
            // The return value is the number of characters copied: 3 for "new".
            Assert.Equal(3, OS.SysGSGetPrivateProfileString("S1", "K1", "dft", sb, 100, sIni));
            Assert.Equal("new", sb.ToString());
            OS.SysGSGetPrivateProfileString("S2", "K2", "dft", sb, 100, sIni);
            Assert.Equal("dft", sb.ToString());
            // A buffer size of 2 yields a single character, so the size counts one slot for a
            // terminator.
            OS.SysGSGetPrivateProfileString("S1", "K2", "", sb, 2, sIni);
            Assert.Equal("v", sb.ToString());
            // With WINDIR redirected, a bare file name with no folder resolves into that folder.
            Environment.SetEnvironmentVariable("WINDIR", m_sDir);
            OS.SysGSWritePrivateProfileString("S", "K", "1", "bare.ini");
            Assert.Equal(new[] { "[S]", "K=1" }, File.ReadAllLines(Path.Combine(m_sDir, "bare.ini")));
        }

        [Fact]
        public void BoxesAndRectsGrowToHoldTheirParts()
        {
            // The constructor takes two corners as x, y, z triples and orders them per axis. The
            // corners (5,0,2) and (1,3,0) plus the point (-1,4,1) give min (-1,0,0) and max
            // (5,4,2).
            CDoubleBox box = new CDoubleBox(5, 0, 2, 1, 3, 0);
            box.UnionPoint(new CDouble3DPoint(-1, 4, 1));
            Assert.Equal(new[] { -1.0, 0, 0, 5, 4, 2 }, new[] { box.x_min, box.y_min, box.z_min, box.x_max, box.y_max, box.z_max });
            CDoubleRect rect = new CDoubleRect();
            // A freshly built rectangle is empty, so the first union takes the added rectangle as
            // it is.
            Assert.True(rect.IsEmpty());
            rect.UnionRect(new CDoubleRect(1, 1, 3, 2));
            // This rectangle has left 9 greater than right 8, so it counts as empty and is
            // ignored; otherwise the final right would be 9.
            rect.UnionRect(new CDoubleRect(9, 9, 8, 10));
            // Arguments are left, bottom, right, top. This union extends left to 0 and top to 4.
            rect.UnionRect(new CDoubleRect(0, 1.5, 2, 4));
            Assert.Equal(new[] { 0.0, 1, 3, 4 }, new[] { rect.left, rect.bottom, rect.right, rect.top });
        }

        [Fact]
        public void VectorsMatricesAndRotation()
        {
            // (1,0,0) × (0,2,0) = (0,0,2).
            CVectDouble3D v = new CVectDouble3D(1, 0, 0).CrossProduct(new CVectDouble3D(0, 2, 0));
            Assert.Equal(new[] { 0.0, 0, 2 }, new[] { v.x, v.y, v.z });
            v = new CVectDouble3D(3, 0, 4);
            // (3,0,4) has length 5, so it normalises to (0.6, 0, 0.8).
            v.Normalize();
            Assert.Equal(new[] { 0.6, 0, 0.8 }, new[] { v.x, v.y, v.z });
            CMatrix a = new CMatrix(2, 3), b;
            for (int i = 0; i < 6; i++)
                a[i / 3, i % 3] = i + 1;
            b = a * CMatrix.transpose(a);
            Assert.Equal(new[] { 14.0, 32, 32, 77 }, new[] { b[0, 0], b[0, 1], b[1, 0], b[1, 1] });
            CDouble3DPoint p = new CDouble3DPoint(2, 1, 5);
            // The angle is in degrees and turns counterclockwise about a Z axis through (1,1,0).
            // The offset (1,0) becomes (0,1), giving (1,2), and z stays 5.
            p.RotateBy(90, new CDouble3DPoint(1, 1, 0), CVectDouble3D.BasisZ);
            // Rounding to 9 places removes the floating error left by sin and cos of 90°.
            Assert.Equal(new[] { 1.0, 2, 5 }, new[] { Math.Round(p.x, 9), Math.Round(p.y, 9), Math.Round(p.z, 9) });
        }

        [Theory]
        [InlineData(1.0, 0.3048)]
        [InlineData(10.0, 3.048)]
        public void UnitsConvertBothWays(double dFeet, double dM)
        {
            // The last argument is the number of decimal places compared. One foot is 0.3048 m.
            Assert.Equal(dM, Utils.FeetTom(dFeet), 12);
            Assert.Equal(dFeet, Utils.mToFeet(dM), 12);
            Assert.Equal(dM * 1000, Utils.FeetTomm(dFeet), 9);
            Assert.Equal(dFeet, Utils.mmToFeet(dM * 1000), 12);
            // mTomm returns a rounded int: 0.3048 m gives 305.
            Assert.Equal((int)Math.Round(dM * 1000), TGsGlobal.mTomm(dM));
            // CovertToAPI turns a display value in millimetres into internal feet, and
            // CovertFromAPI turns feet back into the display unit.
            Assert.Equal(dFeet, RevitUnitConvert.CovertToAPI(dM * 1000, DisplayUnitType.DUT_MILLIMETERS), 12);
            Assert.Equal(dM, RevitUnitConvert.CovertFromAPI(DisplayUnitType.DUT_METERS, dFeet), 12);
        }

        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(-1, 1, 135)]
        [InlineData(-1, -1, 225)]
        [InlineData(1, -1, 315)]
        [InlineData(0, -2, 270)]
        public void AngleCoversFourQuadrants(double dx, double dy, float fAngle)
        {
            // The angle is in degrees from +x, measured counterclockwise from the first point to
            // the second and returned in 0–360. For example, the offset (0,-2) gives 270.
            Assert.Equal(fAngle, TGsGlobal.GetAngle(10, 20, 10 + dx, 20 + dy), 3);
            // dToHudu converts degrees to radians.
            Assert.Equal(fAngle * Math.PI / 180, Utils.dToHudu(fAngle), 9);
        }

        [Theory]
        [InlineData(0, 0, 4, 4, 0, 4, 4, 0, true, 2, 2)]
        [InlineData(0, 0, 1, 0, 5, -3, 5, 7, true, 5, 0)]
        [InlineData(0, 0, 4, 4, 0, 1, 4, 5, false, -9, -9)]
        public void LinesCrossUnlessParallel(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, bool bCross, float fX, float fY)
        {
            // Both outputs start at -9, and the parallel case expects them unchanged, so a false
            // result leaves x and y alone.
            float x = -9, y = -9;
            // Lines are treated as infinite. The second case crosses at (5,0), which lies beyond
            // the segment from (0,0) to (1,0).
            Assert.Equal(bCross, TGsGlobal.LineCrossPoint(x1, y1, x2, y2, x3, y3, x4, y4, ref x, ref y));
            Assert.Equal(new[] { fX, fY }, new[] { x, y });
        }

        [Fact]
        public void HabitIniRestoresChangedShowParameter()
        {
            // Redirecting WINDIR sends the habit INI into the test's folder, and a second TWStates
            // must read back what the first wrote.
            Environment.SetEnvironmentVariable("WINDIR", m_sDir);
            TWStates states = new TWStates();
            states.ShowParameter.chBeamNoTextStyle = 3;
            states.ShowParameter.b11G101Slab = true;
            states.ShowParameter.sHabitName = "习惯A";
            states.WriteHabitFromIni();
            TWStates read = new TWStates();
            read.ReadHabitFromIni();
            Assert.Equal(3, read.ShowParameter.chBeamNoTextStyle);
            Assert.True(read.ShowParameter.b11G101Slab);
            Assert.Equal("习惯A", read.ShowParameter.sHabitName);
        }

        [Theory]
        [InlineData(0, "2,3", 2, 3)]
        [InlineData(1, "1,3", 1, 3)]
        [InlineData(2, "1,2", 1, 2)]
        public void LinkedListRemovesAnyNodeAndKeepsOrder(int iRemove, string sLeft, int nFirst, int nLast)
        {
            // Removing each position in turn (head, middle, tail) checks that the links at both
            // ends and between the survivors are repaired.
            TLinkedList<int> list = new TLinkedList<int>();
            TLinkedListNode<int>[] nodes = { list.AddLast(1), list.AddLast(2), list.AddLast(3) };
            list.Remove(nodes[iRemove]);
            // Enumerating the list yields the items in order.
            Assert.Equal(sLeft, string.Join(",", list));
            Assert.Equal(2, list.Count);
            Assert.Equal(new[] { nFirst, nLast }, new[] { list.First.item, list.Last.item });
            Assert.True(list.First.Previous == null && list.Last.Next == null);
            // With two nodes left, the head's Next must be the tail node itself.
            Assert.Same(list.Last, list.First.Next);
        }
    }
}
