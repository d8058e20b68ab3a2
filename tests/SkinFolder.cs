using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CoreLib;
using SkinLib;
using Xunit;

// SkinManager, LanguageDb and ActionManager are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkinLib.Tests {
    // A temporary skin folder with one solid-colour image a button state, two sounds and a
    // language file, whose skin the tests write and load as a host program does
    public static class SkinFolder {
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "skinlib-" + Guid.NewGuid().ToString("N"))).FullName;
        public static readonly string[] States = { "up", "default", "hover", "down", "disabled" };
        public static readonly Color[] Colours = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Gray };

        static SkinFolder() {
            for (int i=0;i<States.Length;i++) {
                using (Bitmap image = new Bitmap(60, 30)) {
                    using (Graphics g = Graphics.FromImage(image)) {
                        g.Clear(Colours[i]);
                    }
                    image.Save(Path.Combine(Folder, States[i] + ".png"), ImageFormat.Png);
                }
            }
            File.WriteAllBytes(Path.Combine(Folder, "hover.wav"), new byte[10]);
            File.WriteAllBytes(Path.Combine(Folder, "click.wav"), new byte[20]);
            File.WriteAllText(Path.Combine(Folder, "language.xml"), "<language><element name='greeting' text='Hello'/></language>");
            LanguageDb.Load(Folder + "\\language.xml");
        }

        // The states element giving every button state its image
        public static string StateImages() {
            string states = "";
            foreach (string state in States) {
                states += "<state type='" + state + "' image='" + state + ".png'/>";
            }
            return "<states>" + states + "</states>";
        }

        // Write a skin of these elements and load it by a path with backslashes
        public static void Load(string elements) {
            File.WriteAllText(Path.Combine(Folder, "skin.xml"), "<skin>" + elements + "</skin>");
            SkinManager.Load(Folder + "\\skin.xml");
        }
    }
}
