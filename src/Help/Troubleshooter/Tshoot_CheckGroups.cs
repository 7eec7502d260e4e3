using System.Collections.Generic;

namespace Ixledor.Help.Troubleshooter {

    /// <summary>
    /// Runs its checks in order, stopping at the first that stops the scan
    /// </summary>
    internal abstract class CheckGroup {

        protected readonly List<AbstractTShootCheck> checks = new List<AbstractTShootCheck>();

        /// <summary>
        /// Sums the declared counts without running anything, so checks that a stop would skip are
        /// still counted.
        /// </summary>
        public int getNumTests() {

            int n = 0;
            foreach (AbstractTShootCheck check in checks)
                n += check.getNumTests();
            return n;
        }

        /// <summary>
        /// Checks after the first one returning false never run and report nothing; an empty group
        /// returns true.
        /// </summary>
        public bool runTests() {

            foreach (AbstractTShootCheck check in checks) {
                if (!check.runTests())
                    return false;
            }
            return true;
        }
    }

    internal sealed class ConnectivityChecks : CheckGroup {

        public ConnectivityChecks(AbstractTShootCheck.AddReportItem r) {

            checks.Add(new PassingCheck(r));
        }
    }

    internal sealed class DnsChecks : CheckGroup {

        public DnsChecks(AbstractTShootCheck.AddReportItem r) {

            checks.Add(new DnsResolveCheck(r));
        }
    }

    internal sealed class ProxyChecks : CheckGroup {

        public ProxyChecks(AbstractTShootCheck.AddReportItem r) {

            checks.Add(new SystemProxyCheck(r));
        }
    }

    internal sealed class ServiceChecks : CheckGroup {

        public ServiceChecks(AbstractTShootCheck.AddReportItem r) {

            checks.Add(new SupportSiteCheck(r));
        }
    }

    internal sealed class DriverChecks : CheckGroup {

        public DriverChecks(AbstractTShootCheck.AddReportItem r) {

            checks.Add(new NetworkAdapterCheck(r));
        }
    }

    /// <summary>
    /// Reports each of the program's descriptions
    /// </summary>
    internal sealed class SoftwareChecks : CheckGroup {

        public SoftwareChecks(AbstractTShootCheck.AddReportItem r) {

            // This check never stops the scan, since DescriptionCheck.runTests always returns
            // true.
            checks.Add(new DescriptionCheck(new DeviceConflictCheck(), r));
        }
    }

    /// <summary>
    /// One result for a description: an issue with its message when its condition is present
    /// </summary>
    internal sealed class DescriptionCheck : AbstractTShootCheck {

        private readonly FWDescript description;

        public DescriptionCheck(FWDescript d, AddReportItem r)
            : base(d.id, 1, r) {

            description = d;
        }

        public override bool runTests() {

            // Arguments are evaluated left to right, so message is read after isLoaded, which may
            // change it. Passed text example: "Ixledor device check passed".
            reportResult(!description.isLoaded(), description.noun + " " + description.type.ToString().ToLower() + " check passed", description.message, ReportType.Issue);
            return true;
        }
    }
}
