using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;

namespace SkinLib {
    // Skinned button control
    public class SkinnedButton : System.Windows.Forms.Button {
        //
        // Member Variables
        //

        // Button images, image order is Up, Default, Hover,
        // Pressed, and Off.
        private Image m_upImage;         // Up image
        /// <summary>
        /// All five images must be non-null for custom painting. A single null switches the whole
        /// button back to base painting.
        /// </summary>
        private Image m_downImage;       // Down image
        private Image m_hoverImage;      // Hover image
        private Image m_defaultImage;    // Default image
        private Image m_disabledImage;   // Disabled image

        // Text colour
        private Color m_textColour;

        // Used to determine between
        // hover & default, and mouse down
        private bool m_buttonDown;
        /// <summary>
        /// Set between enter and leave. It stops the hover sound replaying, and together with
        /// m_buttonDown it picks which image to draw.
        /// </summary>
        private bool m_inRegion;

        // The hover audio
        private AudioConfig m_hoverAudio;

        // The selected audio
        private AudioConfig m_selectAudio;

        // The audio player used for both
        // of this button's sounds.
        private Microsoft.DirectX.AudioVideoPlayback.Audio m_buttonAudio;

        //
        // Methods
        //

        // Component designer variable
        private System.ComponentModel.Container components = null;

        // Constructor
        public SkinnedButton() {
            // Required for Windows Forms Designer support
            InitializeComponent();

            // Button starts up & outside the region
            m_buttonDown = false;
            m_inRegion   = false;

            // Hover and click audio start with no file until the skin assigns them.
            m_hoverAudio  = new AudioConfig("", 0);
            m_selectAudio = new AudioConfig("", 0);

            // Set the default colour
            m_textColour = Color.White;
        } // End of SkinnedButton

        // Clean up any currently used resources
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                } // End if components != null

