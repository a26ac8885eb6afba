/*
 * Displays an exception's message and lets the user choose whether to pass it to
 * Reporting.SendError; either button ends the whole application.
 */
using System;
using ZALROVO.Misc;
using System.Windows;

namespace ZALROVO
{
    /// <summary>
    /// Interaction logic for ErrorReporting.xaml
    /// </summary>
    public partial class SendError
    {

        internal Reporting report { get; set; }

        public Exception exception { get; set; }

        public SendError()
        {
            InitializeComponent();
        }

        public void setMessage(Exception ex)
        {
            // A null exception, or one with an empty message, leaves both the text block and the
            // stored exception unchanged.
            if(ex != null && ex.Message != "")
            {
                MessageBlock.Text = ex.Message;
                this.exception = ex;
            }
        }

        public void send_click(object sender, EventArgs ea)
        {
            report = new Reporting();
            report.SendError(exception);
            Application.Current.Shutdown();
        }
        public void nosend_click(object sender, EventArgs ea)
        {
            Application.Current.Shutdown();
        }
    }
}
