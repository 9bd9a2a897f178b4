using System;
using System.Windows.Controls;

namespace SilverlightApplication3
{
    /// <summary>
    /// One sound: M is the MediaElement the board adds to its canvas; it waits for play().
    /// </summary>
    public class sound_control
    {
        MediaElement m = new MediaElement();

        public sound_control(string path_in)
        {
            m.AutoPlay = false;
            m.Source = new Uri(path_in, UriKind.Relative);
        }

        public MediaElement M { get { return m; } }

        // Plays the sound from its start.
        public void play()
        {
            m.Stop();
            m.Play();
        }
    }
}
