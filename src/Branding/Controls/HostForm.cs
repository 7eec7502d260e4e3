using System;
using System.Collections.Generic;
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
        private readonly List<PanelBase> pages = new List<PanelBase>();
        private int current = -1;

        public HostForm()
        {
            Text = "Troubleshooter";
            ClientSize = new Size(600, 420);
        }

        public void AddPage(PanelBase page)
        {
            pages.Add(page);
            if (current < 0)
            {
                ShowPage(0);
            }
        }

        private void ShowPage(int index)
        {
            current = index;
            Controls.Clear();
            pages[index].Dock = DockStyle.Fill;
            Controls.Add(pages[index]);
            pages[index].SetInitialFocus();
        }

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
