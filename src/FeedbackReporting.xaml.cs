/*
 * Feedback window that checks that the feedback text and the e-mail field are both filled in,
 * passes them to Reporting.SendFeedback, and tells the user whether sending succeeded before
 * closing itself.
 */
using System;
using System.Windows;
using ZALROVO.Misc;

namespace ZALROVO
{
    /// <summary>
    /// Interaction logic for FeedbackReporting.xaml
    /// </summary>
    public partial class Feedback : Window
    {
        public Feedback()
        {
            InitializeComponent();
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            Reporting report = new Reporting();
            // Each empty field shows an error and returns before anything is sent, leaving the
            // window open for correction.
            if (String.IsNullOrEmpty(txtFeedback.Text))
            {
                MessageBox.Show("Sie haben kein Feedback eingegeben", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (String.IsNullOrEmpty(txtMail.Text))
            {
                MessageBox.Show("Sie haben keine E-Mail Adresse eingegeben", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The boolean result only selects which message appears; the window closes after both
            // success and failure.
            if (report.SendFeedback(txtFeedback.Text, txtMail.Text))
            {
                MessageBox.Show("Ihr Feedback wurde erfolgreich versendet", "Feedback versendet", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Ihr Feedback konnte leider nicht verschickt werden. Bitte versuchen Sie es nachher erneut.", "Ein Fehler ist aufgetreten", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without sending anything.
            this.Close();
        }
    }
}
