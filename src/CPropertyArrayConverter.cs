/*
 * Lets a property grid show a group whose value is a CProperty array. When expanded, the group
 * shows one CCustomPropertyDescriptor per non-null element. When collapsed, it shows the element
 * values as one comma-separated string. Any other value or target type is handled by the base
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PrivoNia
{
    /// <summary>
    /// 值为 CProperty[] 的组属性: 展开为各子属性, 折叠时显示各子属性值(逗号分隔)
    /// </summary>
    public class CPropertyArrayConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            CProperty[] props = value as CProperty[];
            if (props == null) return base.GetProperties(context, value, attributes);
            PropertyDescriptorCollection descs = new PropertyDescriptorCollection(null);
            for (int i = 0; i < props.Length; i++)
            {
                // The element is copied to a local because the descriptor's constructor takes it
                // by ref. Null elements get no row.
                CProperty prop = props[i];
                if (prop != null) descs.Add(new CCustomPropertyDescriptor(ref prop, attributes));
            }
            return descs;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            CProperty[] props = value as CProperty[];
            if (props == null || destinationType != typeof(string)) return base.ConvertTo(context, culture, value, destinationType);
            string[] sValues = new string[props.Length];
            // A null element adds an empty field, so values 400, null and 500 show as "400,,500".
            for (int i = 0; i < props.Length; i++) sValues[i] = props[i] == null ? "" : Convert.ToString(props[i].Value);
            return string.Join(",", sValues);
        }
    }
}
