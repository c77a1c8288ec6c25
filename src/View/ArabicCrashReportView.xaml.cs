/*
 * Code-behind for the Arabic-layout crash report window. It adds the minimize box to the native
 * window style, wires the system window commands for the window's own title bar buttons, and opens
 * browser or Explorer links. Window_Closing reads the state from the CrashReportViewModel set as
 * DataContext and blocks closing while a report is idle, being created or being canceled. Every
 * close path, including ComplatedButton_Click, passes through that check.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using CrashReport.ViewModel;
using CrashReport.Properties.Resources.URL;
using CrashReport.Properties.Resources.Message;
using System.Globalization;

namespace CrashReport.View
{
    /// <summary>
    /// ArabicCrashReportView.xaml の相互作用ロジック
    /// </summary>
    public partial class ArabicCrashReportView : Window
    {
        /// <summary>
        /// Win32 calls used to read and write the window style bits.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HWND exists only once the source is initialized, which is why the style is
            // changed here rather than in the constructor.
            var hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // ウィンドウスタイル設定
            const int GWL_STYLE = -16;
            const int WS_MAXIMIZEBOX = 0x10000;
            const int WS_MINIMIZEBOX = 0x20000;
            const int WS_SYSMENU = 0x80000;

            int style = GetWindowLong(hwnd, GWL_STYLE);
            // OR-ing in WS_MINIMIZEBOX enables minimizing the native window while keeping all
            // other style bits.
            style |= WS_MINIMIZEBOX;
            SetWindowLong(hwnd, GWL_STYLE, style);
        }

        public ArabicCrashReportView()
        {
            InitializeComponent();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF gives SystemCommands no handlers of its own, so these bindings make the commands
            // work. Each handler requires the command parameter to be the Window to act on.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(SystemCommands.CloseWindowCommand,
                    (s, args) => SystemCommands.CloseWindow((Window)args.Parameter)));

            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(SystemCommands.MaximizeWindowCommand,
                    (s, args) => SystemCommands.MaximizeWindow((Window)args.Parameter)));

            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(SystemCommands.MinimizeWindowCommand,
                    (s, args) => SystemCommands.MinimizeWindow((Window)args.Parameter)));

            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(SystemCommands.RestoreWindowCommand,
                    (s, args) => SystemCommands.RestoreWindow((Window)args.Parameter)));
        }

        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // DataContext must be a CrashReportViewModel, as App sets it.
            var viewmodel = this.DataContext as CrashReportViewModel;

            switch (viewmodel.ReportState)
            {
                case ReportState.Idle:
                // Closing is refused while idle or while a cancel is in progress.
                case ReportState.Canceling: e.Cancel = true;
                    break;
                case ReportState.Creating:
                    // Closing during creation requests a cancel and keeps the window open, so the
                    // user closes it again once the state has moved on.
                    viewmodel.CancelCommand.Execute(null);
                    e.Cancel = true;
                    break;
                case ReportState.Complated:
                    // Only a completed report changes the exit code; ComplatedCancel and
                    // ErrorFailure close with the default one.
                    Environment.ExitCode = 205;
                    break;
                case ReportState.ComplatedCancel:
                case ReportState.ErrorFailure:
                    break;
            }
        }

        /// <summary>
        /// ブラウザを立ち上げてジャンプ
        /// </summary>
        private void Hyperlink_RequestNavigate_Browser(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            Utility.JumpUriToBrowser(e.Uri);
            // Marking the event handled stops the Hyperlink from doing its own navigation.
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate_Explorer(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The Uri's string form, such as a file: URI, is passed to the platform's opener.
            Utility.JumpExplorer(e.Uri.ToString());
            e.Handled = true;
        }

        private void PrivacyPolicyButton_Click(object sender, RoutedEventArgs e)
        {
            string urlString = URL.PrivacyPolicy;

            // urlStringが空 -> URLフォルダのリソースが存在しない時に入る
            if (string.IsNullOrEmpty(urlString))
            {
                // 英語リソースを使う
                var neutralCulture = new CultureInfo("en");
                // If the English lookup also yields null, new Uri below throws.
                urlString = URL.ResourceManager.GetString("PrivacyPolicy", neutralCulture);
            }

            Utility.JumpUriToBrowser(new Uri(urlString));
        }

        private void TroubleShootingLink_Click(object sender, RoutedEventArgs e)
        {
            string urlString = URL.TroubleShooting;

            // urlStringが空 -> URLフォルダのリソースが存在しない時に入る
            if (string.IsNullOrEmpty(urlString))
            {
                // 英語リソースを使う
                var neutralCulture = new CultureInfo("en");
                // The same English fallback as for the privacy policy, here for the
                // troubleshooting link.
                urlString = URL.ResourceManager.GetString("TroubleShooting", neutralCulture);
            }

            Utility.JumpUriToBrowser(new Uri(urlString));
        }

        /// <summary>
        /// Ctrl+Cでの文字列コピーが出来るように任意の文字列選択処理
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, EventArgs e)
        {
            var tbox = sender as System.Windows.Controls.TextBox;
            // Focus comes first so the selection is active and Ctrl+C copies it.
            tbox.Focus();
            tbox.SelectAll();
        }

        private void ComplatedButton_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window_Closing, so the window only closes in the states that switch
            // allows.
            this.Close();
            e.Handled = true;
        }
    }
}
