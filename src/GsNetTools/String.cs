/*
 * Text helpers built on invariant-culture number handling. They trim trailing decimal zeros,
 * convert Chinese numerals both ways, bump a trailing number, split text into words or typed
 * values, and join arrays. Joining includes a run-length "count*value" form and its expansion. The
 * typed readers go through Tokens, which splits on the whole separator string and keeps empty
 * pieces, and through ToValue, which parses with GsMaths.StringToDouble.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GsNetTools
{
    /// <summary>
    /// 字符串工具（也以CyriLin.String之名调用）。数值按不变区域读写，分隔串sSep整体作分隔符。
    /// </summary>
    public class String
    {
        protected String() { }

        private const string k_sCHNDigits = "零一二三四五六七八九";
        private const string k_sCHNUnits = "十百千";

        private static T ToValue<T>(string sValue)
        {
            double dValue = GsMaths.StringToDouble(sValue);
            // Integer targets are truncated first because Convert.ChangeType rounds, so "7.9" read
            // as int gives 7, not 8. Every T other than double and float is truncated, decimal
            // included.
            if (typeof(T) != typeof(double) && typeof(T) != typeof(float))
                dValue = Math.Truncate(dValue);
            return (T)Convert.ChangeType(dValue, typeof(T), CultureInfo.InvariantCulture);
        }
        private static string[] Tokens(string sText, string sSep)
        {
            return (sText ?? "").Split(new string[] { sSep }, StringSplitOptions.None);
        }

        /// <summary>按格式输出后去掉小数尾部的0，如("{0:F3}", 2.5)得"2.5"</summary>
        public static string FormatADoubleNoTailZero(string sFormat, double dValue)
        {
            return TrimEndDecimal0(string.Format(CultureInfo.InvariantCulture, sFormat, dValue));
        }
        /// <summary>去掉小数尾部的0及多余的小数点："12.500"得"12.5"，"12.0"得"12"；无小数点或带指数时不变</summary>
        public static string TrimEndDecimal0(string sValue)
        {
            // Without a decimal point the zeros belong to the integer, so "100" must stay "100".
            // With an exponent the zeros belong to the exponent.
            if (sValue == null || sValue.IndexOf('.') < 0 || sValue.IndexOfAny(new char[] { 'E', 'e' }) >= 0)
                return sValue;
            return sValue.TrimEnd('0').TrimEnd('.');
        }
        public static string DoubleListToAStringNoTailZero(List<double> dValues, string sFormat, string sSep)
        {
            List<string> sValues = new List<string>();
            foreach (double dValue in dValues)
                sValues.Add(FormatADoubleNoTailZero(sFormat, dValue));
            return string.Join(sSep, sValues);
        }

        /// <summary>去掉首尾空白后是否为一个实数</summary>
        public static bool IsRealNumber(string sValue)
        {
            double dValue;
            return double.TryParse((sValue ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue);
        }
        public static bool IsNumeric(char ch) { return ch >= '0' && ch <= '9'; }
        /// <summary>中文数字字符：零至九、两、十百千万</summary>
        public static bool IsCHNNumber(char ch) { return (k_sCHNDigits + "两" + k_sCHNUnits + "万").IndexOf(ch) >= 0; }

        /// <summary>中文数字，如12得"十二"，105得"一百零五"</summary>
        public static string GetCHNNumberString(int nValue)
        {
            if (nValue < 0)
                return "负" + GetCHNNumberString(-nValue);
            if (nValue >= 10000)
            {
                int nRest = nValue % 10000;
                // A rest below 1000 needs a 零, and a rest of 10 to 19 needs the 一 that the inner
                // call leaves out, so 10012 gives 一万零一十二.
                return GetCHNNumberString(nValue / 10000) + "万" + (nRest == 0 ? "" : (nRest < 1000 ? "零" : "") + (nRest >= 10 && nRest < 20 ? "一" : "") + GetCHNNumberString(nRest));
            }
            if (nValue < 10)
                return k_sCHNDigits[nValue].ToString();
            StringBuilder sb = new StringBuilder();
            bool bZero = false;
            // Walks thousands, hundreds, tens and ones, with i indexing 十百千 from the tens up and
            // going negative for the ones. A zero digit sets bZero only once something is written,
            // so leading and trailing zeros never appear: 105 gives 一百零五 and 1000 gives 一千.
            for (int nUnit = 1000, i = 2; nUnit >= 1; nUnit /= 10, i--)
            {
                int nDigit = nValue / nUnit % 10;
                if (nDigit == 0)
                {
                    bZero = sb.Length > 0;
                    continue;
                }
                if (bZero)
                    sb.Append('零');
                bZero = false;
                // A leading one in the tens is dropped, so 12 gives 十二, while 112 keeps it as
                // 一百一十二.
                if (!(nDigit == 1 && nUnit == 10 && sb.Length == 0))
                    sb.Append(k_sCHNDigits[nDigit]);
                if (i >= 0)
                    sb.Append(k_sCHNUnits[i]);
            }
            return sb.ToString();
        }
        /// <summary>GetCHNNumberString的逆运算，如"十二"得12；非中文数字字符不计</summary>
        public static int ConvertCHNNumberToNumber(string sValue)
        {
            int nTotal = 0, nSection = 0, nDigit = 0;
            foreach (char ch in sValue ?? "")
            {
                int iDigit = ch == '两' ? 2 : k_sCHNDigits.IndexOf(ch), iUnit = k_sCHNUnits.IndexOf(ch);
                if (iDigit >= 0)
                    nDigit = iDigit;
                else if (iUnit >= 0)
                {
                    // A unit with no digit before it counts as one. In "十二", 十 adds 10 and 二 then
                    // sets the digit, giving 12.
                    nSection += (nDigit == 0 ? 1 : nDigit) * (int)Math.Pow(10, iUnit + 1);
                    nDigit = 0;
                }
                else if (ch == '万')
                {
                    // 万 scales the section and the pending digit so far, so "两万" gives 20000.
                    nTotal += (nSection + nDigit) * 10000;
                    nSection = nDigit = 0;
                }
            }
            return nTotal + nSection + nDigit;
        }

        /// <summary>末尾数字加1："跨号0"得"跨号1"，"A9"得"A10"；末尾无数字时补"1"</summary>
        public static string IncStringNumber(string sValue)
        {
            string s = sValue ?? "";
            int i = s.Length;
            while (i > 0 && IsNumeric(s[i - 1]))
                i--;
            if (i == s.Length)
                return s + "1";
            // The digits are read as decimal, so leading zeros go: "A007" gives "A8".
            return s.Substring(0, i) + (decimal.Parse(s.Substring(i), CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>去掉首尾空白后按sSep分开，清空后写入sWords；空文本不得任何项</summary>
        public static void Split(string sText, ref List<string> sWords, string sSep)
        {
            sWords.Clear();
            string s = (sText ?? "").Trim();
            // Trimming applies only to the whole text, so " a, b " split on "," gives "a" and "
            // b". The length check keeps empty text from yielding one empty word.
            if (s.Length > 0)
                sWords.AddRange(Tokens(s, sSep));
        }

        /// <summary>清空后写入按sSep分开的各数值，空项跳过</summary>
        public static void ParseDatas<T>(string sText, ref List<T> values, string sSep)
        {
            values.Clear();
            foreach (string sToken in Tokens(sText, sSep))
            {
                // Blank tokens are skipped, but other unparseable tokens become 0, so "1,,2.5,x"
                // read as double gives 1, 2.5 and 0.
                if (sToken.Trim().Length > 0)
                    values.Add(ToValue<T>(sToken));
            }
        }

        /// <summary>
        /// 按sSep分开的各数值依次写入values，最多写满values（为null时按项数新建）；返回写入个数，空项跳过
        /// </summary>
        public static int StringToArray<T>(string sText, ref T[] values, string sSep)
        {
            List<T> items = new List<T>();
            ParseDatas(sText, ref items, sSep);
            if (values == null)
                values = new T[items.Count];
            // Items beyond the array's length are dropped, and unfilled slots keep their values.
            int n = Math.Min(items.Count, values.Length);
            items.CopyTo(0, values, 0, n);
            return n;
        }

        /// <summary>前nCount个数以sSep连接</summary>
        public static string ArrayToString<T>(int nCount, T[] values, string sSep)
        {
            List<string> sValues = new List<string>();
            // An nCount larger than the array is limited to the array's length.
            for (int i = 0; i < nCount && i < values.Length; i++)
                sValues.Add(Convert.ToString(values[i], CultureInfo.InvariantCulture));
            return string.Join(sSep, sValues);
        }
        /// <summary>各数按sFormat（如"{0:F3}"）输出后以sSep连接</summary>
        public static string ArrayToString<T>(List<T> values, string sFormat, string sSep)
        {
            List<string> sValues = new List<string>();
            foreach (T value in values)
                sValues.Add(string.Format(CultureInfo.InvariantCulture, sFormat, value));
            return string.Join(sSep, sValues);
        }

        /// <summary>
        /// 前nCount个数的简写串：相邻相等（差不超过dTolerance）的数写成"个数*数值"，如{2.5,2.5,2.5,1}得"3*2.5,1"
        /// </summary>
        public static string FloatArrayToSimplyString(int nCount, float[] fValues, double dTolerance, string sSep)
        {
            List<string> sItems = new List<string>();
            int n = Math.Min(nCount, fValues.Length);
            for (int i = 0; i < n; )
            {
                int j = i + 1;
                // Each run is compared with its first value, not with the neighbour. With
                // tolerance 0.1, {1, 1.08, 1.16} gives "2*1,1.16", and each run is written with
                // its first value.
                while (j < n && Math.Abs(fValues[j] - fValues[i]) <= dTolerance)
                    j++;
                string sValue = fValues[i].ToString(CultureInfo.InvariantCulture);
                sItems.Add(j - i > 1 ? (j - i).ToString() + "*" + sValue : sValue);
                i = j;
            }
            return string.Join(sSep, sItems);
        }
        /// <summary>
        /// 展开FloatArrayToSimplyString的简写串，依次写入fValues前nCount个（不超过数组长度）；未写到的保持原值
        /// </summary>
        public static void SimplyStringToFloatArray(string sText, int nCount, ref float[] fValues, string sSep)
        {
            int n = Math.Min(nCount, fValues.Length), k = 0;
            foreach (string sToken in Tokens(sText, sSep))
            {
                if (sToken.Trim().Length == 0)
                    continue;
                int p = sToken.IndexOf('*');
                // A token without * counts once, and a count that does not parse gives 0 and
                // writes nothing. "3*2.5,1" fills 2.5, 2.5, 2.5 and 1.
                int nTimes = p < 0 ? 1 : GsMaths.StringToInt(sToken.Substring(0, p));
                float fValue = GsMaths.StringToFloat(p < 0 ? sToken : sToken.Substring(p + 1));
                for (int t = 0; t < nTimes && k < n; t++)
                    fValues[k++] = fValue;
            }
        }
    }
}
