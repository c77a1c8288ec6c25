/*
 * The tests build the view model, poll until it reaches success or error, then check the file or
 * the message.
 */
using System;
using System.IO;
using System.Threading;
using CrashReport.ViewModel;
using Xunit;

namespace CrashReport.Tests
{
    public class CrashReportViewModelTests
    {
        private static CrashReportViewModel CreateAndWait(UInt64 crashObj)
        {
            var viewmodel = new CrashReportViewModel(crashObj);

            // ComplatedCancel is not awaited because these tests never cancel; if neither state
            // comes within ten seconds, the assertion fails.
            Assert.True(SpinWait.SpinUntil(() => viewmodel.ReportState == ReportState.Complated ||
                viewmodel.ReportState == ReportState.ErrorFailure, TimeSpan.FromSeconds(10)));
            return viewmodel;
        }

        [Fact]
        public void Report_IsWrittenForTheIdentifier()
        {
            var viewmodel = CreateAndWait(0xDEADBEEF);

            Assert.Equal(ReportState.Complated, viewmodel.ReportState);
            Assert.Equal("CrashReport_00000000DEADBEEF.txt", Path.GetFileName(viewmodel.ReportPath));
            Assert.Contains("00000000DEADBEEF", File.ReadAllText(viewmodel.ReportPath));
            Assert.False(viewmodel.CancelCommand.CanExecute(null));
            File.Delete(viewmodel.ReportPath);
        }

        [Fact]
        public void UnusableTempFolder_EndsInErrorFailure()
        {
            var file = Path.GetTempFileName();
            var tmpdir = Environment.GetEnvironmentVariable("TMPDIR");

            try
            {
                // On Unix, Path.GetTempPath reads TMPDIR; a folder below a regular file can't be
                // created, so CreateDirectory throws.
                Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(file, "below-a-file"));
                var viewmodel = CreateAndWait(1);

                Assert.Equal(ReportState.ErrorFailure, viewmodel.ReportState);
                Assert.False(string.IsNullOrEmpty(viewmodel.ErrorMessage));
            }
            finally
            {
                // The variable is process-wide, so it is restored even when an assertion fails.
                Environment.SetEnvironmentVariable("TMPDIR", tmpdir);
                File.Delete(file);
            }
        }
    }
}
