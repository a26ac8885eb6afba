/*
 * Sends real mail through Reporting to a local netDumbster SMTP server started on the configured
 * MailPort, then inspects what the server received. The second test starts no server and expects
 * Send to report failure. The first test can pass only if MailHost in App.config points at the
 * machine running the tests.
 */
using System;
using System.Configuration;
using System.Linq;
using netDumbster.smtp;
using Xunit;
using ZALROVO.Misc;

namespace ZALROVO.Tests
{
    /// <summary>
    /// Feedback and error reports, sent to netDumbster on the port that App.config names.
    /// </summary>
    public class ReportingTests
    {
        /// <summary>
        /// Reads the same MailPort setting that Reporting's Send parses, so the server and the
        /// client use one port.
        /// </summary>
        private static int Port
        {
            get { return Int32.Parse(ConfigurationManager.AppSettings["MailPort"]); }
        }

        [Fact]
        public void FeedbackAndErrorReachTheConfiguredRecipient()
        {
            using (SimpleSmtpServer server = SimpleSmtpServer.Start(Port))
            {
                Reporting report = new Reporting();
                Assert.True(report.SendFeedback("Gute Arbeit", "kunde@example.com"));
                Assert.True(report.SendError(new InvalidOperationException("Datenbank fehlt")));

                // Counting both mails shows neither send was lost; the recipient check then holds
                // for each of them.
                Assert.Equal(2, server.ReceivedEmailCount);
                foreach (SmtpMessage mail in server.ReceivedEmail)
                {
                    Assert.Equal(ConfigurationManager.AppSettings["MailTo"], mail.ToAddresses.Single().Address);
                }
                // Each mail is picked by its subject, not by its position in the received list.
                SmtpMessage feedback = server.ReceivedEmail.Single(mail => mail.Subject == "Feedback");
                Assert.Equal("kunde@example.com", feedback.FromAddress.Address);
                Assert.Contains("Gute Arbeit", feedback.MessageParts[0].BodyData);
                SmtpMessage error = server.ReceivedEmail.Single(mail => mail.Subject == "Fehlerbericht");
                Assert.Contains("Datenbank fehlt", error.MessageParts[0].BodyData);
            }
        }

        [Fact]
        public void FeedbackFailsWhenNoServerListens()
        {
            // With no server started, the connection fails and Send catches the exception and
            // returns false; this relies on nothing else listening on MailPort.
            Assert.False(new Reporting().SendFeedback("Gute Arbeit", "kunde@example.com"));
        }
    }
}
