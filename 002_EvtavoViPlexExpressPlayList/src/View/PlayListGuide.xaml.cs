/*
 * A guide window whose view model is built from the given type. Type 1 gets a larger window and
 * larger fonts. A media clip plays in an endless loop until the window is closed.
 */
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View 
{
    public partial class PlayListGuide : Window 
    {
        public PlayListGuide(int type) 
        {
            this.InitializeComponent();
            this.DataContext = new PlayListGuideViewModel(type);
            if (type == 1)
            {
                this.Width = 590;
                this.Height = 650;
                this.TipPlayGuide.FontSize = 16;
                this.Directive.FontSize = 12;
            }

            this.mediaElement.MediaEnded += new RoutedEventHandler(this.MediaElement_MediaEnded);
            this.mediaElement.Play();
        }

        private void Button_Click(object sender, RoutedEventArgs e) 
        {
            Close();
        }

        private void MediaElement_MediaEnded(object sender, RoutedEventArgs e) 
        {
            // Rewinding to zero on MediaEnded and calling Play again is what makes the clip loop.
            this.mediaElement.Position = new TimeSpan(0L);
            this.mediaElement.Play();
        }
    }
}
