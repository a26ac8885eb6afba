/*
 * Main window that, unless App reports a shutdown in progress, makes the application end when its
 * last window closes, and opens feedback and info windows from its menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZALROVO
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            if (!(Application.Current as App).IsShutdowning)
            {
                Application.Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
        }

        private void FeedbackMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Feedback fb = new Feedback();
            fb.Owner = this;
            fb.Show();
        }
        private void InfoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Info info = new Info();
            info.Owner = this;
            // Info is shown modally with ShowDialog, unlike the modeless Feedback window above.
            info.ShowDialog();
        }
    }
}
