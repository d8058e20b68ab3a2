using System.IO;
using System.Xml;

namespace CoreLib {
    //
    // XmlDoc
    //
    // An XML file, with its elements found
    // by a slash path such as "skin/element"
    public class XmlDoc {
        //
        // Declarations
        //

        // The document read from the file
        private XmlDocument m_document;

        //
        // Methods
        //

        // Read the XML file at the given path
        public XmlDoc(string path) {
            // Opened through a stream, so a path with backslashes works under MONO_IOMAP=all.
            // A missing file or bad XML throws.
            m_document = new XmlDocument();
            using (FileStream file = File.OpenRead(path)) {
                m_document.Load(file);
            } // End using
        } // End of XmlDoc

        // The number of elements at the path
        public int NodeCount(string path) {
            return m_document.SelectNodes(path).Count;
        } // End of NodeCount

        // The index-th element at the path, in file order
        public XmlNode GetNode(string path, int index) {
            return new XmlNode((XmlElement)m_document.SelectNodes(path)[index]);
        } // End of GetNode
    } // End class XmlDoc
} // End namespace CoreLib
