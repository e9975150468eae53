/*
 * Reads and writes INI-style key values, and splits and searches file paths. Each profile call
 * resolves the name with IniPath, loads all lines with ReadLines, finds the section's line range
 * with FindSection and matches keys with IsKeyLine. The write call edits that list of lines in
 * memory and then rewrites the whole file. No state is kept between calls, so every read sees the
 * file as it is on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CyriLin
{
    /// <summary>
    /// 文件与INI操作。INI按Windows的GetPrivateProfileString/WritePrivateProfileString规则由本类自己读写；
    /// 不带路径的INI文件名指Windows目录：环境变量WINDIR，未设时为当前目录下的Windows文件夹。
    /// </summary>
    public class OS
    {
        protected OS() { }

        private static string IniPath(string sFileName)
        {
            // A name with either separator, even a relative one such as "cfg\a.ini", is used as it
            // is; only a bare name goes into the Windows folder.
            if (sFileName.IndexOf('\\') >= 0 || sFileName.IndexOf('/') >= 0)
                return sFileName;
            return Path.Combine(Environment.GetEnvironmentVariable("WINDIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "Windows"), sFileName);
        }
        private static List<string> ReadLines(string sPath)
        {
            // A missing file reads as no lines, so a read falls back to the default and a write
            // creates the file.
            return File.Exists(sPath) ? new List<string>(File.ReadAllLines(sPath, Encoding.Default)) : new List<string>();
        }
        private static string SectionName(string sLine)
        {
            string s = sLine.Trim();
            // Only a trimmed line wrapped in brackets counts as a header: "[ Main ]" yields
            // "Main", and any other line yields null.
            return s.StartsWith("[") && s.EndsWith("]") ? s.Substring(1, s.Length - 2).Trim() : null;
        }
        /// <summary>找节sSection（不分大小写）的首行号及结束行号（不含），没有时iStart为-1</summary>
        private static void FindSection(List<string> sLines, string sSection, out int iStart, out int iEnd)
        {
            iStart = -1;
            iEnd = sLines.Count;
            for (int i = 0; i < sLines.Count; i++)
            {
                string sName = SectionName(sLines[i]);
                if (sName == null)
                    continue;
                // Once the section is found, the next header of any name ends it; if none follows,
                // iEnd stays at the line count. Only the first matching header is used, so a
                // repeated section later in the file is not seen.
                if (iStart >= 0)
                {
                    iEnd = i;
                    return;
                }
                if (string.Equals(sName, sSection, StringComparison.OrdinalIgnoreCase))
                    iStart = i;
            }
        }
        private static bool IsKeyLine(string sLine, string sKey)
        {
            int p = sLine.IndexOf('=');
            // p > 0 rejects lines with no '=' or with '=' first, and the left side is trimmed, so
            // "Key = 5" matches "key".
            return p > 0 && string.Equals(sLine.Substring(0, p).Trim(), sKey, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 读sSection节sKey键的值（去首尾空白及成对引号）到sbReturn，最多nSize-1个字符；没有该键时取sDefault。
        /// 返回拷贝的字符数。
        /// </summary>
        public static long SysGSGetPrivateProfileString(string sSection, string sKey, string sDefault, StringBuilder sbReturn, int nSize, string sFileName)
        {
            string sValue = (sDefault ?? "").Trim();
            List<string> sLines = ReadLines(IniPath(sFileName));
            int iStart, iEnd;
            FindSection(sLines, sSection, out iStart, out iEnd);
            // When the section is absent, the iStart >= 0 test stops the loop at once and the
            // trimmed default is kept.
            for (int i = iStart + 1; iStart >= 0 && i < iEnd; i++)
            {
                if (IsKeyLine(sLines[i], sKey))
                {
                    sValue = sLines[i].Substring(sLines[i].IndexOf('=') + 1).Trim();
                    // Only a matching pair of quotes is stripped: "'abc'" becomes abc, but "'abc"
                    // is kept whole.
                    if (sValue.Length >= 2 && (sValue[0] == '"' || sValue[0] == '\'') && sValue[sValue.Length - 1] == sValue[0])
                        sValue = sValue.Substring(1, sValue.Length - 2);
                    break;
                }
            }
            // The value is cut to nSize-1 characters: with nSize 4, "abcdef" becomes "abc" and 3
            // is returned. An nSize of 0 or 1 gives an empty result.
            if (sValue.Length > nSize - 1)
                sValue = sValue.Substring(0, Math.Max(0, nSize - 1));
            sbReturn.Clear();
            sbReturn.Append(sValue);
            return sValue.Length;
        }

        /// <summary>
        /// 写sSection节sKey=sValue，没有节或键时添加；sValue为null删去该键，sKey为null删去整节
        /// </summary>
        public static bool SysGSWritePrivateProfileString(string sSection, string sKey, string sValue, string sFileName)
        {
            string sPath = IniPath(sFileName);
            List<string> sLines = ReadLines(sPath);
            int iStart, iEnd;
            FindSection(sLines, sSection, out iStart, out iEnd);
            // A null key removes the section header and every line up to the next header. If the
            // section is absent, the lines stay as they are, but the file is still rewritten.
            if (sKey == null)
            {
                if (iStart >= 0)
                    sLines.RemoveRange(iStart, iEnd - iStart);
            }
            else
            {
                if (iStart < 0)
                {
                    // Deleting a key from a missing section needs no change, so the method returns
                    // before the file is touched.
                    if (sValue == null)
                        return true;
                    sLines.Add("[" + sSection + "]");
                    iStart = sLines.Count - 1;
                    iEnd = sLines.Count;
                }
                // Only the lines between the header and iEnd are searched, so the same key in
                // another section is left alone.
                int iKey = sLines.FindIndex(iStart + 1, iEnd - iStart - 1, s => IsKeyLine(s, sKey));
                if (sValue == null)
                {
                    if (iKey >= 0)
                        sLines.RemoveAt(iKey);
                }
                else if (iKey >= 0)
                    sLines[iKey] = sKey + "=" + sValue;
                else
                {
                    // The insert point moves back over blank lines at the section's end. The new
                    // key then sits right after the last entry, and the blank line before the next
                    // header is kept.
                    while (iEnd > iStart + 1 && sLines[iEnd - 1].Trim().Length == 0)
                        iEnd--;
                    sLines.Insert(iEnd, sKey + "=" + sValue);
                }
            }
            // A bare name in the current directory gives an empty folder, so no folder is created
            // for it.
            string sDir = Path.GetDirectoryName(sPath);
            if (sDir.Length > 0)
                Directory.CreateDirectory(sDir);
            File.WriteAllLines(sPath, sLines, Encoding.Default);
            return true;
        }

        /// <summary>路径中最后一个\或/之前的部分（文件夹），没有分隔符时为空串</summary>
        public static string GetDirectoryOfFilePath(string sFilePath)
        {
            int p = sFilePath.LastIndexOfAny(new char[] { '\\', '/' });
            // For "C:\a\b.txt" this gives "C:\a"; a path with a trailing separator gives the path
            // without that separator.
            return p < 0 ? "" : sFilePath.Substring(0, p);
        }
        /// <summary>路径中最后一个\或/之后的部分（文件名）</summary>
        public static string GetShortPathOfFilePath(string sFilePath)
        {
            // With no separator, LastIndexOfAny returns -1, so the whole string is returned.
            return sFilePath.Substring(sFilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// 在sFolder中找符合sPattern（可含*?）的文件加入sFiles：bOnlyName为真时只加文件名，否则加全路径；bSubFolders为真时也找各级子文件夹。
        /// 文件夹不存在时不加任何项。
        /// </summary>
        public static void SearchFiles(string sFolder, string sPattern, ref List<string> sFiles, bool bOnlyName, bool bSubFolders)
        {
            // A null, empty or missing folder adds nothing instead of throwing.
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
                return;
            // Results are appended to what sFiles already holds. With bOnlyName, same-named files
            // in different subfolders appear more than once.
            foreach (string sFile in Directory.GetFiles(sFolder, sPattern, bSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                sFiles.Add(bOnlyName ? Path.GetFileName(sFile) : sFile);
        }
    }
}
