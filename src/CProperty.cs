/*
 * Models entries for a property grid and converts between the text shown in the grid and a real
 * value held on another object. CProperty holds a value, display metadata and a parent, and walks
 * up its parents to a CPropertyManager to raise change events. CStringProperty keeps no value of
 * its own: its getter reads a named property of an owner object by reflection and passes it
 * through a PropertyValueConvertAndChecker to get text, and its setter runs the checker the other
 * way and writes the result back. The checkers map listed values to fixed texts, apply an optional
 * UnitConvertFunction and enforce numeric bounds.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// Base entry: a name, a value, display metadata and a parent. The parent is either a
    /// CPropertyManager or another CProperty, and only RaisePropertyChangedEvent reads it, to find
    /// where to send change notifications.
    /// </summary>
    public class CProperty
    {
        protected object m_value = null;
        protected bool m_bReadonly = false;
        /// <summary>
        /// Sort key for this entry's category; CPropertyManager.GetOrderCategory orders category
        /// names by it, lowest first.
        /// </summary>
        protected int m_orderOfCategory = 0;

        protected string m_name = "";
        protected bool m_bVisible = true;
        protected string m_category = "";
        protected string m_displayname = "";
        protected string m_description = "";

        /// <summary>
        /// GetPropertyInfo takes the first drop-down item from this converter as the default value
        /// when it is a CDropDownListConverter.
        /// </summary>
        protected TypeConverter m_converter = null;
        /// <summary>
        /// Held as object although the full constructor takes a TypeConverter; the Editor property
        /// is virtual so subclasses may return something else.
        /// </summary>
        protected object m_editor = null;

        protected object m_parent = null;

        /// <summary>
        /// Leaves every other field at its initializer: writable, visible, empty category and
        /// texts, order 0, no converter or editor.
        /// </summary>
        public CProperty(object parent, String sName, Object sValue)
        {
            m_parent = parent;
            m_name = sName;
            m_value = sValue;
        }

        public CProperty(object parent, String sName, Object sValue, Boolean sReadonly, Boolean sVisible)
        {
            m_parent = parent;
            m_name = sName;
            m_value = sValue;
            m_bReadonly = sReadonly;
            m_bVisible = sVisible;
        }

        /// <summary>
        /// Only constructor that sets category, order, texts, converter and editor; CStringProperty
        /// always chains to this one with an empty string as the value.
        /// </summary>
        public CProperty(object parent, string sName, object sValue, bool bReadonly, bool bVisible, string sCategory,
            int orderOfCategory, string sDisplayname, string sDescription, TypeConverter Converter, TypeConverter Editor)
        {
            m_parent = parent;
            m_name = sName;
            m_value = sValue;
            m_bReadonly = bReadonly;
            m_bVisible = bVisible;
            m_category = sCategory;
            m_orderOfCategory = orderOfCategory;
            m_displayname = sDisplayname;
            m_description = sDescription;

            m_converter = Converter;
            m_editor = Editor;
        }

        public object GetParent()
        {
            return m_parent;
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public String DisplayName
        {
            get { return m_displayname; }
            set { m_displayname = value; }
        }

        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public TypeConverter Converter
        {
            get { return m_converter; }
            set { m_converter = value; }
        }

        public string Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        public int OrderByCategory
        {
            get { return m_orderOfCategory; }
            set { m_orderOfCategory = value; }
        }

        /// <summary>
        /// Virtual so CStringProperty can replace the stored value with text computed from its
        /// owner object; the base just stores and returns whatever was assigned, including null.
        /// </summary>
        public virtual Object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public Boolean ReadOnly
        {
            get { return m_bReadonly; }
            set { m_bReadonly = value; }
        }

        public Boolean Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public virtual object Editor
        {
            get { return m_editor; }
            set { m_editor = value; }
        }

        /// <summary>
        /// Replaces the three arrays with new parallel name, value and default arrays. When the
        /// value is a CProperty array, each child gives one row; otherwise this entry gives a
        /// single row. Names are display names, values come from each entry's Value property, so a
        /// CStringProperty child contributes its checker's display text.
        /// </summary>
        public void GetPropertyInfo(ref string[] sProperytNames, ref string[] sPropertyValues, ref string[] sProperyDefaultValues)
        {
            if (m_value is CProperty[])
            {
                CProperty[] sUIProperties = (CProperty[])m_value;
                sProperytNames = new string[sUIProperties.Length];
                sPropertyValues = new string[sUIProperties.Length];
                sProperyDefaultValues = new string[sUIProperties.Length];

                for (int i = 0; i < sUIProperties.Length; i++)
                {
                    sProperytNames[i] = sUIProperties[i].DisplayName;
                    sPropertyValues[i] = sUIProperties[i].Value.ToString();
                    if (sUIProperties[i].Converter != null && sUIProperties[i].Converter is CDropDownListConverter)
                    {
                        CDropDownListConverter _converter = sUIProperties[i].Converter as CDropDownListConverter;
                        // The first drop-down item serves as the default, e.g. a list
                        // {"Auto","Manual"} gives "Auto".
                        sProperyDefaultValues[i] = _converter.GetDropDownItem()[0];
                    }
                    else
                    {
                        // Children without a drop-down converter get an empty default string.
                        sProperyDefaultValues[i] = "";
                    }
                }
            }
            else
            {
                sProperytNames = new string[1];
                sPropertyValues = new string[1];
                sProperyDefaultValues = new string[1];

                sProperytNames[0] = DisplayName;
                sPropertyValues[0] = Value.ToString();
                // In this single-row branch the default element is written only when the converter
                // is a drop-down converter.
                if (Converter != null && Converter is CDropDownListConverter)
                {
                    CDropDownListConverter _converter = Converter as CDropDownListConverter;
                    sProperyDefaultValues[0] = _converter.GetDropDownItem()[0];
                }
            }
        }

        /// <summary>
        /// Looks for the manager at most two levels up: the parent itself, or the parent's parent
        /// when the parent is a CProperty, which covers a child inside a CProperty array. Deeper
        /// nesting, or a parent of any other type, finds no manager and no event is raised. The
        /// arguments carry this entry, not its parent.
        /// </summary>
        protected void RaisePropertyChangedEvent()
        {
            PropertyChangedEventArgs pce = new PropertyChangedEventArgs(this);
            CPropertyManager _propertyManager = null;
            if(m_parent is CPropertyManager)
            {
                _propertyManager = m_parent as CPropertyManager;
            }
            else if(m_parent is CProperty)
            {
                CProperty _property = m_parent as CProperty;
                if(_property.m_parent is CPropertyManager)
                {
                    _propertyManager = _property.m_parent as CPropertyManager;
                }
            }

            if (_propertyManager != null)
            {
                _propertyManager.RaisePropertyChangedEvent(pce);
            }
        }

        /// <summary>
        /// 特殊处理函数--当界面输入的值与真实的值存在差异时候
        /// </summary>
        /// <param name="_value"></param>
        public virtual void SetRealValue(object _value)
        {

        }
    }

    /// <summary>
    /// Entry whose shown text is derived from a property of another object. Name must equal a
    /// public property name on that owner, because GetRealValue and SetRealValue both look it up by
    /// reflection. The stored m_value stays the empty string given to the base constructor, since
    /// the overriding setter never assigns it.
    /// </summary>
    public class CStringProperty : CProperty
    {
        /// <summary>
        /// Object whose property is read and written by reflection; separate from m_parent, which
        /// only routes change events.
        /// </summary>
        object m_objectOwnedProperty = null;
        /// <summary>
        /// When null, Value reads back the stored empty string and every write is ignored.
        /// </summary>
        protected PropertyValueConvertAndChecker m_checker = null;
        ///以上全部是转换界面输入的显示名称为我自己规定的特殊格式

        protected UnitConvertFunction m_unitConvertFuncion = null;  //纯粹用于单位转换，与Checker无关

        public CStringProperty(object parent, object objectOwnedProperty, string sName, bool bReadonly, bool bVisible, string sCategory, int orderOfCategory,
            string sDisplayname, string sDescription, TypeConverter Converter, TypeConverter Editor, PropertyValueConvertAndChecker Checker,
            UnitConvertFunction unitConvertFuncion = null)
            : base(parent, sName, "", bReadonly, bVisible, sCategory, orderOfCategory, sDisplayname, sDescription, Converter, Editor)
        {
            m_objectOwnedProperty = objectOwnedProperty;
            m_checker = Checker;

            m_unitConvertFuncion = unitConvertFuncion;
        }

        /// <summary>
        /// Lets callers learn whether a unit conversion was configured; the Value getter and setter
        /// of this class never apply it themselves.
        /// </summary>
        public bool IsNeedUnitConvert()
        {
            return m_unitConvertFuncion != null;
        }

        public UnitConvertFunction GetUnitConvertFunction()
        {
            return m_unitConvertFuncion;
        }

        public object GetRealValue()
        {
            // Type.GetProperty returns null when the owner has no public property of that name, so
            // the GetValue call then throws NullReferenceException.
            return m_objectOwnedProperty.GetType().GetProperty(m_name).GetValue(m_objectOwnedProperty, null);
        }

        public override void SetRealValue(object _value)
        {
            PropertyInfo _pi = m_objectOwnedProperty.GetType().GetProperty(m_name);
            object _tmp = _pi.GetValue(m_objectOwnedProperty, null);       //防止它不存在，不存在将会抛虎异常

            //改进为原始类型
            object _val = Convert.ChangeType(_value, _pi.PropertyType);

            // Runs after Convert.ChangeType, so a double 2.5 from a checker lands as 2.5f in a
            // float property; a conversion that fails throws before this write, and no event is
            // raised.
            _pi.SetValue(m_objectOwnedProperty, _val, null);

            // Raised only after a successful write, so listeners see the new real value.
            RaisePropertyChangedEvent();
        }

        public override Object Value
        {
            // Starts from the stored string (normally empty) and lets the checker overwrite it
            // from the owner's current property value, so the text reflects the owner at the
            // moment of reading.
            get
            {
                string _value = (string)m_value;
                if(m_checker != null)
                {
                    Object realValue = GetRealValue();
                    m_checker.ValueToDisplayString(ref _value, realValue);
                }
                
                return _value;
            }
            // Rejected input, with no checker or with DisplayStringToValue returning false,
            // returns silently and leaves the owner unchanged; accepted input goes through
            // SetRealValue, which converts, writes and raises the change event.
            set 
            {
                string _value = (string)value;
                if (m_checker == null)
                    return;
                // Starts as null, so checkers that test whether the incoming value is a float see
                // null and produce a double, which SetRealValue later converts to the property
                // type.
                Object _realValue = null;
                if (!m_checker.DisplayStringToValue(_value, ref _realValue))
                    return;
                SetRealValue(_realValue);
            }
        }
    }

    //单位转换函数
    public class UnitConvertFunction
    {
        /// <summary>
        /// The base pair returns null in both directions and the subclasses below override both.
        /// Checkers call Convert to go from the stored unit to the shown unit, and AntiConvert to
        /// go back.
        /// </summary>
        public virtual object Convert(object src)
        {
            return null;
        }

        public virtual object AntiConvert(object dest)
        {
            return null;
        }
    }

    public class MtoMMConvertFunction : UnitConvertFunction
    {
        /// <summary>
        /// A boxed float stays float; any other input is unboxed as double, so it must be exactly a
        /// boxed double (a boxed int would throw InvalidCastException). The checkers in this file
        /// always pass a double.
        /// </summary>
        public override object Convert(object src)
        {
            if (src is float)
                return (float)CyriLin.MToMM_d((float)src);
            else
                return CyriLin.MToMM_d((double)src);
        }

        /// <summary>
        /// Inverse of Convert, with the same float and double rule.
        /// </summary>
        public override object AntiConvert(object dest)
        {
            if (dest is float)
                return (float)CyriLin.MMToM_d((float)dest);
            else
                return CyriLin.MMToM_d((double)dest);
        }
    }

    public class PercentageConvertFunction : UnitConvertFunction
    {
        //百分比用小数表示， 现在界面是用%表示，比如0.5为50%
        public override object Convert(object src)
        {
            // Multiplies by 100 and keeps float input as float; any other input must be a boxed
            // double.
            if (src is float)
                return (float)src * 100;
            else
                return (double)src * 100;
        }

        public override object AntiConvert(object dest)
        {
            // Divides back by multiplying with 0.01, e.g. a shown 12.5 becomes 0.125.
            if (dest is float)
                return (float)dest * 0.01f;
            else
                return (double)dest * 0.01;
        }
    }

    /// <summary>
    /// Two-way mapping between grid text and real value, with validation. The base accepts every
    /// string without producing a value and leaves the display text as passed in; subclasses
    /// override both. The optional grid is refreshed only by subclasses, after input is accepted.
    /// </summary>
    public class PropertyValueConvertAndChecker
    {
        protected PropertyGrid m_grid = null;
        public PropertyValueConvertAndChecker(PropertyGrid grid = null)
        {
            m_grid = grid;
        }

        /// <summary>
        /// Returning true while leaving __value untouched hands the caller back its own starting
        /// value, which from CStringProperty is null.
        /// </summary>
        public virtual bool DisplayStringToValue(string sValue, ref Object __value)
        {
            return true;
        }

        public virtual void ValueToDisplayString(ref string sValue, object __value)
        { 
            
        }
    }

    /// <summary>
    /// Maps real string values to fixed display texts by position in two parallel arrays; only the
    /// listed texts are accepted as input.
    /// </summary>
    public class StringListPropertyValueChecker : PropertyValueConvertAndChecker
    {
        //m_lstDisplay 和 m_lstValue是 1：1关系
        private string[] m_lstDisplay = null;
        private string[] m_lstValue = null;

        public StringListPropertyValueChecker(string[] lstDisplay, string[] lstValue, PropertyGrid grid = null) :
            base(grid)
        {
            m_lstDisplay = lstDisplay;
            m_lstValue = lstValue;
        }

        public override void ValueToDisplayString(ref string sValue, object __value)
        {
            // Scans up to the shorter array's length and takes the first equal value; a value not
            // in the list is shown as itself. The cast requires the real value to be a string or
            // null.
            for (int i = 0; i < m_lstDisplay.Length && i < m_lstValue.Length; i++)
            {
                if ((string)__value == m_lstValue[i])
                {
                    sValue = m_lstDisplay[i];
                    return;
                }
            }
            sValue = (string)__value;
            return;
        }

        public override bool DisplayStringToValue(string sValue, ref Object __value)
        {
            // Exact, case-sensitive match on the display text; any other text returns false, so
            // CStringProperty discards the edit.
            for (int i = 0; i < m_lstDisplay.Length && i < m_lstValue.Length; i++)
            {
                if (sValue == m_lstDisplay[i])
                {
                    __value = (string)m_lstValue[i];
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Shows listed numeric values as fixed texts and other values as numbers, optionally in a
    /// converted unit. Accepts only the listed texts as input; the MaxMin and Min subclasses add
    /// free numeric input.
    /// </summary>
    public class FloatListPropertyValueChecker<T> : PropertyValueConvertAndChecker
    {
        //m_lstDisplay 和 m_lstValue是 1：1关系
        private string[] m_lstDisplay = null;
        private T[] m_lstValue = null;
        protected UnitConvertFunction m_unitConvertFuncion = null;
        public FloatListPropertyValueChecker(string[] lstDisplay, T[] lstValue, UnitConvertFunction unitConvertFuncion, PropertyGrid grid = null)
            : base(grid)
        {
            m_lstDisplay = lstDisplay;
            m_lstValue = lstValue;
            m_unitConvertFuncion = unitConvertFuncion;
        }

        public override void ValueToDisplayString(ref string sValue, object __value)
        {
            // Both sides go through their string form and CyriLin.StringToDouble, so T and the
            // real value may be different numeric types.
            double _realValue = CyriLin.StringToDouble(__value.ToString());
            for (int i = 0; i < m_lstDisplay.Length && i < m_lstValue.Length; i++)
            {
                double _specialValue = CyriLin.StringToDouble(m_lstValue[i].ToString());
                // Values within 1e-6 count as equal, e.g. a list value 0 matches a real value of
                // 0.0000005. The comparison is in stored units, before any unit conversion.
                if (Math.Abs(_realValue - _specialValue) < 1e-6)
                {
                    sValue = m_lstDisplay[i];
                    return;
                }
            }
            
            // Only unlisted values are converted, e.g. with PercentageConvertFunction a real 0.25
            // is shown as 25.
            if (m_unitConvertFuncion != null)
                _realValue = (double)m_unitConvertFuncion.Convert(_realValue);

            sValue = _realValue.ToString();
            return;
        }

        public override bool DisplayStringToValue(string sValue, ref Object __value)
        {
            for (int i = 0; i < m_lstDisplay.Length && i < m_lstValue.Length; i++)
            {
                if (sValue == m_lstDisplay[i])
                {
                    // Stores the listed value boxed as T, not as a double.
                    __value = m_lstValue[i];
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Accepts a listed text first; otherwise parses the text as a number, converts it back to
    /// stored units and checks it against a minimum and a maximum, each inclusive or exclusive.
    /// </summary>
    public class MaxMinFloatListPropertyValueChecker<T> : FloatListPropertyValueChecker<T>
    {
        private string m_errMessage;

        private double m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        private double m_maxValue;  //最大值 
        private bool m_includeMaxValue;  //是否包含最大值 

        public MaxMinFloatListPropertyValueChecker(string[] lstDisplay, T[] lstValue, UnitConvertFunction unitConvertFuncion, string errMessage,
            double minValue, bool includeMinValue, double maxValue, bool includeMaxValue, PropertyGrid grid = null)
            : base(lstDisplay, lstValue, unitConvertFuncion, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;
            m_maxValue = maxValue;
            m_includeMaxValue = includeMaxValue;
        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            if (base.DisplayStringToValue(sValue, ref __value) == true)
                return true;

            // Text that matches no listed item is read as a number here, so free numbers pass only
            // inside the bounds.
            double _v = CyriLin.StringToDouble(sValue);
            if (m_unitConvertFuncion != null)
                _v = (double)m_unitConvertFuncion.AntiConvert(_v);

            // Bounds use a 1e-5 tolerance: an inclusive bound lets values up to 1e-5 beyond it
            // pass, an exclusive one demands a margin of 1e-5 inside it. With min 0 exclusive,
            // 0.000001 fails and 0.00002 passes. Each failure shows m_errMessage in a message box
            // and returns false.
            if (m_includeMinValue == true)
            {
                if (_v < m_minValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v < m_minValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            if (m_includeMaxValue == true)
            {
                if (_v > m_maxValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v > m_maxValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            // Keeps float only when the caller passed in a boxed float; the null from
            // CStringProperty yields a double.
            if (__value is float)
                __value = (float)_v;
            else
                __value = _v;

            // The grid is refreshed only on acceptance, and before the caller writes the value.
            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// Like the MaxMin variant with only a lower bound; the bound is a float, widened to double for
    /// the comparison.
    /// </summary>
    public class MinFloatListPropertyValueChecker<T> : FloatListPropertyValueChecker<T>
    {
        private string m_errMessage;

        private float m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        public MinFloatListPropertyValueChecker(string[] lstDisplay, T[] lstValue, UnitConvertFunction unitConvertFuncion, string errMessage,
            float minValue, bool includeMinValue = false, PropertyGrid grid = null)
            : base(lstDisplay, lstValue, unitConvertFuncion, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;
        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            if (base.DisplayStringToValue(sValue, ref __value) == true)
                return true;

            double _v = CyriLin.StringToDouble(sValue);
            if (m_unitConvertFuncion != null)
                _v = (double)m_unitConvertFuncion.AntiConvert(_v);

            // Same 1e-5 tolerance rule as the MaxMin variant: with min 1 inclusive, 0.99999 passes
            // and 0.9999 fails.
            if (m_includeMinValue == true)
            {
                if (_v < m_minValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v < m_minValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            //https://msdn.microsoft.com/zh-cn/library/8166f462.aspx的解释
            if (__value is float)
                __value = (float)_v;
            else
                __value = _v;

            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// Converts input, and shows a listed value as its text (other values as the number).
    /// </summary>
    public class IntListPropertyValueChecker<T> : PropertyValueConvertAndChecker
    {
         //m_lstDisplay 和 m_lstValue是 1：1关系
        private string[] m_lstDisplay = null;
        private T[] m_lstValue = null;
        public IntListPropertyValueChecker(string[] lstDisplay, T[] lstValue, PropertyGrid grid = null) :
            base(grid)
        {
            m_lstDisplay = lstDisplay;
            m_lstValue = lstValue;
        }

        /// <summary>
        /// The real value must be boxed exactly as T to be looked up, e.g. a long when T is int is
        /// never matched and is shown as its number. Array.IndexOf takes the first equal element,
        /// and an index past the display array falls back to the number.
        /// </summary>
        public override void ValueToDisplayString(ref string sValue, object __value)
        {
            // 表中的值显示对应文字, 其它值显示数字
            int i = __value is T ? Array.IndexOf(m_lstValue, (T)__value) : -1;
            sValue = i >= 0 && i < m_lstDisplay.Length ? m_lstDisplay[i] : Convert.ToString(__value);
        }

        public override bool DisplayStringToValue(string sValue, ref Object __value)
        {
            for (int i = 0; i < m_lstDisplay.Length && i < m_lstValue.Length; i++)
            {
                if (sValue == m_lstDisplay[i])
                {
                    __value = m_lstValue[i];        
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Listed texts first, then whole-number input checked against integer bounds exactly, with no
    /// tolerance.
    /// </summary>
    public class MaxMinIntListPropertyValueChecker<T> : IntListPropertyValueChecker<T>
    {
        private string m_errMessage;

        private int m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        private int m_maxValue;  //最大值 
        private bool m_includeMaxValue;  //是否包含最大值 

        public MaxMinIntListPropertyValueChecker(string[] lstDisplay, T[] lstValue, string errMessage,
            int minValue, bool includeMinValue, int maxValue, bool includeMaxValue, PropertyGrid grid = null)
            : base(lstDisplay, lstValue, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;
            m_maxValue = maxValue;
            m_includeMaxValue = includeMaxValue;
        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            if (base.DisplayStringToValue(sValue, ref __value) == true)
                return true;

            // CyriLin.StringToInt reads the text; the result is compared with plain integer
            // operators.
            int _v = CyriLin.StringToInt(sValue);

            // With min 0 exclusive and max 10 inclusive, 0 fails, 1 through 10 pass and 11 fails.
            if (m_includeMinValue == true)
            {
                if (_v < m_minValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v <= m_minValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            if (m_includeMaxValue == true)
            {
                if (_v > m_maxValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v >= m_maxValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            // A null incoming value, as CStringProperty passes, yields a boxed int; otherwise the
            // int is converted to the incoming value's type, e.g. short, where Convert.ChangeType
            // throws OverflowException if it does not fit.
            if (__value == null)
                __value = _v;
            else
                __value = Convert.ChangeType(_v, __value.GetType());

            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// Integer lower bound only; otherwise it works as MaxMinIntListPropertyValueChecker.
    /// </summary>
    public class MinIntListPropertyValueChecker<T> : IntListPropertyValueChecker<T>
    {
        private string m_errMessage;

        private int m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        public MinIntListPropertyValueChecker(string[] lstDisplay, T[] lstValue, string errMessage,
            int minValue, bool includeMinValue, PropertyGrid grid = null)
            : base(lstDisplay, lstValue, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;
        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            if (base.DisplayStringToValue(sValue, ref __value) == true)
                return true;

            int _v = CyriLin.StringToInt(sValue);

            if (m_includeMinValue == true)
            {
                if (_v < m_minValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v <= m_minValue)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            if (__value == null)
                __value = _v;
            else
                __value = Convert.ChangeType(_v, __value.GetType());

            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// Free numeric text with optional unit conversion, no listed values and no bounds.
    /// </summary>
    public class FloatPropertyValueChecker<T> : PropertyValueConvertAndChecker
    {
        protected UnitConvertFunction m_unitConvertFuncion = null;
        public FloatPropertyValueChecker(UnitConvertFunction unitConvertFuncion, PropertyGrid grid = null)
            : base(grid)
        {
            m_unitConvertFuncion = unitConvertFuncion;
        }

        public override void ValueToDisplayString(ref string sValue, object __value)
        {
            // Unlike the list checker, every value goes through the unit conversion before
            // display.
            double _realValue = CyriLin.StringToDouble(__value.ToString());
            
            if (m_unitConvertFuncion != null)
                _realValue = (double)m_unitConvertFuncion.Convert(_realValue);

            sValue = _realValue.ToString();
            return;
        }

        /// <summary>
        /// Accepts any text and always returns true; CyriLin.StringToDouble alone decides the
        /// number.
        /// </summary>
        public override bool DisplayStringToValue(string sValue, ref Object __value)
        {
            double _realValue = CyriLin.StringToDouble(sValue);

            if (m_unitConvertFuncion != null)
                _realValue = (double)m_unitConvertFuncion.AntiConvert(_realValue);

            // Null gives a double, and a boxed float input keeps float.
            if (__value == null)
                __value = _realValue;
            else if (__value is float)
                __value = (float)_realValue;
            else
                __value = _realValue;
            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// FloatPropertyValueChecker plus minimum and maximum checks in stored units, with the same
    /// 1e-5 tolerance as the list variants.
    /// </summary>
    public class MaxMinFloatPropertyValueChecker<T> : FloatPropertyValueChecker<T>
    {
        private string m_errMessage;

        private double m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        private double m_maxValue;  //最大值 
        private bool m_includeMaxValue;  //是否包含最大值 

        public MaxMinFloatPropertyValueChecker(UnitConvertFunction unitConvertFuncion, string errMessage,
            double minValue, bool includeMinValue, double maxValue, bool includeMaxValue, PropertyGrid grid = null)
            : base(unitConvertFuncion, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;
            m_maxValue = maxValue;
            m_includeMaxValue = includeMaxValue;
        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            // Bounds apply after AntiConvert: with PercentageConvertFunction and a maximum of 1
            // inclusive, a shown 100 becomes 1 and passes, while 100.01 becomes 1.0001 and fails.
            double _v = CyriLin.StringToDouble(sValue);
            if (m_unitConvertFuncion != null)
                _v = (double)m_unitConvertFuncion.AntiConvert(_v);

            if (m_includeMinValue == true)
            {
                if (_v < m_minValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v < m_minValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            if (m_includeMaxValue == true)
            {
                if (_v > m_maxValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v > m_maxValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            // Null is not tested first here; it is not a float, so it yields a double too.
            if (__value is float)
                __value = (float)_v;
            else
                __value = _v;

            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    /// <summary>
    /// Lower bound only; otherwise it works as MaxMinFloatPropertyValueChecker.
    /// </summary>
    public class MinFloatPropertyValueChecker<T> : FloatPropertyValueChecker<T>
    {
        private string m_errMessage;

        private double m_minValue;  //最小值
        private bool m_includeMinValue;  //是否包含最小值

        public MinFloatPropertyValueChecker(UnitConvertFunction unitConvertFuncion, string errMessage,
            double minValue, bool includeMinValue, PropertyGrid grid = null)
            : base(unitConvertFuncion, grid)
        {
            m_errMessage = errMessage;
            m_minValue = minValue;
            m_includeMinValue = includeMinValue;

        }

        public override bool DisplayStringToValue(string sValue, ref object __value)
        {
            double _v = CyriLin.StringToDouble(sValue);
            if (m_unitConvertFuncion != null)
                _v = (double)m_unitConvertFuncion.AntiConvert(_v);

            if (m_includeMinValue == true)
            {
                if (_v < m_minValue - 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }
            else
            {
                if (_v < m_minValue + 1e-5)
                {
                    MessageBox.Show(m_errMessage, "提示");
                    return false;
                }
            }

            if (__value == null)
                __value = _v;
            else if(__value is float)
                __value = (float)_v;
            else
                __value = _v;

            if (m_grid != null)
                m_grid.Refresh();

            return true;
        }
    }

    ///==============================================
    ///类型转换器：有标准值集、转换器类型和下拉选项

    public class CDropDownListConverter : System.ComponentModel.StringConverter
    {
        /// <summary>
        /// Items offered in the drop-down, handed to the grid unchanged as standard values.
        /// </summary>
        private Object[] m_Objects;
        /// <summary>
        /// When false, GetStandardValuesExclusive returns true and only listed items are allowed;
        /// when true, free text may be typed.
        /// </summary>
        private Boolean m_bCanEdit;

        public CDropDownListConverter(Object[] objects, Boolean bCanEdit = true)
        {
            m_Objects = objects;
            m_bCanEdit = bCanEdit;
        }
        //是否支持标准值列表
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true, so a grid shows a drop-down for the entry.
            return true;
        }

        //获取是否属性值必须包含在标准值列表中
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return !this.m_bCanEdit;
        }

        //获取标准值列表
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Built anew from the stored array on each call.
            return new StandardValuesCollection(m_Objects);
        }

        /// <summary>
        /// Returns the array only when its runtime type is string[]; an object[] that holds strings
        /// yields null.
        /// </summary>
        public string[] GetDropDownItem()
        {
            if (m_Objects is string[])          //目前只有这种类型,也可以写成StandardValuesCollection GetStarndarValues(...)的方式
                return (string[])m_Objects;
            else
                return null;
        }
    }
}
