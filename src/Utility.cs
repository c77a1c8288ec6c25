/*
 * Opens a URL or a file-system path with the desktop's default handler, choosing the command by
 * the running operating system. On platforms other than Windows, Linux and macOS both methods do
 * nothing. Exceptions from starting the process reach the caller.
 */
using System;
using System.Diagnostics;
using System.Windows;

using System.Runtime.InteropServices;

namespace CrashReport
{
    internal static class Utility
    {
        public static void JumpUriToBrowser(Uri uri)
        {
            /// Ver2.2.0
            /// https://stackoverflow.com/questions/4580263/how-to-open-in-default-browser-in-c-sharp
            /// 2020/5/11
            string url = uri.ToString();

            try
            {
                // UseShellExecute lets Windows pick the default program registered for the URL's
                // scheme.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    /// 既定のブラウザはシェル経由で開き、URLをcmdに渡さないようにします。
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // xdg-open on Linux and open on macOS hand the URL to the desktop's default
                    // application.
                    Process.Start("xdg-open", url);
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    Process.Start("open", url);
                }
            }
            catch  // コード分析しようしたら「ハンドルされていない・・」 2021/5/19
            {
                // A bare throw keeps the original stack trace.
                throw; // 再スローしないと
            }
        }

        public static void JumpExplorer(string path)
        {
            /// Ver2.2.0
            try
            {
                // The path is given to explorer.exe as its command-line argument.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    /// cmd /catを必要とする環境に出会ったことないから最低限の感じで・・
                    /// 2021/5/11
                    Process.Start("explorer.exe", path);
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    Process.Start("xdg-open", path);
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    Process.Start("open", path);
                }
            }
            catch  // コード分析しようしたら「ハンドルされていない・・」 2021/5/19
            {
                throw; // 再スローしないと
            }
        }
    }
}
