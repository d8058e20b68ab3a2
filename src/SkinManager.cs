using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CoreLib;

namespace SkinLib {
    //
    // Configuration
    //
    // For storing any audio configuration
    // options
    public struct AudioConfig {
        // The audio file that contains the
        // sound. Can be a .wav, or .mp3 file.
        public string file;

        // The volume of the audio. Between
        // -10,000 & 0
        public int volume;

        // Constructor
        public AudioConfig(string _file, int _volume) {
            file   = _file;
            volume = _volume;
        }
    } // End struct AudioConfig

    //
    // SkinManager
    //
    // Used to update all the UI elements
    public class SkinManager {
        //
        // Declarations
        //

        // The skin path (m_skinFile - "blabla.xml",
        //                m_skinPath - "blabla\")
        private static XmlDoc m_skinFile;
        private static string m_skinPath;

        //
        // Methods
        //

        // Load the skin file & set the skin path
        public static void Load(string skinPath) {
            // Since I'll assume that a the skin is in the default
            // skins directory, the m_skinPath is just going to be
            // the directory of the xml file

            // Set the skin file & path
            m_skinFile = new XmlDoc(skinPath);
            // Keeps the trailing backslash so file names from the skin can be appended directly.
            // For example, "skins\blue\skin.xml" gives "skins\blue\". With no backslash,
            // LastIndexOf returns -1, so the prefix is empty and skin files resolve against the
            // working directory.
            m_skinPath = skinPath.Substring(0, skinPath.LastIndexOf("\\")+1);
        } // End of Load

        // Get the audio configurations of the given
        // type for the specified control
        public static ArrayList GetAudioConfiguration(string controlName, string controlType, string audioType) {
            // The container for all the audio files
            ArrayList audio = new ArrayList();

            XmlNode node = null;
            // If we found the element
            if (GetSkinParameters(controlName, controlType, ref node)) {
                // Callers reach this only when an element matched. The "audio" child is fetched
                // without the HasChild check that ReskinButton uses.
                XmlNode audioConfigurations = node.GetChild("audio", 0);

                // If the control has audio configurations
                int total = audioConfigurations.ChildCount(audioType);
                for (int i=0;i<total;i++) {
                    // Get the audio node
                    XmlNode audioFile = audioConfigurations.GetChild(audioType, i);

                    // Store the data
                    audio.Add(new AudioConfig(m_skinPath+audioFile.Attribute("file", ""), Convert.ToInt32(audioFile.Attribute("volume", "0"))));
                } // End for loop
            } // End if

            return audio;
        } // End of GetAudioConfiguration

        //
        // Control Skinning Methods
        //

        // Apply the skin to the specified control
        public static void Reskin(ref Control ctrl) {
            // Do a different skin function for
            // the type of control we have
            switch (ctrl.GetType().ToString()) {
                // Matches the exact runtime type name, so a subclass of Panel, Label or Button is
                // not caught here and falls through to the default branch.
                case "System.Windows.Forms.Panel":
                    ReskinPanel(ref ctrl);
                break;

                case "SkinLib.SkinnedButton":
                    ReskinButton(ref ctrl);
                break;

                case "System.Windows.Forms.Label":
                    ReskinLabel(ref ctrl);
                break;

                case "System.Windows.Forms.Button":
                    ReskinBasicButton(ref ctrl);
                break;

                default:
                    // Only a direct subclass of Form is reskinned as a form. A deeper subclass, or
                    // Form itself, gets ReskinDefault.
                    if (ctrl.GetType().BaseType.ToString() == "System.Windows.Forms.Form") {
                        ReskinForm(ref ctrl);
                    } // End if
                    // Do the default skinning
                    else {
                        // ReskinDefault looks up the element by name alone, so any skin entry with
                        // this name applies whatever its type.
                        ReskinDefault(ref ctrl);
                    } // End else
                break;
            } // End switch

            // Redraw the control
            ctrl.Refresh();
        } // End of Reskin

        // Load an image
        private static Image LoadImage(string filePath) {
            // The whole file is copied into memory and closed straight away, so the image file on
            // disk is not held open. The MemoryStream is left open because GDI+ needs the source
            // stream for the lifetime of the Image.
            FileStream imgFile = File.OpenRead(filePath);
            byte[] rawData = new byte[imgFile.Length];
            imgFile.Read(rawData, 0, rawData.Length);
            imgFile.Close();

            MemoryStream memImg = new MemoryStream(rawData);

            return Image.FromStream(memImg);
        } // End of LoadImage

