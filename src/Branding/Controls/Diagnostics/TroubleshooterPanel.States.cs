/*
 * Two nested state classes of the troubleshooter panel. ReportInvokeState.Run takes one scan
 * result, adds it to the result list, counts it as an issue or a symptom, and moves the progress
 * bar forward by one. LinkClickState.Open opens a clicked link's text in the browser and logs any
 * failure.
 */
using System;
using Ixledor.Help.Troubleshooter;
using Ixledor.Library;

partial class TroubleshooterPanel
{
    private sealed partial class ReportInvokeState
    {
        /// <summary>
        /// Lists the result and counts it; runs on the UI thread
        /// </summary>
        public void Run()
        {
            // A Passed result raises neither counter; only numChecksCompleted counts it.
            owner.lstvReportItems.Add(report);
            if (report.type == ReportType.Issue)
            {
                owner.numIssues++;
            }
            else if (report.type == ReportType.Symptom)
            {
                owner.numSymptoms++;
            }
            owner.numChecksCompleted++;
            // A progress bar's Value must stay within its Minimum and Maximum, so Maximum needs to
            // be at least the number of results.
            owner.barProgress.Value = owner.numChecksCompleted;
        }
    }

    private sealed partial class LinkClickState
    {
        public void Open()
        {
            try
            {
                Commands.OpenInBrowser(linkArgs.LinkText);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed browser launch does not
                // escape the click handler.
                log.Error("Could not open " + linkArgs.LinkText, ex);
            }
        }
    }
}
