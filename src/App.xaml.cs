using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Configuration;
using ZALROVO.Database;
using ZALROVO.Models;
namespace ZALROVO
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The name of the log file
        /// </summary>
        private string logFile;

        /// <summary>
        /// Path to the log file used while loggin exceptions.
        /// </summary>
        public string LogFile
        {
            get
            {
                // Built once and cached; the file lives beside the executing assembly under the
                // name from the LogFile app setting.
                if (logFile == null)
                {
                    logFile = String.Format("{0}\\{1}", 
                        new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(),
                        ConfigurationManager.AppSettings["LogFile"]);
                }
                return logFile;
            }
        }

        /// <summary>
        /// Flag indicating if the app is shutdowning.
        /// </summary>
        public bool IsShutdowning { get; protected set; }

        /// <summary>
        /// Called when an unhandled exception is thrown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Appends, so earlier entries are kept across runs.
            using (StreamWriter sw = new StreamWriter(LogFile, true))
            {
                sw.WriteLine(String.Format("{0}: {1}", DateTime.Now.ToString(), e.Exception.ToString()));
            }
            // Open a window to allow the user to input additional errors information.
            SendError sendError = new SendError();
            sendError.setMessage(e.Exception);
            sendError.Show();
            // Marking it handled keeps the app running so the error window can stay open.
            e.Handled = true;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Makes WPF bindings format numbers and dates with the user's current culture instead
            // of the default en-US.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), 
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
            // Explicit shutdown keeps the app alive when the licence dialog closes before the main
            // window from StartupUri exists; without it, closing that dialog would end the
            // process.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            DbContext ctx = TryFindResource("DbContext") as DbContext;
            if (ctx != null)
            {
                Options options = ctx.Options.Find(Environment.MachineName);
                if (options != null )
                {
                    if (options.LicenseAccepted)
                        return;
                }
            }
            
            // Reached when no context resource was found, no row exists for this machine, or the
            // stored row has the licence not accepted.
            AcceptLicence window = new AcceptLicence();
            if (window.ShowDialog().Value)
            {
                // A new row is added for the machine name, so an existing row with the licence not
                // accepted is not updated and a second row with the same key is attempted.
                ctx.Options.Add(new Options { LicenseAccepted = true, MachineName = Environment.MachineName });
                ctx.SaveChanges();
                window.Close();
            }
            else
            {
                IsShutdowning = true;
                App.Current.Shutdown();
            }
        }
    }
}
