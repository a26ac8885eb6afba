/*
 * Shows the licence text and reports the user's choice. The constructor loads
 * Resources/Licence.txt from the application base directory into licenseBox. OK or Cancel then
 * sets the dialog result to true or false and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace ZALROVO
{
    /// <summary>
    /// Interaktionslogik für AcceptLicence.xaml
    /// </summary>
    public partial class AcceptLicence : Window
    {
        public AcceptLicence()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates licenseBox. A missing file throws
            // out of the constructor.
            this.readLicence();
        }

        /*
         * Methods
         */
        public void readLicence()
        {
            String license;
            // The file lies beside the executable, whatever the current directory.
            using (StreamReader stream = new StreamReader(File.OpenRead(AppDomain.CurrentDomain.BaseDirectory+"Resources/Licence.txt")))
            {
                license = stream.ReadToEnd();
            }
            this.licenseBox.AppendText(license);
        }


        /*
         *      Event Handler
         */

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

    }
}
