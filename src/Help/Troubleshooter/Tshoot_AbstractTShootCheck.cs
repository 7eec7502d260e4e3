using Ixledor.Branding;
using Ixledor.BuildProps;

namespace Ixledor.Help.Troubleshooter {

    internal abstract class AbstractTShootCheck {

        public delegate void AddReportItem(ReportLabel item);

        protected readonly Program_BR id;
        protected readonly AddReportItem report;
        /// <summary>
        /// Callers sum this to size the progress, so it must equal the number of times runTests
        /// calls report.
        /// </summary>
        private readonly int numTests;

        /// <param name="numTests">how many results the check reports</param>
        protected AbstractTShootCheck(Program_BR id, int numTests, AddReportItem r) {

            this.id = id;
            this.numTests = numTests;
            report = r;
        }

        public int getNumTests() {

            return numTests;
        }

        /// <returns>false to stop the scan</returns>
        public abstract bool runTests();

        /// <summary>
        /// Reports one result: passed, or else a problem of the given type
        /// </summary>
        protected void reportResult(bool passed, string passedText, string problemText, ReportType problem) {

            // The label's text gets the type as a prefix, e.g. "Issue: " followed by problemText.
            report(passed ? new ReportLabel(passedText, ReportType.Passed) : new ReportLabel(problemText, problem));
        }
    }

    internal enum ReportType {
        Passed,
        Issue,
        Symptom
    }

    /// <summary>
    /// One result of a scan; a click opens the support site
    /// </summary>
    internal sealed class ReportLabel : ClickableLinkLabel {

        public readonly ReportType type;

        /// <summary>
        /// An enum's ToString gives its name, so a passed result reads "Passed: ...".
        /// </summary>
        public ReportLabel(string text, ReportType type)
            : base(type + ": " + text, Props.baseUrl) {

            this.type = type;
            LinkColor = ThemeHelper.GetTheme().ColorFontLight;
        }
    }
}
