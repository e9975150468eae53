/*
 * Builds a rebar label string from the shared PlusTwoRow values, covering two rows of bars plus an
 * optional third group. When diameter1 equals diameter2, and the third group either has no bars or
 * shares that diameter, the label starts with one total count, the steel mark and the diameter,
 * followed by an upper/lower split of the counts. Otherwise each group is written with its own
 * count, mark and diameter, in the order group 2, group 1, then group 3. A parenthesised figure
 * with a leading minus is added to a side or group only when the m_chNum values that feed it are
 * positive. All values are read from BelneZaGlobal at call time, so they must be filled in before
 * the method is called.
 */
using BelneZaGlobal = PrivoNia.TGsGlobal;
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using PrivoNia;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Writes the bottom-bar label for the two-row layout plus an optional third group into
        /// sss, reading every count, diameter and type from
        /// BelneZaGlobal.WStates.Parameter.PlusTwoRow. Any earlier content of sss is discarded. A
        /// merged label is tried first, and the separate-group label below is built only when no
        /// merged form was produced. Every group uses the steel mark from type1.
        /// </summary>
        public void GetBottomPlusTwoRowStr(ref string sss)
        { 
            // The empty-string check further down decides whether the separate-group form is
            // built. It relies on this reset, because a caller's leftover text would otherwise
            // skip both forms and be returned unchanged.
            sss = ""; 
            
            // The merged form needs rows 1 and 2 to share a diameter. When they differ, nothing is
            // written in this block and the label falls through to the separate-group form.
            if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1 == BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2)
            {
                // The third group joins the merge when number3 is zero or diameter3 matches
                // diameter1. With number3 zero, diameter3 is never printed in the merged form, so
                // its value does not matter there.
                if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3 == 0 || BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1 == BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3) 
                {
                    // n is the combined count of all groups. The inner cast narrows number2 +
                    // number1 to short before number3 is added, and the total is narrowed again,
                    // so a sum beyond the short range wraps unless the project compiles with
                    // checked arithmetic. Example: number1 = 4, number2 = 2, number3 = 3 gives n =
                    // 9.
                    short n = (short)((short)(BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2 + BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1) + BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3); 
                     
                    // With a third group present, number2 goes above the slash and number1 +
                    // number3 below it. The upper side gets (-m_chNum2) when m_chNum2 > 0. The
                    // lower side gets (-(m_chNum1 + m_chNum3)) when m_chNum1 or m_chNum3 is
                    // positive. The eight branches below cover all combinations of these three
                    // tests, and the first match wins.
                    if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3 > 0)
                    {
                        // This all-positive test must stay first, because if it were moved below
                        // the m_chNum1/m_chNum3 pair test, that pair branch would catch it and
                        // drop the upper figure. Example: number1 = 4, number2 = 2, number3 = 3,
                        // all diameters 20, m_chNum1 = 1, m_chNum2 = 1, m_chNum3 = 2 gives
                        // "9{mark}20 2(-1)/7(-3)", where {mark} is what GetSteelNo returns for
                        // type1.
                        if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                        {
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                        {
                            // m_chNum1 is at most zero here, yet it is still added to m_chNum3 in
                            // the lower figure. The text layout is the same as in the all-positive
                            // case, so with m_chNum1 = 0 the lower figure is just m_chNum3.
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                        {
                            // Only the lower side gets a figure because m_chNum2 is not positive.
                            // This format has one placeholder fewer than the two-suffix form, so
                            // index 4 is the lower total and index 5 the m_chNum1 + m_chNum3 sum.
                            sss = String.Format("{0}{1}{2} {3}/{4}(-{5})",
                                n,  
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                        {
                            // Reached with m_chNum3 at most zero, so the lower figure is still the
                            // sum and equals m_chNum1 when m_chNum3 is zero. Example: number1 = 4,
                            // number2 = 2, number3 = 3, m_chNum1 = 2, m_chNum2 = 1, m_chNum3 = 0
                            // gives "9{mark}20 2(-1)/7(-2)".
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                        {
                            // Only the upper side is marked, since neither m_chNum1 nor m_chNum3
                            // is positive and the lower total stands bare. Example: number1 = 4,
                            // number2 = 2, number3 = 3, m_chNum2 = 1 gives "9{mark}20 2(-1)/7".
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}", 
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                        {
                            // Only m_chNum3 is positive, but the lower figure is still written as
                            // the sum with m_chNum1, which is at most zero here.
                            sss = String.Format("{0}{1}{2} {3}/{4}(-{5})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0)
                        {
                            // Produces the same text as the m_chNum3-only branch above. The two
                            // branches differ only in which test led here, and both print the sum.
                            sss = String.Format("{0}{1}{2} {3}/{4}(-{5})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else
                        {
                            // No positive m_chNum value, so the plain form is written: total,
                            // mark, diameter, then upper and lower counts. Example: number1 = 4,
                            // number2 = 2, number3 = 3 at diameter 20 gives "9{mark}20 2/7".
                            sss = String.Format("{0}{1}{2} {3}/{4}",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3));
                        }
                    }
                    else
                    {
                        // number3 is not positive on this side, and m_chNum3 is never tested. The
                        // lower figure appears only when m_chNum1 > 0. number3 and m_chNum3 are
                        // still added into the lower count and figure, which leaves them unchanged
                        // when both are zero.
                        if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                        {
                            // Example with no third group: number1 = 4, number2 = 2, number3 = 0,
                            // diameter 20, m_chNum1 = 1, m_chNum2 = 1, m_chNum3 = 0 gives n = 6
                            // and "6{mark}20 2(-1)/4(-1)".
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                        {
                            // Upper figure only, and the lower side is number1 + number3 with no
                            // parentheses. Example: number1 = 4, number2 = 2, m_chNum2 = 1 gives
                            // "6{mark}20 2(-1)/4".
                            sss = String.Format("{0}{1}{2} {3}(-{4})/{5}",  
                                n,
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3));
                        }
                        else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0)
                        {
                            // Lower figure only. It prints m_chNum1 + m_chNum3, so a nonzero
                            // m_chNum3 still changes the number shown even though it was not part
                            // of the test.
                            sss = String.Format("{0}{1}{2} {3}/{4}(-{5})", 
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3),
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3));
                        }
                        else
                        {
                            // Plain two-row form with no figures. Example: number1 = 4, number2 =
                            // 2, number3 = 0 at diameter 20 gives "6{mark}20 2/4".
                            sss = String.Format("{0}{1}{2} {3}/{4}",
                                n, 
                                BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                                BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                                (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1+BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3));
                        }
                    }
                }
            }
                
            // Every merged branch writes at least the count n, so sss can be empty here only when
            // the merged condition failed. That happens when diameter1 differs from diameter2, or
            // when a nonzero number3 comes with a diameter3 unlike diameter1.
            if (sss == "")
            {
                // The separate form writes group 2, then group 1 after a slash, then group 3 after
                // a plus, each as count, mark and its own diameter. Group K gets (-m_chNumK) only
                // when m_chNumK > 0. Unlike the merged form, figures are never summed here.
                if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3 > 0)
                {
                    // As in the merged block, the all-positive test must come before the pair
                    // tests, or a pair branch would catch it and drop one figure. Example: number2
                    // = 2, diameter2 = 25, number1 = 4, diameter1 = 20, number3 = 2, diameter3 =
                    // 16, all m_chNum = 1 gives "2{mark}25(-1)/4{mark}20(-1)+2{mark}16(-1)".
                    if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                    {
                        // The arguments follow the printed order 2, 1, 3. Reordering them changes
                        // which group sits above the slash. Placeholders run to index 11, so the
                        // argument list must hold twelve values or String.Format throws
                        // FormatException.
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}(-{7})+{8}{9}{10}(-{11})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                    {
                        // Group 1 prints bare because m_chNum1 is not positive. The format drops
                        // one placeholder, so m_chNum3 becomes argument 10.
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}+{7}{8}{9}(-{10})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                    {
                        // Group 2 prints bare while groups 1 and 3 carry figures. Example: the
                        // values above with m_chNum2 = 0 give
                        // "2{mark}25/4{mark}20(-1)+2{mark}16(-1)".
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}(-{6})+{7}{8}{9}(-{10})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                    {
                        // Group 3 prints without a figure since m_chNum3 is not positive, so
                        // diameter3 is the last argument, at index 10.
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}(-{7})+{8}{9}{10}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                    {
                        // Only group 2 is marked. Example: the values above with only m_chNum2 = 1
                        // give "2{mark}25(-1)/4{mark}20+2{mark}16".
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}+{7}{8}{9}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3 > 0)
                    {
                        // Only group 3 is marked, and m_chNum3 is the last argument, at index 9.
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}+{6}{7}{8}(-{9})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum3);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0)
                    {
                        // Only group 1 is marked, with m_chNum1 at index 6, between the diameter
                        // of group 1 and the count of group 3.
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}(-{6})+{7}{8}{9}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3);
                    }
                    else
                    {
                        // No figure is positive, so three bare groups are written. Example: the
                        // values above give "2{mark}25/4{mark}20+2{mark}16".
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}+{6}{7}{8}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number3,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter3);
                    }
                }
                else
                {
                    // Two-group separate form, used when number3 is not positive. number3,
                    // diameter3 and m_chNum3 play no part in these four branches, and each of the
                    // two groups gets its own figure only when that figure is positive.
                    if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0 && BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                    {
                        // Example: number2 = 2, diameter2 = 25, m_chNum2 = 1, number1 = 4,
                        // diameter1 = 20, m_chNum1 = 2 gives "2{mark}25(-1)/4{mark}20(-2)".
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}(-{7})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2 > 0)
                    {
                        // Upper group marked and lower group bare. Example: the values above with
                        // m_chNum1 = 0 give "2{mark}25(-1)/4{mark}20".
                        sss = String.Format("{0}{1}{2}(-{3})/{4}{5}{6}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1);
                    }
                    else if (BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1 > 0)
                    {
                        // Lower group marked, with m_chNum1 at index 6, and the upper group bare,
                        // e.g. "2{mark}25/4{mark}20(-2)".
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}(-{6})",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.m_chNum1);
                    }
                    else
                    {
                        // Neither figure is positive, so the plain form is written, e.g.
                        // "2{mark}25/4{mark}20" for the example values.
                        sss = String.Format("{0}{1}{2}/{3}{4}{5}",
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number2,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter2,
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.number1,
                            BelneZaGlobal.WStates.GraphGroup.GetSteelNo(BelneZaGlobal.WStates.Parameter.PlusTwoRow.type1),
                            BelneZaGlobal.WStates.Parameter.PlusTwoRow.diameter1);
                    }
                }
            }  
        }
    }
}
