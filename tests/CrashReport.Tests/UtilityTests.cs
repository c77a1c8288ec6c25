/*
 * Checks that Utility.JumpUriToBrowser passes the URL to xdg-open, by putting a recording script
 * of that name first on PATH and waiting for the file it writes.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Threading;
using Xunit;

namespace CrashReport.Tests
{
    public class UtilityTests
    {
        // xdg-open is the opener on Linux, where the tests run.
        [Fact]
        [SupportedOSPlatform("linux")]
        public void JumpUriToBrowser_HandsTheUrlToTheOpener()
        {
            // A recording xdg-open, put first on PATH.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var record = Path.Combine(folder, "opened");
            var opener = Path.Combine(folder, "xdg-open");
            // The script writes to a .tmp file and then renames it, so the record appears whole
            // and the polling never reads half a line.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"" + record + ".tmp\" && mv \"" + record + ".tmp\" \"" + record + "\"\n");
            // The owner execute bit lets the shell run the script.
            File.SetUnixFileMode(opener, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            var path = Environment.GetEnvironmentVariable("PATH");

            try
            {
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                Utility.JumpUriToBrowser(new Uri("https://example.com/privacy-policy"));

                Assert.True(SpinWait.SpinUntil(() => File.Exists(record), TimeSpan.FromSeconds(10)));
                // The trailing newline comes from echo.
                Assert.Equal("https://example.com/privacy-policy\n", File.ReadAllText(record));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // Recursive, so the script and its record go with the folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
