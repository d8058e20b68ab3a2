using System.Collections;

namespace CoreLib {
    //
    // ActionManager
    //
    // Keeps each registered control's action
    // for the host program to read back
    public class ActionManager {
        //
        // Declarations
        //

        // The actions, { type, arguments }, by control tag
        private static Hashtable m_actions = new Hashtable();

        //
        // Methods
        //

        // Register a control's action. A repeat registration replaces the entry.
        public static void RegisterControl(string tag, string type, string arguments) {
            m_actions[tag] = new string[] { type, arguments };
        } // End of RegisterControl

        // The control's action as { type, arguments }, or null for an unknown tag
        public static string[] GetAction(string tag) {
            return (string[])m_actions[tag];
        } // End of GetAction
    } // End class ActionManager
} // End namespace CoreLib
