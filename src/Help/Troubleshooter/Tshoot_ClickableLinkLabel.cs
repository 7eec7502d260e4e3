/*
 * A link label whose whole text links to one URL; clicking it opens the URL of each link in the
 * default browser when a browser path is found.
 */
using System;

using System.Windows.Forms;
using System.Diagnostics;
using Ixledor.Library;

class ClickableLinkLabel : LinkLabel {

    public ClickableLinkLabel(string txt, string url) {

        Text = txt;
        this.AutoSize = true;
        Links.Add(0, txt.Length, url);
    }

    protected override void OnClick(EventArgs e) {

        string browser = Commands.GetDefaultBrowserPath();

        foreach (Link l in Links) {

            // With no browser path, the URL goes straight to Process.Start, which lets the shell
            // choose the handler.
            if (string.IsNullOrEmpty(browser))
                Process.Start(l.LinkData as string);
            else
                Process.Start(browser, l.LinkData as string);
        }
    }
}
