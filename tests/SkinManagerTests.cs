/*
 * Each test writes a one-element skin through SkinFolder, loads it, reskins a fresh control of the
 * named kind and checks what the skin set on it. SkinFolder's images are solid colours by state:
 * up red, default lime, hover blue, down yellow, disabled gray. So a single pixel shows which
 * image was applied. Its language file maps greeting to Hello, which shows whether text was
 * translated. Skin colours are eight hex digits, alpha first.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CoreLib;
using SkinLib;
using Xunit;

namespace SkinLib.Tests {
    public class SkinManagerTests {
        /// <summary>
        /// A nested form type; its full name, with the '+' that marks nesting, is written as the
        /// element's type in FormTakesSizeAndTranslatedTitle.
        /// </summary>
        public class MainForm : Form { }

        /// <summary>
        /// SkinManager.Reskin takes its control by ref, so the argument goes into a local and
        /// whatever the local holds afterwards is returned.
        /// </summary>
        static Control Reskin(Control control) {
            Control c = control;
            SkinManager.Reskin(ref c);
            return c;
        }

        [Fact]
        public void PanelTakesLayoutColoursAndImage() {
            // foreColour FF0000FF is opaque blue, backColour FF00FF00 opaque lime, and up.png is
            // SkinFolder's red image, as the asserts below expect.
            SkinFolder.Load("<element name='pnl' type='System.Windows.Forms.Panel' x='5' y='6' width='70' height='40' visible='false'>" +
                            "<states><state type='default' foreColour='FF0000FF' backColour='FF00FF00' image='up.png'/></states></element>");
            Panel panel = (Panel)Reskin(new Panel { Name = "pnl" });

            Assert.Equal(new Rectangle(5, 6, 70, 40), panel.Bounds);
            Assert.False(panel.Visible);
            Assert.Equal(Color.Blue.ToArgb(), panel.ForeColor.ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), panel.BackColor.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)panel.BackgroundImage).GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void SkinnedButtonTakesLayoutFontImagesAndRegistersItsAction() {
            SkinFolder.Load("<element name='btn' type='SkinLib.SkinnedButton' x='1' y='2' width='60' height='30' textColour='FF0000FF' font='DejaVu Serif' fontSize='14' text='greeting'>" +
                            SkinFolder.StateImages() + "<action type='script' arguments='run.txt'/></element>");
            SkinnedButton button = new SkinnedButton { Name = "btn" };
            // A second reskin registers the same tag again, which replaces the action entry rather
            // than adding one, and leaves every checked value as after the first.
            Reskin(button);
            Reskin(button);

            Assert.Equal(new Rectangle(1, 2, 60, 30), button.Bounds);
            Assert.Equal(Color.Blue.ToArgb(), button.TextColour.ToArgb());
            Assert.Equal("DejaVu Serif", button.Font.Name);
            Assert.Equal(14, button.Font.Size);
            // text='greeting' is looked up in SkinFolder's language file, giving Hello.
            Assert.Equal("Hello", button.Text);
            // Listed in the order of SkinFolder.States, so the i-th image must carry the i-th
            // colour of SkinFolder.Colours.
            Image[] images = { button.UpImage, button.DefaultImage, button.HoverImage, button.DownImage, button.DisabledImage };
            for (int i=0;i<images.Length;i++) {
                Assert.Equal(SkinFolder.Colours[i].ToArgb(), ((Bitmap)images[i]).GetPixel(0, 0).ToArgb());
            }
            Assert.Equal(new[] { "script", "run.txt" }, ActionManager.GetAction("btn"));
            // An unregistered tag reads back as null, not as an empty action.
            Assert.Null(ActionManager.GetAction("nothing"));
        }

        [Fact]
        public void LabelTakesLayoutColourFontAndTranslatedText() {
            SkinFolder.Load("<element name='lbl' type='System.Windows.Forms.Label' x='3' y='4' width='80' height='20' textColour='FFFF0000' font='DejaVu Serif' fontSize='10' text='greeting'/>");
            Control label = Reskin(new Label { Name = "lbl" });

            Assert.Equal(new Rectangle(3, 4, 80, 20), label.Bounds);
            Assert.Equal(Color.Red.ToArgb(), label.ForeColor.ToArgb());
            Assert.Equal("DejaVu Serif", label.Font.Name);
            Assert.Equal("Hello", label.Text);
        }

        [Fact]
        public void PlainButtonTakesLayoutColourFontAndTextAsWritten() {
            SkinFolder.Load("<element name='ok' type='System.Windows.Forms.Button' x='7' y='8' width='90' height='25' textColour='FF00FF00' font='DejaVu Serif' fontSize='11' text='Not a key'/>");
            Control button = Reskin(new Button { Name = "ok" });

            Assert.Equal(new Rectangle(7, 8, 90, 25), button.Bounds);
            Assert.Equal(Color.Lime.ToArgb(), button.ForeColor.ToArgb());
            Assert.Equal(11, button.Font.Size);
            // "Not a key" has no entry in the language file, so the text comes through as written.
            Assert.Equal("Not a key", button.Text);
        }

        [Fact]
        public void FormTakesSizeAndTranslatedTitle() {
            SkinFolder.Load("<element name='main' type='" + typeof(MainForm) + "' width='300' height='200' text='greeting'/>");
            Control form = Reskin(new MainForm { Name = "main" });

            Assert.Equal(new Size(300, 200), form.Size);
            Assert.Equal("Hello", form.Text);
        }

        [Fact]
        public void OtherControlIsMatchedByNameAlone() {
            // type='anything' names no control class, yet the TextBox is still laid out and
            // hidden, so the element is found by its name alone.
            SkinFolder.Load("<element name='box' type='anything' x='9' y='10' width='50' height='60' visible='false'/>");
            Control box = Reskin(new TextBox { Name = "box", Multiline = true });

            Assert.Equal(new Rectangle(9, 10, 50, 60), box.Bounds);
            Assert.False(box.Visible);
        }

        [Fact]
        public void AudioConfigurationListsTheControlsSoundsOfOneType() {
            SkinFolder.Load("<element name='btn' type='SkinLib.SkinnedButton'><audio>" +
                            "<event type='hover' file='hover.wav' volume='-100'/><event type='activate' file='click.wav'/><music file='song.mp3'/></audio></element>");
            // Only the event children come back, in file order; the music element has another
            // child name. Each file is joined to the skin folder with a backslash, and an event
            // with no volume gets 0.
            ArrayList events = SkinManager.GetAudioConfiguration("btn", "SkinLib.SkinnedButton", "event");

            Assert.Equal(2, events.Count);
            Assert.Equal(SkinFolder.Folder + "\\hover.wav", ((AudioConfig)events[0]).file);
            Assert.Equal(-100, ((AudioConfig)events[0]).volume);
            Assert.Equal(SkinFolder.Folder + "\\click.wav", ((AudioConfig)events[1]).file);
            Assert.Equal(0, ((AudioConfig)events[1]).volume);
            // An unknown control gives an empty list, not null.
            Assert.Empty(SkinManager.GetAudioConfiguration("nothing", "SkinLib.SkinnedButton", "event"));
        }

        [Fact]
        public void FractionalFontSizeOrMissingEntryLeavesControlAsItWas() {
            // fontSize 10.5 is not a whole number, and the label must keep the very same Font
            // instance.
            SkinFolder.Load("<element name='lbl' type='System.Windows.Forms.Label' font='DejaVu Serif' fontSize='10.5' text='greeting'/>");
            Label label = new Label { Name = "lbl" };
            Font font = label.Font;
            Reskin(label);
            // No element is named other, so this label's text and bounds must survive the reskin
            // untouched.
            Label other = new Label { Name = "other", Text = "kept", Bounds = new Rectangle(1, 2, 3, 4) };
            Reskin(other);

            Assert.Same(font, label.Font);
            Assert.Equal("kept", other.Text);
            Assert.Equal(new Rectangle(1, 2, 3, 4), other.Bounds);
        }
    }
}
