/*
 * Drives a reskinned SkinnedButton through mouse events and clicks, checking which sounds it plays
 * and which image it paints in each state. Sounds are seen as the lines Audio.Play writes to
 * standard output, caught by redirecting Console.Out. Painting is seen by drawing the button into
 * a bitmap and reading pixels whose colours SkinFolder ties to states.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SkinLib.Tests {
    public class SkinnedButtonTests {
        // Raise a protected mouse event, as the form does when the mouse moves
        static void Raise(Control c, string method, EventArgs e) {
            // MethodInfo.Invoke on a virtual method dispatches to the override, so SkinnedButton's
            // own handler runs, not just Control's.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        static SkinnedButton Skinned(string children) {
            // White text lets the paint test tell the text's pixels apart from every state image's
            // colour.
            SkinFolder.Load("<element name='btn' type='SkinLib.SkinnedButton' width='60' height='30' textColour='FFFFFFFF' font='DejaVu Sans' fontSize='12' text='Hi'>" + children + "</element>");
            Control c = new SkinnedButton { Name = "btn" };
            SkinManager.Reskin(ref c);
            return (SkinnedButton)c;
        }

        [Fact]
        public void PlaysHoverSoundOnFirstEnterAndActivateSoundOnClick() {
            // hover.wav is 10 bytes and click.wav 20, as SkinFolder wrote them, and those sizes
            // appear in the printed lines.
            SkinnedButton button = Skinned("<audio><event type='hover' file='hover.wav' volume='-500'/><event type='activate' file='click.wav' volume='-20'/></audio>");
            SkinnedButton silent = new SkinnedButton();
            // A host clears a sound with the struct's default, whose file is null
            silent.HoverAudio = new AudioConfig();
            silent.SelectAudio = new AudioConfig();
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Console.Out is swapped for a StringWriter and restored in finally, so a failing
            // raise cannot leave the console redirected.
            Console.SetOut(output);
            try {
                Raise(button, "OnMouseEnter", EventArgs.Empty);
                // A second enter with no leave in between plays nothing; the leave lets the next
                // enter play the hover sound again.
                Raise(button, "OnMouseEnter", EventArgs.Empty);
                Raise(button, "OnMouseLeave", EventArgs.Empty);
                Raise(button, "OnMouseEnter", EventArgs.Empty);
                button.PerformClick();
                Raise(silent, "OnMouseEnter", EventArgs.Empty);
                // The silent button prints nothing: its sounds have null files.
                silent.PerformClick();
            }
            finally {
                Console.SetOut(console);
            }

            string hover = "Audio: play " + SkinFolder.Folder + "\\hover.wav (10 bytes) at volume -500";
            string click = "Audio: play " + SkinFolder.Folder + "\\click.wav (20 bytes) at volume -20";
            // Two hover lines, one click line, then the empty piece after the last line's newline.
            Assert.Equal(new[] { hover, hover, click, "" }, output.ToString().Split('\n'));
        }

        [Fact]
        public void PaintsTheImageOfEachStateWithCentredText() {
            SkinnedButton button = Skinned(SkinFolder.StateImages());
            // A parent form is needed so AcceptButton can make the button the default one later.
            Form form = new Form();
            form.Controls.Add(button);

            Func<Bitmap> paint = () => {
                Bitmap bitmap = new Bitmap(60, 30);
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 60, 30));
                return bitmap;
            };
            Bitmap up = paint();
            // Pixel (1,1) lies clear of the text, so it shows the up image's red.
            Assert.Equal(Color.Red.ToArgb(), up.GetPixel(1, 1).ToArgb());
            // The text's white pixels lie centred between the edges
            int left = 60, right = 0, top = 30, bottom = 0;
            for (int x=0;x<60;x++) {
                for (int y=0;y<30;y++) {
                    if (up.GetPixel(x, y).ToArgb() == Color.White.ToArgb()) {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            // Proves white pixels were found at all; with none, left would stay 60 and right 0.
            Assert.True(left < right);
            // Centred text spans symmetrically, so left + right sits near width − 1: text from 20
            // to 39 gives 59 − 59 = 0, within 3 pixels of slack. The same check runs vertically
            // against 29.
            Assert.InRange(left + right - 59, -3, 3);
            Assert.InRange(top + bottom - 29, -3, 3);

            Raise(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Color.Blue.ToArgb(), paint().GetPixel(1, 1).ToArgb());
            Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(Color.Yellow.ToArgb(), paint().GetPixel(1, 1).ToArgb());
            Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(button, "OnMouseLeave", EventArgs.Empty);
            form.AcceptButton = button;
            // After mouse up and leave, being the form's AcceptButton selects the default image,
            // lime.
            Assert.Equal(Color.Lime.ToArgb(), paint().GetPixel(1, 1).ToArgb());
            button.Enabled = false;
            Assert.Equal(Color.Gray.ToArgb(), paint().GetPixel(1, 1).ToArgb());

            button.HoverImage = null;
            // With the hover image cleared, the disabled button no longer shows the grey image.
            Assert.NotEqual(Color.Gray.ToArgb(), paint().GetPixel(1, 1).ToArgb());
        }
    }
}
