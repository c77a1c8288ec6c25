/*
 * Starts the crash report window from the command line. The first argument is a hex number handed
 * to CrashReportViewModel, and an optional second argument names the culture for the URL and
 * Message resources. With no arguments the application shuts down without showing anything. The
 * Arabic window is chosen only when an Arabic culture is active and the Message resources hold an
 * Arabic ToolTitle that differs from the neutral one; otherwise the standard window is shown.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using CrashReport.ViewModel;
using CrashReport.Properties.Resources.URL;
using CrashReport.Properties.Resources.Message;
using CrashReport.View;

namespace CrashReport
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        // for Console
        [DllImport("Kernel32.dll")]
        public static extern bool AttachConsole(int processId);
        
        void Application_Startup(object sender, StartupEventArgs e)
        {
            // for Console
            AttachConsole(-1);

            UInt64 crashObj = 0;

            if (e.Args.Length == 0)
            {
                // Without the hex argument there is nothing to report, so the app exits before any
                // window exists.
                Shutdown();
                return;
            }


            // The value is parsed as hex without a 0x prefix, so "1A2B" gives 6699. Non-hex text,
            // or more than 16 hex digits, makes Parse throw.
            if (e.Args.Length != 0)
                crashObj = UInt64.Parse(e.Args[0], System.Globalization.NumberStyles.HexNumber);

            if (e.Args.Length > 1)
            {
                // Both resource classes get the same culture so that the URLs and the texts come
                // from the same language.
                URL.Culture = new System.Globalization.CultureInfo(e.Args[1]);
                Message.Culture = new System.Globalization.CultureInfo(e.Args[1]);
            }

            bool useArabicXaml = false;
            if (System.Globalization.CultureInfo.CurrentCulture.Name.StartsWith("ar") ||
                (Message.Culture != null && Message.Culture.Name.StartsWith("ar")))
            {
                // If no Arabic translation exists, ResourceManager falls back to the neutral
                // resources and both titles match. Comparing them therefore detects a real Arabic
                // resource set.
                string NeutralCultureTitle = Message.ResourceManager.GetString("ToolTitle", new System.Globalization.CultureInfo(""));
                string ArabicCultureTitle  = Message.ResourceManager.GetString("ToolTitle", new System.Globalization.CultureInfo("ar"));

                if (string.Compare(NeutralCultureTitle, ArabicCultureTitle, StringComparison.Ordinal) != 0)
                {
                    useArabicXaml = true;
                }
            }

            if (useArabicXaml == false)
            {
                // Each window gets a fresh view model over the same value. Window_Closing in both
                // views expects DataContext to be this type.
                var view = new CrashReportView()
                {
                    DataContext = new CrashReportViewModel(crashObj),
                    Top = 100,
                    Left = 100
                };
                view.Show();
            }
            else
            {
                var view = new ArabicCrashReportView()
                {
                    DataContext = new CrashReportViewModel(crashObj),
                    Top = 100,
                    Left = 100
                };
                view.Show();
            }
        }
    }
}
