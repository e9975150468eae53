/*
 * Lets a property grid show and edit one CProperty as a row. Every display attribute, the editor,
 * the converter and the value are read from the wrapped CProperty, and edits are written back to
 * it. The component argument the grid passes is never used, so one descriptor always stands for
 * the same property object.
 */
using System;
using System.ComponentModel;

namespace PrivoNia
{
    /// <summary>
    /// 属性表中一行: 名称、说明、分类、只读、转换器和编辑器都取自 CProperty
    /// </summary>
    public class CCustomPropertyDescriptor : PropertyDescriptor
    {
        private CProperty m_pProperty;

        public CCustomPropertyDescriptor(ref CProperty prop, Attribute[] attrs)
            : base(prop.Name, attrs)
        {
            // Keeps a reference to the caller's CProperty, so grid edits change that object. The
            // ref parameter is only read.
            m_pProperty = prop;
        }

        public override string DisplayName { get { return m_pProperty.DisplayName; } }
        public override string Description { get { return m_pProperty.Description; } }
        public override string Category { get { return m_pProperty.Category; } }
        public override bool IsReadOnly { get { return m_pProperty.ReadOnly; } }
        public override bool IsBrowsable { get { return m_pProperty.Visible; } }
        /// <summary>
        /// Falls back to the base converter when the CProperty supplies none; the editor at
        /// GetEditor falls back to the base editor the same way.
        /// </summary>
        public override TypeConverter Converter { get { return m_pProperty.Converter ?? base.Converter; } }
        public override Type ComponentType { get { return typeof(CPropertyManager); } }
        /// <summary>
        /// The type follows the runtime type of the current value, and a null value is shown as a
        /// string property.
        /// </summary>
        public override Type PropertyType { get { return m_pProperty.Value != null ? m_pProperty.Value.GetType() : typeof(string); } }

        public override object GetEditor(Type editorBaseType)
        {
            return m_pProperty.Editor ?? base.GetEditor(editorBaseType);
        }

        /// <summary>
        /// Values cannot be reset, and none is ever marked for serialization.
        /// </summary>
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
        public override object GetValue(object component) { return m_pProperty.Value; }

        public override void SetValue(object component, object value)
        {
            m_pProperty.Value = value;
        }
    }
}
