// Stand-in for the host's persistence (an IGPersistObject of MileVia.Shared.GeneralInterfaces),
// backed by an XML file.
using System.Xml;

namespace MileVia.Shared.GeneralInterfaces
{
    /// <summary>
    /// Each object is an element, each named value the text of a child element of its object.
    /// </summary>
    public class CXmlPersistObject : IGPersistObject
    {
        protected XmlElement m_Current;

        public CXmlPersistObject(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            m_Current = document.DocumentElement;
        }

        /// <summary>
        /// Steps into the child object tag; when there is none, sets nodeExists false and stays.
        /// </summary>
        public void BeginObjectLoad(string tag, ref bool nodeExists)
        {
            XmlElement child = m_Current[tag];
            nodeExists = (child != null);
            if (nodeExists)
            {
                m_Current = child;
            }
        }

        /// <summary>
        /// Steps back out of the object tag, if it was stepped into.
        /// </summary>
        public void EndObjectLoad(string tag)
        {
            if (m_Current.Name == tag)
            {
                m_Current = (XmlElement)m_Current.ParentNode;
            }
        }

        /// <summary>
        /// The text of the named value of the current object, or null.
        /// </summary>
        public string ReadValue(string name)
        {
            XmlElement value = m_Current[name];
            return (value == null) ? null : value.InnerText;
        }
    }
}
