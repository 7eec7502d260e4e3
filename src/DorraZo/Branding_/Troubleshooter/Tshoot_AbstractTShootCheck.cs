using Ixledor.Branding;
using Ixledor.BuildProps;

namespace Ixledor.Help.Troubleshooter {

    internal abstract class AbstractTShootCheck {

        public delegate void AddReportItem(ReportLabel item);

        protected readonly Program_BR id;
        protected readonly AddReportItem report;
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

        public ReportLabel(string text, ReportType type)
            : base(type + ": " + text, Props.baseUrl) {

            this.type = type;
            LinkColor = ThemeHelper.GetTheme().ColorFontLight;
        }
    }
}
