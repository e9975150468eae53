/*
 * Keeps an XML settings document in memory, arranged as a "root" element whose children are groups
 * and whose grandchildren are named parameters holding their value as the first text child.
 * Initialize must run first: it creates the document and remembers the file path, then loads the
 * file if it exists or builds an empty skeleton. The GetParam overloads and GetNode find child
 * nodes by exact ordinal name match, while SetParam, AddParam and GetNewNode edit the tree.
 * Nothing reaches disk until Write saves the document back to the path given to Initialize.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace PrivoNia
{
    public class GsConfig
    {
        /// <summary>
        /// Null until Initialize runs; nearly every other method uses it directly, so they all
        /// depend on Initialize having been called.
        /// </summary>
        private XmlDocument m_cfgDocument;
        private string m_sConfigFileName;

        public GsConfig()
        {

        }
        public bool Initialize(string configFilePath)
        {
            m_cfgDocument = new XmlDocument();
            m_sConfigFileName = configFilePath;
            // A missing file is not an error: NewConfig builds a skeleton in memory only, so the
            // file appears on disk only after Write.
            if (File.Exists(m_sConfigFileName))
            {
                try
                {
                    m_cfgDocument.Load(m_sConfigFileName);
                }
                catch (Exception)
                {
                    // False comes back only when an existing file fails to load, such as malformed
                    // XML; the path is still kept for a later Write.
                    return false;
                }
            }
            else
            {
                NewConfig();
            }
            return true;
        }

        public void NewConfig()
        {
            // RemoveAll drops every existing node, including any previous declaration, so calling
            // this on a loaded document discards all settings.
            m_cfgDocument.RemoveAll();
            XmlDeclaration xmlDeclaration = m_cfgDocument.CreateXmlDeclaration("1.0", "utf-8", null);
            m_cfgDocument.AppendChild(xmlDeclaration);
            XmlElement newElem = m_cfgDocument.CreateElement("root");
            m_cfgDocument.AppendChild(newElem);
        }

        public void Write()
        {
            // Saves to the path given to Initialize; any exception from Save reaches the caller.
            m_cfgDocument.Save(m_sConfigFileName);
        }

        public bool GetParam(string groupName, string name, ref string value)
        {
            // Every group with a matching name is searched, not just the first. If the document
            // has no "root" element, GetRoot returns null and this line throws
            // NullReferenceException.
            for (XmlNode root = GetRoot().FirstChild; root != null; root = root.NextSibling)
            {
                if (string.Compare(root.Name, groupName, StringComparison.Ordinal) == 0)
                {
                    for (XmlNode paramNode = root.FirstChild; paramNode != null; paramNode = paramNode.NextSibling)
                    {
                        if (string.Compare(paramNode.Name, name, StringComparison.Ordinal) == 0)
                        {
                            XmlNode valueNode = paramNode.FirstChild;
                            if (valueNode != null)
                            {
                                // A first child with no value, such as a nested element, ends the
                                // search with false instead of trying later matches; value is left
                                // untouched on every false return.
                                if (valueNode.Value == null)
                                {
                                    return false;
                                }
                                else
                                {
                                    value = valueNode.Value;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void GetParam(string groupName, string name, ref string value, string defaultValue)
        {
            for (XmlNode root = GetRoot().FirstChild; root != null; root = root.NextSibling)
            {
                if (string.Compare(root.Name, groupName, StringComparison.Ordinal) == 0)
                {
                    for (XmlNode paramNode = root.FirstChild; paramNode != null; paramNode = paramNode.NextSibling)
                    {
                        if (string.Compare(paramNode.Name, name, StringComparison.Ordinal) == 0)
                        {
                            XmlNode valueNode = paramNode.FirstChild;
                            // Unlike the bool overload, a parameter whose first child has no value
                            // is skipped and the search goes on; if nothing matches, value
                            // receives defaultValue.
                            if (valueNode != null && valueNode.Value != null)
                            {
                                value = valueNode.Value;
                                return;
                            }
                        }
                    }
                }
            }
            value = defaultValue;
        }

        public XmlNode GetParam(XmlNode parentNode, string name, ref string value, string defaultValue)
        {
            // Only the direct children of parentNode are searched. The matched parameter element
            // is returned so the caller can read its attributes with GetNodeAttributeValue; null
            // means the default was used.
            for (XmlNode paramNode = parentNode.FirstChild; paramNode != null; paramNode = paramNode.NextSibling)
            {
                if (string.Compare(paramNode.Name, name, StringComparison.Ordinal) == 0)
                {
                    XmlNode valueNode = paramNode.FirstChild;
                    if (valueNode != null && valueNode.Value != null)
                    {
                        value = valueNode.Value;
                        return paramNode;
                    }
                }
            }
            value = defaultValue;
            return null;
        }

        public string GetNodeAttributeValue(XmlNode node, string name, string defaultValue)
        {
            if (null == node)
            {
                return defaultValue;
            }
            // Non-element nodes such as text nodes have no attribute collection, so they also
            // yield the default.
            if (null == node.Attributes)
            {
                return defaultValue;
            }
            XmlNode attrrNode = node.Attributes.GetNamedItem(name);
            if (null == attrrNode)
            {
                return defaultValue;
            }
            return attrrNode.Value;
        }
        public XmlDocument GetDocument()
        {
            return m_cfgDocument;
        }

        public XmlNode GetNode(XmlNode parentNode, string nodeName)
        {
            // Returns the first direct child with an exactly matching name, or null; later
            // same-named siblings are never reached.
            for (XmlNode node = parentNode.FirstChild; node != null; node = node.NextSibling)
            {
                if (string.Compare(node.Name, nodeName, StringComparison.Ordinal) == 0)
                {
                    return node;
                }
            }
            return null;
        }

        public XmlNode GetRoot()
        {
            // Null when the document has no top-level "root" element, a case the GetParam and
            // SetParam methods do not guard against.
            return GetNode(m_cfgDocument, "root");
        }

        public XmlElement GetNewNode(XmlNode parentNode, string sNodeName)
        {
            XmlElement newChild = m_cfgDocument.CreateElement(sNodeName);
            // Only the first same-named child is replaced by an empty element, which takes its
            // position; any later duplicates stay.
            XmlNode oldChild = GetNode(parentNode, sNodeName);
            if (oldChild != null)
            {
                //已经存在，则插入一个再删除
                parentNode.InsertBefore(newChild, oldChild);
                parentNode.RemoveChild(oldChild);
            }
            else
            {
                parentNode.AppendChild(newChild);
            }

            return newChild;
        }

        public XmlElement AddParam(XmlNode parentNode, string name, string value)
        {
            // Always appends, even if a same-named parameter already exists, so duplicates can
            // arise; the name lookups here only ever return the first one.
            XmlElement newParamElem = m_cfgDocument.CreateElement(name);
            parentNode.AppendChild(newParamElem);
            XmlText valueNode = m_cfgDocument.CreateTextNode(value);
            newParamElem.AppendChild(valueNode);
            return newParamElem;
        }
        public void SetParam(string groupName, string name, string value)
        {
            bool bHaveGroupParam = false;
            bool bHaveParam = false;
            XmlNode root = GetRoot();
            XmlNode groupNode = null;
            XmlNode paramNode = null;
            // The first matching group and then its first matching parameter are reused, and any
            // missing one is created at the end of its parent. For example, SetParam("Db", "Host",
            // "x") on an empty root adds a Db group holding a Host parameter whose text is x.
            for (groupNode = root.FirstChild; groupNode != null; groupNode = groupNode.NextSibling)
            {
                if (string.Compare(groupNode.Name, groupName, StringComparison.Ordinal) == 0)
                {
                    bHaveGroupParam = true;
                    break;
                }
            }
            if (bHaveGroupParam)
            {
                for (paramNode = groupNode.FirstChild; paramNode != null; paramNode = paramNode.NextSibling)
                {
                    if (string.Compare(paramNode.Name, name, StringComparison.Ordinal) == 0)
                    {
                        bHaveParam = true;
                        break;
                    }
                }
            }
            if (!bHaveGroupParam)
            {
                XmlElement newGroupElem = m_cfgDocument.CreateElement(groupName);
                root.AppendChild(newGroupElem);
                groupNode = newGroupElem;
            }
            if (!bHaveParam)
            {
                XmlElement newParamElem = m_cfgDocument.CreateElement(name);
                groupNode.AppendChild(newParamElem);
                paramNode = newParamElem;
            }
            // XmlElement.RemoveAll clears child nodes and attributes alike, so the parameter ends
            // up holding only the new text.
            paramNode.RemoveAll();
            XmlText valueNode = m_cfgDocument.CreateTextNode(value);
            paramNode.AppendChild(valueNode);
        }
    }
}
