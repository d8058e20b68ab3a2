using System;
using System.Windows.Forms;

using CoreLib;

namespace SkinLib.Example {
    //
    // ExampleForm
    //
    // A host program's form, re-skinned from
    // skin\skin.xml beside the program
    public class ExampleForm : Form {
        //
        // Methods
        //

        // Constructor: the controls, found by the skin by Name
        public ExampleForm() {
            Name = "mainForm";

            Panel banner = new Panel();
            banner.Name = "banner";
            Controls.Add(banner);

            SkinnedButton play = new SkinnedButton();
            play.Name = "playButton";
            Controls.Add(play);

            Label title = new Label();
            title.Name = "titleLabel";
            Controls.Add(title);

            Button quit = new Button();
            quit.Name = "quitButton";
            quit.Click += new EventHandler(OnQuit);
            Controls.Add(quit);

            TextBox name = new TextBox();
            name.Name = "nameBox";
            Controls.Add(name);
        } // End of ExampleForm

        // Close the form
        private void OnQuit(object sender, EventArgs e) {
            Close();
        } // End of OnQuit

        // Load the language & skin, reskin the form, then run it
        [STAThread]
        public static void Main() {
            // The skin folder lies beside the program
            string skinFolder = AppDomain.CurrentDomain.BaseDirectory + "skin\\";
            LanguageDb.Load(skinFolder + "language.xml");
            SkinManager.Load(skinFolder + "skin.xml");

            // Reskin the form & each of its controls
            Control form = new ExampleForm();
            SkinManager.Reskin(ref form);
            for (int i=0;i<form.Controls.Count;i++) {
                Control ctrl = form.Controls[i];
                SkinManager.Reskin(ref ctrl);
            } // End for loop

            // What the skin gave the button
            string[] action = ActionManager.GetAction("playButton");
            Console.WriteLine("playButton action: " + action[0] + " " + action[1]);
            foreach (AudioConfig sound in SkinManager.GetAudioConfiguration("playButton", "SkinLib.SkinnedButton", "event")) {
                Console.WriteLine("playButton sound: " + sound.file + " at volume " + sound.volume);
            } // End foreach

            Application.Run((Form)form);
        } // End of Main
    } // End class ExampleForm
} // End namespace SkinLib.Example
