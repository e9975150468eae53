/*
 * Picks a reinforcing bar layout for a beam section and returns it through the ref cell. From the
 * width bb it builds a table of candidate layouts, each giving extra first-row bars, second-row
 * bars and a largest allowed diameter, and reads switches from steelize.ini. It then walks the
 * table in order and keeps the first layout whose bar area reaches ratio, which is raised by a
 * height-based factor when a second row is present. Without an incoming cell the layout is sized
 * from diam45 and may move some bars to a smaller diameter; with a cell, that cell's bar counts
 * are the floor. A false return means no layout fits.
 */
using GsNetObjects;
using GsNetTools;
using PrivoNiaTools;
using System;
using System.Text;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// ratio is the bar area to reach, in the same units as π·d²/4 of the diameters used. bb
        /// selects the candidate table and hh only the area factor. num45 is the number of
        /// first-row bars every layout keeps, and type45 is passed to every constructed cell.
        /// diam45 is the base diameter when cell is null. beamlimit, when nonzero, tightens the
        /// tables for widths from 151 up to 300. cell is replaced only when the method returns
        /// true; every false return leaves it as it was.
        /// </summary>
        public bool LookAbutSteel(short ratio, short bb, short hh, sbyte num45, sbyte type45, sbyte diam45, ref TCell cell, sbyte beamlimit = 0)
        {

            // A single buffer is shared by every steelize.ini read below. Each read is followed at
            // once by its ToString, so text left over from an earlier key is only looked at when a
            // later call returns nonzero.
            StringBuilder buffer = new StringBuilder(10);

            // Outside the branch for an existing cell, rowNum1 counts the first-row bars on top of
            // num45 and rowNum2 counts the second-row bars. In the existing-cell branch, rowNum1
            // first holds the cell's whole first-row count. It is then overwritten with the chosen
            // extra count.
            sbyte rowNum1 = 0;
            sbyte rowNum2 = 0;
            sbyte diam1, diam2, baseDiam, classDiam, steelClass;

            // rowNum3 is the size of a third group that is added only by the fallback searches, or
            // carried over from a type-32 cell. diam3 keeps 16 only on the existing-cell branch
            // when the cell supplies no fourth group. plusNum stays 0 unless a smaller diameter is
            // accepted for single-row extras, and a nonzero plusNum is the only route to a
            // TPlusSteel.
            sbyte rowNum3 = 0;
            sbyte diam3 = 16;
            sbyte plusNum = 0;
            sbyte plusDiam = 14;

            bool found = false;
            float ratioFactor;

            // For results from SATWE or YJK the factor is 1. Otherwise, shallower sections get a
            // larger factor. For example, hh = 400 falls under 401 and gives 1.18, so with ratio =
            // 1000 any layout with second-row bars must reach 1180. hh = 701 and above gives 1.04.
            if (TGsGlobal.WStates.GraphGroup.szCompSoft.Contains("SATWE") || TGsGlobal.WStates.GraphGroup.szCompSoft.Contains("YJK"))
            {
                ratioFactor = 1f;
            }
            else if (hh < 301)
            {
                ratioFactor = 1.3f;
            }
            else if (hh < 351)
            {
                ratioFactor = 1.2f;
            }
            else if (hh < 401)
            {
                ratioFactor = 1.18f;
            }
            else if (hh < 451)
            {
                ratioFactor = 1.12f;
            }
            else if (hh < 501)
            {
                ratioFactor = 1.1f;
            }
            else if (hh < 551)
            {
                ratioFactor = 1.09f;
            }
            else if (hh < 601)
            {
                ratioFactor = 1.07f;
            }
            else if (hh < 651)
            {
                ratioFactor = 1.06f;
            }
            else if (hh < 701)
            {
                ratioFactor = 1.05f;
            }
            else
            {
                ratioFactor = 1.04f;
            }

            // k_z is a 1-based position in the candidate table, with -1 meaning no usable entry.
            // It is only used on the existing-cell branch.
            short k_z;
            // flag_beam350three is set only for widths 301–350. The other two flags are read after
            // the tables are built and steer the diameter step-down on the null-cell branch.
            bool flag_beam350three, flag_maxdiam200, flag_beamnum300;

            // 20 is the default cap for the extra-bar entries at width 181–200 when beamlimit is
            // nonzero. The ini key MAXTOPDIAMFOR200WALL can replace it.
            sbyte max_diam200 = 20;

            // libnum is the number of valid table entries. It is filled by the width branches
            // below, and GetSteelLib fills it by ref for widths 601–1050.
            sbyte libnum = 0;
            // The arrays run in parallel, so entry i is the triple (libnum1[i], libnum2[i],
            // libmax[i]). libnum1[i] is the first-row bars added to num45, libnum2[i] is the
            // second-row bars, and libmax[i] is the largest diameter allowed for that layout.
            // Entries are searched from index 0, and the first fit wins, so earlier entries are
            // the preferred layouts. The hand-written tables below use at most 19 of the 50 slots.
            sbyte[] libnum1 = new sbyte[50], libnum2 = new sbyte[50];

            // libmax values of 36 and 40 in the tables are later clipped to 32, so they act as
            // "any diameter up to 32".
            sbyte[] libmax = new sbyte[50];

            // Up to 150 wide there are two layouts whatever num45 and beamlimit are: the base bars
            // alone, or the base bars plus two in a second row, both with no diameter limit below
            // the cap.
            if (bb < 151)
            {
                libnum = 2;
                libnum1[0] = 0;
                libnum2[0] = 0;
                libmax[0] = 40;
                libnum1[1] = 0;
                libnum2[1] = 2;
                libmax[1] = 40;
            }
            else if (bb < 181)
            {
                // When beamlimit is 0, one extra first-row bar is allowed up to 22, alone or
                // combined with 2 or 3 second-row bars. A nonzero beamlimit drops those three
                // entries and leaves only the two layouts used below 151.
                if (beamlimit == 0)
                {
                    libnum = 5;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 22;
                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 40;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 22;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 22;

                }
                else
                {
                    libnum = 2;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 40;
                }
            }
            else if (bb < 201)//200宽
            {
                // At this width the extra-bar entries allow up to 25 when beamlimit is 0.
                // Otherwise the cap comes from max_diam200.
                if (beamlimit == 0)
                {
                    libnum = 5;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 25;
                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 40;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 25;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 25;
                }
                else
                {
                    max_diam200 = 20;

                    // If the key can be read and parses as an sbyte, it replaces the default of
                    // 20. Text that does not parse, such as "20mm", keeps 20. No range check is
                    // applied, so a value above 32 is later clipped by the general 32 cap.
                    if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "MAXTOPDIAMFOR200WALL", null, buffer, 41, "steelize.ini") != 0L)
                    {
                        sbyte parsed;
                        if (sbyte.TryParse(buffer.ToString(), out parsed))
                        {
                            max_diam200 = parsed;
                        }
                    }

                    // The entry order matches the beamlimit == 0 table; only the diameter cap on
                    // the three entries that add a first-row bar differs.
                    libnum = 5;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = max_diam200;
                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 40;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = max_diam200;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = max_diam200;
                }

            }

            else if (bb < 251)
            {  //225梁

                // From width 201 to 250 the table depends on num45. The case for two base bars
                // allows up to two extra first-row bars. The case for three allows one. Any other
                // count grows only in the second row, with every layout limited to 22.
                if (num45 == 2)
                {
                    libnum = 7;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 22;

                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 32;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 32;
                    libnum1[5] = 2;
                    libnum2[5] = 2;
                    libmax[5] = 22;
                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    libmax[6] = 22;
                }
                else if (num45 == 3)
                {
                    // With three base bars the single-row layout is capped at 32 instead of 40,
                    // and any layout that adds a first-row bar is capped at 22.
                    libnum = 7;

                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 22;
                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 32;
                    libnum1[3] = 0;
                    libnum2[3] = 3;
                    libmax[3] = 32;
                    libnum1[4] = 1;
                    libnum2[4] = 2;
                    libmax[4] = 22;
                    libnum1[5] = 1;
                    libnum2[5] = 3;
                    libmax[5] = 22;
                    libnum1[6] = 1;
                    libnum2[6] = 4;
                    libmax[6] = 22;
                }
                else
                {
                    // For base counts other than 2 and 3, four entries give the base row alone and
                    // then 2, 3 or 4 second-row bars, all limited to 22.
                    libnum = 4;

                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 22;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 22;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 22;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 22;
                }
            }

            else if (bb < 301)
            {
                // densityMinNum defaults to 2 and can be replaced by BEAM300DENSITYMINNUM when
                // that value parses as an sbyte. Values up to 3 allow the smallest layouts to use
                // fewer first-row bars. Above 3, the smallest layouts start at four first-row bars
                // for num45 2 or 3.
                sbyte densityMinNum = 2;
                if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "BEAM300DENSITYMINNUM", null, buffer, 41, "steelize.ini") != 0L)
                {
                    sbyte parsed;

                    if (sbyte.TryParse(buffer.ToString(), out parsed))
                    {
                        densityMinNum = parsed;
                    }
                }

                if (num45 == 2)
                {
                    // For two base bars, 10 layouts run from the base row alone or with one or two
                    // extras, through three extras, then into second-row combinations. The entries
                    // with three extras are limited to 22, or 18 when beamlimit is set.
                    libnum = 10;

                    if (densityMinNum <= 3)
                    {

                        // Only when densityMinNum is 3 or less does the global bBeam300Three
                        // switch matter. When it is set, the first layout starts with one extra
                        // bar (three in the row) instead of none.
                        if (TGsGlobal.WStates.ShowParameter.bBeam300Three)
                        {
                            libnum1[0] = 1;
                        }
                        else
                        {
                            libnum1[0] = 0;
                        }

                    }
                    else
                        libnum1[0] = 2;

                    libnum2[0] = 0;
                    libmax[0] = 40;

                    if (densityMinNum <= 3)
                        libnum1[1] = 1;
                    else
                        libnum1[1] = 2;

                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;

                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    // A nonzero beamlimit lowers the cap for this four-extra-free-slot layout from
                    // 22 to 18. The same 22/18 choice recurs for each entry with three extras
                    // below.
                    if (beamlimit == 0)
                        libmax[3] = 22;
                    else
                        libmax[3] = 18;


                    if (densityMinNum <= 3)
                        libnum1[4] = 1;
                    else
                        libnum1[4] = 2;

                    libnum2[4] = 2;
                    libmax[4] = 28;
                    libnum1[5] = 2;
                    libnum2[5] = 2;
                    libmax[5] = 28;
                    libnum1[6] = 2;
                    libnum2[6] = 3;
                    libmax[6] = 28;
                    libnum1[7] = 2;
                    libnum2[7] = 4;
                    libmax[7] = 28;
                    libnum1[8] = 3;
                    libnum2[8] = 4;
                    if (beamlimit == 0)
                        libmax[8] = 22;
                    else
                        libmax[8] = 18;
                    libnum1[9] = 3;
                    libnum2[9] = 5;
                    if (beamlimit == 0)
                        libmax[9] = 22;
                    else
                        libmax[9] = 18;
                }
                else if (num45 == 3)
                {
                    // With three base bars, densityMinNum above 3 adds one first-row bar to the
                    // first and fourth entries. Every entry with two extras uses the 22/18 cap
                    // chosen by beamlimit.
                    libnum = 8;
                    if (densityMinNum <= 3)
                        libnum1[0] = 0;
                    else
                        libnum1[0] = 1;

                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 2;
                    libnum2[1] = 0;
                    if (beamlimit == 0)
                        libmax[1] = 22;
                    else
                        libmax[1] = 18;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 40;
                    if (densityMinNum <= 3)
                        libnum1[3] = 0;
                    else
                        libnum1[3] = 1;
                    libnum2[3] = 3;
                    libmax[3] = 40;
                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    if (beamlimit == 0)
                        libmax[4] = 22;
                    else
                        libmax[4] = 18;

                    libnum1[5] = 2;
                    libnum2[5] = 3;

                    if (beamlimit == 0)
                        libmax[5] = 22;
                    else
                        libmax[5] = 18;
                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    if (beamlimit == 0)
                        libmax[6] = 22;
                    else
                        libmax[6] = 18;
                    libnum1[7] = 2;
                    libnum2[7] = 5;
                    if (beamlimit == 0)
                        libmax[7] = 22;
                    else
                        libmax[7] = 18;

                }
                else
                {
                    // For other base counts, the base row alone may use up to 28 and one extra bar
                    // uses the 22/18 cap. The rest of the table adds second-row bars up to five.
                    libnum = 8;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 28;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    if (beamlimit == 0)
                        libmax[1] = 22;
                    else
                        libmax[1] = 18;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 28;
                    libnum1[3] = 0;
                    libnum2[3] = 3;
                    libmax[3] = 28;
                    libnum1[4] = 0;
                    libnum2[4] = 4;
                    libmax[4] = 28;
                    libnum1[5] = 1;
                    libnum2[5] = 3;
                    if (beamlimit == 0)
                        libmax[5] = 22;
                    else
                        libmax[5] = 18;

                    libnum1[6] = 1;
                    libnum2[6] = 4;
                    if (beamlimit == 0)
                        libmax[6] = 22;
                    else
                        libmax[6] = 18;
                    libnum1[7] = 1;
                    libnum2[7] = 5;
                    if (beamlimit == 0)
                        libmax[7] = 22;
                    else
                        libmax[7] = 18;
                }
            }

            else if (bb < 351)
            {
                // BEAM350THREE must read exactly "YES" to be set. Any other text clears it, and a
                // missing key leaves it false. It only changes the first entry of the num45 == 2
                // and num45 == 3 tables.
                flag_beam350three = false;

                if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "BEAM350THREE", null, buffer, 41, "steelize.ini") != 0L)
                {
                    if (buffer.ToString() == "YES")
                    {
                        flag_beam350three = true;

                    }
                    else
                    {
                        flag_beam350three = false;

                    }
                }
                if (num45 == 2)
                {
                    // For two base bars the first row starts at four bars, or three when
                    // BEAM350THREE is set. Tables for this width go up to four extras and six
                    // second-row bars. Entries with four extras are limited to 22 and entries with
                    // three extras to 28.
                    libnum = 12;
                    if (flag_beam350three)
                    {
                        libnum1[0] = 1;
                        libnum2[0] = 0;
                        libmax[0] = 40;
                    }
                    else
                    {
                        libnum1[0] = 2;
                        libnum2[0] = 0;
                        libmax[0] = 40;
                    }
                    libnum1[1] = 2;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 3;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 4;
                    libnum2[3] = 0;
                    libmax[3] = 22;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 40;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 28;

                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    libmax[6] = 40;
                    libnum1[7] = 4;
                    libnum2[7] = 3;
                    libmax[7] = 22;

                    libnum1[8] = 3;
                    libnum2[8] = 4;
                    libmax[8] = 28;
                    libnum1[9] = 3;
                    libnum2[9] = 5;
                    libmax[9] = 28;
                    libnum1[10] = 4;
                    libnum2[10] = 5;
                    libmax[10] = 22;
                    libnum1[11] = 4;
                    libnum2[11] = 6;
                    libmax[11] = 22;

                }
                else if (num45 == 3)
                {
                    // This is the three-base-bar version of the table above, with one extra bar
                    // fewer in every entry. The first row therefore also starts at four bars, or
                    // three with BEAM350THREE.
                    libnum = 12;
                    if (flag_beam350three)
                    {
                        libnum1[0] = 0;
                        libnum2[0] = 0;
                        libmax[0] = 40;

                    }
                    else
                    {
                        libnum1[0] = 1;
                        libnum2[0] = 0;
                        libmax[0] = 40;
                    }
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 22;

                    libnum1[4] = 1;
                    libnum2[4] = 2;
                    libmax[4] = 40;
                    libnum1[5] = 2;
                    libnum2[5] = 2;
                    libmax[5] = 28;

                    libnum1[6] = 1;
                    libnum2[6] = 4;
                    libmax[6] = 40;
                    libnum1[7] = 3;
                    libnum2[7] = 3;
                    libmax[7] = 22;

                    libnum1[8] = 2;
                    libnum2[8] = 4;
                    libmax[8] = 28;
                    libnum1[9] = 2;
                    libnum2[9] = 5;
                    libmax[9] = 28;
                    libnum1[10] = 3;
                    libnum2[10] = 5;
                    libmax[10] = 22;
                    libnum1[11] = 3;
                    libnum2[11] = 6;
                    libmax[11] = 22;

                }
                else if (num45 == 4)
                {
                    // With four base bars the first row takes at most two extras, limited to 22
                    // when both are used. The second row grows to six bars.
                    libnum = 11;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 28;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 22;

                    libnum1[3] = 0;
                    libnum2[3] = 2;
                    libmax[3] = 40;
                    libnum1[4] = 1;
                    libnum2[4] = 2;
                    libmax[4] = 28;

                    libnum1[5] = 0;
                    libnum2[5] = 4;
                    libmax[5] = 40;

                    libnum1[6] = 2;
                    libnum2[6] = 3;
                    libmax[6] = 22;

                    libnum1[7] = 1;
                    libnum2[7] = 4;
                    libmax[7] = 28;
                    libnum1[8] = 1;
                    libnum2[8] = 5;
                    libmax[8] = 28;
                    libnum1[9] = 2;
                    libnum2[9] = 5;
                    libmax[9] = 22;
                    libnum1[10] = 2;
                    libnum2[10] = 6;
                    libmax[10] = 22;
                }
                else
                {
                    // For other base counts the layouts mostly grow the second row from 2 to 5
                    // bars at up to 25. Only the last two add one first-row bar, limited to 22.
                    libnum = 7;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 25;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 25;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 25;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 25;
                    libnum1[4] = 0;
                    libnum2[4] = 5;
                    libmax[4] = 25;
                    libnum1[5] = 1;
                    libnum2[5] = 5;
                    libmax[5] = 22;
                    libnum1[6] = 1;
                    libnum2[6] = 6;
                    libmax[6] = 22;
                }
            }

            else if (bb < 401)
            {
                // From 351 to 400 wide, the num45 == 2 table matches the num45 <= 4 table below
                // with two more first-row bars in every entry. A two-bar base therefore starts at
                // four bars across. Entries 5 and 6 hold the same triple.
                if (num45 == 2)
                {
                    libnum = 14;
                    libnum1[0] = 2;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 3;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 4;
                    libnum2[2] = 0;
                    libmax[2] = 22;
                    libnum1[3] = 5;
                    libnum2[3] = 0;
                    libmax[3] = 20;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 40;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 32;
                    libnum1[6] = 3;
                    libnum2[6] = 2;
                    libmax[6] = 32;
                    libnum1[7] = 3;
                    libnum2[7] = 3;
                    libmax[7] = 32;
                    libnum1[8] = 3;
                    libnum2[8] = 4;
                    libmax[8] = 32;
                    libnum1[9] = 3;
                    libnum2[9] = 5;
                    libmax[9] = 32;
                    libnum1[10] = 4;
                    libnum2[10] = 5;
                    libmax[10] = 22;
                    libnum1[11] = 4;
                    libnum2[11] = 6;
                    libmax[11] = 22;
                    libnum1[12] = 5;
                    libnum2[12] = 6;
                    libmax[12] = 20;
                    libnum1[13] = 5;
                    libnum2[13] = 7;
                    libmax[13] = 20;
                }
                else if (num45 <= 4)
                {
                    // This branch also takes base counts below 2, since only num45 == 2 was split
                    // off above. The extras run from 0 to 3, with caps falling from 40 to 20 as
                    // the row fills.
                    libnum = 14;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 22;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 20;

                    libnum1[4] = 0;
                    libnum2[4] = 2;
                    libmax[4] = 40;
                    libnum1[5] = 1;
                    libnum2[5] = 2;
                    libmax[5] = 32;
                    libnum1[6] = 1;
                    libnum2[6] = 2;
                    libmax[6] = 32;
                    libnum1[7] = 1;
                    libnum2[7] = 3;
                    libmax[7] = 32;
                    libnum1[8] = 1;
                    libnum2[8] = 4;
                    libmax[8] = 32;
                    libnum1[9] = 1;
                    libnum2[9] = 5;
                    libmax[9] = 32;
                    libnum1[10] = 2;
                    libnum2[10] = 5;
                    libmax[10] = 22;
                    libnum1[11] = 2;
                    libnum2[11] = 6;
                    libmax[11] = 22;
                    libnum1[12] = 3;
                    libnum2[12] = 6;
                    libmax[12] = 20;
                    libnum1[13] = 3;
                    libnum2[13] = 7;
                    libmax[13] = 20;
                }
                else if (num45 <= 5)
                {
                    // With five base bars the number of extras is lower and the caps are tighter
                    // (32, 25, 20). More of the growth goes into the second row, up to seven bars.
                    libnum = 12;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 25;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 22;

                    libnum1[3] = 0;
                    libnum2[3] = 2;
                    libmax[3] = 32;
                    libnum1[4] = 0;
                    libnum2[4] = 3;
                    libmax[4] = 32;
                    libnum1[5] = 0;
                    libnum2[5] = 4;
                    libmax[5] = 32;
                    libnum1[6] = 0;
                    libnum2[6] = 5;
                    libmax[6] = 32;
                    libnum1[7] = 1;
                    libnum2[7] = 5;
                    libmax[7] = 25;
                    libnum1[8] = 1;
                    libnum2[8] = 6;
                    libmax[8] = 25;
                    libnum1[9] = 2;
                    libnum2[9] = 5;
                    libmax[9] = 20;
                    libnum1[10] = 2;
                    libnum2[10] = 6;
                    libmax[10] = 20;
                    libnum1[11] = 2;
                    libnum2[11] = 7;
                    libmax[11] = 20;
                }
                else
                {
                    // For six or more base bars, first-row extras are limited to one bar at 20.
                    // The second row goes up to seven bars. Entries 6 and 7 both have six
                    // second-row bars and differ only in the cap.
                    libnum = 10;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 25;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 20;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 25;
                    libnum1[3] = 0;
                    libnum2[3] = 3;
                    libmax[3] = 25;
                    libnum1[4] = 0;
                    libnum2[4] = 4;
                    libmax[4] = 25;
                    libnum1[5] = 0;
                    libnum2[5] = 5;
                    libmax[5] = 25;
                    libnum1[6] = 0;
                    libnum2[6] = 6;
                    libmax[6] = 25;
                    libnum1[7] = 0;
                    libnum2[7] = 6;
                    libmax[7] = 20;
                    libnum1[8] = 1;
                    libnum2[8] = 6;
                    libmax[8] = 20;

                    libnum1[9] = 1;
                    libnum2[9] = 7;
                    libmax[9] = 20;

                }
            }

            else if (bb < 451)
            {
                // From 401 to 450 the same pattern continues with looser caps. For two base bars
                // the first row starts at four and goes up to seven, then the second row grows to
                // seven bars at up to 25.
                if (num45 == 2)
                {
                    libnum = 11;
                    libnum1[0] = 2;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 3;
                    libnum2[1] = 0;
                    libmax[1] = 36;
                    libnum1[2] = 4;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 5;
                    libnum2[3] = 0;
                    libmax[3] = 25;
                    libnum1[4] = 4;
                    libnum2[4] = 2;
                    libmax[4] = 28;
                    libnum1[5] = 5;
                    libnum2[5] = 2;
                    libmax[5] = 25;
                    libnum1[6] = 5;
                    libnum2[6] = 3;
                    libmax[6] = 25;
                    libnum1[7] = 5;
                    libnum2[7] = 4;
                    libmax[7] = 25;
                    libnum1[8] = 5;
                    libnum2[8] = 5;
                    libmax[8] = 25;
                    libnum1[9] = 5;
                    libnum2[9] = 6;
                    libmax[9] = 25;
                    libnum1[10] = 5;
                    libnum2[10] = 7;
                    libmax[10] = 25;
                }
                else if (num45 <= 4)
                {
                    // For base counts up to 4 other than 2, the extras run from 0 to 3. The
                    // second-row layouts keep the first row at 2 or 3 extras.
                    libnum = 11;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 36;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 25;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 28;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 25;
                    libnum1[6] = 3;
                    libnum2[6] = 3;
                    libmax[6] = 25;
                    libnum1[7] = 3;
                    libnum2[7] = 4;
                    libmax[7] = 25;
                    libnum1[8] = 3;
                    libnum2[8] = 5;
                    libmax[8] = 25;
                    libnum1[9] = 3;
                    libnum2[9] = 6;
                    libmax[9] = 25;
                    libnum1[10] = 3;
                    libnum2[10] = 7;
                    libmax[10] = 25;
                }
                else if (num45 <= 5)
                {
                    // With five base bars, up to two extras are allowed. The second-row layouts
                    // mostly keep both extras.
                    libnum = 10;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 28;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 28;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 25;

                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 28;
                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 25;
                    libnum1[5] = 2;
                    libnum2[5] = 3;
                    libmax[5] = 25;
                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    libmax[6] = 25;
                    libnum1[7] = 2;
                    libnum2[7] = 5;
                    libmax[7] = 25;
                    libnum1[8] = 2;
                    libnum2[8] = 6;
                    libmax[8] = 25;
                    libnum1[9] = 2;
                    libnum2[9] = 7;
                    libmax[9] = 25;
                }
                else if (num45 <= 6)
                {
                    // With six base bars only one extra is allowed at 25. The second-row layouts
                    // grow from 2 to 7 with that extra in place.
                    libnum = 9;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 28;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 25;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 28;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 25;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 25;
                    libnum1[5] = 1;
                    libnum2[5] = 4;
                    libmax[5] = 25;
                    libnum1[6] = 1;
                    libnum2[6] = 5;
                    libmax[6] = 25;
                    libnum1[7] = 1;
                    libnum2[7] = 6;
                    libmax[7] = 25;
                    libnum1[8] = 1;
                    libnum2[8] = 7;
                    libmax[8] = 25;
                }
                else
                {
                    // For seven or more base bars the first row is never widened. Only the second
                    // row grows, from 2 to 7 bars at up to 25.
                    libnum = 7;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 25;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 25;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 25;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 25;
                    libnum1[4] = 0;
                    libnum2[4] = 5;
                    libmax[4] = 25;
                    libnum1[5] = 0;
                    libnum2[5] = 6;
                    libmax[5] = 25;
                    libnum1[6] = 0;
                    libnum2[6] = 7;
                    libmax[6] = 25;
                }
            }

            else if (bb < 501)
            {
                // From 451 to 500 the layouts match the 401–450 tables entry for entry. Only the
                // diameter caps are higher, for example 32 instead of 28 for two extras with two
                // base bars.
                if (num45 == 2)
                {
                    libnum = 11;
                    libnum1[0] = 2;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 3;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 4;
                    libnum2[2] = 0;
                    libmax[2] = 32;
                    libnum1[3] = 5;
                    libnum2[3] = 0;
                    libmax[3] = 28;
                    libnum1[4] = 4;
                    libnum2[4] = 2;
                    libmax[4] = 32;
                    libnum1[5] = 5;
                    libnum2[5] = 2;
                    libmax[5] = 28;
                    libnum1[6] = 5;
                    libnum2[6] = 3;
                    libmax[6] = 28;
                    libnum1[7] = 5;
                    libnum2[7] = 4;
                    libmax[7] = 28;
                    libnum1[8] = 5;
                    libnum2[8] = 5;
                    libmax[8] = 28;
                    libnum1[9] = 5;
                    libnum2[9] = 6;
                    libmax[9] = 28;
                    libnum1[10] = 5;
                    libnum2[10] = 7;
                    libmax[10] = 28;
                }
                else if (num45 <= 4)
                {
                    // For base counts up to 4 other than 2, this table is the one above shifted
                    // down by two extras. Its caps are 40, 40, 32 and 28 as extras rise from 0 to
                    // 3.
                    libnum = 11;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 32;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 28;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 32;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 28;

                    libnum1[6] = 3;
                    libnum2[6] = 3;
                    libmax[6] = 28;
                    libnum1[7] = 3;
                    libnum2[7] = 4;
                    libmax[7] = 28;
                    libnum1[8] = 3;
                    libnum2[8] = 5;
                    libmax[8] = 28;
                    libnum1[9] = 3;
                    libnum2[9] = 6;
                    libmax[9] = 28;
                    libnum1[10] = 3;
                    libnum2[10] = 7;
                    libmax[10] = 28;
                }
                else if (num45 <= 5)
                {
                    // With five base bars, up to two extras are allowed at 28. The second row
                    // grows to seven bars.
                    libnum = 10;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;

                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 32;
                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 28;

                    libnum1[5] = 2;
                    libnum2[5] = 3;
                    libmax[5] = 28;
                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    libmax[6] = 28;
                    libnum1[7] = 2;
                    libnum2[7] = 5;
                    libmax[7] = 28;
                    libnum1[8] = 2;
                    libnum2[8] = 6;
                    libmax[8] = 28;
                    libnum1[9] = 2;
                    libnum2[9] = 7;
                    libmax[9] = 28;
                }
                else if (num45 <= 6)
                {
                    // With six base bars there is one extra at 28, and the second row grows to
                    // seven bars.
                    libnum = 9;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 28;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 32;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 28;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 28;
                    libnum1[5] = 1;
                    libnum2[5] = 4;
                    libmax[5] = 28;
                    libnum1[6] = 1;
                    libnum2[6] = 5;
                    libmax[6] = 28;
                    libnum1[7] = 1;
                    libnum2[7] = 6;
                    libmax[7] = 28;
                    libnum1[8] = 1;
                    libnum2[8] = 7;
                    libmax[8] = 28;
                }
                else
                {
                    // For seven or more base bars, only the second row grows, to seven bars at 28.
                    libnum = 7;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 28;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 28;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 28;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 28;
                    libnum1[4] = 0;
                    libnum2[4] = 5;
                    libmax[4] = 28;
                    libnum1[5] = 0;
                    libnum2[5] = 6;
                    libmax[5] = 28;
                    libnum1[6] = 0;
                    libnum2[6] = 7;
                    libmax[6] = 28;
                }
            }

            else if (bb < 551)
            {
                // From 501 to 550 the tables gain one more first-row step and one more second-row
                // bar, up to eight. Two base bars start at four across and go up to eight across.
                if (num45 == 2)
                {
                    libnum = 13;
                    libnum1[0] = 2;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 3;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 4;
                    libnum2[2] = 0;
                    libmax[2] = 36;
                    libnum1[3] = 5;
                    libnum2[3] = 0;
                    libmax[3] = 28;
                    libnum1[4] = 6;
                    libnum2[4] = 0;
                    libmax[4] = 25;

                    libnum1[5] = 5;
                    libnum2[5] = 2;
                    libmax[5] = 28;
                    libnum1[6] = 6;
                    libnum2[6] = 2;
                    libmax[6] = 25;
                    libnum1[7] = 6;
                    libnum2[7] = 3;
                    libmax[7] = 25;
                    libnum1[8] = 6;
                    libnum2[8] = 4;
                    libmax[8] = 25;
                    libnum1[9] = 6;
                    libnum2[9] = 5;
                    libmax[9] = 25;
                    libnum1[10] = 6;
                    libnum2[10] = 6;
                    libmax[10] = 25;
                    libnum1[11] = 6;
                    libnum2[11] = 7;
                    libmax[11] = 25;
                    libnum1[12] = 6;
                    libnum2[12] = 8;
                    libmax[12] = 25;
                }
                else if (num45 <= 4)
                {
                    // This table mirrors the num45 == 2 table above with two fewer extras in every
                    // entry, for the remaining counts up to 4.
                    libnum = 13;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 36;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 28;
                    libnum1[4] = 4;
                    libnum2[4] = 0;
                    libmax[4] = 25;

                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 28;
                    libnum1[6] = 4;
                    libnum2[6] = 2;
                    libmax[6] = 25;
                    libnum1[7] = 4;
                    libnum2[7] = 3;
                    libmax[7] = 25;
                    libnum1[8] = 4;
                    libnum2[8] = 4;
                    libmax[8] = 25;
                    libnum1[9] = 4;
                    libnum2[9] = 5;
                    libmax[9] = 25;
                    libnum1[10] = 4;
                    libnum2[10] = 6;
                    libmax[10] = 25;
                    libnum1[11] = 4;
                    libnum2[11] = 7;
                    libmax[11] = 25;
                    libnum1[12] = 4;
                    libnum2[12] = 8;
                    libmax[12] = 25;
                }
                else if (num45 <= 5)
                {
                    // With five base bars, up to three extras are allowed. After that the second
                    // row grows from 2 to 8 with three extras in place.
                    libnum = 12;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 36;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 25;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 28;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 25;
                    libnum1[6] = 3;
                    libnum2[6] = 3;
                    libmax[6] = 25;
                    libnum1[7] = 3;
                    libnum2[7] = 4;
                    libmax[7] = 25;
                    libnum1[8] = 3;
                    libnum2[8] = 5;
                    libmax[8] = 25;
                    libnum1[9] = 3;
                    libnum2[9] = 6;
                    libmax[9] = 25;
                    libnum1[10] = 3;
                    libnum2[10] = 7;
                    libmax[10] = 25;
                    libnum1[11] = 3;
                    libnum2[11] = 8;
                    libmax[11] = 25;
                }
                else if (num45 <= 6)
                {
                    // With six base bars, up to two extras are allowed, and the second row grows
                    // to eight bars.
                    libnum = 11;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 36;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 28;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 25;

                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 28;
                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 25;
                    libnum1[5] = 2;
                    libnum2[5] = 3;
                    libmax[5] = 25;
                    libnum1[6] = 2;
                    libnum2[6] = 4;
                    libmax[6] = 25;
                    libnum1[7] = 2;
                    libnum2[7] = 5;
                    libmax[7] = 25;
                    libnum1[8] = 2;
                    libnum2[8] = 6;
                    libmax[8] = 25;
                    libnum1[9] = 2;
                    libnum2[9] = 7;
                    libmax[9] = 25;
                    libnum1[10] = 2;
                    libnum2[10] = 8;
                    libmax[10] = 25;
                }
                else if (num45 <= 7)
                {
                    // With seven base bars, one extra is allowed and the second row grows to
                    // eight. Caps drop to 25 from three second-row bars on.
                    libnum = 10;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 28;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 28;

                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 28;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 28;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 25;
                    libnum1[5] = 1;
                    libnum2[5] = 4;
                    libmax[5] = 25;
                    libnum1[6] = 1;
                    libnum2[6] = 5;
                    libmax[6] = 25;
                    libnum1[7] = 1;
                    libnum2[7] = 6;
                    libmax[7] = 25;
                    libnum1[8] = 1;
                    libnum2[8] = 7;
                    libmax[8] = 25;
                    libnum1[9] = 1;
                    libnum2[9] = 8;
                    libmax[9] = 25;
                }
                else
                {
                    // For eight or more base bars only the second row grows, to eight bars at 25.
                    libnum = 8;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 25;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 25;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 25;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 25;
                    libnum1[4] = 0;
                    libnum2[4] = 5;
                    libmax[4] = 25;
                    libnum1[5] = 0;
                    libnum2[5] = 6;
                    libmax[5] = 25;
                    libnum1[6] = 0;
                    libnum2[6] = 7;
                    libmax[6] = 25;
                    libnum1[7] = 0;
                    libnum2[7] = 8;
                    libmax[7] = 25;
                }
            }

            else if (bb < 601)
            {
                // From 551 to 600 the tables are the longest hand-written ones, with 19 entries
                // for two base bars. Beyond nine second-row bars the first row gains more extras
                // and the caps drop to 22 and then 20.
                if (num45 == 2)
                {
                    libnum = 19;
                    libnum1[0] = 2;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 3;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 4;
                    libnum2[2] = 0;
                    libmax[2] = 40;
                    libnum1[3] = 5;
                    libnum2[3] = 0;
                    libmax[3] = 32;
                    libnum1[4] = 6;
                    libnum2[4] = 0;
                    libmax[4] = 28;
                    libnum1[5] = 7;
                    libnum2[5] = 0;
                    libmax[5] = 25;
                    libnum1[6] = 6;
                    libnum2[6] = 2;
                    libmax[6] = 25;
                    libnum1[7] = 7;
                    libnum2[7] = 2;
                    libmax[7] = 25;
                    libnum1[8] = 7;
                    libnum2[8] = 3;
                    libmax[8] = 25;
                    libnum1[9] = 7;
                    libnum2[9] = 4;
                    libmax[9] = 25;
                    libnum1[10] = 7;
                    libnum2[10] = 5;
                    libmax[10] = 25;
                    libnum1[11] = 7;
                    libnum2[11] = 6;
                    libmax[11] = 25;
                    libnum1[12] = 7;
                    libnum2[12] = 7;
                    libmax[12] = 25;
                    libnum1[13] = 7;
                    libnum2[13] = 8;
                    libmax[13] = 25;
                    libnum1[14] = 7;
                    libnum2[14] = 9;
                    libmax[14] = 25;
                    libnum1[15] = 8;
                    libnum2[15] = 9;
                    libmax[15] = 22;
                    libnum1[16] = 8;
                    libnum2[16] = 10;
                    libmax[16] = 22;
                    libnum1[17] = 9;
                    libnum2[17] = 10;
                    libmax[17] = 20;
                    libnum1[18] = 9;
                    libnum2[18] = 11;
                    libmax[18] = 20;
                }
                else if (num45 <= 4)
                {
                    // This is the num45 == 2 table with two fewer extras per entry, for the other
                    // counts up to 4.
                    libnum = 19;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 40;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 32;
                    libnum1[4] = 4;
                    libnum2[4] = 0;
                    libmax[4] = 28;
                    libnum1[5] = 5;
                    libnum2[5] = 0;
                    libmax[5] = 25;

                    libnum1[6] = 4;
                    libnum2[6] = 2;
                    libmax[6] = 25;
                    libnum1[7] = 5;
                    libnum2[7] = 2;
                    libmax[7] = 25;
                    libnum1[8] = 5;
                    libnum2[8] = 3;
                    libmax[8] = 25;
                    libnum1[9] = 5;
                    libnum2[9] = 4;
                    libmax[9] = 25;
                    libnum1[10] = 5;
                    libnum2[10] = 5;
                    libmax[10] = 25;
                    libnum1[11] = 5;
                    libnum2[11] = 6;
                    libmax[11] = 25;
                    libnum1[12] = 5;
                    libnum2[12] = 7;
                    libmax[12] = 25;
                    libnum1[13] = 5;
                    libnum2[13] = 8;
                    libmax[13] = 25;
                    libnum1[14] = 5;
                    libnum2[14] = 9;
                    libmax[14] = 25;
                    libnum1[15] = 6;
                    libnum2[15] = 9;
                    libmax[15] = 22;
                    libnum1[16] = 6;
                    libnum2[16] = 10;
                    libmax[16] = 22;
                    libnum1[17] = 7;
                    libnum2[17] = 10;
                    libmax[17] = 20;
                    libnum1[18] = 7;
                    libnum2[18] = 11;
                    libmax[18] = 20;
                }
                else if (num45 <= 5)
                {
                    // With five base bars there are 18 entries. Up to four extras are allowed at
                    // 25 before the second row grows, and six extras at 20 finish the table.
                    libnum = 18;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 40;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 40;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 32;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 28;
                    libnum1[4] = 4;
                    libnum2[4] = 0;
                    libmax[4] = 25;

                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 28;
                    libnum1[6] = 4;
                    libnum2[6] = 2;
                    libmax[6] = 25;
                    libnum1[7] = 4;
                    libnum2[7] = 3;
                    libmax[7] = 25;
                    libnum1[8] = 4;
                    libnum2[8] = 4;
                    libmax[8] = 25;
                    libnum1[9] = 4;
                    libnum2[9] = 5;
                    libmax[9] = 25;
                    libnum1[10] = 4;
                    libnum2[10] = 6;
                    libmax[10] = 25;
                    libnum1[11] = 4;
                    libnum2[11] = 7;
                    libmax[11] = 25;
                    libnum1[12] = 4;
                    libnum2[12] = 8;
                    libmax[12] = 25;
                    libnum1[13] = 4;
                    libnum2[13] = 9;
                    libmax[13] = 25;
                    libnum1[14] = 5;
                    libnum2[14] = 9;
                    libmax[14] = 22;
                    libnum1[15] = 5;
                    libnum2[15] = 10;
                    libmax[15] = 22;
                    libnum1[16] = 6;
                    libnum2[16] = 10;
                    libmax[16] = 20;
                    libnum1[17] = 6;
                    libnum2[17] = 11;
                    libmax[17] = 20;
                }
                else if (num45 <= 6)
                {
                    // With six base bars there are 17 entries. Up to three extras come before the
                    // second row, with five extras and eleven second-row bars at 20 as the last
                    // layout.
                    libnum = 17;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 3;
                    libnum2[3] = 0;
                    libmax[3] = 25;

                    libnum1[4] = 2;
                    libnum2[4] = 2;
                    libmax[4] = 28;
                    libnum1[5] = 3;
                    libnum2[5] = 2;
                    libmax[5] = 25;
                    libnum1[6] = 3;
                    libnum2[6] = 3;
                    libmax[6] = 25;
                    libnum1[7] = 3;
                    libnum2[7] = 4;
                    libmax[7] = 25;
                    libnum1[8] = 3;
                    libnum2[8] = 5;
                    libmax[8] = 25;
                    libnum1[9] = 3;
                    libnum2[9] = 6;
                    libmax[9] = 25;
                    libnum1[10] = 3;
                    libnum2[10] = 7;
                    libmax[10] = 25;
                    libnum1[11] = 3;
                    libnum2[11] = 8;
                    libmax[11] = 25;
                    libnum1[12] = 3;
                    libnum2[12] = 9;
                    libmax[12] = 25;
                    libnum1[13] = 4;
                    libnum2[13] = 9;
                    libmax[13] = 22;
                    libnum1[14] = 4;
                    libnum2[14] = 10;
                    libmax[14] = 22;
                    libnum1[15] = 5;
                    libnum2[15] = 10;
                    libmax[15] = 20;
                    libnum1[16] = 5;
                    libnum2[16] = 11;
                    libmax[16] = 20;
                }
                else if (num45 <= 7)
                {
                    // With seven base bars there are 15 entries. The second row opens at two
                    // extras and the table ends at four extras with eleven second-row bars.
                    libnum = 15;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 2;
                    libnum2[2] = 0;
                    libmax[2] = 28;
                    libnum1[3] = 2;
                    libnum2[3] = 2;
                    libmax[3] = 25;
                    libnum1[4] = 2;
                    libnum2[4] = 3;
                    libmax[4] = 25;
                    libnum1[5] = 2;
                    libnum2[5] = 4;
                    libmax[5] = 25;
                    libnum1[6] = 2;
                    libnum2[6] = 5;
                    libmax[6] = 25;
                    libnum1[7] = 2;
                    libnum2[7] = 6;
                    libmax[7] = 25;
                    libnum1[8] = 2;
                    libnum2[8] = 7;
                    libmax[8] = 25;
                    libnum1[9] = 2;
                    libnum2[9] = 8;
                    libmax[9] = 25;
                    libnum1[10] = 2;
                    libnum2[10] = 9;
                    libmax[10] = 25;
                    libnum1[11] = 3;
                    libnum2[11] = 9;
                    libmax[11] = 22;
                    libnum1[12] = 3;
                    libnum2[12] = 10;
                    libmax[12] = 22;
                    libnum1[13] = 4;
                    libnum2[13] = 10;
                    libmax[13] = 20;
                    libnum1[14] = 4;
                    libnum2[14] = 11;
                    libmax[14] = 20;
                }
                else if (num45 <= 8)
                {
                    // With eight base bars there are 17 entries, starting at one extra. This is
                    // the only hand-written table that reaches a cap of 18, with four extras and
                    // twelve second-row bars.
                    libnum = 17;
                    libnum1[0] = 0;
                    libnum2[0] = 0;
                    libmax[0] = 32;
                    libnum1[1] = 1;
                    libnum2[1] = 0;
                    libmax[1] = 32;
                    libnum1[2] = 0;
                    libnum2[2] = 2;
                    libmax[2] = 28;
                    libnum1[3] = 1;
                    libnum2[3] = 2;
                    libmax[3] = 25;
                    libnum1[4] = 1;
                    libnum2[4] = 3;
                    libmax[4] = 25;
                    libnum1[5] = 1;
                    libnum2[5] = 4;
                    libmax[5] = 25;
                    libnum1[6] = 1;
                    libnum2[6] = 5;
                    libmax[6] = 25;
                    libnum1[7] = 1;
                    libnum2[7] = 6;
                    libmax[7] = 25;
                    libnum1[8] = 1;
                    libnum2[8] = 7;
                    libmax[8] = 25;
                    libnum1[9] = 1;
                    libnum2[9] = 8;
                    libmax[9] = 25;
                    libnum1[10] = 1;
                    libnum2[10] = 9;
                    libmax[10] = 25;
                    libnum1[11] = 2;
                    libnum2[11] = 9;
                    libmax[11] = 22;
                    libnum1[12] = 2;
                    libnum2[12] = 10;
                    libmax[12] = 22;
                    libnum1[13] = 3;
                    libnum2[13] = 10;
                    libmax[13] = 20;
                    libnum1[14] = 3;
                    libnum2[14] = 11;
                    libmax[14] = 20;
                    libnum1[15] = 4;
                    libnum2[15] = 11;
                    libmax[15] = 18;
                    libnum1[16] = 4;
                    libnum2[16] = 12;
                    libmax[16] = 18;
                }
                else
                {
                    // For nine or more base bars, even the first entry has a second row. Every
                    // layout here is therefore checked against ratio times ratioFactor. The first
                    // two entries are the same triple.
                    libnum = 13;
                    libnum1[0] = 0;
                    libnum2[0] = 2;
                    libmax[0] = 25;
                    libnum1[1] = 0;
                    libnum2[1] = 2;
                    libmax[1] = 25;
                    libnum1[2] = 0;
                    libnum2[2] = 3;
                    libmax[2] = 25;
                    libnum1[3] = 0;
                    libnum2[3] = 4;
                    libmax[3] = 25;
                    libnum1[4] = 0;
                    libnum2[4] = 5;
                    libmax[4] = 25;
                    libnum1[5] = 0;
                    libnum2[5] = 6;
                    libmax[5] = 25;
                    libnum1[6] = 0;
                    libnum2[6] = 7;
                    libmax[6] = 25;
                    libnum1[7] = 0;
                    libnum2[7] = 8;
                    libmax[7] = 25;
                    libnum1[8] = 0;
                    libnum2[8] = 9;
                    libmax[8] = 25;
                    libnum1[9] = 1;
                    libnum2[9] = 9;
                    libmax[9] = 22;
                    libnum1[10] = 1;
                    libnum2[10] = 10;
                    libmax[10] = 22;
                    libnum1[11] = 2;
                    libnum2[11] = 10;
                    libmax[11] = 20;
                    libnum1[12] = 2;
                    libnum2[12] = 11;
                    libmax[12] = 20;
                }
            }
            else if (bb < 651)
            {
                // For widths from 601 to 1050, GetSteelLib fills the three arrays and sets libnum
                // by ref. It is passed the width, num45, the constant 6 and diam45. All eight
                // width bands below make the same call.
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 701)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 751)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 801)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 901)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 951)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 1001)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else if (bb < 1051)
            {
                GetSteelLib(ref libnum, libnum1, libnum2, libmax, bb, num45, 6, diam45);
            }
            else
            {
                // Widths above 1501 return false with cell unchanged. Widths from 1051 to 1501
                // build their table from a computed bar count.
                if (bb > 1501)
                {
                    return false;
                }
                // widthNum is (bb − 50) / 75 in integer arithmetic. For example, bb = 1200 gives
                // 1150 / 75 = 15 and bb = 1100 gives 1050 / 75 = 14. Results above 15 are clipped
                // to 15 below.
                sbyte widthNum = (sbyte)((bb - 50) / 75);
                // Entry 0 is always the base row alone with no cap below 32.
                libnum = 0;
                libnum1[libnum] = 0;
                libnum2[libnum] = 0;
                libmax[libnum] = 40;
                libnum = 1;
                if (widthNum > 15)
                {
                    widthNum = 15;
                }
                // Each pass adds one first-row extra and no second row. For widthNum = 15, i runs
                // from 8 to 14, which gives extras 1 to 7 and leaves libnum at 8.
                for (int i = 8; i < widthNum; i++)
                {
                    libnum1[libnum] = (sbyte)(i - 8 + 1);
                    libnum2[libnum] = 0;
                    libmax[libnum] = 40;
                    libnum++;
                    if (libnum >= 30)
                    {
                        break;
                    }
                }
                // Next comes one entry with widthNum − 9 extras and a two-bar second row. This is
                // 6 extras for widthNum = 15.
                if (libnum < 29)
                {
                    libnum1[libnum] = (sbyte)(widthNum - 8 - 1);
                    libnum2[libnum] = 2;
                    libmax[libnum] = 40;
                    libnum++;
                    if (libnum < 29)
                    {
                        // The second row then grows from 2 to widthNum bars with widthNum − 8
                        // extras. For widthNum = 15 this adds 14 entries, for 23 in total. For bb
                        // = 1052, widthNum is 13, which gives 19 entries. The 29 and 30 limits
                        // hold the count below the 50-slot arrays.
                        for (int i = 2; i <= widthNum; i++)
                        {
                            libnum1[libnum] = (sbyte)(widthNum - 8);
                            libnum2[libnum] = (sbyte)i;
                            libmax[libnum] = 40;
                            libnum++;
                            if (libnum >= 29)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // The key read here depends on the beam type. Type 3 reads MAJORSTEELSAMEDIAM and
            // every other type reads SECONDSTEELSAMEDIAM. A value of "YES" sets the flag, which
            // keeps every bar at one diameter on the null-cell branch by skipping the step-down to
            // a smaller class.
            flag_maxdiam200 = false;
            if (m_chBeamType == 3)
            {
                if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "MAJORSTEELSAMEDIAM", null, buffer, 41, "steelize.ini") != 0L)
                {
                    if (buffer.ToString() == "YES")
                    {
                        flag_maxdiam200 = true;

                    }
                    else
                    {
                        flag_maxdiam200 = false; // 默认状态
                    }
                }
            }
            else if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "SECONDSTEELSAMEDIAM", null, buffer, 41, "steelize.ini") != 0L)
            {
                if (buffer.ToString() == "YES")
                {
                    flag_maxdiam200 = true;
                }
                else
                {
                    flag_maxdiam200 = false; // 默认状态
                }
            }
            // BEAMSTEELTWOCLASS defaults to true and stays true only when it reads "YES". While
            // true, the second step-down candidate (clss[steelClass - 1]) is tried only when diam1
            // is 25 and that candidate is 22.
            flag_beamnum300 = true;
            if (CyriLin.OS.SysGSGetPrivateProfileString("WorkDrawCtrl", "BEAMSTEELTWOCLASS", null, buffer, 41, "steelize.ini") != 0L)
            {
                if (buffer.ToString() == "YES")
                {
                    flag_beamnum300 = true;
                }
                else
                {
                    flag_beamnum300 = false;
                }
            }
            // The cap of 32 applies to every entry, so table values of 36 or 40 behave as 32. On
            // the null-cell branch this means a base diameter above 32 matches no entry.
            for (int i = 0; i < libnum; i++)
            {
                if (libmax[i] > 32)
                {
                    libmax[i] = 32;
                }
            }
            // found is only set during the search, so at this point it is still false.
            found = false;
            float required;
            // Without an incoming cell, every bar in the search is taken to be diam45. The search
            // stops at the first entry whose total area is enough and whose cap allows diam45.
            if (cell == null)
            {
                baseDiam = diam45;
                for (int i = 0; i < libnum; i++)
                {
                    // The area is the total bar count times π·d²/4, truncated to a short. For
                    // example, with num45 = 2, diam45 = 20 and an entry of one extra bar and no
                    // second row: 3 × 314.16 = 942.48, which becomes 942. It passes ratio = 900
                    // when the entry cap is 20 or more.
                    short area = (short)((libnum1[i] + num45 + libnum2[i]) * 3.1415925f * baseDiam * baseDiam * 0.25f);
                    // The height factor is applied only to entries that have second-row bars. A
                    // single-row entry is compared with ratio itself.
                    required = (libnum2[i] == 0) ? ratio : ratio * ratioFactor;
                    if (area >= required && baseDiam <= libmax[i])
                    {
                        found = true;
                        rowNum1 = libnum1[i];
                        rowNum2 = libnum2[i];
                        break;
                    }
                }
                if (!found)
                {

                    // If nothing fit, the last (largest) entry is tried again with a third group
                    // of 2 up to libnum2 bars of the same diameter. When that last entry has no
                    // second row, the loop does not run and the method returns false.
                    for (int i = 2; i <= libnum2[libnum - 1]; i++)
                    {
                        short area = (short)((num45 + libnum1[libnum - 1] + libnum2[libnum - 1] + i) * 3.1415925f * baseDiam * baseDiam * 0.25f);
                        required = (libnum2[libnum - 1] == 0) ? ratio : ratio * ratioFactor;
                        if (area >= required && baseDiam <= libmax[libnum - 1])
                        {
                            found = true;
                            rowNum1 = libnum1[libnum - 1];
                            rowNum2 = libnum2[libnum - 1];
                            rowNum3 = (sbyte)i;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return false;
                    }
                }
                if (baseDiam > 32)
                {
                    return false;
                }
                // GetSteel is given baseDiam and 3, and its result becomes the first-row diameter.
                // The second row and the third group start at the same diameter and change only if
                // a smaller class is accepted below.
                TGsGlobal.WStates.GraphGroup.GetSteel(baseDiam, out diam1, 3);
                diam2 = diam1;
                diam3 = diam2;

                // Only diameters above 14 try a smaller diameter for part of the bars. At 14 and
                // below, every bar keeps diam1.
                if (diam1 > 14)
                {
                    // With a second row, the whole second row may drop to a smaller class
                    // diameter. The check uses the exact float area of the first row at diam1 plus
                    // the second row at the candidate. For example, 3 bars of 25 plus 2 bars of 20
                    // gives (1875 + 800) × 0.7854 ≈ 2100.9, which must reach ratio × ratioFactor.
                    if (rowNum2 > 0)
                    {
                        // GetSteelClass gives an index into TGsGlobal.WStates.SteelClass.clss. The
                        // candidates are taken from the positions steelClass − 2 and then
                        // steelClass − 1, and only when steelClass is above 1.
                        steelClass = TGsGlobal.WStates.GraphGroup.GetSteelClass(diam1);
                        classDiam = diam1;

                        if (steelClass > 1 && !flag_maxdiam200)
                        {
                            classDiam = TGsGlobal.WStates.SteelClass.clss[steelClass - 2];

                            // The first candidate is dropped if JudgeBeamSteelDiam rejects it or
                            // if the area with it falls short. In either case the second candidate
                            // is considered.
                            if (!JudgeBeamSteelDiam(classDiam) || ((rowNum1 + num45) * diam1 * diam1 + rowNum2 * classDiam * classDiam) * 3.1415925f * 0.25f < ratio * ratioFactor)
                            {
                                classDiam = TGsGlobal.WStates.SteelClass.clss[steelClass - 1];

                                // With BEAMSTEELTWOCLASS off, the second candidate is tried for
                                // any diameter. With it on, it is tried only for the pair of 25
                                // and 22. A second candidate that fails either test falls back to
                                // diam1.
                                if (!flag_beamnum300 || (diam1 == 25 && classDiam == 22))
                                {
                                    if (!JudgeBeamSteelDiam(classDiam) || ((rowNum1 + num45) * diam1 * diam1 + rowNum2 * classDiam * classDiam) * 3.1415925f * 0.25f < ratio * ratioFactor)
                                    {
                                        classDiam = diam1;
                                    }
                                }
                                else
                                {
                                    // This is the case where the second candidate is not allowed,
                                    // so the second row stays at diam1.
                                    classDiam = diam1;
                                }
                            }
                        }
                        // The third group uses the second-row diameter, so a fallback third row of
                        // bars matches whatever the second row ended up with.
                        diam2 = classDiam;
                        diam3 = diam2;
                    }
                    else if (rowNum1 > 0)
                    {
                        steelClass = TGsGlobal.WStates.GraphGroup.GetSteelClass(diam1);
                        classDiam = diam1;

                        if (steelClass > 1 && !flag_maxdiam200)
                        {
                            classDiam = TGsGlobal.WStates.SteelClass.clss[steelClass - 2];

                            if (!JudgeBeamSteelDiam(classDiam) || (num45 * diam1 * diam1 + rowNum1 * classDiam * classDiam) * 3.1415925f * 0.25f < ratio * ratioFactor)
                            {
                                classDiam = TGsGlobal.WStates.SteelClass.clss[steelClass - 1];

                                if (!flag_beamnum300 || (diam1 == 25 && classDiam == 22))
                                {
                                    // The same rules as for the second row decide whether the
                                    // second candidate is allowed. A candidate that fails leaves
                                    // plusNum at 0, so the result is a plain single row of diam1.
                                    if (JudgeBeamSteelDiam(classDiam))
                                    {

                                        if ((num45 * diam1 * diam1 + rowNum1 * classDiam * classDiam) * 3.1415925f * 0.25f >= ratio * ratioFactor)
                                        {

                                            // The second candidate passed both tests, so the
                                            // extras take its diameter.
                                            plusNum = rowNum1;
                                            plusDiam = classDiam;

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The first candidate passed both tests, so the extras take its
                                // diameter without trying the second.
                                plusNum = rowNum1;
                                plusDiam = classDiam;
                            }
                        }

                    }
                }
            }
            else
            {
                // With an existing cell, its own counts and diameters are the minimum the new
                // layout must keep. Cell types other than 8, 16, 30 and 32 impose no minimum and
                // use diam45 for both rows.
                rowNum1 = 0;
                rowNum2 = 0;
                diam1 = diam45;
                diam2 = diam45;
                rowNum3 = 0;
                // SizeToStates runs before the type check and the reads from
                // TGsGlobal.WStates.Parameter below, which are the only source of the existing
                // counts and diameters.
                cell.SizeToStates();
                sbyte cellType = cell.GetCellType();

                if (cellType == 8)
                {
                    // Type 8 is a single row, so its bar count is the first-row floor and its
                    // diameter is the first-row diameter.
                    rowNum1 = (TGsGlobal.WStates.Parameter.Steel.number);
                    diam1 = (TGsGlobal.WStates.Parameter.Steel.diameter);
                }
                else if (cellType == 16)
                {
                    // Type 16 has two rows, so each row's count and diameter are taken separately.
                    rowNum1 = (TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                    rowNum2 = (TGsGlobal.WStates.Parameter.TwoRowSteel.number2);
                    diam1 = (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                    diam2 = (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                }
                else if (cellType == 30)
                {
                    // Type 30 has its first two groups counted together as the first row, and its
                    // third group becomes the second row. diameter3 is read only when that group
                    // is not empty; otherwise the second row keeps diam45.
                    rowNum1 = ((sbyte)(TGsGlobal.WStates.Parameter.PlusTwoRow.number1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number2));
                    rowNum2 = (TGsGlobal.WStates.Parameter.PlusTwoRow.number3);
                    diam1 = (TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1);
                    if (rowNum2 > 0)
                    {
                        diam2 = (TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3);
                    }
                }
                else if (cellType == 32)
                {
                    // Type 32 has groups 1 and 3 counted together as the first row and group 2 as
                    // the second row. Group 4 sets rowNum3 and diam3. The main search below does
                    // not clear rowNum3, so a nonzero group 4 always leads to a TPlusThreeRow,
                    // even when a two-row entry fits.
                    rowNum1 = ((sbyte)(TGsGlobal.WStates.Parameter.PlusThreeRow.number1 + TGsGlobal.WStates.Parameter.PlusThreeRow.number3));
                    rowNum2 = (TGsGlobal.WStates.Parameter.PlusThreeRow.number2);
                    diam1 = (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1);
                    if (rowNum2 > 0)
                    {
                        diam2 = (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2);
                    }
                    rowNum3 = (TGsGlobal.WStates.Parameter.PlusThreeRow.number4);
                    if (rowNum3 > 0)
                    {
                        diam3 = (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4);
                    }
                }

                // An entry qualifies only if both of its rows hold at least as many bars as the
                // existing cell. Its area mixes diameters: first row at diam1, second row at
                // diam2. For example, 4 bars of 22 plus 2 of 20 give (1936 + 800) × 0.7854 ≈
                // 2148.8, stored as 2148. This loop does not check libmax.
                for (int i = 0; i < libnum; i++)
                {
                    if (libnum1[i] + num45 >= rowNum1 && libnum2[i] >= rowNum2)
                    {
                        short area = (short)(((libnum1[i] + num45) * diam1 * diam1 + libnum2[i] * diam2 * diam2) * 3.1415925f * 0.25f);
                        required = (libnum2[i] == 0) ? ratio : ratio * ratioFactor;
                        if (area >= required)
                        {
                            found = true;
                            rowNum1 = libnum1[i];
                            rowNum2 = libnum2[i];
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // If nothing qualified, the search goes back from the end of the table to the
                    // last entry that has a second row and a cap of at least diam1. k_z is its
                    // 1-based position.
                    k_z = -1;
                    for (int i = libnum; i > 0; i--)
                    {
                        if (libmax[i - 1] >= diam1 && libnum2[i - 1] > 0)
                        {
                            k_z = (short)i;
                            break;
                        }
                    }
                    // That entry must still meet both row floors. A third group of 2 up to its
                    // second-row count, at diam3, is then added until the area is enough.
                    if (k_z > 0 && libnum1[k_z - 1] + num45 >= rowNum1 && libnum2[k_z - 1] >= rowNum2)
                    {
                        for (int i = 2; i <= libnum2[k_z - 1]; i++)
                        {
                            short area = (short)(((libnum1[k_z - 1] + num45) * diam1 * diam1 + libnum2[k_z - 1] * diam2 * diam2 + i * diam3 * diam3) * 3.1415925f * 0.25f);
                            // k_z only ever points at an entry that has second-row bars, so the
                            // height factor always applies here.
                            required = (libnum2[k_z - 1] == 0) ? ratio : ratio * ratioFactor;
                            if (area >= required)
                            {
                                found = true;
                                rowNum1 = libnum1[k_z - 1];
                                rowNum2 = libnum2[k_z - 1];
                                rowNum3 = (sbyte)i;
                                break;
                            }
                        }
                    }
                    // When every fallback fails, the method returns false and cell stays as it
                    // was.
                    if (!found)
                    {
                        return false;
                    }
                }
            }
            // The kind of cell is chosen from the group counts: no second row and no third group
            // gives a single row, a second row gives two rows, and a third group gives four
            // groups.
            if (rowNum3 == 0)
            {
                if (rowNum2 == 0)
                {
                    if (plusNum != 0)
                    {
                        // The num45 bars keep diam1 and the extras become a separate group at
                        // plusDiam. plusNum can be nonzero only on the null-cell branch.
                        cell = new TPlusSteel(num45, type45, diam1, plusNum, type45, plusDiam);
                        if (cell == null)
                        {
                            MessageBox.Show("LookBeamSteelNoroom");
                            return false;
                        }
                    }
                    else
                    {
                        // A single row holds the base bars plus the chosen extras, all at diam1.
                        cell = new TSteel((sbyte)(rowNum1 + num45), type45, diam1);
                        if (cell == null)
                        {
                            MessageBox.Show("LookBeamSteelNoroom");
                            return false;
                        }
                    }
                }
                else
                {
                    // The first row holds num45 plus rowNum1 bars at diam1, and the second row
                    // holds rowNum2 bars at diam2.
                    cell = new TTwoRowSteel((sbyte)(rowNum1 + num45), type45, diam1, rowNum2, type45, diam2, 2);
                    if (cell == null)
                    {
                        MessageBox.Show("LookBeamSteelNoroom");
                        return false;
                    }
                }
            }
            else
            {
                // The groups are passed in this order: the first row at diam1, the second row at
                // diam2, an empty group at diam1, then rowNum3 bars at diam3.
                cell = new TPlusThreeRow((sbyte)(rowNum1 + num45), type45, diam1, rowNum2, type45, diam2, 0, type45, diam1, rowNum3, type45, diam3, 2);
                if (cell == null)
                {
                    MessageBox.Show("LookBeamSteelNoroom");
                    return false;
                }
            }
            // Reaching here means cell now refers to the newly built layout, and the caller sees
            // that object through the ref parameter.
            return true;
        }
    }
}