                // Release the sound player
                if (m_buttonAudio != null) {
                    m_buttonAudio.Dispose();
                } // End if m_buttonAudio != null
            } // End if disposing

            // Base dispose
            base.Dispose(disposing);
        } // End of Dispose

        // Mouse down method
        protected override void OnMouseDown(MouseEventArgs e) {
            // Button is down
            m_buttonDown = true;

            // Repaints immediately so the down image shows while the button is held.
            Refresh();

            // Do the basic process
            base.OnMouseDown(e);
        } // End of OnMouseDown

        // Mouse up method
        protected override void OnMouseUp(MouseEventArgs e) {
            // Button it up
            m_buttonDown = false;

            Refresh();

            // Do the basic process
            base.OnMouseUp(e);
        } // End of OnMouseUp

        // When the mouse enters the region
        protected override void OnMouseEnter(EventArgs e) {
            // Play the audio only when we weren't already
            // in the region.
            if (!m_inRegion && !String.IsNullOrEmpty(m_hoverAudio.file)) {
                // Load up the sound
                if (m_buttonAudio == null) {
                    // A single player is shared by both sounds. Opening the click sound replaces
                    // the hover sound, so a click cuts off a hover sound that is still playing.
                    m_buttonAudio = new Audio(m_hoverAudio.file, false);
                }
                else {
                    m_buttonAudio.Open(m_hoverAudio.file, false);
                } // End else

                // Configure the audio & play it
                m_buttonAudio.Volume = m_hoverAudio.volume;
                m_buttonAudio.Play();
            } // End if

            // Set after the sound check so only the first enter plays the hover sound.
            m_inRegion   = true;

            Refresh();

            base.OnMouseEnter(e);
        } // End of OnMouseEnter

        // When the mouse is no loner in the region
        protected override void OnMouseLeave(EventArgs e) {
            m_inRegion   = false;

            Refresh();

            base.OnMouseLeave(e);
        } // End of OnMouseLeave

        // Fired when the user clicks on the button
        protected override void OnClick(EventArgs e) {
            // Play the selected sound
            if (!String.IsNullOrEmpty(m_selectAudio.file)) {
                // Load up the sound
                if (m_buttonAudio == null) {
                    // This is the same shared player as the hover sound; the last file opened is
                    // the one that plays.
                    m_buttonAudio = new Audio(m_selectAudio.file, false);
                }
                else {
                    m_buttonAudio.Open(m_selectAudio.file, false);
                } // End else

                // Configure the audio & play it
                m_buttonAudio.Volume = m_selectAudio.volume;
                m_buttonAudio.Play();
            } // End if

            base.OnClick(e);
        } // End of OnClick

        // Paint method
        protected override void OnPaint(PaintEventArgs e) {
            // Check the child states
            if (m_upImage == null || m_downImage == null || m_hoverImage == null || m_defaultImage == null || m_disabledImage == null) {
                // Do the default painting
                base.OnPaint(e);

                return;
            } // End if

            // Create a brush for displaying the button text
            Brush textBrush = new SolidBrush(m_textColour);

            // Map the image resolution to the display resolution
            e.Graphics.ScaleTransform(m_upImage.HorizontalResolution / e.Graphics.DpiX, 
                                      m_upImage.VerticalResolution / e.Graphics.DpiY);

            // Draw the appropriate image
            if (!Enabled) {
                // Draw the disabled image
                e.Graphics.DrawImage(m_disabledImage, 0, 0);
            }
            else if (m_buttonDown) {
                // Draw the down image
                e.Graphics.DrawImage(m_downImage, 0, 0);
            }
            else if (m_inRegion) {
                // Draw the hover image
                e.Graphics.DrawImage(m_hoverImage, 0, 0);
            }
            else {
                // IsDefault is true when this is the form's default (accept) button.
                e.Graphics.DrawImage((IsDefault) ? m_defaultImage : m_upImage, 0, 0);
            } // End else if

            // Undo the transformations
            e.Graphics.ResetTransform();
            
            // Draw the text
            SizeF textRender = e.Graphics.MeasureString(Text, Font, Size.Width);
            // The text is centred. A 100 pixel wide button with 40 pixels of text draws it at x =
            // (100-40)*0.5 = 30.
            e.Graphics.DrawString(Text, Font, textBrush, (Size.Width-textRender.Width) * 0.5f, (Size.Height-textRender.Height) * 0.5f);

            // Release the brush's GDI handle
            textBrush.Dispose();
        } // End of OnPaint

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        } // End of InitializeComponent

        //
        // Properties
        //

        // Text colour
        public Color TextColour {
            get {
                return m_textColour;
            }

            set {
                m_textColour = value;
            }
        } // End of TextColour

        // Up image
        public Image UpImage {
            get {
                return m_upImage;
            }

            set {
                m_upImage = value;
            }
        } // End of UpImage

        // Down image
        public Image DownImage {
            get {
                return m_downImage;
            }

            set {
                m_downImage = value;
            }
        } // End of DownImage

        // Hover image
        public Image HoverImage {
            get {
                return m_hoverImage;
            }

            set {
                m_hoverImage = value;
            }
        } // End of HoverImage

        // Default image
        public Image DefaultImage {
            get {
                return m_defaultImage;
            }

            set {
                m_defaultImage = value;
            }
        } // End of DefaultImage

        // Disabled image
        public Image DisabledImage {
            get {
                return m_disabledImage;
            }

            set {
                m_disabledImage = value;
            }
        } // End of DisabledImage

        // Hover audio
        public AudioConfig HoverAudio {
            get {
                return m_hoverAudio;
            }

            set {
                m_hoverAudio = value;
            }
        } // End of HoverAudio

        // Selected audio
        public AudioConfig SelectAudio {
            get {
                return m_selectAudio;
            }

            set {
                m_selectAudio = value;
            }
        } // End of SelectAudio
   } // End class SkinnedButton
} // End namespace SkinLib
