/*
 * Copies public field values of an object to and from one section of an ini file through the OS
 * profile-string wrappers. The caller supplies the fields and the key for each field name, and
 * SimpleFields lists primitive fields, string fields and arrays of them. Values are stored as
 * text: booleans as YES/NO, numbers in the invariant culture, arrays as comma-joined items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using CyriLin;

namespace PrivoNia
{
    /// <summary>
    /// 对象的公有字段与 ini 一节的键值交换：数组以逗号分隔，开关为 YES/NO
    /// </summary>
    public static class TIniFields
    {
        /// <summary>
        /// 读入各字段，未写入的键保持原值；返回 target（结构体时为修改后的副本）
        /// </summary>
        public static object Read(object target, string sSection, string sIniFile, IEnumerable<FieldInfo> fields, Func<string, string> keyOf)
        {
            StringBuilder sb = new StringBuilder(1024);
            foreach (FieldInfo fi in fields)
            {
                sb.Length = 0;
                // A zero return skips the field and keeps its value; the buffer takes at most 1023
                // characters.
                if (OS.SysGSGetPrivateProfileString(sSection, keyOf(fi.Name), null, sb, 1023, sIniFile) == 0) continue;
                try
                {
                    if (fi.FieldType.IsArray)
                    {
                        Array pOld = (Array)fi.GetValue(target);
                        if (pOld == null) continue;
                        string[] sItems = sb.ToString().Split(',');
                        // Items go into the existing array in place and only up to its length, so
                        // extra items are ignored and missing ones keep their old values; a null
                        // array is skipped.
                        for (int i = 0; i < sItems.Length && i < pOld.Length; i++)
                            pOld.SetValue(ParseValue(sItems[i], fi.FieldType.GetElementType()), i);
                    }
                    else fi.SetValue(target, ParseValue(sb.ToString(), fi.FieldType));
                }
                catch (FormatException) { }
                catch (OverflowException) { }
            }
            // A boxed struct target is changed through the box, so callers must use the returned
            // object.
            return target;
        }

        public static void Write(object target, string sSection, string sIniFile, IEnumerable<FieldInfo> fields, Func<string, string> keyOf)
        {
            foreach (FieldInfo fi in fields)
            {
                object value = fi.GetValue(target);
                string sValue = value is Array ? string.Join(",", ((Array)value).Cast<object>().Select(FormatValue)) : FormatValue(value);
                OS.SysGSWritePrivateProfileString(sSection, keyOf(fi.Name), sValue, sIniFile);
            }
        }

        /// <summary>
        /// 数值、字符串及其数组字段
        /// </summary>
        public static IEnumerable<FieldInfo> SimpleFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(fi =>
            {
                Type t = fi.FieldType.IsArray ? fi.FieldType.GetElementType() : fi.FieldType;
                return t.IsPrimitive || t == typeof(string);
            });
        }

        private static object ParseValue(string s, Type t)
        {
            s = s.Trim();
            if (t == typeof(string)) return s;
            // Any text other than YES (in any case) or "1" reads as false.
            if (t == typeof(bool)) return string.Compare(s, "YES", true) == 0 || s == "1";
            // The invariant culture means "1.5" always parses with a dot as the decimal separator.
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        private static string FormatValue(object value)
        {
            if (value == null) return "";
            if (value is bool) return (bool)value ? "YES" : "NO";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
