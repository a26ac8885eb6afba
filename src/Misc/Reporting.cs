using System;
using System.Configuration;
using System.Net.Mail;

namespace ZALROVO.Misc
{
    /// <summary>
    /// Sends feedback and error reports by mail to the server and recipient named in the
    /// MailHost, MailPort and MailTo app settings.
    /// </summary>
    public class Reporting
    {
        /// <summary>
        /// Sends the feedback text from the user's address; false when the mail can't go out.
        /// </summary>
        public bool SendFeedback(string text, string mail)
        {
            return Send(mail, "Feedback", text);
        }

        /// <summary>
        /// Sends the exception's text from the MailFrom address; false when the mail can't go out.
        /// </summary>
        public bool SendError(Exception exception)
        {
            return Send(ConfigurationManager.AppSettings["MailFrom"], "Fehlerbericht", exception.ToString());
        }

        private bool Send(string from, string subject, string body)
        {
            try
            {
                using (SmtpClient client = new SmtpClient(ConfigurationManager.AppSettings["MailHost"],
                    Int32.Parse(ConfigurationManager.AppSettings["MailPort"])))
                using (MailMessage message = new MailMessage(from, ConfigurationManager.AppSettings["MailTo"], subject, body))
                {
                    client.Send(message);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
