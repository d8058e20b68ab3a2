using System.Collections;

namespace CoreLib {
    //
    // LanguageDb
    //
    // The texts of the loaded language, by name
    public class LanguageDb {
        //
        // Declarations
        //

        // The texts of the loaded language
        private static Hashtable m_elements = new Hashtable();

        //
        // Methods
        //

        // Load a language file:
        // <language><element name="..." text="..."/></language>
        public static void Load(string path) {
            XmlDoc languageFile = new XmlDoc(path);
            Hashtable elements = new Hashtable();

            // Go through each element
            for (int i=0;i<languageFile.NodeCount("language/element");i++) {
                XmlNode element = languageFile.GetNode("language/element", i);

                elements[element.Attribute("name", "")] = element.Attribute("text", "");
            } // End for loop

            // The new language replaces the one loaded before
            m_elements = elements;
        } // End of Load

        // The text of that name, or the name itself where the language has none
        public static string GetElement(string name) {
            return m_elements.ContainsKey(name) ? (string)m_elements[name] : name;
        } // End of GetElement
    } // End class LanguageDb
} // End namespace CoreLib
