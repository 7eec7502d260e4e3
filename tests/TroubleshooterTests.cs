/*
 * xUnit tests that drive the troubleshooter panel through its named child controls. Open builds
 * and shows a host form. Scan clicks Help and pumps the message loop until the copy button is
 * enabled. The tests share the control file in Directories.Control, the default-browser registry
 * key, and network links made with the ip command. Each test restores or removes what it changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixledor.Branding;
using Ixledor.BuildProps;
using Ixledor.Help.Troubleshooter;
using Ixledor.UiElements;
using Microsoft.Win32;
using Xunit;

public class TroubleshooterTests
{
    /// <summary>
    /// The page and the scan act on this file: a completed scan is expected to delete it, and one
    /// test creates it to simulate an unfinished scan.
    /// </summary>
    private static readonly string controlFile = Ixledor.Library.Directories.Control + "control.txt";

    /// <summary>
    /// The form is shown so that Visible checks on its child controls can return true.
    /// </summary>
    private static HostForm Open(out TroubleshooterPanel panel)
    {
        HostForm host = new HostForm();
        panel = new TroubleshooterPanel(host);
        host.AddPage(panel);
        host.Show();
        return host;
    }

    /// <summary>
    /// The search recurses into all descendants, and Single fails unless exactly one control has
    /// the name.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// DoEvents lets queued UI work, such as posted results, run on this thread. The wait gives up
    /// after 30 seconds and then fails the assertion.
    /// </summary>
    private static void Pump(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed < TimeSpan.FromSeconds(30))
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    /// <summary>
    /// The enabled copy button is taken as the sign that the scan has finished.
    /// </summary>
    private static List<ReportLabel> Scan(TroubleshooterPanel panel)
    {
        Find<Button>(panel, "btnHelp").PerformClick();
        Pump(() => Find<Button>(panel, "btnCopyToClipBoard").Enabled);
        return Find<Control>(panel, "lstvReportItems").Controls.OfType<ReportLabel>().ToList();
    }

    [Fact]
    public void ScanReportsEachResultAndCountsTheIssues()
    {
        TroubleshooterPanel panel;
        using (HostForm host = Open(out panel))
        {
            Assert.Equal(ThemeHelper.GetTheme().ReplaceWithBrandedNames("CLEC NIC"), Nouns.CLEC + " " + Nouns.NIC);
            Assert.Contains(Nouns.NIC, Find<Label>(panel, "lblIntro").Text);
            Assert.True(Find<Button>(panel, "btnExit").Visible);
            Assert.False(Find<Button>(panel, "btnCopyToClipBoard").Enabled);
            List<ReportLabel> results = null;
            // Two scans in a row check that a rescan replaces the earlier results rather than
            // adding to them.
            for (int scan = 0; scan < 2; scan++)
            {
                results = Scan(panel);
                Control list = Find<Control>(panel, "lstvReportItems");
                // The six controls are the five results plus the single support box asserted
                // below.
                Assert.Equal(6, list.Controls.Count);
                Assert.Equal(5, results.Count);
                // Each text starts with its type name, so with the list sorted, "Issue: ..." lines
                // come before "Passed: ..." ones.
                Assert.Equal(results.Select(r => r.Text).OrderBy(t => t), results.Select(r => r.Text));
                // Only Issue results are counted: with two issues, the header starts "We have
                // detected 2 issue".
                Assert.StartsWith("We have detected " + results.Count(r => r.type == ReportType.Issue) + " issue", Find<Label>(panel, "tlblProgressHeader").Text);
                Assert.Contains(Props.baseUrl, list.Controls.OfType<SplitPanelView>().Single().Panel2.Controls[0].Text);
                Assert.Equal("Restart Service", Find<Button>(panel, "btnHelp").Text);
                Assert.False(File.Exists(controlFile));
            }

            Find<Button>(panel, "btnCopyToClipBoard").PerformClick();
            Assert.True(host.Visible);
            // The expected clipboard text is the header line followed by each result text in list
            // order, joined by newlines.
            Assert.Equal(string.Join(Environment.NewLine, new[] { Find<Label>(panel, "tlblProgressHeader").Text }.Concat(results.Select(r => r.Text))), Clipboard.GetText());
        }
    }

    [Fact]
    public void UnfinishedScanIsNoticedWhenThePageLoads()
    {
        // An empty control file is enough for the page to treat the last scan as unfinished.
        File.Create(controlFile).Dispose();
        List<Form> messages = new List<Form>();
        using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 })
        {
            // Every 200 ms, any open window other than the host is recorded and closed. This lets
            // a window shown while the page loads go away so that Open can return.
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is HostForm)).ToList())
                {
                    messages.Add(form);
                    form.Close();
                }
            };
            closer.Start();
            TroubleshooterPanel panel;
            using (HostForm host = Open(out panel))
            {
                Assert.NotEmpty(messages);
                Assert.False(File.Exists(controlFile));
                // The test expects the page to remove the file and enable copying, just as after a
                // finished scan.
                Assert.True(Find<Button>(panel, "btnCopyToClipBoard").Enabled);
            }
        }
    }

    [Fact]
    public void LinksOpenInTheDefaultBrowser()
    {
        // A fresh folder name is used on each run, so leftovers from an earlier run cannot satisfy
        // the wait below.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        string browser = Path.Combine(dir, "browser"), opened = Path.Combine(dir, "opened");
        // The script appends its first argument to "opened", so each browser launch adds one line.
        File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
        Process.Start("chmod", "+x " + browser).WaitForExit();
        RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command");
        object previous = key.GetValue(null);
        // GetDefaultBrowserPath reads the quoted part: for "\"/tmp/d/browser\" \"%1\"" it drops
        // the first quote, splits on quotes and keeps "/tmp/d/browser".
        key.SetValue(null, "\"" + browser + "\" \"%1\"");
        try
        {
            TroubleshooterPanel panel;
            using (HostForm host = Open(out panel))
            {
                Find<Button>(panel, "btnExit").PerformClick();
                ReportLabel result = Scan(panel)[0];
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(result, new object[] { EventArgs.Empty });
                RichTextBox support = Find<Control>(panel, "lstvReportItems").Controls.OfType<SplitPanelView>().Single().Panel2.Controls.OfType<RichTextBox>().Single();
                typeof(RichTextBox).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(support, new object[] { new LinkClickedEventArgs(Props.baseUrl) });
                // The wait is for three lines, one each from the Exit button, the result label and
                // the support-text link.
                Pump(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 3);
                Assert.All(File.ReadAllLines(opened), line => Assert.Equal(Props.baseUrl, line));
            }
        }
        finally
        {
            // When there was no earlier default value it is deleted; the false argument stops
            // DeleteValue from throwing if the value is missing.
            if (previous == null)
                key.DeleteValue("", false);
            else
                key.SetValue(null, previous);
            key.Close();
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Runs ip and fails the test unless it exits with 0.
    /// </summary>
    private static void Ip(string args)
    {
        Process ip = Process.Start("ip", args);
        ip.WaitForExit();
        Assert.Equal(0, ip.ExitCode);
    }

    /// <summary>
    /// Expects the software checks to let the scan go on and to report exactly one result.
    /// </summary>
    private static ReportLabel RunSoftwareChecks()
    {
        List<ReportLabel> reports = new List<ReportLabel>();
        Assert.True(new SoftwareChecks(reports.Add).runTests());
        return reports.Single();
    }

    [Fact]
    public void DeviceConflictCheckFollowsTheBrandedAdapters()
    {
        ReportLabel none = RunSoftwareChecks();
        Assert.Equal(ReportType.Issue, none.type);
        Assert.Contains(Messages_BR.TSHOOT_CHECK_DRIVER_ADAPTER, none.Text);
        try
        {
            // This creates a veth pair whose peer, ixltest0, has no branded name. The test expects
            // one branded adapter to pass.
            Ip("link add " + Nouns.NIC + "0 type veth peer name ixltest0");
            Assert.Equal(ReportType.Passed, RunSoftwareChecks().type);
            // Both ends of this pair carry the branded name, which gives more than one branded
            // adapter and the TWO_ADAPTERS issue.
            Ip("link add " + Nouns.NIC + "1 type veth peer name " + Nouns.NIC + "2");
            ReportLabel two = RunSoftwareChecks();
            Assert.Equal(ReportType.Issue, two.type);
            Assert.Contains(Messages_BR.TWO_ADAPTERS, two.Text);
        }
        finally
        {
            // Deleting one end of a veth pair removes its peer as well, so these two calls remove
            // all four links.
            Process.Start("ip", "link del " + Nouns.NIC + "0").WaitForExit();
            Process.Start("ip", "link del " + Nouns.NIC + "1").WaitForExit();
        }
    }

    private sealed class StoppingCheck : AbstractTShootCheck
    {
        public StoppingCheck(AddReportItem r)
            : base(Program_BR.TCP_STACK_HUNG, 1, r)
        {
        }

        /// <summary>
        /// Reports nothing and asks the scan to stop.
        /// </summary>
        public override bool runTests()
        {
            return false;
        }
    }

    private sealed class StoppingGroup : CheckGroup
    {
        public StoppingGroup(AbstractTShootCheck.AddReportItem r)
        {
            checks.Add(new PassingCheck(r));
            checks.Add(new StoppingCheck(r));
            // The test expects the check after the stopping one not to run.
            checks.Add(new DescriptionCheck(new DeviceConflictCheck(), r));
        }
    }

    [Fact]
    public void CheckGroupCountsItsResultsAndStopsAtAFailingCheck()
    {
        List<ReportLabel> reports = new List<ReportLabel>();
        CheckGroup group = new StoppingGroup(reports.Add);
        // The test expects the group's count to be 2 and, once it stops, no reports at all, not
        // even from the passing check.
        Assert.Equal(2, group.getNumTests());
        Assert.False(group.runTests());
        Assert.Empty(reports);
    }

    [Fact]
    public void NetworkChecksReportAnUnresolvedNameAndASilentSite()
    {
        List<ReportLabel> reports = new List<ReportLabel>();
        TcpListener site = new TcpListener(IPAddress.Loopback, 0);
        site.Start();
        string url = "http://" + site.LocalEndpoint + "/";
        // The server serves one request: it reads header lines up to the blank line, replies 404
        // and closes the connection.
        Thread server = new Thread(() =>
        {
            using (TcpClient client = site.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            {
                while (reader.ReadLine() != "")
                {
                }
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                client.GetStream().Write(answer, 0, answer.Length);
            }
        });
        server.Start();
        // The reserved .invalid name is expected not to resolve, which gives an Issue.
        Assert.True(new DnsResolveCheck(reports.Add, "support.invalid").runTests());
        // A 404 still counts as an answer, so this check passes.
        Assert.True(new SupportSiteCheck(reports.Add, url).runTests());
        server.Join();
        site.Stop();
        // With the listener stopped, the connection fails without any response, which gives an
        // Issue.
        Assert.True(new SupportSiteCheck(reports.Add, url).runTests());
        Assert.Equal(new[] { ReportType.Issue, ReportType.Passed, ReportType.Issue }, reports.Select(r => r.type).ToArray());
    }
}
