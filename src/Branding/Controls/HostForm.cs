/*
 * A fixed-size top-level window that hosts one docked page and can open the help site in the
 * default browser. The opening is logged before the attempt, and any failure is logged too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixledor.BuildProps;
using Ixledor.Library;

namespace Ixledor.Branding
{
    /// <summary>
    /// The main window: shows the first page added to it
    /// </summary>
    internal sealed class HostForm : Form
    {
        public HostForm()
        {
            Text = "Troubleshooter";
            ClientSize = new Size(600, 420);
        }

        /// <summary>
        /// Only the first page is added; once the form holds a control, later calls do nothing.
        /// </summary>
        public void AddPage(PanelBase page)
        {
            if (Controls.Count == 0)
            {
                page.Dock = DockStyle.Fill;
                Controls.Add(page);
                page.SetInitialFocus();
            }
        }

        /// <summary>
        /// The log is passed in by the caller. Any exception from the launch is logged and
        /// swallowed.
        /// </summary>
        public void ShowHelp(log4net.ILog log)
        {
            log.Info("Opening the help site " + Props.baseUrl);
            try
            {
                Commands.OpenInBrowser(Props.baseUrl);
            }
            catch (Exception ex)
            {
                log.Error("Could not open the help site", ex);
            }
        }
    }
}
