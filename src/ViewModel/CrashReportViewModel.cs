/*
 * Writes a short text report for a 64-bit crash identifier into a CrashReport folder under the
 * temp path, on a task that the constructor starts and does not await. Callers follow progress
 * only through ReportState, ReportPath and ErrorMessage, each of which raises PropertyChanged on
 * every set. Cancel, reached through CancelCommand, and the end of CreateReport both take _Lock.
 * So a cancel either lands before the outcome is chosen, which gives ComplatedCancel and deletes
 * the file, or finds the state already past Creating and does nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace CrashReport.ViewModel
{
    /// <summary>
    /// Writes the report for one crash identifier on a worker task, started by the constructor.
    /// </summary>
    public class CrashReportViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Serializes Cancel against the final state change in CreateReport.
        /// </summary>
        private object _Lock = new object();
        /// <summary>
        /// Passed to the write, and read again after it, so a cancel that arrives once the write
        /// has finished still counts.
        /// </summary>
        private CancellationTokenSource _Cancellation = new CancellationTokenSource();
        private ReportState _ReportState = ReportState.Idle;
        private string _ReportPath;
        private string _ErrorMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        public CrashReportViewModel(UInt64 crashObj)
        {
            // CanExecute is true only while Creating, so it turns false once the report ends, as
            // the test checks.
            CancelCommand = new Command(Cancel, () => ReportState == ReportState.Creating);
            // Not awaited: right after construction the state may still be Idle until the task
            // runs.
            Task.Run(() => CreateReport(crashObj));
        }

        public Command CancelCommand { get; }

        public ReportState ReportState
        {
            get { return _ReportState; }
            private set { SetProperty(ref _ReportState, value); }
        }

        public string ReportPath
        {
            get { return _ReportPath; }
            private set { SetProperty(ref _ReportPath, value); }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            private set { SetProperty(ref _ErrorMessage, value); }
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName]string name = null)
        {
            // There is no equality check, so every set raises the event; handlers run on the
            // setter's thread, which for CreateReport is the worker.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void Cancel()
        {
            // The state is checked again here: the report may have ended since the caller looked.
            lock (_Lock)
            {
                if (ReportState != ReportState.Creating)
                    return;

                ReportState = ReportState.Canceling;
                _Cancellation.Cancel();
            }
        }

        private async Task CreateReport(UInt64 crashObj)
        {
            ReportState = ReportState.Creating;

            var folder = Path.Combine(Path.GetTempPath(), "CrashReport");
            // X16 pads to sixteen uppercase hex digits, so 0xDEADBEEF gives
            // CrashReport_00000000DEADBEEF.txt.
            var path = Path.Combine(folder, string.Format("CrashReport_{0:X16}.txt", crashObj));
            var text = string.Format("CrashObj: {0:X16}\nTime: {1:O}\nOS: {2}\n",
                crashObj, DateTime.Now, RuntimeInformation.OSDescription);
            string error = null;

            try
            {
                Directory.CreateDirectory(folder);
                // A triggered token ends the write with OperationCanceledException, which is
                // caught first so it is not treated as an error.
                await File.WriteAllTextAsync(path, text, _Cancellation.Token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Other failures, such as the folder not being creatable, keep only their message.
                error = ex.Message;
            }

            lock (_Lock)
            {
                // The token is checked here, not the caught exception, so a cancel requested after
                // a successful write still deletes the file.
                if (_Cancellation.IsCancellationRequested)
                {
                    // A canceled report leaves no file behind.
                    if (File.Exists(path))
                        File.Delete(path);
                    ReportState = ReportState.ComplatedCancel;
                }
                else if (error != null)
                {
                    ErrorMessage = error;
                    ReportState = ReportState.ErrorFailure;
                }
                else
                {
                    ReportPath = path;
                    ReportState = ReportState.Complated;
                }
            }
        }
    }
}
