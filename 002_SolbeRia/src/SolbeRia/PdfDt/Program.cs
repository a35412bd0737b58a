using System;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using SolbeRia.PdfDt.Controls;
using log4net;
using SolbeRia.Utilities;
using SolbeRia.PdfDt.Resources;

namespace SolbeRia.PdfDt
{
    static class Program
    {
        internal static readonly ILog log = LogManager.GetLogger(
             System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.ThreadException += new ThreadExceptionEventHandler((sender, e) =>
             {
                 HandleUncaughtException(sender, e.Exception);
             });

            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((sender, e) =>
            {
                HandleUncaughtException(sender, e.ExceptionObject as Exception);
            });

            try
            {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
                Form mainForm = null;
                bool exitApp = false;
                // Init logging
                Log4net_InitOutputFolder();
                mainForm = new Main(args, out exitApp);

                if (!exitApp)
                {
                    Application.Run(mainForm);
            }

            }
            catch (Exception e)

            {
                HandleUncaughtException(null, e);
            }
        }

        // Windows XP uses %USERPROFILE% as APPDATA base directory XP
        // Windows XP uses %USERPROFILE%\Local Settings\Application Data as LOCALAPPDATA base directory
        // Windows Vista uses %APPDATA% and %LOCALAPPDATA% as base directory
        // application specific path is fixed with a shared folder for all users
        public static bool WinXP()
        {
            Version windowsXP = new Version(5, 1);
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                    && new Version(Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor) == windowsXP;
        }

        /// <summary>
        /// Initializes the log4net output folder below the application data folder.
        /// </summary>
        static void Log4net_InitOutputFolder()
        {
            try
            {
                bool simplifyPath = true;
                string basePath;
                string logPath;

                if (simplifyPath)
                {
                    basePath = Environment.GetEnvironmentVariable("APPDATA");
                    logPath = @"\SolbeRia";
                }
                else if (WinXP())
                {
                    basePath = Environment.GetEnvironmentVariable("USERPROFILE");
                    logPath = @"\Local Settings\Application Data\SolbeRia";
                }
                else
                {
                    basePath = Environment.GetEnvironmentVariable("LOCALAPPDATA");
                    logPath = @"\SolbeRia";
                }

                string path = basePath + logPath;
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                    // created already
                }

                GlobalContext.Properties["fname"] = path;

                log4net.Config.XmlConfigurator.Configure();



            }
            catch (Exception e)
            {
                HandleUncaughtException(null, e);
            }
        }

        /// <summary>
        /// Registered GUI exception handler to handle otherwise uncaught exceptions.
        /// 
        /// Declared explicitly here instead of inline lambda expression to handle those exceptions that are not
        /// already caught and handled.
        /// 
        /// </summary>
        private static void HandleUncaughtException(object sender, Exception ex)
        {
            string displayedMessage = Strings.MSG_UNHANDLEDEXCEPTION_MAIN;

            try
            {
                // carefully log
                log.Error(displayedMessage, ex);

                // construct displayed message appending info where crash report has been written to
                displayedMessage += Environment.NewLine + Environment.NewLine + // carriage return string is environment-specific
                    String.Format(Strings.MSG_UNHANDLEDEXCEPTION_WRITTENTOLOG, log4net_wrapper.GetOutputFile());
            }
            catch
            {
                // carefully attempt display only, avoiding further crashes

                // construct displayed message appending info where crash report has been written to
                displayedMessage += Environment.NewLine + Environment.NewLine + // carriage return string is environment-specific
                    Strings.MSG_UNHANDLEDEXCEPTION_NOTWRITTENTOLOG;

                if (ex != null)
                {
                    displayedMessage = displayedMessage
                        + Environment.NewLine
                        + ex.Message
                        + Environment.NewLine
                        + ex.StackTrace;
                }
            }

            // Display message in message box

            MessageBox.Show(null, displayedMessage, Strings.MSG_UNHANDLEDEXCEPTION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }



}
