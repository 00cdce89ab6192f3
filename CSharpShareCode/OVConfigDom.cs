using System.Xml;

namespace CSharpShareCode
{
    /// <summary>
    /// The settings document: one child element of the root per module, its settings as
    /// attributes.
    /// </summary>
    public class OVConfigDom
    {
        private const string MainTagName = "Config";
        private XmlDocument m_document;

        public OVConfigDom(XmlDocument document)
        {
            m_document = document;
        }

        /// <summary>
        /// Gives the document its root element, replacing whatever it held.
        /// </summary>
        public void CreateMainTagDocument()
        {
            m_document.RemoveAll();
            m_document.AppendChild(m_document.CreateXmlDeclaration("1.0", "utf-8", null));
            m_document.AppendChild(m_document.CreateElement(MainTagName));
        }

        private XmlElement GetModule(string moduleName)
        {
            return m_document.DocumentElement == null ? null : m_document.DocumentElement[moduleName];
        }

        public bool ModuleExists(string moduleName)
        {
            return GetModule(moduleName) != null;
        }

        public XmlElement NewModule(string moduleName)
        {
            return (XmlElement)m_document.DocumentElement.AppendChild(m_document.CreateElement(moduleName));
        }

        public string GetAttribute(string moduleName, string attributeName, string defaultValue)
        {
            XmlElement module = GetModule(moduleName);
            if (module == null || !module.HasAttribute(attributeName))
            {
                return defaultValue;
            }
            return module.GetAttribute(attributeName);
        }

        /// <summary>
        /// Creates the module when it is absent.
        /// </summary>
        public void SetAttribute(string moduleName, string attributeName, string value)
        {
            XmlElement module = GetModule(moduleName) ?? NewModule(moduleName);
            module.SetAttribute(attributeName, value);
        }
    }
}
