/*
 * Four network checks, each reporting exactly one result through reportResult and returning true,
 * so a scan always goes on past them. The DNS and support-site checks take the host or URL from
 * Props.baseUrl by default. Overloads accept other values, which the tests use to aim them at a
 * fake name and a local server. Proxy use is reported as a Symptom; the other failures are
 * reported as Issues.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Ixledor.BuildProps;
using Ixledor.Help.Troubleshooter;

internal sealed class DnsResolveCheck : AbstractTShootCheck {

    private readonly string host;

    /// <summary>
    /// Only the host part of the base address is resolved; a base address that is not an absolute
    /// URI makes the Uri constructor throw.
    /// </summary>
    public DnsResolveCheck(AddReportItem r)
        : this(r, new Uri(Props.baseUrl).Host) {
    }

    public DnsResolveCheck(AddReportItem r, string host)
        : base(Program_BR.DNS_NOT_RESOLVED, 1, r) {

        this.host = host;
    }

    public override bool runTests() {

        bool resolved;
        try {
            // An empty address list counts as unresolved, just like a SocketException. Other
            // exceptions propagate to the caller.
            resolved = Dns.GetHostAddresses(host).Length > 0;
        } catch (SocketException) {
            resolved = false;
        }
        reportResult(resolved, Messages_BR.DNS_RESOLVED, Messages_BR.DNS_NOT_RESOLVED, ReportType.Issue);
        return true;
    }
}

internal sealed class SystemProxyCheck : AbstractTShootCheck {

    public SystemProxyCheck(AddReportItem r)
        : base(Program_BR.PROXY_IN_USE, 1, r) {
    }

    public override bool runTests() {

        // IsBypassed returning true means the system proxy would not handle this address, which
        // counts as a direct connection.
        bool direct = WebRequest.GetSystemWebProxy().IsBypassed(new Uri(Props.baseUrl));
        reportResult(direct, Messages_BR.PROXY_DIRECT, Messages_BR.PROXY_IN_USE, ReportType.Symptom);
        return true;
    }
}

internal sealed class SupportSiteCheck : AbstractTShootCheck {

    private readonly string url;

    public SupportSiteCheck(AddReportItem r)
        : this(r, Props.baseUrl) {
    }

    public SupportSiteCheck(AddReportItem r, string url)
        : base(Program_BR.SERVICE_NOT_ANSWERING, 1, r) {

        this.url = url;
    }

    public override bool runTests() {

        bool answered;
        try {
            WebRequest request = WebRequest.Create(url);
            // The timeout is in milliseconds, so this waits up to five seconds.
            request.Timeout = 5000;
            request.GetResponse().Close();
            answered = true;
        } catch (WebException ex) {
            // any HTTP status is an answer
            answered = ex.Response != null;
            // The error response is closed so its connection is released, just as the successful
            // response is closed above.
            if (answered)
                ex.Response.Close();
        }
        reportResult(answered, Messages_BR.SERVICE_ANSWERING, Messages_BR.SERVICE_NOT_ANSWERING, ReportType.Issue);
        return true;
    }
}

internal sealed class NetworkAdapterCheck : AbstractTShootCheck {

    public NetworkAdapterCheck(AddReportItem r)
        : base(Program_BR.NO_NETWORK_ADAPTER, 1, r) {
    }

    public override bool runTests() {

        bool found = false;
        // Every interface that is not loopback counts, whatever its operational status.
        foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces()) {
            if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                found = true;
        }
        reportResult(found, Messages_BR.NETWORK_ADAPTER, Messages_BR.NO_NETWORK_ADAPTER, ReportType.Issue);
        return true;
    }
}
