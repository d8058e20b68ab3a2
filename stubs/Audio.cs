// STAND-IN: this is not Managed DirectX. It stands in for the Windows sound device behind
// Microsoft.DirectX.AudioVideoPlayback.Audio, which no registry serves, with only the members
// SkinnedButton calls. It reads the sound file, and Play writes one line to standard output that
// names the file and the volume in place of the sound.
using System;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback {
    // Audio
    //
    // One sound file, opened and played
    public class Audio {
        //
        // Declarations
        //

        // The open file, its size and the volume
        private string m_file;
        private int    m_length;
        private int    m_volume;

        //
        // Methods
        //

        // Constructor
        public Audio(string file, bool autoPlay) {
            Open(file, autoPlay);
        } // End of Audio

        // Open a sound file, and play it at once if asked
        public void Open(string file, bool autoPlay) {
            // A missing file throws FileNotFoundException
            m_length = File.ReadAllBytes(file).Length;
            m_file   = file;

            if (autoPlay) {
                Play();
            } // End if
        } // End of Open

        // Play the open file
        public void Play() {
            Console.WriteLine("Audio: play " + m_file + " (" + m_length + " bytes) at volume " + m_volume);
        } // End of Play

        // Release the sound device: the stand-in holds none, so there is nothing to release
        public void Dispose() {
        } // End of Dispose

        //
        // Properties
        //

        // Volume, between -10,000 & 0
        public int Volume {
            get {
                return m_volume;
            }

            set {
                m_volume = value;
            }
        } // End of Volume
    } // End class Audio
} // End namespace Microsoft.DirectX.AudioVideoPlayback
