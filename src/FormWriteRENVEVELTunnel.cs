/*
 * Builds flat section records from Revit family types and writes such records to an ini file.
 * GetGSSectDataFromFamSym tests the family name against a fixed chain of name fragments, picks a
 * numeric section code, and reads the type's length parameters through Utils.FeetTomm into float
 * fields, setting the fields the shape does not use to 0. WriteFamilyINI walks two pairs of
 * collections held by the form, one for beam types and one for column types, and emits twelve keys
 * per type under a section string built from family name plus type name. Within each pair, symbol
 * and record are matched only by index, so both must be built in the same order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CyriLin;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        /// <summary>
        /// Returns one section record for a family type. Matching is a case-sensitive substring
        /// test on the family name alone, and the first else-if branch that matches wins, so the
        /// order of the chain decides the result wherever fragments overlap. Most branches call
        /// AsDouble on the lookup result directly, so the type must define every parameter its
        /// branch names. If no fragment matches, the record is returned as constructed, with no
        /// field set here.
        /// </summary>
        private GsSectData GetGSSectDataFromFamSym(FamilySymbol familySym)
        {
            // Every branch test below uses String.Contains on this name, which is an ordinal,
            // case-sensitive search.
            string strFamilyName = familySym.Family.Name.ToString();
            string strFamSymName = familySym.Name.ToString();

            // Fields that a branch does not assign keep whatever the GsSectData constructor gives
            // them; this includes every field when no branch matches.
            GsSectData gsSectData = new GsSectData();

            #region 矩形柱

            // The exclusion of "GS-矩形柱内圆钢管柱" is needed because that name contains "GS-矩形柱".
            // Without it, such a family would be caught here as code 1 and would never reach the
            // code 16 branch further down. "正方形" is tested without the "GS-" prefix, so any family
            // name containing it lands here.
            if ((strFamilyName.Contains("GS-矩形柱") || strFamilyName.Contains("GS-矩形框架") || strFamilyName.Contains("正方形") || strFamilyName.Contains("GS-矩形变截面柱") || strFamilyName.Contains("GS-矩形变截面框架")) && !strFamilyName.Contains("GS-矩形柱内圆钢管柱"))
            {
                // Every branch in the chain writes fAngle as 0, so no path through this method
                // yields a rotated section.
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 1;
                // LookupParameter returns null when the type has no parameter by that name. Only
                // this branch checks for that, so a missing b or h leaves fB or fH at its
                // constructed value instead of throwing.
                if (familySym.LookupParameter("b") != null)
                {
                    // AsDouble returns lengths in Revit's internal unit of feet. Utils.FeetTomm
                    // converts the value, and the cast to float keeps roughly seven significant
                    // digits.
                    gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                }
                if (familySym.LookupParameter("h") != null)
                {
                    gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                }
                // A plain rectangle uses only b and h. The other eight dimensions are set to 0 so
                // that the ini keys written later carry 0 for them.
                gsSectData.fD = 0;
                gsSectData.fF = 0;
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 工字柱

            else if (strFamilyName.Contains("GS-工形柱") || strFamilyName.Contains("GS-工形框架"))
            {
                gsSectData.fAngle = 0;
                // From here on no null check precedes AsDouble, so the type must define b, h, d,
                // f, t and u. If one is missing, LookupParameter yields null and the AsDouble call
                // throws.
                gsSectData.chSectType = 2;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                // The four fields ending in 1 are filled only by the cross-stiffened branches.
                // Every single-section shape sets them to 0.
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 圆形柱

            else if (strFamilyName.Contains("GS-圆形柱") || strFamilyName.Contains("GS-圆形框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 3;
                // Only b is read for this shape; fH through fF1 are all 0.
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = 0;
                gsSectData.fD = 0;
                gsSectData.fF = 0;
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 槽形柱

            else if (strFamilyName.Contains("GS-槽形柱") || strFamilyName.Contains("GS-槽形框架"))
            {
                gsSectData.fAngle = 0;
                // Codes assigned in this chain run 1, 2, 3, then 5 upward; no branch assigns 4.
                gsSectData.chSectType = 5;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 十字形柱

            else if (strFamilyName.Contains("GS-十字形柱") || strFamilyName.Contains("GS-十字形框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 6;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 箱形柱

            else if (strFamilyName.Contains("GS-箱形柱") || strFamilyName.Contains("GS-箱形框架"))
            {
                gsSectData.fAngle = 0;
                // The branches for codes 2, 5, 6, 7, 9, 10, 13 and 14 read the same six parameters
                // b, h, d, f, t, u into the same fields and differ only in the code.
                gsSectData.chSectType = 7;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 圆管柱

            else if (strFamilyName.Contains("GS-圆管柱") || strFamilyName.Contains("GS-圆管框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 8;
                // This shape reads b and h but no d, f, t or u.
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = 0;
                gsSectData.fF = 0;
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 双槽形柱

            else if (strFamilyName.Contains("GS-双槽形柱") || strFamilyName.Contains("GS-双槽形框架"))
            {
                gsSectData.fAngle = 0;
                // A "GS-双槽形柱" name is not caught by the earlier "GS-槽形柱" test, because the extra
                // character breaks the substring. The relative order of these two branches
                // therefore does not change the result.
                gsSectData.chSectType = 9;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 十字工柱

            else if (strFamilyName.Contains("GS-十字工柱") || strFamilyName.Contains("GS-十字工框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 10;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 梯形柱

            else if (strFamilyName.Contains("GS-梯形柱") || strFamilyName.Contains("GS-梯形框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 11;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = 0;
                // This shape reads b, h, f and t. fD and fU stay 0 even though the neighbouring
                // shapes use them.
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 钢管混凝土柱

            else if (strFamilyName.Contains("GS-钢管混凝土柱") || strFamilyName.Contains("GS-钢管混凝土框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 12;
                // Like the tube branch above, this one reads only b and h.
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = 0;
                gsSectData.fF = 0;
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 工字加劲柱

            else if (strFamilyName.Contains("GS-工形劲柱") || strFamilyName.Contains("GS-工形劲框架"))
            {
                gsSectData.fAngle = 0;
                // "GS-工形劲柱" is not caught by the earlier "GS-工形柱" test, since the inserted
                // character breaks the match. The same holds for the box pair at code 14.
                gsSectData.chSectType = 13;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 箱形加劲柱

            else if (strFamilyName.Contains("GS-箱形劲柱") || strFamilyName.Contains("GS-箱形劲框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 14;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region 十字加劲柱

            else if (strFamilyName.Contains("GS-对称十字劲柱") || strFamilyName.Contains("GS-对称十字劲框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 15;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fU1 = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fD1 = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fT1 = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fF1 = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
            }

            #endregion
            #region 不对称十字劲柱

            else if (strFamilyName.Contains("GS-不对称十字劲柱") || strFamilyName.Contains("GS-不对称十字劲框架"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 15;
                // GetParameters returns every parameter with the given name, and [0] takes the
                // first. If none exists, the indexer throws instead of returning null. This is the
                // only branch that reads u1, d1, t1 and f1 from the type.
                gsSectData.fB = (float)Utils.FeetTomm(familySym.GetParameters("b")[0].AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.GetParameters("h")[0].AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.GetParameters("d")[0].AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.GetParameters("f")[0].AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.GetParameters("t")[0].AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.GetParameters("u")[0].AsDouble());
                gsSectData.fU1 = (float)Utils.FeetTomm(familySym.GetParameters("u1")[0].AsDouble());
                gsSectData.fD1 = (float)Utils.FeetTomm(familySym.GetParameters("d1")[0].AsDouble());
                gsSectData.fT1 = (float)Utils.FeetTomm(familySym.GetParameters("t1")[0].AsDouble());
                gsSectData.fF1 = (float)Utils.FeetTomm(familySym.GetParameters("f1")[0].AsDouble());
            }

            #endregion

            #region 矩形柱内圆钢管柱

            else if (strFamilyName.Contains("GS-矩形柱内圆钢管柱") || strFamilyName.Contains("GS-矩形内圆钢管框架"))
            {
                gsSectData.fAngle = 0;
                // This branch is reached for "GS-矩形柱内圆钢管柱" names only because the first branch
                // excludes them. It reads b, h, t and u, and sets fD and fF to 0.
                gsSectData.chSectType = 16;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = 0;
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fF = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region gs

            else if (strFamilyName.Contains("GS-L形柱"))
            {
                gsSectData.fAngle = 0;
                // Both L-shaped branches use code 17; this one reads b, h, d and f directly. Its
                // fragment uses 形 while the next branch uses 型, so neither name form matches the
                // other's test.
                gsSectData.chSectType = 17;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion

            #region hmflib

            else if (strFamilyName.Contains("L型柱"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 17;
                // This family set uses different parameter names (B宽, B长, A宽, A长). Each lookup is
                // null-checked, so a missing parameter leaves its field at the constructed value
                // instead of throwing.
                Parameter p = familySym.LookupParameter("B宽");
                if (p != null)
                    gsSectData.fB = (float)Utils.FeetTomm(p.AsDouble());
                p = familySym.LookupParameter("B长");
                if (p != null)
                    gsSectData.fH = (float)Utils.FeetTomm(p.AsDouble());

                // p is reused for A宽, and p1 looks up B宽 a second time. fD is the difference of
                // the two converted widths: if A宽 converts to 600 and B宽 to 400, fD becomes 200.
                // If B宽 is the larger width, fD comes out negative.
                p = familySym.LookupParameter("A宽");
                Parameter p1 = familySym.LookupParameter("B宽");
                if (p != null && p1 != null)
                    gsSectData.fD = (float)(Utils.FeetTomm(p.AsDouble()) - Utils.FeetTomm(p1.AsDouble()));
                Parameter p2 = familySym.LookupParameter("A长");
                // fF needs A宽 and B宽 to exist as well as A长. A type that has A长 but lacks A宽
                // leaves fF at its constructed value.
                if (p != null && p1 != null && p2 != null)
                    gsSectData.fF = (float)Utils.FeetTomm(p2.AsDouble());
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }

            #endregion
            #region T 型柱
            else if (strFamilyName.Contains("GS-T形柱"))
            {
                gsSectData.fAngle = 0;
                // Code 18 reads the same four parameters as the GS L branch; fT and fU are 0.
                gsSectData.chSectType = 18;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = 0;
                gsSectData.fU = 0;
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }
            #endregion
            #region 十字形柱
            else if (strFamilyName.Contains("GS-十字形柱"))
            {
                gsSectData.fAngle = 0;
                gsSectData.chSectType = 19;
                gsSectData.fB = (float)Utils.FeetTomm(familySym.LookupParameter("b").AsDouble());
                gsSectData.fH = (float)Utils.FeetTomm(familySym.LookupParameter("h").AsDouble());
                gsSectData.fD = (float)Utils.FeetTomm(familySym.LookupParameter("d").AsDouble());
                gsSectData.fF = (float)Utils.FeetTomm(familySym.LookupParameter("f").AsDouble());
                gsSectData.fT = (float)Utils.FeetTomm(familySym.LookupParameter("t").AsDouble());
                gsSectData.fU = (float)Utils.FeetTomm(familySym.LookupParameter("u").AsDouble());
                gsSectData.fU1 = 0;
                gsSectData.fT1 = 0;
                gsSectData.fD1 = 0;
                gsSectData.fF1 = 0;
            }
            #endregion
            // A record comes back on every path. A no-match result can be told apart only by its
            // field values, which are whatever the constructor set.
            return gsSectData;
        }

        #region 写入ini文件
        /// <summary>
        /// Writes every beam and column type to PrivoNiaSect.ini, one section per type. The method
        /// always returns true and does not report whether any write failed.
        /// </summary>
        private bool WriteFamilyINI()
        {
            #region 梁族类型写入

            // Index j pairs each beam symbol with the record at the same position in
            // m_BeamGsSectData. That collection must hold at least as many items, in the same
            // order, or ElementAt throws ArgumentOutOfRangeException. An empty symbol list writes
            // nothing.
            for (int j = 0; j < m_BeamFamilySymbolsList.Count(); j++)
            {

                // The section string is Family.Name directly followed by the type Name, with no
                // separator. Family "A" with type "BC" and family "AB" with type "C" therefore
                // give the same section string. Each call passes that string, a key, the value's
                // ToString() text and the file name "PrivoNiaSect.ini".
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "fAngle", m_BeamGsSectData.ElementAt(j).fAngle.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "chSectType", m_BeamGsSectData.ElementAt(j).chSectType.ToString(), "PrivoNiaSect.ini");
                // Float ToString follows the current culture, so the decimal separator in the
                // written text can differ between systems. For example, 12.5 may appear as "12,5".
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "b", m_BeamGsSectData.ElementAt(j).fB.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "h", m_BeamGsSectData.ElementAt(j).fH.ToString(), "PrivoNiaSect.ini");
                // The key names are the field names without the leading f, written in the order u,
                // d, f, t. fAngle and chSectType keep their full names as keys.
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "u", m_BeamGsSectData.ElementAt(j).fU.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "d", m_BeamGsSectData.ElementAt(j).fD.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "f", m_BeamGsSectData.ElementAt(j).fF.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "t", m_BeamGsSectData.ElementAt(j).fT.ToString(), "PrivoNiaSect.ini");
                // These four keys come from the fields that most branches set to 0, so most
                // records write "0" here.
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "u1", m_BeamGsSectData.ElementAt(j).fU1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "d1", m_BeamGsSectData.ElementAt(j).fD1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "f1", m_BeamGsSectData.ElementAt(j).fF1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_BeamFamilySymbolsList.ElementAt(j).Family.Name + m_BeamFamilySymbolsList.ElementAt(j).Name, "t1", m_BeamGsSectData.ElementAt(j).fT1.ToString(), "PrivoNiaSect.ini");

            }

            #endregion

            #region 柱族类型写入

            // The column loop mirrors the beam loop, pairing m_ColFamilySymbolsList with
            // m_ColGsSectData by index i under the same length and order rule. It runs after the
            // beam loop, so a column type whose section string equals a beam type's is passed to
            // that section after the beam's values.
            for (int i = 0; i < m_ColFamilySymbolsList.Count(); i++)
            {

                // The section string, key order and file name match the beam loop exactly. A
                // reader of the file sees no field that marks a section as beam or column.
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "fAngle", m_ColGsSectData.ElementAt(i).fAngle.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "chSectType", m_ColGsSectData.ElementAt(i).chSectType.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "b", m_ColGsSectData.ElementAt(i).fB.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "h", m_ColGsSectData.ElementAt(i).fH.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "u", m_ColGsSectData.ElementAt(i).fU.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "d", m_ColGsSectData.ElementAt(i).fD.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "f", m_ColGsSectData.ElementAt(i).fF.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "t", m_ColGsSectData.ElementAt(i).fT.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "u1", m_ColGsSectData.ElementAt(i).fU1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "d1", m_ColGsSectData.ElementAt(i).fD1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "f1", m_ColGsSectData.ElementAt(i).fF1.ToString(), "PrivoNiaSect.ini");
                OS.SysGSWritePrivateProfileString(m_ColFamilySymbolsList.ElementAt(i).Family.Name + m_ColFamilySymbolsList.ElementAt(i).Name, "t1", m_ColGsSectData.ElementAt(i).fT1.ToString(), "PrivoNiaSect.ini");
            }

            #endregion
            return true;
        }
        #endregion
    }


}
