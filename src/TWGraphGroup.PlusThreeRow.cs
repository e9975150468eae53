/*
 * Builds the bottom-bar label text for the three-row-plus-one-group parameter set. It chooses the
 * merged form when every used diameter matches and the per-group form otherwise.
 */
using System;

namespace PrivoNia
{
    public partial class TWGraphGroup
    {
        /// <summary>
        /// 三排加一组底筋(Parameter.PlusThreeRow)的标注字串, 格式同GetBottomPlusTwoRowStr: 自上排到下排用"/"分隔,
        /// 第4组并入第1排(分组时用"+"); 各排不伸入支座的根数写成"(-k)"。直径都相同时合并成"总根数+钢筋符号+直径 各排根数"。
        /// </summary>
        public void GetBottomPlusThreeRowStr(ref string sss)
        {
            TPlusThreeRow p = TGsGlobal.WStates.Parameter.PlusThreeRow;
            string sMark = GetSteelNo(p.type1);
            // cut appends the count not anchored into the support; for example, cut(4, 2) gives
            // "4(-2)" and cut(4, 0) gives "4".
            Func<int, int, string> cut = (num, k) => k > 0 ? num + "(-" + k + ")" : num.ToString();
            // The fourth group's diameter only matters when it has bars.
            if (p.diameter1 == p.diameter2 && p.diameter1 == p.diameter3 && (p.number4 == 0 || p.diameter1 == p.diameter4))
            {
                int n = p.number1 + p.number2 + p.number3 + p.number4;
                // For example, numbers 2, 3, 4 and 1, all diameter 25 and no cuts, give n = 10 and
                // rows 4/3/3, since group 4 adds to row 1.
                sss = string.Format("{0}{1}{2} {3}/{4}/{5}", n, sMark, p.diameter1, cut(p.number3, p.m_chNum3),
                    cut(p.number2, p.m_chNum2), cut(p.number1 + p.number4, p.m_chNum1 + p.m_chNum4));
                return;
            }
            // grp writes one group as count, mark, diameter and an optional cut.
            Func<int, sbyte, int, string> grp = (num, d, k) => num + sMark + d + (k > 0 ? "(-" + k + ")" : "");
            sss = grp(p.number3, p.diameter3, p.m_chNum3) + "/" + grp(p.number2, p.diameter2, p.m_chNum2) + "/" + grp(p.number1, p.diameter1, p.m_chNum1);
            if (p.number4 > 0)
                sss += "+" + grp(p.number4, p.diameter4, p.m_chNum4);
        }
    }
}
