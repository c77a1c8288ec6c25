/*
 * Stages of one report: Idle, working, then one of three end states.
 */
namespace CrashReport.ViewModel
{
    public enum ReportState
    {
        Idle,
        Creating,
        Canceling,
        Complated,
        ComplatedCancel,
        ErrorFailure,
    }
}