        // Reskin a panel
        private static void ReskinPanel(ref Control ctrl) {
            // Cast to panel type
            Panel pnl = (Panel)ctrl;

            // Find the element tag/name
            string elementTag = (pnl.Name.Length == 0) ? (string)pnl.Tag : pnl.Name;
            // The full type name, such as "System.Windows.Forms.Panel", must match the element's
            // "type" attribute. If Name is empty, Tag is used as the element name, and it must
            // hold a string.
            string elementType = pnl.GetType().ToString();

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, elementType, ref node)) {
                // Apply the new size & location
                pnl.Location = new Point(Convert.ToInt32(node.Attribute("x", "0")), Convert.ToInt32(node.Attribute("y", "0")));
                // A missing width or height defaults to 0, which collapses the control. Skin
                // entries are expected to give both.
                pnl.Size     = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Visibility
                pnl.Visible  = Convert.ToBoolean(node.Attribute("visible", "true"));

                // Get the default state
                XmlNode defaultState = GetState(ref node, "default");

                // Apply the configuration
                string setting = defaultState.Attribute("foreColour", "");
                if (setting.Length > 0) {
                    // The colour is parsed as 32-bit hex ARGB, so "FF0000FF" is opaque blue. Six
                    // digits such as "0000FF" give alpha 0, which is fully transparent. Values
                    // above 7FFFFFFF parse as negative ints, and FromArgb accepts them as the same
                    // bit pattern.
                    pnl.ForeColor = Color.FromArgb(Convert.ToInt32(setting, 16));
                }

                setting = defaultState.Attribute("backColour", "");
                if (setting.Length > 0) {
                    pnl.BackColor = Color.FromArgb(Convert.ToInt32(setting, 16));
                }

                // Apply the background image
                string background = defaultState.Attribute("image", "-");
                if (background != "-") {
                    // The "-" default is what skips loading when the state or its image attribute
                    // is absent.
                    pnl.BackgroundImage = LoadImage(m_skinPath + background);
                } // End if
            } // End if
        } // End of ReskinPanel

        // Reskin a skinned button
        private static void ReskinButton(ref Control ctrl) {
            // Cast to skinned button
            SkinnedButton button = (SkinnedButton)ctrl;
            // Find the element tag/name
            string elementTag  = (button.Name.Length == 0) ? (string)button.Tag : button.Name;
            string elementType = button.GetType().ToString();

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, elementType, ref node)) {
                // Apply the new size & location
                button.Location = new Point(Convert.ToInt32(node.Attribute("x", "0")), Convert.ToInt32(node.Attribute("y", "0")));
                button.Size     = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Visibility
                button.Visible  = Convert.ToBoolean(node.Attribute("visible", "true"));

                // Apply the text colour
                string setting = node.Attribute("textColour", "");
                if (setting.Length > 0) {
                    button.TextColour = Color.FromArgb(Convert.ToInt32(setting, 16));
                } // End if

                // Does this control use control actions?
                if (node.HasChild("action")) {
                    // Register this control using a manager. This is a general manager
                    // class which accepts callbacks to communicate with any parent
                    XmlNode action    = node.GetChild("action", 0);
                    string  actType   = action.Attribute("type", "-");
                    string  actScript = action.Attribute("arguments", "-");

                    // Registration happens on every reskin of this button, so reskinning more than
                    // once registers it again with the same tag.
                    ActionManager.RegisterControl(elementTag, actType, actScript);
                } // End if

                // Check if this control has audio support
                if (node.HasChild("audio")) {
                    XmlNode audioConfigurations = node.GetChild("audio", 0);

                    // If the control has audio configurations
                    int total = audioConfigurations.ChildCount("event");
                    for (int i=0;i<total;i++) {
                        // Get the audio node
                        XmlNode audioEvent = audioConfigurations.GetChild("event", i);

                        // Store the data
                        string eventType = audioEvent.Attribute("type", "");
                        // Event types other than "hover" and "activate" are ignored. A repeated
                        // type overwrites the earlier one, so the last entry wins.
                        switch (eventType) {
                            // Hover event
                            case "hover":
                                // Configure the button's audio settings
                                button.HoverAudio = new AudioConfig(m_skinPath + audioEvent.Attribute("file", ""),
                                                                    Convert.ToInt32(audioEvent.Attribute("volume", "0")));
                            break;

                            // Button is selected
                            case "activate":
                                // Configure the button's audio settings
                                button.SelectAudio = new AudioConfig(m_skinPath + audioEvent.Attribute("file", ""),
                                                                     Convert.ToInt32(audioEvent.Attribute("volume", "0")));
                            break;
                        } // End switch
                    } // End for loop
                } // End if

                // Apply the control's font
                string  buttonFont = node.Attribute("font", "-");
                // If the button doesn't use the standard font
                if (buttonFont != "-") {
                    Font currentFont = button.Font;
                    try {
                        // The size goes through Convert.ToInt32, so "10.5" throws, the catch keeps
                        // the previous font, and only whole point sizes take effect.
                        button.Font = new Font(buttonFont, Convert.ToInt32(node.Attribute("fontSize", "12")));
                    } // End try
                    catch {
                        button.Font = currentFont;
                    } // End catch
                } // End if

                // Apply the possibly translated button text
                button.Text = LanguageDb.GetElement(node.Attribute("text", "-"));

                XmlNode current;
                string imagePath;

                // Up state image
                current = GetState(ref node, "up");
                imagePath = current.Attribute("image", "-");
                // If the state has an image
                if (imagePath != "-") {
                    // SkinnedButton paints its images only when all five states are set. Any
                    // missing state image makes it fall back to standard button painting.
                    button.UpImage = LoadImage(m_skinPath + imagePath);
                } // End if

                // Default state image
                current = GetState(ref node, "default");
                imagePath = current.Attribute("image", "-");
                // If the state has an image
                if (imagePath != "-") {
                    button.DefaultImage = LoadImage(m_skinPath + imagePath);
                } // End if

                // Hover state image
                current = GetState(ref node, "hover");
                imagePath = current.Attribute("image", "-");
                // If the state has an image
                if (imagePath != "-") {
                    button.HoverImage = LoadImage(m_skinPath + imagePath);
                } // End if

                // Down state image
                current = GetState(ref node, "down");
                imagePath = current.Attribute("image", "-");
                // If the state has an image
                if (imagePath != "-") {
                    button.DownImage = LoadImage(m_skinPath + imagePath);
                } // End if

                // Disabled state image
                current = GetState(ref node, "disabled");
                imagePath = current.Attribute("image", "-");
                // If the state has an image
                if (imagePath != "-") {
                    button.DisabledImage = LoadImage(m_skinPath + imagePath);
                } // End if
            } // End if
        } // End of ReskinButton

        // Reskin a form
        private static void ReskinForm(ref Control ctrl) {
            // Cast to form
            Form frm = (Form)ctrl;
            
            // Find the element tag/name
            string elementTag = (frm.Name.Length == 0) ? (string)frm.Tag : frm.Name;
            string elementType = frm.GetType().ToString();

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, elementType, ref node)) {
                // Apply the new size
                frm.Size = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Apply the text
                frm.Text = LanguageDb.GetElement(node.Attribute("text", "-"));
            } // End if
        } // End of ReskinForm

        // Default reskinning process
        private static void ReskinDefault(ref Control control) {
            // Find the element tag/name
            string elementTag = (control.Name.Length == 0) ? (string)control.Tag : control.Name;

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, ref node)) {
                // Apply the new size & location
                control.Location = new Point(Convert.ToInt32(node.Attribute("x", "0")), Convert.ToInt32(node.Attribute("y", "0")));
                control.Size     = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Visibility
                control.Visible  = Convert.ToBoolean(node.Attribute("visible", "true"));
            } // End if
        } // End of ReskinDefault

        // Reskin a label
        private static void ReskinLabel(ref Control ctrl) {
            // Cast to label
            Label  lbl = (Label)ctrl;
            // Find the element tag/name
            string elementTag  = (lbl.Name.Length == 0) ? (string)lbl.Tag : lbl.Name;
            string elementType = lbl.GetType().ToString();

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, elementType, ref node)) {
                // Apply the new size & location
                lbl.Location = new Point(Convert.ToInt32(node.Attribute("x", "0")), Convert.ToInt32(node.Attribute("y", "0")));
                lbl.Size     = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Visibility
                lbl.Visible  = Convert.ToBoolean(node.Attribute("visible", "true"));

                // Apply the configuration
                string setting = node.Attribute("textColour", "");
                if (setting.Length > 0) {
                    lbl.ForeColor = Color.FromArgb(Convert.ToInt32(setting, 16));
                }

                // Apply the control's font
                string  lblFont = node.Attribute("font", "-");
                // If the label doesn't use the standard font
                if (lblFont != "-") {
                    Font currentFont = lbl.Font;
                    try {
                        // A failed font creation keeps the label's previous font instead of
                        // leaving it unset.
                        lbl.Font = new Font(lblFont, Convert.ToInt32(node.Attribute("fontSize", "12")));
                    } // End try
                    catch {
                        lbl.Font = currentFont;
                    } // End catch
                } // End if

                // Apply the possibly translated label text
                lbl.Text = LanguageDb.GetElement(node.Attribute("text", "-"));
            } // End if
        } // End of ReskinLabel

        // Reskin a regular button
        private static void ReskinBasicButton(ref Control ctrl) {
            // Cast to button
            Button btn = (Button)ctrl;
            // Find the element tag/name
            string elementTag  = (btn.Name.Length == 0) ? (string)btn.Tag : btn.Name;
            string elementType = btn.GetType().ToString();

            // Try to find the element entry
            XmlNode node = null;
            // If we found the tag in the skin file
            if (GetSkinParameters(elementTag, elementType, ref node)) {
                // Apply the new size & location
                btn.Location = new Point(Convert.ToInt32(node.Attribute("x", "0")), Convert.ToInt32(node.Attribute("y", "0")));
                btn.Size     = new Size (Convert.ToInt32(node.Attribute("width", "0")), Convert.ToInt32(node.Attribute("height", "0")));

                // Visibility
                btn.Visible  = Convert.ToBoolean(node.Attribute("visible", "true"));

                // Apply the configuration
                string setting = node.Attribute("textColour", "");
                if (setting.Length > 0) {
                    btn.ForeColor = Color.FromArgb(Convert.ToInt32(setting, 16));
                }

                // Apply the control's font
                string  btnFont = node.Attribute("font", "-");
                // If the button doesn't use the standard font
                if (btnFont != "-") {
                    Font currentFont = btn.Font;
                    try {
                        btn.Font = new Font(btnFont, Convert.ToInt32(node.Attribute("fontSize", "12")));
                    } // End try
                    catch {
                        btn.Font = currentFont;
                    } // End catch
                } // End if

                // Apply the possibly translated button text
                btn.Text = LanguageDb.GetElement(node.Attribute("text", "-"));
            } // End if
        } // End of ReskinBasicButton

        // Get element's state node
        private static XmlNode GetState(ref XmlNode elementNode, string stateName) {
            // Every element passed here is expected to have a "states" child.
            XmlNode states = elementNode.GetChild("states", 0);
            
            // Go through each state
            for (int i=0;i<states.ChildCount("state");i++) {
                // Get the node
                XmlNode state = states.GetChild("state", i);

                // If the tag matches
                if (state.Attribute("type", "-") == stateName) {
                    // Return the state
                    return state;
                } // End if
            } // End for loop

            // Return null node
            return new XmlNode("");
        } // End of GetState

        // Get skin parameters using only the element name
        private static bool GetSkinParameters(string name, ref XmlNode node) {
            // Go through each element
            for (int i=0;i<m_skinFile.NodeCount("skin/element");i++) {
                // Get the node
                node = m_skinFile.GetNode("skin/element", i);

                // If this is our element
                if (node.Attribute("name", "-") == name) {
                    // The first matching element wins, and later duplicates are ignored. On a
                    // miss, node is left at the last element examined, so callers use it only when
                    // true is returned.
                    return true;
                } // End if
            } // End for loop

            return false;
        } // End of GetSkinParameters

        // Get skin parameters using element name & type
        private static bool GetSkinParameters(string name, string type, ref XmlNode node) {
            // Go through each element
            for (int i=0;i<m_skinFile.NodeCount("skin/element");i++) {
                // Get the node
                node = m_skinFile.GetNode("skin/element", i);

                // If this is our element
                if (node.Attribute("type", "-") == type &&
                    node.Attribute("name", "-") == name) {

                    // Both type and name must match. A name that appears under several types
                    // therefore gives each type its own entry.
                    return true;
                } // End if
            } // End for loop

            return false;
        } // End of GetSkinParameters
    } // End class SkinManager
} // End namespace SkinLib
