/*
 * Entry point: sets up logging and styles, puts a TroubleshooterPanel page on a HostForm, then
 * runs that form.
 */
using System;
using System.Windows.Forms;
using Ixledor.Branding;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        log4net.Config.BasicConfigurator.Configure();
        // Called before any form or control is created, so that they draw with visual styles.
        Application.EnableVisualStyles();
        HostForm host = new HostForm();
        host.AddPage(new TroubleshooterPanel(host));
        Application.Run(host);
    }
}
