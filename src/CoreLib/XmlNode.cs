using System.Xml;

namespace CoreLib {
    //
    // XmlNode
    //
    // One element of an XmlDoc: its attributes
    // and its child elements by name
    public class XmlNode {
        //
        // Declarations
        //

        // The element, or null for an empty node
        private XmlElement m_element;

        //
        // Methods
        //

        // A node of that name with no attributes and no children. The name is not kept, since
        // nothing reads it back.
        public XmlNode(string name) {
            m_element = null;
        } // End of XmlNode

        // A node for an element of the document
        public XmlNode(XmlElement element) {
            m_element = element;
        } // End of XmlNode

        // The attribute's value, or the default where the node has no such attribute
        public string Attribute(string name, string defaultValue) {
            if (m_element == null || !m_element.HasAttribute(name)) {
                return defaultValue;
            } // End if

            return m_element.GetAttribute(name);
        } // End of Attribute

        // The number of child elements with that name
        public int ChildCount(string name) {
            return (m_element == null) ? 0 : m_element.SelectNodes(name).Count;
        } // End of ChildCount

        // Whether there is a child element with that name
        public bool HasChild(string name) {
            return ChildCount(name) > 0;
        } // End of HasChild

        // The index-th child element with that name, or an empty node where there is none
        public XmlNode GetChild(string name, int index) {
            // The list gives null past its end, and a null element is the empty node
            return new XmlNode((m_element == null) ? null : (XmlElement)m_element.SelectNodes(name)[index]);
        } // End of GetChild
    } // End class XmlNode
} // End namespace CoreLib
