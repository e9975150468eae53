/*
 * Keeps a list of CProperty entries and presents them to type-descriptor consumers such as a
 * PropertyGrid as if they were properties of one object. GetProperties with an attribute filter
 * wraps each entry in a CCustomPropertyDescriptor, while the other ICustomTypeDescriptor members
 * fall back to TypeDescriptor's default handling of the class. Entries are unique by Name on Add,
 * found by Name or display name, and grouped into ordered categories by OrderByCategory. Entries
 * call RaisePropertyChangedEvent after writing a real value, and the manager forwards it to
 * subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;

namespace PrivoNia
{
    public class CPropertyManager : CollectionBase, ICustomTypeDescriptor
    {
        public CPropertyManager()
        {
        }

        /// <summary>
        /// Null is ignored, and an entry whose Name is already present is not added, so the first
        /// entry with a given name stays. Otherwise the list is cleared and refilled with the same
        /// items in the same order, plus the new one at the end.
        /// </summary>
        public void Add(CProperty value)
        {
            int _index = -1;
            if (value != null)
            {
                if(List.Count > 0)
                {
                    IList<CProperty> _arr = new List<CProperty>();

                    for(int i = 0; i < List.Count;i++)
                    {
                        CProperty _property = (CProperty)List[i];
                        if(value.Name == _property.Name)
                        {
                            _index = i;
                        }

                        _arr.Add(_property);
                    }

                    if(_index == -1)
                    {
                        _arr.Add(value);
                    }

                    List.Clear();
                    foreach(CProperty _item in _arr)
                    {
                        List.Add(_item);
                    }
                }
                else
                {
                    List.Add(value);
                }
            }
        }

        /// <summary>
        /// CProperty does not override Equals, so this removes the first entry that is the same
        /// instance; a look-alike copy is left alone.
        /// </summary>
        public void Remove(CProperty value)
        {
            if(value != null && List.Count >0)
            {
                List.Remove(value);
            }
        }

        public CProperty this[int index]
        {
            get
            {
                return (CProperty)List[index];
            }
            // Replaces the entry at that position without the duplicate-name check that Add
            // performs.
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// First entry whose Name matches exactly, or null.
        /// </summary>
        public CProperty Get(string name)
        {
            foreach (CProperty item in List)
            {
                if(item.Name == name)
                   return item;
            }

            return null;
        }

        ///属性显示名
        public CProperty GetFromDisplayName(string displayName)
        {
            // Accepts either a plain display name or "Group|Child": the trimmed part before the
            // first '|' selects a top-level entry, and the trimmed part after it selects a child
            // when that entry's value is a CProperty array. For "Style | Color" it returns the
            // child named Color, or null if Style has no such child.
            if (displayName == null)
                return null;
            int _index = displayName.IndexOf('|');
            if (_index >= 0)
            {
                string dispName1 = displayName.Substring(0, _index).Trim();
                string dispName2 = displayName.Substring(_index + 1).Trim();
                CProperty _property = null;

                foreach (object item in InnerList)
                {
                    CProperty tmp = item as CProperty;
                    if (tmp.DisplayName == dispName1)
                    {
                        _property = tmp;
                        break;
                    }
                }

                if (dispName2.Length > 0 && _property != null && _property.Value is CProperty[])
                {
                    CProperty[] propertyArr = _property.Value as CProperty[];
                    foreach (CProperty tmp in propertyArr)
                    {
                        if (tmp.DisplayName == dispName2)
                            return tmp;
                    }

                    return null;
                }
                // Reached when the child part is empty, the entry holds no child array, or no
                // entry matched; returns the top-level entry or null.
                return _property;
            }
            else
            {
                IList _items = InnerList;
                foreach (object item in InnerList)
                {
                    CProperty tmp = item as CProperty;
                    if (tmp.DisplayName == displayName)
                        return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// 返回属性目录排序，相当于之前的frm.cs中的List<string> sOrderCategory ={"基本属性", "数据来源", "风格", "属性过滤器", ""},
        /// </summary>
        /// <returns>返回属性排序的索引</returns>
        public List<string> GetOrderCategory()
        {
            // For each distinct OrderByCategory value the first entry's Category wins, then keys
            // are sorted ascending; entries (2,"B"), (0,"A"), (2,"C") give ["A","B"].
            Dictionary<int, string> _CategoryDict = new Dictionary<int, string>();

            for (int i = 0; i < List.Count;i++ )
            {
                CProperty _property = (CProperty)List[i];
                if (!_CategoryDict.ContainsKey(_property.OrderByCategory))
                {
                    _CategoryDict.Add(_property.OrderByCategory, _property.Category);
                }              
            }

            //按照键排序
            _CategoryDict = _CategoryDict.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);

            //赋值后输出
            List<string> _OrderCategory = new List<string>();
            foreach(KeyValuePair<int, string> pair in _CategoryDict)
            {
                _OrderCategory.Add(pair.Value);
            }
            return _OrderCategory;
        }
      
        #region ICustomTypeDescriptor explicit interface definitions
        /// <summary>
        /// These members pass true for noCustomTypeDesc so TypeDescriptor answers from the class
        /// itself instead of calling back into this implementation.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Builds one descriptor per entry in list order and passes the attribute filter along; the
        /// parameterless overload below does not, and returns the class's own reflected properties
        /// instead.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] newProps = new PropertyDescriptor[this.Count];
            for (int i = 0; i < Count; i++)
            {
                CProperty prop = (CProperty)this[i];
                newProps[i] = new CCustomPropertyDescriptor(ref prop, attributes);
            }

            return new PropertyDescriptorCollection(newProps);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Every descriptor's component is the manager itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        /// <summary>
        /// Raised for entries found at most two levels below the manager, after their real value is
        /// written.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// Does nothing without subscribers; the sender is the manager, and the changed entry
        /// travels in the arguments.
        /// </summary>
        public void RaisePropertyChangedEvent(PropertyChangedEventArgs e)
        {
            if(PropertyChangedEvent != null)
            {
                PropertyChangedEvent(this, e);
            }
        }
    }

    //序列化问题：参考http://social.msdn.microsoft.com/Forums/zh-CN/76e3db64-4cfa-4c8c-96cb-b301ead9f1a1/1542195?forum=wpfzhchs
    public class PropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Inside PrivoNia this name resolves to this class, not the System.ComponentModel type of
        /// the same name. Holds the entry whose value was written.
        /// </summary>
        public CProperty m_property;

        public PropertyChangedEventArgs(CProperty property)
        {
            m_property = property;
        }
    }
}
